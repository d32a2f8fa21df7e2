/*
 * Level transfer with a transfer item: the player picks the bomb (or gadget, for the gadget
 * transfer item) that gives its level and the one that takes it. onTransfer runs the caller's
 * callback and sends useItemTransLevel; the inventory popup hands the reply (66) to process, which
 * shows the changed items, the transfer items left, and closes the popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class PopupTransLevel : MonoBehaviour {
    [SerializeField] private ItemGift m_ItemFrom;
    [SerializeField] private ItemGift m_ItemTo;
    [SerializeField] private Text m_TxtNumber;
    [SerializeField] private GameObject m_GoContent;

    private int m_ItemId;
    private Action m_OnConfirm;
    private ItemModel m_From;
    private ItemModel m_To;

    private bool isGadget {
        get { return m_ItemId == ItemConsumeModel.TRANS_LEVEL_GADGET; }
    }

    public void onChooseFrom() {
        choose(delegate(ItemModel model) {
            m_From = model;
            m_ItemFrom.fillData(model.type, model.imgId, model.rank, 0, model.itemName);
        });
    }

    public void onChooseTo() {
        choose(delegate(ItemModel model) {
            m_To = model;
            m_ItemTo.fillData(model.type, model.imgId, model.rank, 0, model.itemName);
        });
    }

    private void choose(Action<ItemModel> onChosen) {
        if (isGadget) {
            PopupGadgetAll.showYourSelf(false, delegate(ItemGadgetModel model) { onChosen(model); });
        } else {
            PopupBoomAll.showYourSelf(false, delegate(BombModel model) { onChosen(model); });
        }
    }

    public void onTransfer() {
        if (m_From == null || m_To == null || m_From == m_To) {
            Util.ShowToast(isGadget ? ScriptLocalization.Haychonphukiennangcap : ScriptLocalization.Banchuachonbomnangcap, 2f);
            return;
        }
        if (m_OnConfirm != null) {
            m_OnConfirm();
        }
        Game.GetInstance().session.useItemTransLevel(m_ItemId, m_From.idItem, m_To.idItem);
    }

    public void process(List<long> rewards, int count) {
        m_TxtNumber.text = count + "";
        PopupGift.ShowPopupReward(rewards);
        onClose();
    }

    public void onClose() {
        StartCoroutine(Util.PopupScale(m_GoContent, Vector3.zero, false, new CallFunc(delegate {
            Destroy(gameObject);
        })));
    }

    void Start() {
        m_GoContent.transform.localScale = Vector3.zero;
        StartCoroutine(Util.PopupScale(m_GoContent, Vector3.one, true));
    }

    public static void showYourSelf(int itemId, long number, Action onConfirm) {
        GameObject go = Instantiate(Util.createPrefab("Prefabs/Common/PopupTransLevel")) as GameObject;
        go.transform.SetParent(Util.CanvasPopupPanel);
        PopupTransLevel popup = go.GetComponent<PopupTransLevel>();
        popup.m_ItemId = itemId;
        popup.m_OnConfirm = onConfirm;
        popup.m_TxtNumber.text = number + "";
    }
}
