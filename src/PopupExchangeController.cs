/*
 * Offers a gem exchange. Init reads the exchange type, price, value and count from a number
 * vector, fills the texts, picks a note and icon by type, and slides the content in. BuyClick
 * sends a request for the stored type. The server reply, event 71, updates the price and count,
 * sets the gem balance, and passes the remaining numbers to the reward popup. The popup stays open
 * after a purchase, so the player can buy again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupExchangeController : GameStateListener {
    public GameObject content;
    public GameObject objArrow;
    public GameObject objValue;
    public Image iconValue;
    public Image iconPrice;
    public Text value_txt;
    public Text price_txt;
    public Text count_txt;
    public Text labelNote;
    /// <summary>
    /// Set in Init. It selects both the layout and the request BuyClick sends.
    /// </summary>
    private int currType;

    /// <summary>
    /// Expects at least four numbers in the order type, price, value, count. A shorter list throws
    /// ArgumentOutOfRangeException. For example, [1, 10, 500, 3] gives type 1, price 10, value 500
    /// and count 3.
    /// </summary>
    public void Init(List<long> aNumber) {
        this.currType = (int) aNumber[0];
        int priceEx = (int) aNumber[1];
        int valueEx = (int) aNumber[2];
        int countNumber = (int) aNumber[3];

        this.value_txt.text = valueEx.ToString();
        this.price_txt.text = priceEx.ToString();
        this.count_txt.text = countNumber.ToString();

        var strExPowerGem = I2.Loc.ScriptLocalization.Bancomuonmuathemtheluc;
        var strExCoinGem = I2.Loc.ScriptLocalization.Bancomuonmuathemvang;
        var strExRefreshGateGem = I2.Loc.ScriptLocalization.DahetluotdanhhomnayBancomuonmuathemluot;
        var strExConfirmLevelGateGem = I2.Loc.ScriptLocalization.DahetluotdanhhomnayBancomuonmuathemluot;
        var strExReviveGem = I2.Loc.ScriptLocalization.Bancomuonhoisinhkhong;

        // Only types 1 and 2 keep the arrow and value visible and set an icon. All other types
        // hide them and show only the price.
        switch (this.currType) {
            case 2: // hoi the
                this.labelNote.text = strExPowerGem;
                this.iconValue.sprite = Util.createSprite("Images/Common/Icon/energy");
                break;
            case 1: // hoi vang
                this.labelNote.text = strExCoinGem;
                this.iconValue.sprite = Util.createSprite("Images/Common/Icon/gold");
                break;
            case 7: // mo moi cua ai
                this.labelNote.text = strExRefreshGateGem;
                this.objArrow.gameObject.SetActive(false);
                this.objValue.gameObject.SetActive(false);
                break;
            case 4:
            case 5:
                this.labelNote.text = strExConfirmLevelGateGem;
                this.objArrow.gameObject.SetActive(false);
                this.objValue.gameObject.SetActive(false);
                break;
            case 6: // hoi sinh
                this.labelNote.text = strExReviveGem;
                this.objArrow.gameObject.SetActive(false);
                this.objValue.gameObject.SetActive(false);
                break;
            default:
                this.objArrow.gameObject.SetActive(false);
                this.objValue.gameObject.SetActive(false);
                break;
        }
        StartCoroutine(Util.PopupMove(this.content, Vector3.zero, true, null));
    }

    public void BuyClick() {
        // Type 7 needs the gate id from another popup, found by its instance name. If that popup
        // is not open, nothing is sent.
        if (this.currType == 7) {
            var objPopupOtherGate = GameObject.Find("PopupGateBoss(Clone)");
            if (objPopupOtherGate != null)
            {
                Game.GetInstance().session.ExchangeRefeshMap(objPopupOtherGate.GetComponent<ChoseGateController>().gateId);
            }
        } else {
            Game.GetInstance().session.ExchangeGem(this.currType);
        }
    }

    public void CloseClick() {
        // The content slides 800 units down, and the object is destroyed when that move completes.
        StartCoroutine(Util.PopupMove(this.content, new Vector3(0, -800f, 0), false, new CallFunc (() => {
            Destroy(this.gameObject);
        })));
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public override void ProcessKEvent(int eventId, byte[] data) {
        base.ProcessKEvent(eventId, data);
        // The event 71 vector starts with four header numbers: the second goes to SetGem, the
        // third and fourth are the new price and count. The rest is a reward list. For example, a
        // vector of 7 numbers leaves 3 numbers for the reward popup after RemoveRange.
        if (eventId == 71) {
            com.proto.CommonVector aInt = K2Socket1.parse<com.proto.CommonVector>(data);
            int period = (int) aInt.aNumber[0];
            int actype = (int) aInt.aNumber[1];
            int price = (int) aInt.aNumber[2];
            int count = (int) aInt.aNumber[3];

            this.price_txt.text = price.ToString();
            this.count_txt.text = count.ToString();

            UserModel.getInstance().SetGem(actype);

            aInt.aNumber.RemoveRange(0, 4);
            PopupGift.ShowPopupReward(aInt.aNumber);
        }
    }
}
