/*
 * Daily sign-in rewards. fillData asks for the sign-in status (117, aNumber [days signed in,
 * received today (0/1)]); onReceive takes today's reward (118, answered with the reward list,
 * which is shown) and asks for the status again.
 */
using UnityEngine;
using UnityEngine.UI;
using com.proto;

public class PopupSigninForRewards : GameStateListener {
    [SerializeField] private Text m_TxtDays;
    [SerializeField] private GameObject m_GoReceive;
    [SerializeField] private GameObject m_GoContent;

    public void fillData() {
        Game.GetInstance().session.getSigininReward(true);
    }

    public void onReceive() {
        Game.GetInstance().session.getSigininReward(false);
    }

    public void onClose() {
        StartCoroutine(Util.PopupScale(m_GoContent, Vector3.zero, false, new CallFunc(delegate {
            Destroy(gameObject);
        })));
    }

    public override void ProcessKEvent(int eventId, byte[] data) {
        base.ProcessKEvent(eventId, data);
        if (eventId == 117) {
            CommonVector status = K2Socket1.parse<CommonVector>(data);
            m_TxtDays.text = status.aNumber[0] + "";
            if (status.aNumber[1] == 0) {
                Util.show(m_GoReceive);
            } else {
                Util.hide(m_GoReceive);
            }
        } else if (eventId == 118) {
            PopupGift.ShowPopupReward(K2Socket1.parse<CommonVector>(data).aNumber);
            fillData();
        }
    }
}
