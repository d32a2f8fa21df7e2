/*
 * A bomb cell of the bomb lists. FocusItem marks it as the chosen bomb and clears the mark on the
 * other bomb cells of the same list.
 */
using UnityEngine;

public class ItemBoomEquipController : BaseItemEquip {
    [SerializeField] private GameObject m_GoFocus;

    public override void InitData(ItemModel model, bool showUsing) {
        base.InitData(model, showUsing);
        Util.hide(m_GoFocus);
    }

    public void FocusItem() {
        foreach (Transform t in transform.parent) {
            ItemBoomEquipController item = t.GetComponent<ItemBoomEquipController>();
            if (item != null && item != this) {
                Util.hide(item.m_GoFocus);
            }
        }
        Util.show(m_GoFocus);
    }
}
