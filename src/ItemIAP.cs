/*
 * Shop tile that is either a plain purchase or a monthly card. processCardMonth stores the card
 * and shows or hides the tile and its claim button from the card's flags. onBuyClick calls the buy
 * callback with m_ID unless the card is already bought. In that case, if it is not yet claimed, it
 * registers the tile with the handler and sends the claim request. Event 79 shows the reward
 * popup, marks the card claimed, redraws and unregisters. Awake is overridden with an empty body,
 * so the base Awake never runs here.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using com.proto;
using I2.Loc;

public class ItemIAP : GameStateListener {
	public delegate void ItemIAPDelegate(int id);

    [SerializeField] private Text m_TxtValue;
	[SerializeField] private Text m_TxtCost;
	[SerializeField] private Text m_TxtValueDetail;
	[SerializeField] private int m_ID;
	private ItemIAPDelegate m_BuyClickCB = null;
    public Image mButton;
    public Text txtStatus;
	public List<string> lstPriceIAP;
    CardMonthModel mCard;

    public override void ProcessKEvent (int eventId, byte[] data) {
        base.ProcessKEvent (eventId, data);
        // The mCard check keeps a plain purchase tile from reacting to this event.
        if (eventId == 79 && mCard!= null) {

            CommonVector cm = K2Socket1.parse<CommonVector>(data);
            PopupGift.ShowPopupReward(cm.aNumber, false, false);
            Debug.Log(mCard);
            mCard.receive = 1;
            processCardMonth(mCard);
            Game.GetInstance().handler.Remove(this);
        }

    }

    public void processCardMonth(CardMonthModel mCard) {
        this.mCard = mCard;
        // Any status other than 1 hides the whole tile.
        if(mCard.status == 1) {
            gameObject.SetActive(true);
            fillIAP("",(int)mCard.value);

            if(mCard.buy == 1) {
                mButton.gameObject.SetActive(true);
            } else {
                mButton.gameObject.SetActive(false);
            }
            if(mCard.receive == 1) {
                mButton.sprite = Util.createSprite("Images/Common/Button/btn_type1_2");
                string Daphanthuong = ScriptLocalization.Danhan;
                txtStatus.text = Daphanthuong;
            }else {
                mButton.sprite = Util.createSprite("Images/Common/Button/btn_type1_3");
                string NhanPhanThuong = ScriptLocalization.Nhan;
                txtStatus.text = NhanPhanThuong;
            }
        } else {
            gameObject.SetActive(false);
        }
    }
	
	public void onBuyClickCallback(ItemIAPDelegate func) {
		m_BuyClickCB = func;
	}

	public void onWebBuyPress() {
	}
	
	public void onBuyClick() {
        

		if (m_BuyClickCB != null) {
            if(mCard == null) {
                 m_BuyClickCB(m_ID);
            } else {
                if(mCard.buy == 0) {
                    m_BuyClickCB(m_ID);
                } else {
                    // A card already claimed does nothing on click.
                    if (mCard.receive == 0) {
                        Game.GetInstance().handler.Add(this);
                        Game.GetInstance().session.receiveCardMonth(mCard.id);
                    }
                }

            }
		}
	}
	
	public void fillIAP(string cost, int value) {
		// A value of zero or less, or an empty cost, leaves the old text; processCardMonth passes
		// an empty cost, so a card keeps its prefab cost text.
		if (value > 0) {
			m_TxtValue.text = value + "";
			// The detail text is optional; Unity's null check skips it when unassigned.
			if (m_TxtValueDetail) {
				m_TxtValueDetail.text = value + "";
			}
		}
		
		if (cost.Length > 0) {
			m_TxtCost.text = cost;
		}

	}

	public int ID {
		get {
			return m_ID;
		}
	}

	// Use this for initialization
	void Start () {
		
	}

    public override void Awake()
    {

    }

    // Update is called once per frame
    void Update () {
		
	}
}
