/*
 * The slot machine. On opening it asks for its status (231, aNumber [jackpot]); onPlay bets the
 * amount typed in (232, answered with the three symbols then the reward list: the symbols are
 * drawn and the rewards shown); onTop asks for the top winners (233, aString one line each).
 */
using UnityEngine;
using UnityEngine.UI;
using com.proto;

public class SlotMachineScript : GameStateListener {
    [SerializeField] private Text m_TxtJackpot;
    [SerializeField] private InputField m_IpBet;
    [SerializeField] private Image[] m_ImgSlots;
    [SerializeField] private Text m_TxtTop;

    void Start() {
        Game.GetInstance().session.slotMachineStatus();
    }

    public void onPlay() {
        long bet;
        if (long.TryParse(m_IpBet.text, out bet) && bet > 0) {
            Game.GetInstance().session.slotMachinePlay(bet);
        } else {
            Util.ShowToast(I2.Loc.ScriptLocalization.Banchuanhapsoluong, 2f);
        }
    }

    public void onTop() {
        Game.GetInstance().session.slotMachineTop();
    }

    public void onClose() {
        Destroy(gameObject);
    }

    public override void ProcessKEvent(int eventId, byte[] data) {
        base.ProcessKEvent(eventId, data);
        if (eventId == 231) {
            m_TxtJackpot.text = K2Socket1.parse<CommonVector>(data).aNumber[0] + "";
        } else if (eventId == 232) {
            CommonVector result = K2Socket1.parse<CommonVector>(data);
            for (int i = 0; i < 3 && i < m_ImgSlots.Length; i++) {
                m_ImgSlots[i].sprite = Util.createSpriteItemSlotMachine((int)result.aNumber[i]);
            }
            PopupGift.ShowPopupReward(result.aNumber.GetRange(3, result.aNumber.Count - 3));
            Game.GetInstance().session.slotMachineStatus();
        } else if (eventId == 233) {
            m_TxtTop.text = string.Join("\n", K2Socket1.parse<CommonVector>(data).aString.ToArray());
        }
    }

    public static void showYourSelf() {
        GameObject go = Instantiate(Util.createPrefab("Prefabs/Common/SlotMachine")) as GameObject;
        go.transform.SetParent(Util.CanvasPopupPanel);
    }
}
