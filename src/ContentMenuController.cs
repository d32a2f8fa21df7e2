/*
 * Fills one of several content panels of a menu. Init records the type, hides every panel and sets
 * the title. For the two ranking types it also copies the player's or clan's rank and score from
 * the shared war-clan model into the texts, then shows the panel whose index equals the type.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ContentMenuController : GameStateListener
{
    public Text lable;
    public GameObject[] panelsContent;
    //type = 0 : bảng xếp hạng bang hội
    //type = 1 : bảng xếp hạng cá nhân
    //type = 2 : lịch sử cổ vũ
    private int currType;
    public Text labelXH;
    public Text labelScore;
    public Text xh_txt;
    public Text score_txt;

    public void Init(int type)
    {
        // Stored before FillDataRank is called, because FillDataRank branches on currType instead
        // of taking the type as an argument.
        currType = type;
        for(int i=0;i<panelsContent.Length;i++)
        {
            Util.hide(panelsContent[i]);
        }
        if (type == 0)
        {
            lable.text = "Xếp hạng bang hội";
            FillDataRank();
        }
        else if (type == 1)
        {
            lable.text = "Xếp hạng cá nhân";
            FillDataRank();
        }
        else if (type == 2)
        {
            lable.text = "Lịch sử cổ vũ";
        }
        // panelsContent must have an entry at index type; type 2 shows its panel without filling
        // any rank texts.
        Util.show(panelsContent[currType]);
    }

    void FillDataRank()
    {
        if (currType == 0)
        {
            labelXH.text = "XH bang hội:";
            xh_txt.text = UserModel.getInstance().warClan.rankClanMe.stt + "";
            score_txt.text = UserModel.getInstance().warClan.rankClanMe.score + "";
        }
        else if (currType == 1)
        {
            labelXH.text = "XH của tôi:";
            xh_txt.text = UserModel.getInstance().warClan.rankMe.stt + "";
            score_txt.text = UserModel.getInstance().warClan.rankMe.score + "";
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
    }
}
