/*
 * Displays one clan war reward entry: description, remaining over total count, the reward icons
 * and, when it can still be handed out, a give button. The give action goes to the giveCB
 * callback, and InfoGift opens a popup listing the members stored in the model.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemRewardWarClan : MonoBehaviour {

    public Text descr;
    public Text status;
    public Transform layoutReward;
    public GameObject give_btn;
    private RewardWarClanModel model;

    public CallFunc giveCB;

    public ItemRewardWarClan() {

    }

    /// <summary>
    /// Must run before InfoGift, which reads the stored model.
    /// </summary>
    public void Init(RewardWarClanModel data) {
        model = data;
        descr.text = data.descr;
        string txt = I2.Loc.ScriptLocalization.Soluong;

        status.text = txt + data.numberAvailable + "/" + data.totalNumber;
        // With no give button the reward strip widens to 858 so the icons fill the row; with the
        // button it narrows to 670 to make room. Types other than DUCHAU or THIEN_TAI with stock
        // left keep the previous state.
        if (data.type == PopupGiftWarClan.DUCHAU || data.numberAvailable == 0) {
            Util.hide(give_btn);
            layoutReward.GetComponent<RectTransform>().sizeDelta = new Vector2(858,110);

        }
        else if ( data.type == PopupGiftWarClan.THIEN_TAI && data.numberAvailable > 0) {
            Util.show(give_btn);
            layoutReward.GetComponent<RectTransform>().sizeDelta = new Vector2(670, 110);

        }
        // Reward icons are laid out in layoutReward at 100 by 100.
        PopupGift.initPopupGift(data.lstReward,layoutReward,100,100,false);
    }

    void Start () {
	
	}
	

	void Update () {
	
	}

    public void GiveClick() {
        if (giveCB != null) {
            giveCB.execute();
        }
    }

    /// <summary>
    /// Opens the statistics popup under the shared popup canvas and passes it the reward's
    /// dsMember.
    /// </summary>
    public void InfoGift()
    {
        Object popup = Util.createPrefab("Prefabs/ClanScene/PopupStatisticaGiftlWarClan");
        GameObject go = (GameObject)Instantiate(popup);
        go.transform.SetParent(Util.CanvasPopupPanel);
        go.GetComponent<PopupStatisticaGiftlWarClan>().InitPopup(model.dsMember);
    }
}
