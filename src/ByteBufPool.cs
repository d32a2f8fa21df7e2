/*
 * Keeps a shared pool of ByteBuf objects. GetObject reuses the first free buffer or creates a new
 * one, and tracks it as in use. ReleaseObject and ReleaseAllObject clear a buffer's data, reset it
 * and move it back to the free list. A single lock on the free list guards both lists.
 */
using System.Collections.Generic;

public static class ByteBufPool {
	private static List<ByteBuf> _available = new List<ByteBuf>();
	private static List<ByteBuf> _inUse = new List<ByteBuf>();
	
	public static ByteBuf GetObject() {
		return GetObject (null);
	}

	public static ByteBuf GetObject(byte[] data)
	{
		lock (_available) {
			if (_available.Count != 0) {
				ByteBuf bbuf = _available[0];
				bbuf.setData(data);
				_inUse.Add(bbuf);
				_available.RemoveAt(0);
				return bbuf;
			}
			
			ByteBuf ran = new ByteBuf(data);
			_inUse.Add(ran);
			return ran;
		}
	}

	public static void ReleaseAllObject()
	{
		lock (_available) {
			for(int i = _inUse.Count - 1; i >= 0; i--)
			{
				ByteBuf bbuf = _inUse[i];
				CleanUp(bbuf);
				_available.Add(bbuf);
				_inUse.RemoveAt(i);
			}
		}
	}

	public static void ReleaseObject(ByteBuf po) {
		CleanUp (po);
		
		lock (_available) {
			_available.Add(po);
			_inUse.Remove(po);
		}
	}
	
	private static void CleanUp(ByteBuf po){
		po.setData (null);
		po.Reset ();
		return;
	}
}
