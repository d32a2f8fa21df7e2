/*
 * One row of the match history: the mode, the result seen from the player's own team (team in
 * infor[0]), the players and the rewards of that match.
 */
using UnityEngine;
using UnityEngine.UI;
using com.proto;

public class CellLog : MonoBehaviour {
    [SerializeField] private Text m_TxtResult;
    [SerializeField] private Text m_TxtMode;
    [SerializeField] private Text m_TxtPlayers;
    [SerializeField] private Transform m_RewardGroup;

    public void fillData(ProtoEndgame e) {
        long myTeam = -1;
        string players = string.Empty;
        foreach (ProtoUser user in e.aUser) {
            if (user.id == UserModel.getInstance().userId && user.infor.Count > 0) {
                myTeam = user.infor[0];
            }
            players += (players.Length > 0 ? ", " : string.Empty) + user.name;
        }
        if (e.winTeam == -1) {
            m_TxtResult.text = "Draw";
        } else {
            m_TxtResult.text = e.winTeam == myTeam ? "Win" : "Lose";
        }
        m_TxtMode.text = "Mode " + e.mode;
        m_TxtPlayers.text = players;
        PopupGift.initPopupGift(RewardModel.parseListReward(e.aReward, true), m_RewardGroup, 60, 60, false);
    }
}
