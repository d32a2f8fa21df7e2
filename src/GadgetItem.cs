/*
 * One gadget cell of the gadget lists: icon, border, level and a highlight on the gadget being
 * upgraded. onClick hands the gadget to the callback set by onClickCallback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GadgetItem : BaseItemUI {
    [SerializeField] private Text m_TxtLevel;
    [SerializeField] private GameObject m_GoFocus;

    private ItemGadgetModel m_Model;
    private Action<ItemGadgetModel> m_ClickCB;

    public void fillData(ItemGadgetModel model, bool isFocus = false) {
        m_Model = model;
        setItemAllTexture(RewardModel.ITEM_GADGET, model.imgId, model.rank);
        m_TxtLevel.text = "Lv." + model.Level;
        if (isFocus) {
            Util.show(m_GoFocus);
        } else {
            Util.hide(m_GoFocus);
        }
    }

    public void onClickCallback(Action<ItemGadgetModel> cb) {
        m_ClickCB = cb;
    }

    public void onClick() {
        if (m_ClickCB != null && m_Model != null) {
            m_ClickCB(m_Model);
        }
    }
}
