/*
 * Extends the room screen for team and training play with a player info panel. Clicking a slot
 * shows that player's trophies, rank and infor[2] value from lstUser. For the local player the
 * panel adds win and loss counts and a win rate; other players show only their win count. After
 * each team status event the panel opens on slot 0 for the host or slot 1 for others, and the play
 * button text follows that role.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class PanelRoomTeam : PanelRoom {
    public Text txt_Play;
    public GameObject notifyTrain;
    public Text trophy_txt, nameInfo_txt, win_txt, lose_txt, percent_win_txt, labelPercentWin;
    public Image icon_rank;
    public GameObject panelWinLose;

    [SerializeField]
    Text m_TxtWinConsMe, m_TxtWinConsOther;

    int mapCurr = -1;

    public void SlotClick(int Index) {
        SetInfoRank(slot[Index].GetComponent<SlotRoomController>().slotId);
    }

    /// <summary>
    /// Both info sub-panels are hidden first, so an id missing from lstUser leaves them hidden.
    /// </summary>
    void SetInfoRank(long idUser){
        Util.hide(panelWinLose);
        Util.hide(m_TxtWinConsOther.transform.parent.gameObject);
        for (int index = 0; index < lstUser.Count; index++)
        {
            if(lstUser[index].id == idUser)
            {
                trophy_txt.text = lstUser[index].trophy.ToString();
                int win = lstUser[index].winRate[0];
                int lose = lstUser[index].winRate[1];
                if (idUser == UserModel.getInstance().userId)
                {
                    Util.show(panelWinLose);
                    win_txt.text = win + "";
                    lose_txt.text = lose + "";
                    string content = ScriptLocalization.Tylethang;
                    labelPercentWin.text =content;
                    // winRate[0] counts wins and winRate[1] losses; 3 wins and 1 loss give 75.0%.
                    // With no wins the text is set to 0% directly.
                    float percent = ((float)win / (float)(win + lose)) * 100;
                    if (win <= 0)
                    {
                        percent_win_txt.text = 0 + "%";
                    }
                    else
                    {
                        percent_win_txt.text = percent.ToString(".0") + "%";
                    }
                    m_TxtWinConsMe.text = lstUser[index].infor[2] + "";
                }
                else
                {
                    Util.show(m_TxtWinConsOther.transform.parent.gameObject);
                    string content = ScriptLocalization.Sotranthang;
                    labelPercentWin.text = content;
                    percent_win_txt.text = win + "";
                    m_TxtWinConsOther.text = lstUser[index].infor[2] + "";
                }
                // Ranks above 1 show a rank name; 1 or lower shows the Chuacohang text.
                if (lstUser[index].rank > 1)
                {
                    nameInfo_txt.text = Util.getRankName((int)lstUser[index].rank);
                }
                else
                {
                    string content = ScriptLocalization.Chuacohang;
                    nameInfo_txt.text = content;
                }
                icon_rank.sprite = Util.createSpriteRank((int)lstUser[index].rank,false);          
                break;
            }
        }
    }

    public override void SetupUI()
    {
        base.SetupUI();
        if (UserModel.getInstance().roomModel.currTypePlay == RoomModel.TEAM)
        {
            // The training notice is shown only in TRAIN mode and hidden in TEAM mode.
            Util.hide(notifyTrain);
        }
        else if (UserModel.getInstance().roomModel.currTypePlay == RoomModel.TRAIN)
        {
            Util.show(notifyTrain);
        }
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        // Runs after the base class has rebuilt lstUser and the slots, so SlotClick reads the new
        // snapshot.
        if (eventId == 34)
        {
            if (UserModel.getInstance().roomModel.currTypePlay == RoomModel.TEAM || UserModel.getInstance().roomModel.currTypePlay == RoomModel.TRAIN)
            {
                if (UserModel.getInstance().roomModel.isHost())
                {
                    SlotClick(0);
                    string content = ScriptLocalization.Batdau;
                    txt_Play.text = content;
                }
                else
                {
                    SlotClick(1);
                    string content = ScriptLocalization.Sansang;
                    txt_Play.text = content;
                }

            }
        }
    }
}
