/*
 * Buy popup of the shop and of hero unlocking. It shows the item, its price and the amount to
 * buy (always one for a hero); onMore / onLess change the amount within the stock. onBuy checks
 * the player's gold or gems, then sends shopBuyItem (a hero: unlockCharacter); the reply (62 or 67, the reward
 * list with the new totals) updates the player, runs the caller's callback with the amount and closes the popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using com.proto;

public class PopupBuyItem : GameStateListener {
    [SerializeField] private Text m_TxtName;
    [SerializeField] private Text m_TxtNumber;
    [SerializeField] private Text m_TxtPrice;
    [SerializeField] private Image m_ImgPriceType;
    [SerializeField] private ItemGift m_ItemGift;
    [SerializeField] private GameObject m_GoContent;

    private ShopModel m_Model;
    private bool m_IsHeroUnlock;
    private long m_Number = 1;
    private Action<ShopModel, long> m_OnBought;

    public void fillData(ShopModel item, bool isHeroUnlock) {
        m_Model = item;
        m_IsHeroUnlock = isHeroUnlock;
        ItemModel m = item.itemModel;
        m_TxtName.text = m.itemName;
        m_ItemGift.fillData(m.type, m.imgId, m.rank);
        m_ImgPriceType.sprite = Util.createPriceType(item.priceType);
        showNumber();
    }

    private void showNumber() {
        m_TxtNumber.text = m_Number + "";
        m_TxtPrice.text = (m_Model.price * m_Number) + "";
    }

    public void onMore() {
        // A stock of zero or less means no limit.
        if (m_IsHeroUnlock || (m_Model.shopNumber > 0 && m_Number >= m_Model.shopNumber)) {
            return;
        }
        m_Number++;
        showNumber();
    }

    public void onLess() {
        if (m_Number > 1) {
            m_Number--;
            showNumber();
        }
    }

    public void onBuy() {
        long cost = m_Model.price * m_Number;
        if (m_Model.priceType == (int)TypeUtil.TYPE.GOLD && UserModel.getInstance().getGold() < cost) {
            Util.ShowToast(ScriptLocalization.Bankhongduvang, 2f);
            return;
        }
        if (m_Model.priceType == (int)TypeUtil.TYPE.DIAMOND && UserModel.getInstance().getGem() < cost) {
            Util.ShowToast(ScriptLocalization.Bankhongdukimcuong, 2f);
            return;
        }
        if (m_IsHeroUnlock) {
            Game.GetInstance().session.unlockCharacter(m_Model.itemModel.idItem);
        } else {
            Game.GetInstance().session.shopBuyItem(m_Model.shopType, m_Model.itemModel.type, m_Model.itemModel.idItem, m_Number);
        }
    }

    public void onClose() {
        StartCoroutine(Util.PopupScale(m_GoContent, Vector3.zero, false, new CallFunc(delegate {
            Destroy(gameObject);
        })));
    }

    public override void ProcessKEvent(int eventId, byte[] data) {
        base.ProcessKEvent(eventId, data);
        if (eventId == 62 || (eventId == 67 && m_IsHeroUnlock)) {
            CommonVector vector = K2Socket1.parse<CommonVector>(data);
            RewardModel.parseListReward(vector.aNumber);
            Util.ShowToast(ScriptLocalization.Muathanhcong, 2f);
            if (m_OnBought != null) {
                m_OnBought(m_Model, m_Number);
            }
            onClose();
        }
    }

    void Start() {
        m_GoContent.transform.localScale = Vector3.zero;
        StartCoroutine(Util.PopupScale(m_GoContent, Vector3.one, true));
    }

    public static void showYourSelf(ShopModel item, bool isHeroUnlock, Action<ShopModel, long> onBought) {
        GameObject go = Instantiate(Util.createPrefab("Prefabs/ShopScene/PopupBuyItem")) as GameObject;
        go.transform.SetParent(Util.CanvasPopupPanel);
        PopupBuyItem popup = go.GetComponent<PopupBuyItem>();
        popup.fillData(item, isHeroUnlock);
        popup.m_OnBought = onBought;
    }
}
