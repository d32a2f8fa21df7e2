/*
 * Tabbed shop popup. Each tag ID under m_TagsGroup has its own refresh timer, item list and set of
 * shown currencies, kept in three dictionaries that Start fills before opening the first tab.
 * Choosing a tab clears the grid, then getData shows the cached list and asks the server for a new
 * one when needed. Lists arriving in ProcessKEvent rebuild their tab's entries, but the grid is
 * redrawn only for the open tab. Tab 0 builds its list from the player's inventory and opens
 * PopupSellItem; other tabs open PopupBuyItem. Update counts each tab's refresh time down and
 * refetches a tab when its timer reaches zero.
 */
using System;
using com.proto;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class PopupShopController : GameStateListener
{
    /// <summary>
    /// Refresh info for one tab: remain and fee as sent, with -1 meaning none, and timeRefresh, a
    /// countdown seeded from remain that Update lowers.
    /// </summary>
    private class RefreshShop
    {
        public long remain;
        public long fee;
        public TimeStruct timeRefresh;

        public RefreshShop(long remain, long fee)
        {
            this.remain = remain;
            this.fee = fee;
            timeRefresh = remain;
        }
    }

    [SerializeField]
    private Transform m_TagsGroup;

    [SerializeField]
    private Transform m_MoneyGroup;
    
    [SerializeField]
    private UnityEngine.UI.Text m_TxtAutoRefresh;
    
    [SerializeField]
    private UnityEngine.UI.Text m_TxtFeeRefresh;

    [SerializeField]
    private GameObject m_GoContent;

    [SerializeField]
    private GameObject m_GoReAuto;

    [SerializeField]
    private GameObject m_GoReForce;

    [SerializeField]
    private GameObject m_GoPayOff;

    [SerializeField]
    private GridPoolGroup m_GridPool;

    /// <summary>
    /// Tag IDs, matched against TagsScript.ID of m_TagsGroup's children.
    /// </summary>
    private const int TAB_VATPHAM = 3;
    private const int TAB_THOITRANG = 204;
    private const int TAB_CHODEN = 200;
    private const int TAB_VIP = 203;
    private const int TAB_BOSS = 201;
    private const int TAB_HUYCHUONG = 202;
    private const int TAB_THANHLY = 0;

    /// <summary>
    /// Keyed by tag ID. Every key must be added in Start, because the indexers below read without
    /// checking.
    /// </summary>
    private Dictionary<int, RefreshShop> m_DictRefresh = new Dictionary<int, RefreshShop>();
    private Dictionary<int, List<object>> m_DictAdapter = new Dictionary<int, List<object>>();
    /// <summary>
    /// Currency types whose MoneyHandler counters are shown for each tab.
    /// </summary>
    private Dictionary<int, List<int>> m_DictPriceType = new Dictionary<int, List<int>>();

    /// <summary>
    /// Offscreen anchored position. Awake places the content here, Start slides it to zero, and
    /// onClose slides it back before destroying.
    /// </summary>
    private Vector2 v2_target = new Vector2(0, 640);

    /// <summary>
    /// -1 so the first tagOnClick is never skipped as a repeat.
    /// </summary>
    private int m_CurrentTag = -1;

    public PopupShopController()
    {
    }
    
    /// <summary>
    /// A repeat click on the open tab does nothing. Otherwise the tag highlights are switched and
    /// the refresh widgets redrawn before the new data is loaded.
    /// </summary>
    private void tagOnClick(int tagId)
    {
        if(m_CurrentTag == tagId)
            return;
        
        m_CurrentTag = tagId;
        
        foreach(Transform go in m_TagsGroup)
        {
            TagsScript script = go.GetComponent<TagsScript>();
            if (script.ID == m_CurrentTag) {
                script.turnOn();
            } else {
                script.turnOff();
            }
        }

        Util.hide(m_GoPayOff);
        textRefresh();
        // Cleared before new data arrives, so the previous tab's cells do not show under the new
        // tab.
        m_GridPool.setAdapter(new List<object>(), true);

        switch(tagId)
        {
            case TAB_VATPHAM: { break; }
            case TAB_THOITRANG: { break; }
            case TAB_CHODEN: { break; }
            case TAB_VIP: { break; }
            case TAB_BOSS: { break; }
            case TAB_HUYCHUONG: { break; }
            // Only tab 0 has its own setup: its entries come from the inventory, not the server.
            case TAB_THANHLY: 
            {
                Util.show(m_GoPayOff);
                adapterPayOff();
                break;
            }
        }

        getData(tagId);
    }
    
	/// <summary>
	/// Shows the cached list, then requests a new one when the timer is 0, or when it is negative
	/// and the list is empty. Example: first visit (-1, empty) requests; a revisit with a cached
	/// list and timer -1 does not; a timer counted down to 0 requests.
	/// </summary>
	public void getData(int tagId)
    {
        var r = m_DictRefresh[tagId];

        setAdapter(tagId, true);
        showMoney();

        // Tab 0 never asks the server.
        if(tagId == 0)
            return;

        if(r.timeRefresh == 0)
        {
            Game.GetInstance().mNetController.showLoadingNow();
            Game.GetInstance().session.shopGetList(tagId);
        }
        else if(r.timeRefresh < 0 && m_DictAdapter[tagId].Count <= 0)
        {
            Game.GetInstance().mNetController.showLoadingNow();
            Game.GetInstance().session.shopGetList(tagId);
        }
	}

    /// <summary>
    /// The countdown shows only when remain &gt;= 0 and the fee button only when fee &gt;= 0, so
    /// the initial -1 values hide both until a list arrives. Reads the open tab, so m_CurrentTag
    /// must already be set.
    /// </summary>
    public void textRefresh()
    {
        Util.hide(m_GoReAuto);
        Util.hide(m_GoReForce);

        var r = m_DictRefresh[m_CurrentTag];
        if(r.remain >= 0)
        {
            Util.show(m_GoReAuto);
            m_TxtAutoRefresh.text = Timer.calculatingTimeDisplay(r.timeRefresh.time, "hh/mm/ss", string.Empty, string.Empty, string.Empty);
        }

        if(r.fee >= 0)
        {
            Util.show(m_GoReForce);
            m_TxtFeeRefresh.text = r.fee + string.Empty;
        }
    }

    /// <summary>
    /// Rebuilds tab 0's list in place, in dataPayOff key order. This needs a tag with ID 0 under
    /// m_TagsGroup.
    /// </summary>
    private void adapterPayOff()
    {
        int tagId = 0;

        m_DictAdapter[tagId].Clear();
        for(int i = 0; i < DatabaseModel.getInstance().dataPayOff.Count; i ++)
        {
            int key = DatabaseModel.getInstance().dataPayOff.Keys.ElementAt(i);
            m_DictAdapter[tagId].AddRange(getPayOff(key));
        }
    }

    /// <summary>
    /// Wraps each item returned by getListItemIgnoreUsed for one key as a ShopModel with shopType
    /// 0, which ShopItemController shows as a sell entry. The price is looked up in dataPayOff by
    /// type and rank, and priceType is set to 1.
    /// </summary>
    private List<object> getPayOff(int key)
    {
        List<object> _adapters = new List<object>();
        List<ItemModel> _items = new List<ItemModel>();

        _items = UserModel.getInstance().inventory.getListItemIgnoreUsed(key);

        for(int i = 0; i < _items.Count; i ++)
        {
            ShopModel m = new ShopModel();
            m.itemModel = _items[i];
            m.shopType = 0;
            m.price = DatabaseModel.getInstance().dataPayOff[m.itemModel.type][m.itemModel.rank];
            m.priceType = 1;
            _adapters.Add(m);
        }

        return _adapters;
    }

    public void onClose()
    {
        StartCoroutine(Util.PopupMove(m_GoContent, v2_target, false, new CallFunc(delegate {
            Destroy(gameObject);
        })));
    }
        
    /// <summary>
    /// Confirms with the open tab's fee before requesting a paid refresh; the new list then comes
    /// back through ProcessKEvent.
    /// </summary>
    public void onForceRefresh()
    {
        string refreshText = I2.Loc.ScriptLocalization.Delammoicuanhang;
        string confirmText = I2.Loc.ScriptLocalization.Bancodongydung;
        string diamondText = I2.Loc.ScriptLocalization.Kimcuong;
        Util.ShowConfirm(confirmText + " " + Util.StringColor(m_DictRefresh[m_CurrentTag].fee + diamondText, "#FF0000") + " " + refreshText, new CallFunc(delegate {
            Game.GetInstance().session.forceRefreshShop(m_CurrentTag);
        }), null, "Đồng ý", "Hủy");
    }

    public override void ProcessKEvent (int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        
        switch (eventId)
        {            
            // Both events carry a shop list and are handled alike.
            case 64:
            case 65:
            {
                ProtoShopList pList = K2Socket1.parse<ProtoShopList>(data);
                int shopType = pList.shopType;

                // A fresh RefreshShop replaces the tab's timer, restarting the countdown from the
                // sent timeout.
                m_DictRefresh[shopType] = new RefreshShop(pList.timeout, pList.feeRefresh);

                m_DictAdapter[shopType].Clear();
                m_DictPriceType[shopType].Clear();
                // DIAMOND is always first in the currency set.
                m_DictPriceType[shopType].Add((int)TypeUtil.TYPE.DIAMOND);

                foreach (ProtoShop s in pList.aShop)
                {
                    ShopModel model = RewardModel.parseModelFromProtoShop(s, shopType);

                    // Entries with idItem <= 0 stay out of the grid, but their price type still
                    // counts toward the shown currencies.
                    if(model.itemModel.idItem > 0)
                    {
                        m_DictAdapter[shopType].Add(model);
                    }

                    if(!m_DictPriceType[shopType].Contains(model.priceType))
                        m_DictPriceType[shopType].Add(model.priceType);
                }

                // When DIAMOND is the only type collected, GOLD is added so at least two counters
                // show. Example: all prices DIAMOND gives {DIAMOND, GOLD}; one price of another
                // type X gives {DIAMOND, X} without GOLD.
                if(m_DictPriceType[shopType].Count <= 1)
                    m_DictPriceType[shopType].Add((int)TypeUtil.TYPE.GOLD);
                
                // setAdapter redraws only if this list belongs to the open tab, while showMoney
                // and textRefresh always redraw for the open tab.
                setAdapter(shopType, true);
                showMoney();
                textRefresh();

                break;
            }
            // the gems left after a paid refresh, sent before its list
            case K2MessageCodeDefine.GET_WALLET_MONEY:
                UserModel.getInstance().SetGem(K2Socket1.parse<CommonVector>(data).aNumber[0]);
                break;
        }
    }
    
    /// <summary>
    /// toFirst is passed on to the grid: true when a tab opens or a list arrives, false after a
    /// purchase or sale.
    /// </summary>
    private void setAdapter(int key, bool toFirst)
    {
        if(m_CurrentTag == key)
            m_GridPool.setAdapter(m_DictAdapter[key], toFirst);
    }

    /// <summary>
    /// Every counter is hidden, then those in the open tab's currency set are shown again.
    /// </summary>
    private void showMoney()
    {
        foreach (Transform t in m_MoneyGroup) {
            MoneyHandler m = t.GetComponent<MoneyHandler>();
            m.hide();

            if(m_DictPriceType[m_CurrentTag].Contains((int)m.priceType))
                m.show();
        }
    }

    public override void Awake()
    {
        base.Awake();

        // Moves the content offscreen before Start begins the slide in.
        m_GoContent.GetComponent<RectTransform>().anchoredPosition = v2_target;
    }

    private void Start ()
    {
        StartCoroutine(Util.PopupMove(m_GoContent, Vector3.zero, true, null));

        for(int i = 0; i < m_TagsGroup.childCount; i++)
        {
            TagsScript tag = m_TagsGroup.GetChild(i).GetComponent<TagsScript>();

            if(tag.ID == TAB_VATPHAM)
                tag.Label = I2.Loc.ScriptLocalization.Vatpham;
            else if(tag.ID == TAB_CHODEN)
                tag.Label = I2.Loc.ScriptLocalization.Choden;
            else if(tag.ID == TAB_THOITRANG)
                tag.Label = I2.Loc.ScriptLocalization.Thoitrang;
            else if(tag.ID == TAB_VIP)
                tag.Label = I2.Loc.ScriptLocalization.Vip;
            else if(tag.ID == TAB_BOSS)
                tag.Label = I2.Loc.ScriptLocalization.Boss;
            else if(tag.ID == TAB_HUYCHUONG)
                tag.Label = I2.Loc.ScriptLocalization.Huychuong;
            else if(tag.ID == TAB_THANHLY)
                tag.Label = I2.Loc.ScriptLocalization.Thanhly;
            
            tag.callback(delegate(int id) {
                tagOnClick(id);
            });

            // Timer and fee start at -1: nothing counts down, both refresh widgets stay hidden,
            // and getData fetches on the first visit.
            m_DictRefresh.Add(tag.ID, new RefreshShop(-1, -1));
            m_DictAdapter.Add(tag.ID, new List<object>());
            m_DictPriceType.Add(tag.ID, new List<int>{ (int)TypeUtil.TYPE.DIAMOND, (int)TypeUtil.TYPE.GOLD });
        }

        // Fills each pooled cell from its ShopModel and sets what a successful click does, with
        // data being that cell's entry.
        m_GridPool.howToUseCellData((GameObject go, object data) => {

            ShopItemController c = go.GetComponent<ShopItemController>();
            c.fillData((ShopModel) data);

            c.onClickSuccessCB(delegate {

                // Sell tab: after a sale the list is rebuilt from the inventory and redrawn at
                // shopType 0.
                if(m_CurrentTag == TAB_THANHLY)
                {
                    PopupSellItem.showYourSelf((ShopModel) data, delegate(ShopModel model) {

                        adapterPayOff();
                        setAdapter(model.shopType, false);
                    });
                }
                else
                {
                    PopupBuyItem.showYourSelf((ShopModel) data, false, delegate(ShopModel model, long number) {
                        // Stock drops only when it is at least 1, and is floored at 0. Example: 5
                        // minus 3 bought gives 2, 5 minus 7 gives 0, and 0 stays 0.
                        if(model.shopNumber >= 1)
                        {
                            model.shopNumber -= number;

                            if(model.shopNumber <= 0)
                            {
                                model.shopNumber = 0;
                            }
                        }

                        // Replaces the first entry with the same idItem, imgId and type, so the
                        // changed stock shows on redraw.
                        for(int i = 0; i < m_DictAdapter[model.shopType].Count; i ++)
                        {
                            ShopModel d = (ShopModel) m_DictAdapter[model.shopType].ElementAt(i);
                            if(model.itemModel.idItem == d.itemModel.idItem && model.itemModel.imgId == d.itemModel.imgId && model.itemModel.type == d.itemModel.type)
                            {
                                m_DictAdapter[model.shopType][i] = model;
                                break;
                            }
                        } 
                        
                        setAdapter(model.shopType, false);
                    });
                }
            });
        });

        // Must come after the dictionary setup above, because tagOnClick, textRefresh and getData
        // index the dictionaries by tag.
        tagOnClick(TAB_VATPHAM);
    }
    
    private void Update ()
    {
        // Each timer above zero is lowered by what Timer.calculatingTimePass returns for its
        // timeNow. A timer reaching zero is pinned at 0 and its tab refetched, whether or not that
        // tab is open.
        for(int i = 0; i < m_DictRefresh.Count ; i ++)
        {
            int key = m_DictRefresh.Keys.ElementAt(i);
            RefreshShop r = m_DictRefresh.Values.ElementAt(i);

            if(r.timeRefresh > 0)
            {
                long pass = Timer.calculatingTimePass(r.timeRefresh.timeNow);
                if(pass > 0)
                {
                    r.timeRefresh -= pass;

                    if(r.timeRefresh <= 0)
                    {
                        r.timeRefresh = 0;
                        getData(key);
                    }
                    
                    // Redraws the open tab's countdown whenever any timer moves.
                    textRefresh();
                }
            }
        }
    }

    /// <summary>
    /// Creates the shop under the popup canvas; Awake and Start then do all setup.
    /// </summary>
    public static void showYourSelf()
    {
        GameObject pfb = Instantiate(Util.createPrefab("Prefabs/ShopScene/PopupShop")) as GameObject;
        pfb.transform.SetParent(Util.CanvasPopupPanel);
    }
}
