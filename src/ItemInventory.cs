/*
 * One inventory cell: icon, border and mask from the item, its count when above zero, its name
 * when asked for, and the in-use mark when asked for and the item is equipped. A short click (or
 * onClick from a button) hands the item to the callback set by onClickCallBack.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ItemInventory : ItemEventTrigger {
    [SerializeField] private Text m_TxtQty;
    [SerializeField] private Text m_TxtName;
    [SerializeField] private GameObject m_GoUsing;
    [SerializeField] private GameObject m_GoPointCenter;

    private ItemModel m_Model;
    private Action<ItemModel> m_ClickCB;

    void Awake() {
        onTriggerClickCallback(onClick);
    }

    public void fillData(ItemModel model, bool showName = false, bool showUsing = false) {
        m_Model = model;
        setItemAllTexture(model.type, model.imgId, model.rank);
        if (model.number > 0) {
            Util.show(m_TxtQty.gameObject);
            m_TxtQty.text = model.number + "";
        } else {
            Util.hide(m_TxtQty.gameObject);
        }
        if (showName) {
            Util.show(m_TxtName.gameObject);
            m_TxtName.text = model.itemName;
        } else {
            Util.hide(m_TxtName.gameObject);
        }
        if (showUsing && model.checkUsing()) {
            Util.show(m_GoUsing);
        } else {
            Util.hide(m_GoUsing);
        }
    }

    public void onClickCallBack(Action<ItemModel> cb) {
        m_ClickCB = cb;
    }

    public void onClick() {
        if (m_ClickCB != null && m_Model != null) {
            m_ClickCB(m_Model);
        }
    }

    public Vector3 CenterWorldPos {
        get {
            return m_GoPointCenter.transform.position;
        }
    }
}
