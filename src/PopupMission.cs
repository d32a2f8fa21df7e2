/*
 * The missions. On opening it asks for them (100); each is a CommonVector: aNumber [id, progress,
 * goal, status (0 under way, 1 done, 2 taken)], aString [title]. onReceive takes a done mission's
 * reward (102, answered with the reward list, which is shown) and asks for the missions again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.proto;

public class PopupMission : GameStateListener {
    public const int STT_DONE = 1;
    public const int STT_TAKEN = 2;

    [SerializeField] private VerticalPoolGroup m_PoolMission;

    private List<CommonVector> m_Missions = new List<CommonVector>();

    void Start() {
        m_PoolMission.howToUseCellData(delegate(GameObject go, object data) {
            CommonVector mission = (CommonVector)data;
            string state = mission.aNumber[3] == STT_DONE ? I2.Loc.ScriptLocalization.Nhan : mission.aNumber[3] == STT_TAKEN ? I2.Loc.ScriptLocalization.Danhan : string.Empty;
            go.GetComponentInChildren<Text>().text = mission.aString[0] + " " + mission.aNumber[1] + "/" + mission.aNumber[2] + " " + state;
        });
        Game.GetInstance().session.GetInfoMission();
    }

    public void onReceive(int index) {
        Game.GetInstance().session.ReceiveMission((int)m_Missions[index].aNumber[0]);
    }

    public void onClose() {
        Destroy(gameObject);
    }

    public override void ProcessKEvent(int eventId, byte[] data) {
        base.ProcessKEvent(eventId, data);
        if (eventId == 100) {
            m_Missions = K2Socket1.parse<ListCommonVector>(data).aVector;
            m_PoolMission.setAdapter(new List<object>(m_Missions.ToArray()), true);
        } else if (eventId == 102) {
            PopupGift.ShowPopupReward(K2Socket1.parse<CommonVector>(data).aNumber);
            Game.GetInstance().session.GetInfoMission();
        }
    }
}
