/*
 * Shows per-member war statistics. initPopup binds rows to ItemStatisticalController, then asks
 * the server only when the cache for SONG_NGUYEN_TOP_STATISTICAL has expired; otherwise it redraws
 * the rows this instance kept from the last reply. ProcessKEvent stamps the cache with 30,
 * rebuilds the rows with rank numbers taken from reply order, and rebinds the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.proto;

public class PopupStatisticalWarClanController : GameStateListener
{
	public GameObject content;
	//cuộn dọc
	public VerticalPoolGroup verPoolGr;

	private List<System.Object> lstStatistical = new List<System.Object>();

	void Start()
	{

	}

	void Update()
	{
		
	}

	public void initPopup()
	{
		verPoolGr.howToUseCellData(delegate(GameObject go, object data) {
			ItemStatisticalController item = go.GetComponent<ItemStatisticalController>();
			StatisticalClanWarModel model = (StatisticalClanWarModel)data;
			item.Intit(model);
		});
		// Expiry is keyed by the protocol id, and it is stamped in ProcessKEvent.
		if(UserModel.getInstance().ExpiredTimeCache(Protocol.SONG_NGUYEN_TOP_STATISTICAL))
		{
			Game.GetInstance().session.GetStatisticalWarClan();
		}
		else
		{
			// The reused list keeps the rows from the last reply of this same component instance.
			verPoolGr.setAdapter(lstStatistical, true);
		}
		StartCoroutine (Util.PopupMove(content, Vector3.zero));
		
	}


	public void CloseClick()
	{
		StartCoroutine (Util.PopupMove(content, new Vector3(0, -800, 0), false ,new CallFunc(()=>{
			Util.hide(gameObject);
		})));
	}

	public override void ProcessKEvent(int eventId, byte[] data)
	{
		base.ProcessKEvent (eventId, data);
		
		
		switch (eventId) 
		{
		case Protocol.SONG_NGUYEN_TOP_STATISTICAL:
		{
			// Stamping on arrival means reopening within the cache window skips the request.
			UserModel.getInstance().setDataCache(Protocol.SONG_NGUYEN_TOP_STATISTICAL,30,null);
			lstStatistical.Clear();
			ListCommonVector lstData = K2Socket1.parse<ListCommonVector>(data);
			for (int i = 0; i < lstData.aVector.Count; i++) 
			{
				StatisticalClanWarModel model = new StatisticalClanWarModel();
					// Rank is derived from position, so the server order is the ranking: index 0
					// becomes "1", index 4 becomes "5".
					model.stt = (i+1).ToString();
				// Each vector holds the member name in aString[0], the score in aNumber[0] and the
				// camp count in aNumber[1].
				model.nameMember = lstData.aVector[i].aString[0];
				model.score = lstData.aVector[i].aNumber[0];
				model.numbCamp = (int)lstData.aVector[i].aNumber[1];
				lstStatistical.Add(model);
			}
			
			verPoolGr.setAdapter (lstStatistical, true);
			break;
		}
		}
	}
}
