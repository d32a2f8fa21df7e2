/*
 * Holds one user's clan-war state: timers, rank entries for the user and their clan, room, online
 * count, mode and chat lists keyed by int. The constructor creates both rank entries and the chat
 * map up front.
 */
using System;
using System.Collections.Generic;

public class WarClanUserModel
{

	public TimeStruct timeWarClan;
	public TimeStruct timeWaitWarClan;
	public RankTopWarClanModel rankClanMe;
	public RankTopWarClanModel rankMe;
	public int myRoomId;
	public String nameRoom = String.Empty;
	public long numberOnline;
	public int currModeWarClan;
	public Dictionary<int, List<System.Object> > lstDataChat;

	public WarClanUserModel ()
	{
		rankClanMe = new RankTopWarClanModel ();
		rankMe = new RankTopWarClanModel ();
		lstDataChat = new Dictionary<int, List<System.Object>> ();
	}
}
