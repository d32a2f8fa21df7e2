/*
 * Shows the guild-war leaderboard popup. initPopup binds each pooled row to
 * ItemRankPlayerWarClanController, requests the ranking for the current war mode and slides the
 * panel in. The reply arrives later in ProcessKEvent: its first vector is the player's own entry,
 * shown in myRank or replaced by the tip, and the remaining vectors fill the pooled list.
 * CloseClick slides the panel down and hides the object only after the slide ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.proto;

public class PopupRankWarClanController : GameStateListener
{
	public GameObject content;
	public GameObject tip;
	//cuộn dọc
	public VerticalPoolGroup verPoolGr;
	//ranking của user
	public ItemRankPlayerWarClanController myRank;

	private List<System.Object> lstRank = new List<System.Object>();

	void Start()
	{

	}

	void Update()
	{
		
	}

	public void initPopup()
	{
		
		// The binder must be registered before the reply arrives, because setAdapter uses it to
		// fill each recycled row.
		verPoolGr.howToUseCellData(delegate(GameObject go, object data) {
			ItemRankPlayerWarClanController item = go.GetComponent<ItemRankPlayerWarClanController>();
			StatisticalClanWarModel model = (StatisticalClanWarModel)data;
			item.Intit(model);
		});
		// The ranking is not returned here; it comes back as BXH_WAR_CLAN through ProcessKEvent.
		Game.GetInstance().session.GetRanklWarClan(UserModel.getInstance().warClan.currModeWarClan);
		StartCoroutine (Util.PopupMove(content, Vector3.zero));
	
	}


	public void CloseClick()
	{
		// Hiding runs in the completion callback so the slide-out animation finishes first.
		StartCoroutine (Util.PopupMove(content, new Vector3(0, -800, 0), false ,new CallFunc(()=>{
			Util.hide(gameObject);
		})));
	}

	public override void ProcessKEvent(int eventId, byte[] data)
	{
		base.ProcessKEvent (eventId, data);

	
		switch (eventId) 
		{
		case Protocol.BXH_WAR_CLAN:
			{
				// Clearing first makes a repeated reply replace the rows instead of appending to
				// them.
				lstRank.Clear();
				ListCommonVector lstData = K2Socket1.parse<ListCommonVector>(data);
				StatisticalClanWarModel myStatisModel = new StatisticalClanWarModel();
				// Vector 0 is the player's own entry: strings are rank, member name and clan name,
				// and the score is read from aNumber[1].
				myStatisModel.stt = lstData.aVector[0].aString[0];
				myStatisModel.nameMember = lstData.aVector[0].aString[1];
				myStatisModel.nameClan = lstData.aVector[0].aString[2];
				myStatisModel.score = lstData.aVector[0].aNumber[1];
				// Starts at 1 so the own entry is not listed twice; a reply of 11 vectors gives
				// myRank plus 10 rows.
				for (int i = 1; i < lstData.aVector.Count; i++) 
				{
					StatisticalClanWarModel model = new StatisticalClanWarModel();
					model.stt = lstData.aVector[i].aString[0];
					model.nameMember = lstData.aVector[i].aString[1];
					model.nameClan = lstData.aVector[i].aString[2];
					model.score = lstData.aVector[i].aNumber[1];
					lstRank.Add(model);
				}
				// An empty rank string means the player has no place, so the tip replaces the
				// own-rank row.
				if(string.IsNullOrEmpty(myStatisModel.stt))
				{
					Util.hide (myRank.gameObject);
					Util.show (tip);
				}
				else
				{
					Util.show (myRank.gameObject);
					myRank.Intit (myStatisModel);
					Util.hide (tip);
				}
				verPoolGr.setAdapter (lstRank, true);
				break;
			}
		}
	}
}
