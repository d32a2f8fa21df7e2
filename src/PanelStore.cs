/*
 * Runs the gem store tab: it wires each ItemIAP button, picks between a direct in-app purchase and
 * a popup of purchase options, and fills prices. Start asks the session for payment status. The
 * server's PAYMENT_IAP_ONESTORE reply fills lstValueIAP, which triggers requestIAPStore, which may
 * initialize IAPLorrarex before initUI draws the items. Other server events update the month cards
 * and the gem total.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using com.proto;
using UnityEngine.Purchasing;
using UnityEngine.Events;

public class PanelStore : GameStateListener 
{
    [SerializeField]
    private ItemIAP[] m_ItemIAP;
    /// <summary>
    /// Gem amounts from the server, indexed by ItemIAP.ID; it stays empty until
    /// PAYMENT_IAP_ONESTORE arrives, and items then show 0.
    /// </summary>
    private List<long> lstValueIAP = new List<long>();
    private List<string> lstPriceIAP = new List<string>();
    /// <summary>
    /// Read later by PopupBuy when a web option is clicked, to choose the product id in the URL.
    /// </summary>
    public int currentBuyId;
    /// <summary>
    /// Positions in m_ItemIAP of the two month-card items that PAYMENT_CARD_ONESTORE updates.
    /// </summary>
    public const int INDEX_CARD_MONTH = 6;
    public const int INDEX_CARD_MONTH_VIP = 7;

    
    public void onShow()
    {
        Util.show(gameObject);
    }
    public void onHide()
    {
        Util.hide(gameObject);
    }
    
    /// <summary>
    /// Lowercases the operator name and reports whether it contains any of six fixed substrings.
    /// </summary>
    public bool isVnOperator(string sim_name)
    {
        string[] operator_names = {"viettel", "vinaphone", "mobifone", "vietnamobile","vinafone", "mobiphone"};
        foreach (string str in operator_names)
        {
            if (sim_name.ToLower().Contains(str))
            {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// The purchase options popup handles its link entries itself; only the entry it stores in mKey
    /// gets a listener here, which starts a normal in-app purchase for the gem package at index id.
    /// </summary>
    public void showPopupWeb(int id)
    {
        UnityEngine.Object pr_popup = Util.createPrefab("Prefabs/ShopIAP/PopupBuy");
        GameObject go_popup = Instantiate(pr_popup) as GameObject;
        go_popup.transform.parent = Util.CanvasPopupPanel;
        go_popup.GetComponent<PopupBuy>().initData(this);
        go_popup.GetComponent<PopupBuy>().mKey.btn.onClick.AddListener (delegate {
            IAPLorrarex.getInstance().onPaySuccessCallback(delegate (string productId, string receipt, int itemId) {
                CBEventIAPSuccess(receipt, itemId);
            });
            IAPLorrarex.getInstance().BuyProductID(IAPLorrarex.PRODUCT_PACKAGE_GEM[id]);
        });
    }
    /// <summary>
    /// The success callback is registered before the purchase starts, so a completed payment
    /// forwards its receipt and item id to the server.
    /// </summary>
    public void buyIAP(int id)
    {
        IAPLorrarex.getInstance().onPaySuccessCallback(delegate (string productId, string receipt, int itemId) {
            CBEventIAPSuccess(receipt, itemId);
        });
        IAPLorrarex.getInstance().BuyProductID (IAPLorrarex.PRODUCT_PACKAGE_GEM[id]);
    }

    /// <summary>
    /// The options popup appears only for Vietnamese, above level 2, on a matching operator, and
    /// when lstShowBuy has entries and the user is not submitting; every other case buys directly.
    /// </summary>
    private void itemIAPClick(int id)
    {
        if(I2.Loc.LocalizationManager.CurrentLanguage == "Vietnamese")
        {
            if(UserModel.getInstance().mLevel.currLevel > 2 && isVnOperator(GGHttpRequest.GetNetworkOperatorName()))
            {
                if (UserModel.getInstance().submitting || UserModel.getInstance().lstShowBuy.Keys.Count == 0) {
                    buyIAP(id);
                } else {
                    showPopupWeb(id);
                }
            }
            else
            {
                buyIAP(id);
            }
        }
        else
        {
            buyIAP(id);
        }
        // Assigned after the popup is built, but PopupBuy reads it only when an option is clicked,
        // so the value is set by then.
        currentBuyId = id;
    }
    
    private void CBEventIAPSuccess(string receipt, int id)
    {
        Game.GetInstance().session.PayIAP(receipt, id);
		
    }

    /// <summary>
    /// The CP_CODE ending in "77" with Vietnamese skips store initialization. On an initialization
    /// failure a confirm dialog offers a retry that calls this method again.
    /// </summary>
    public void requestIAPStore()
    {
        Debug.Log ("a " + BemConstants.CP_CODE);
        if (BemConstants.CP_CODE.EndsWith ("77") && I2.Loc.LocalizationManager.CurrentLanguage == "Vietnamese") {
            initUI();
        } else if (!IAPLorrarex.getInstance().IsInitialized()){
            Game.GetInstance().mNetController.showLoadingNow();
            IAPLorrarex.getInstance().InitializePurchasing(delegate (bool status){
                Game.GetInstance().mNetController.hiddenLoading();
                if (status) {
                    initUI();
                } else {
                    string temp = I2.Loc.ScriptLocalization.KhongthelaydanhsachIPA;
                    string temp2 = I2.Loc.ScriptLocalization.Thulai;
                    Util.ShowConfirm(temp, new CallFunc(delegate() {
                        requestIAPStore();
                    }) ,null, temp2, "Hủy");
                }
            });
        }
        else
        {
            initUI();
        }
    }

    /// <summary>
    /// Despite its name, registers itemIAPClick as the buy handler on every ItemIAP, the month
    /// cards included.
    /// </summary>
    public void initCardMonth()
    {
        for (int i = 0; i < m_ItemIAP.Length; i++)
        {
            ItemIAP item = m_ItemIAP[i];
            item.onBuyClickCallback(itemIAPClick);
        }
    }
    /// <summary>
    /// Items that skip the store show an empty price and the server value. Otherwise the item ID
    /// indexes products.all, and the price is the localized price re-printed as a float followed by
    /// the ISO code, so 0.99 and USD give "0.99USD".
    /// </summary>
    public void initUI()
    {
        for (int i = 0; i < m_ItemIAP.Length; i++)
        {
            ItemIAP item = m_ItemIAP[i];
            if (BemConstants.CP_CODE.EndsWith("77") || IAPLorrarex.getInstance().m_StoreController == null || IAPLorrarex.getInstance().m_StoreController.products.all.Length == 0) {
                if (I2.Loc.LocalizationManager.CurrentLanguage == "Vietnamese") {
                    string price = String.Empty;
                    int value = 0;
                    if (lstValueIAP.Count > item.ID) {
                        value = (int) lstValueIAP[item.ID];
                    }
                    item.fillIAP(price, value);
                    item.lstPriceIAP = lstPriceIAP;
                    continue;
                    
                }
            }
            Product p = IAPLorrarex.getInstance().m_StoreController.products.all[item.ID];
            string priceIAP = float.Parse(p.metadata.localizedPrice.ToString())
                .ToString() + p.metadata.isoCurrencyCode;
            int valueIAP = 0;
            if (lstValueIAP.Count > item.ID)
            {
                valueIAP = (int)lstValueIAP[item.ID];
            }
            item.fillIAP(priceIAP, valueIAP);
            item.lstPriceIAP = lstPriceIAP;
        }
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        if (eventId == (int)PROTOCOL.PAYMENT_IAP_ONESTORE)
        {
            // Each of the first two vectors has its leading number removed; the rest of the second
            // vector become the per-item gem values, and the store is then requested.
            ListCommonVector mData = K2Socket1.parse<ListCommonVector>(data);
            if (mData.aVector.Count >= 2)
            {
                CommonVector v1 = mData.aVector[0];
                CommonVector v2 = mData.aVector[1];
                long gemMe = v1.aNumber[0];
                v1.aNumber.RemoveAt(0);
                long moneyMe = v2.aNumber[0];
                v2.aNumber.RemoveAt(0);
                lstValueIAP = new List<long>();
                for (int i = 0; i < v2.aNumber.Count; i++)
                {
                    lstValueIAP.Add(v2.aNumber[i]);
                }
                requestIAPStore();
            }
        }
        else if (eventId == (int)PROTOCOL.PAYMENT_CARD_ONESTORE) {
            // Vector 0 feeds the month card and vector 1 the VIP month card; numbers 0, 1, 3 and 4
            // are read, so each vector needs at least five.
            ListCommonVector mData = K2Socket1.parse<ListCommonVector>(data);
            CommonVector v = mData.aVector[0];
           
            UserModel.getInstance().mCardMonth.id = 0;
            UserModel.getInstance ().mCardMonth.status = (int)v.aNumber [0];
            UserModel.getInstance ().mCardMonth.value = (int)v.aNumber [1];
            UserModel.getInstance ().mCardMonth.buy = (int)v.aNumber [3];
            UserModel.getInstance ().mCardMonth.receive = (int)v.aNumber [4];
			Debug.Log ("Status_1===>"+UserModel.getInstance().mCardMonth.status);
            m_ItemIAP[INDEX_CARD_MONTH].processCardMonth (UserModel.getInstance().mCardMonth);
            v = mData.aVector[1];
            UserModel.getInstance().mCardMonthVip.id = 1;
            UserModel.getInstance ().mCardMonthVip.status = (int)v.aNumber [0];
            UserModel.getInstance ().mCardMonthVip.value = (int)v.aNumber [1];
            UserModel.getInstance ().mCardMonthVip.buy = (int)v.aNumber [3];
            UserModel.getInstance ().mCardMonthVip.receive = (int)v.aNumber [4];
			Debug.Log ("Status_2===>"+UserModel.getInstance().mCardMonthVip.status);
            m_ItemIAP[INDEX_CARD_MONTH_VIP].processCardMonth (UserModel.getInstance().mCardMonthVip);
        }
        else if (eventId == (int)PROTOCOL.PAYMENT_CHANGE || eventId == (int)PROTOCOL.PAYMENT_RECEIVE_CARD) {
            // aNumber[0] is the new gem total and aNumber[1] the amount added, so [1500, 100] sets
            // 1500 gems and toasts "+100" with the localized word.
            CommonVector mData = K2Socket1.parse<CommonVector>(data);
            UserModel.getInstance().SetGem(mData.aNumber[0]);
            string word = I2.Loc.ScriptLocalization.Kimcuong;
            Util.ShowToast("+" + mData.aNumber[1].ToString() + word, 2);
        }
        else if (eventId == (int)PROTOCOL.PAYMENT_RECEIVE_HISTORY) {
            ProtoListTopupHistory mData = K2Socket1.parse<ProtoListTopupHistory>(data);
        }
    }

	// Use this for initialization
	void Start () {
        Game.GetInstance().session.PayStatus();
        initCardMonth();
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
