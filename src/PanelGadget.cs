/*
 * The gadget tab of the equipment popup: the four gadget slots. showYourself shows and refills
 * them; a slot change goes to the callback set by onSlotChangeCallback and a gadget upgrade to
 * gadgetUpgradeCB.
 */
using System;
using UnityEngine;

public class PanelGadget : MonoBehaviour {
    public CallFunc gadgetUpgradeCB;

    [SerializeField] private SlotGadget[] m_Slots;

    private Action m_SlotChangeCB;

    void Awake() {
        for (int i = 0; i < m_Slots.Length; i++) {
            m_Slots[i].onChangeCallback(onSlotChange);
            m_Slots[i].gadgetUpgradeSuccessCB = new CallFunc(delegate {
                if (gadgetUpgradeCB != null) {
                    gadgetUpgradeCB.execute();
                }
            });
        }
    }

    public void showYourself() {
        Util.show(gameObject);
        for (int i = 0; i < m_Slots.Length; i++) {
            m_Slots[i].fillData();
        }
    }

    public void hideYourself() {
        Util.hide(gameObject);
    }

    public void onSlotChangeCallback(Action cb) {
        m_SlotChangeCB = cb;
    }

    private void onSlotChange() {
        if (m_SlotChangeCB != null) {
            m_SlotChangeCB();
        }
    }
}
