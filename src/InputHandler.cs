/*
 * Turns socket events into game events. A connect status becomes one of the two negative event ids
 * sent to Game, and a disconnect drops the current battle and shows the disconnect screen. Packets
 * carrying the in-game magic update the GGNetOffset timing and go to the battle's game as event
 * 30; they wait in lstData until that game exists. All other packets are parsed as a ResponseData,
 * and each of its actions is dispatched to Game by service id.
 */
using System;
using System.IO;
using System.Collections.Generic;

using UnityEngine;

public class InputHandler
{
	private const int PACKAGE_REV_INGAME = 30;

	public List<PackageData> lstData = new List<PackageData>();

	public void processConnectStatus (bool status)
	{
		if (status) {
			Game.GetInstance ().ProcessKEvent (BemConstants.CONNECT_SOCKET_SUCCESS, null);
		} else {
			Game.GetInstance().ProcessKEvent (BemConstants.CONNECT_SOCKET_FAIL, null);
		}
	}

	public void processDisConnectRead ()
	{
		if (UserModel.getInstance ().mBattle != null) {
			UserModel.getInstance ().mBattle = null;
		}
		Game.GetInstance ().mNetController.showDisconected ();
	}

	public void ProcessPacket (string strMagic, K2Packet packet)
	{
		try {
			if (strMagic.Equals (BoomConfig.MAGIC_IN_GAME)) {
				// Timing uses the local clock between in-game packets. The first packet sets
				// lastTick, so its delay is 0. After that, delay is the ticks since the previous
				// packet, highDelay keeps the largest delay, and netOffset holds that largest
				// delay in milliseconds. For example, packets 250 ms apart give a delay of
				// 2,500,000 ticks and a netOffset of 250.
				if(GGNetOffset.lastTick == 0){
					GGNetOffset.lastTick = DateTime.Now.Ticks;
				}
				long serverTime = DateTime.Now.Ticks;
				GGNetOffset.delay = serverTime - GGNetOffset.lastTick;
				if(GGNetOffset.delay > GGNetOffset.highDelay){
					GGNetOffset.highDelay = GGNetOffset.delay;
					GGNetOffset.netOffset = (float)TimeSpan.FromTicks(GGNetOffset.highDelay).TotalMilliseconds;
				}
				GGNetOffset.lastTick = serverTime;
				if(UserModel.getInstance().mBattle.mGame != null){
					// Queued packets are replayed oldest first and before the current one, so the
					// game sees them in arrival order.
					while(lstData.Count > 0){
						PackageData data =  lstData[0];
						lstData.RemoveAt(0);
						UserModel.getInstance ().mBattle.mGame.ProcessKEvent (PACKAGE_REV_INGAME, data.data);
					}
					UserModel.getInstance ().mBattle.mGame.ProcessKEvent (PACKAGE_REV_INGAME, packet.body);
				}else{
					PackageData data = new PackageData(PACKAGE_REV_INGAME,packet.body);
					lstData.Add(data);
				}
			} else {
				// parse file
				com.proto.ResponseData proto = K2Socket1.parse<com.proto.ResponseData> (packet.body);
				for (int i = 0; i < proto.actions.Count; i++) {
					com.proto.Action proAction = proto.actions[i];
					int seviceid = proAction.service;
					Debug.Log("================== RECEIVED PACKAGE:" + seviceid + " =================");
					Game.GetInstance ().ProcessKEvent(seviceid,proAction.data);
				}
			}
		} catch (Exception e) {
			Debug.Log ("------ Error process packet: " + e.Message + "\\n" + e.StackTrace);
		}
	}

	private KEvent GetKEventFromData(int serviceId, byte[] data){
		if (data == null) {
			int eventId = GetEventIdFromServiceId (serviceId);
			KEvent evt1 = new KEvent (eventId);
			return evt1;
		}
		using (MemoryStream stream = new MemoryStream(data))
		{
			int eventId = GetEventIdFromServiceId(serviceId);
			Type proto = GetTypeOfProtoFromServiceId(serviceId);
			if(proto == null){
				return new KEvent(eventId);
			}
			PbMethodSerializer pBser = new PbMethodSerializer();
			object o = pBser.Deserialize(stream,null,proto);
			KEvent evt = new KEvent(eventId,o);
			return evt;
		}
	}

	int GetEventIdFromServiceId(int serviceId){
		Debug.Log ("============== Un mapping event of service id:" + serviceId);
		return -1;
	}

	Type GetTypeOfProtoFromServiceId(int serviceId){
		return null;
	}
}
