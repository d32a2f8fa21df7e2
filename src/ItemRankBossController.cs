/*
 * Shows one row of a boss ranking: position, player name, team badge and clear time. The row keeps
 * the team members it was given. Clicking the row opens a ToolTopBoss tooltip beside it with a
 * numbered list of those members.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using com.proto;

public class ItemRankBossController : MonoBehaviour 
{
	public GameObject bgr1;
	public Text stt;
	public Text name;
	public Text time;
	public Text team;
	public Image bgrTeam;
	List<ProtoUser> lstTeamUser = new List<ProtoUser>();

	public void initItem(int id, string nameuser, int timeGame, int teamNum, List<ProtoUser> lstUserTeam)
	{
		// Team numbers of 0 or below are shown as team 1, so the badge path is team_1.
		if(teamNum <= 0)
		{
			teamNum = 1;
		}
		// The position label is optional; index 0 is shown as "1.".
		if(stt)
		{
			stt.text = (id+1) +".";
		}
		name.text = nameuser;
		bgrTeam.sprite = Util.createSprite("Images/RoomScene/team_"+ teamNum);
		team.text = teamNum.ToString();
		// A null list keeps the previous list, which starts empty, so the tooltip can be blank.
		if(lstUserTeam != null)
		{
			lstTeamUser = lstUserTeam;
		}
		time.text = Timer.calculatingTimeMiliSecond (timeGame, "mm/ss/tt", string.Empty, string.Empty, string.Empty);
	}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void ItemClick()
	{
		Object target1 = Util.createPrefab("Prefabs/ToolTip/ToolTopBoss");
		GameObject itemPrefMenu = Instantiate(target1) as GameObject;
		itemPrefMenu.transform.SetParent(Util.CanvasPopupPanel);
		ToolTipTopBoss topBossCtrl = itemPrefMenu.GetComponent<ToolTipTopBoss>();
		string contend = string.Empty;
		// Two members A and B give "1.  A\n2.  B", with no newline after the last name.
		for (int i = 0; i < lstTeamUser.Count; i++) {
			contend = contend + (i + 1).ToString() + ".  " + lstTeamUser[i].name;
			if(i + 1 < lstTeamUser.Count)
			{
				contend += "\n";
			}
		}
		topBossCtrl.initToolTip (gameObject, contend);
	}
}
