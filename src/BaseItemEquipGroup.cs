/*
 * One row of the equipment lists. A row with a barrier is a section header that shows only its
 * title. Any other row makes one cell per item, title or UFO of its EquipModel: a cell click picks
 * that item and goes to onClickCB (onSymbolClickCB for titles, onUFOClickCB for UFOs). The buy,
 * upgrade and star buttons act on the picked item, the first one until another is clicked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BaseItemEquipGroup : MonoBehaviour {
    public BaseItemEquip.BaseItemEquipDelegate onClickCB;
    public BaseItemEquip.BaseItemEquipDelegate onBuyHeroCB;
    public BaseItemEquip.BaseItemEquipDelegate onUpgradeCB;
    public BaseItemEquip.BaseItemEquipDelegate onUpgradeStarPetCB;
    public Action<SymbolModel> onSymbolClickCB;
    public Action<UFOModel> onUFOClickCB;

    [SerializeField] private Text m_TxtBarrier;
    [SerializeField] private Transform m_ItemGroup;
    [SerializeField] private GameObject m_ItemPrefab;

    private List<GameObject> m_Cells = new List<GameObject>();
    private ItemModel m_Selected;

    public void fillData(EquipModel model) {
        foreach (GameObject go in m_Cells) {
            Destroy(go);
        }
        m_Cells.Clear();
        m_Selected = null;
        Util.hide(m_ItemPrefab);

        bool isHeader = !string.IsNullOrEmpty(model.barrier);
        m_TxtBarrier.text = isHeader ? model.barrier : string.Empty;
        if (isHeader) {
            Util.hide(m_ItemGroup.gameObject);
            return;
        }
        Util.show(m_ItemGroup.gameObject);

        foreach (ItemModel item in model.lstItemModel) {
            ItemModel m = item;
            if (m_Selected == null) {
                m_Selected = m;
            }
            BaseItemEquip cell = createCell();
            cell.InitData(m, true);
            cell.onClickCB = delegate(ItemModel clicked) {
                m_Selected = m;
                if (onClickCB != null) {
                    onClickCB(m);
                }
            };
        }
        foreach (SymbolModel symbol in model.lstSymbolModel) {
            SymbolModel s = symbol;
            BaseItemEquip cell = createCell();
            cell.InitSymbol(s);
            cell.onClickCB = delegate(ItemModel clicked) {
                if (onSymbolClickCB != null) {
                    onSymbolClickCB(s);
                }
            };
        }
        foreach (UFOModel ufo in model.lstUFOModel) {
            UFOModel u = ufo;
            BaseItemEquip cell = createCell();
            cell.InitData(u, false);
            cell.onClickCB = delegate(ItemModel clicked) {
                if (onUFOClickCB != null) {
                    onUFOClickCB(u);
                }
            };
        }
    }

    private BaseItemEquip createCell() {
        GameObject go = PoolGroup.createCell(m_ItemPrefab, m_ItemGroup);
        m_Cells.Add(go);
        return go.GetComponent<BaseItemEquip>();
    }

    public void BuyHeroClick() {
        if (onBuyHeroCB != null && m_Selected != null) {
            onBuyHeroCB(m_Selected);
        }
    }

    public void UpgradeClick() {
        if (onUpgradeCB != null && m_Selected != null) {
            onUpgradeCB(m_Selected);
        }
    }

    public void UpgradeStarPetClick() {
        if (onUpgradeStarPetCB != null && m_Selected != null) {
            onUpgradeStarPetCB(m_Selected);
        }
    }
}
