/*
 * The lucky spin (kept and shown again by its opener). fillData asks for the spin status (110,
 * aNumber [spins left, lucky stars]; the top bar shows the stars); onSpin spins (111) and
 * onExchangeStar trades stars for a prize (112); both are answered with the reward list, which is
 * shown, and the status is asked for again.
 */
using UnityEngine;
using UnityEngine.UI;
using com.proto;

public class PopupLuckySpin : GameStateListener {
    [SerializeField] private Text m_TxtSpin;

    public void fillData() {
        Game.GetInstance().session.GetSpinstt();
    }

    public void onSpin() {
        Game.GetInstance().session.Spin();
    }

    public void onExchangeStar(int id) {
        Game.GetInstance().session.ExchangeStar(id);
    }

    public void onClose() {
        Util.hide(gameObject);
    }

    public override void ProcessKEvent(int eventId, byte[] data) {
        base.ProcessKEvent(eventId, data);
        if (eventId == 110) {
            CommonVector status = K2Socket1.parse<CommonVector>(data);
            m_TxtSpin.text = status.aNumber[0] + "";
            UserModel.getInstance().starLucky = status.aNumber[1];
        } else if (eventId == 111 || eventId == 112) {
            PopupGift.ShowPopupReward(K2Socket1.parse<CommonVector>(data).aNumber, false, true);
            fillData();
        }
    }
}
