/*
 * One equipment cell (costume, bomb, hero, pet, UFO or title): icon, border, level and the in-use
 * mark. onClick hands the item to onClickCB.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseItemEquip : BaseItemUI {
    public delegate void BaseItemEquipDelegate(ItemModel item);

    public BaseItemEquipDelegate onClickCB;

    [SerializeField] protected Text m_TxtName;
    [SerializeField] protected GameObject m_GoUsing;

    protected ItemModel m_Model;

    public virtual void InitData(ItemModel model, bool showUsing) {
        m_Model = model;
        setItemAllTexture(model.type, model.imgId, model.rank);
        m_TxtName.text = model.itemName;
        setUsing(showUsing && model.checkUsing());
    }

    public void InitSymbol(SymbolModel model) {
        m_Model = null;
        m_ImgItem.sprite = Util.createSpriteSymbol(model.id);
        m_TxtName.text = model.name;
        setUsing(model.checkUsing());
    }

    protected void setUsing(bool isUsing) {
        if (isUsing) {
            Util.show(m_GoUsing);
        } else {
            Util.hide(m_GoUsing);
        }
    }

    public void onClick() {
        if (onClickCB != null) {
            onClickCB(m_Model);
        }
    }
}
