/*
 * Holds cached bytes with their time; expiredTimeCache is true once the time passed since lastTime
 * exceeds expTime, 60 by default.
 */
using System;

public class DataCache {

    public static int HISTORY_INFOR = 0;
	
	public DateTime lastTime;
	public byte[] data;
	public int expTime = 60;
	
	public DataCache() {
		
	}

	public virtual  bool expiredTimeCache() {
		if (Timer.calculatingTimePass(lastTime.Ticks) > expTime) {
			return true;
		}
		return false;
	}
}
