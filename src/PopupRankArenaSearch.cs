/*
 * A drop-down that filters RankBoss by map type. SearchClick toggles the list and, when opening
 * it, rebuilds five entries with ids 1, 4, 7, 10 and 13 and fixed names in a pooled vertical list.
 * Picking an entry sets the label, passes a filter id to the controller, reloads its current tab
 * and closes the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class RankBossSearchTypeMap : MonoBehaviour
{
    public RankBoss controller;
    public RectTransform scrollRect;
    public RectTransform layoutRect;
    public Text nameBoss;
    private List<TypeMapRankModel> lstTypeBoss = new List<TypeMapRankModel>();
    private ItemPool poolItem;
    /// <summary>
    /// Rows are 55 units high with 5 units of spacing, and each row's click calls ItemOnClick with
    /// the row's id.
    /// </summary>
    private class ItemPool : PoolingHorVer<TypeMapRankModel>
    {
        public RankBossSearchTypeMap controller;
        public override float GetItemSize()
        {
            return 55;
        }

        public override float GetSpacing()
        {
            return 5;
        }

        public override string GetPrefabName()
        {
            return "Prefabs/RoomScene/ItemTypeMapRank";
        }

        public override void SetItemData(GameObject go, TypeMapRankModel data)
        {
            ItemTypeBossRank item = go.GetComponent<ItemTypeBossRank>();
            item.initItem(data.id,data.name);
            // Relies on controller, which Start sets after InitPool and before any data is given
            // to the pool.
            item.onClick = new CallFunc(controller.ItemOnClick,data.id);
        }
    }
	void Start ()
	{
        // The null check keeps the pool from being built twice.
        if (poolItem == null)
        {
            poolItem = new ItemPool();
            poolItem.InitPool(scrollRect, layoutRect, poolItem.VERTICAL);
            poolItem.controller = this;
        }
	}
	void Update () {

	}

    /// <summary>
    /// idItem arrives boxed from CallFunc and is cast back to int; the filter id is id*3+3, so Ice
    /// (id 4) gives 15. An id not in the list changes nothing.
    /// </summary>
    public void ItemOnClick(object idItem)
    {
        for (int i = 0; i < lstTypeBoss.Count; i++)
        {
            if (lstTypeBoss[i].id == (int) idItem)
            {
                nameBoss.text = lstTypeBoss[i].name;
                controller.idMapFillter = (int) idItem*3 + 3;
                controller.TabOnClick(controller.currTab);
                Util.hide(scrollRect.gameObject);
                break;
            }
        }
    }
    public void SearchClick()
    {
        if (!scrollRect.gameObject.activeSelf)
        {
            Util.show(scrollRect.gameObject);
            lstTypeBoss.Clear();
            // Each opening rebuilds the same five models, so the list always matches this switch.
            for (int i = 0; i < 5; i++)
            {
                TypeMapRankModel model = new TypeMapRankModel();
                model.id = i*3 + 1;
                switch (i)
                {
                    case 0:
                        model.name = "Forest";
                        break;
                    case 1:
                        model.name = "Ice";
                        break;
                    case 2:
                        model.name = "Rock";
                        break;
                    case 3:
                        model.name = "Candy";
                        break;
                    case 4:
                        model.name = "Dark";
                        break;
                }
                lstTypeBoss.Add(model);
            }
            poolItem.SetListData(lstTypeBoss,false);
        }
        else
        {
            Util.hide(scrollRect.gameObject);
        }
    }

    /// <summary>
    /// Hides the list while the left button is held on a point outside the given panel's rectangle,
    /// tested with the main camera.
    /// </summary>
    void DestroyIfClickedOutside(GameObject panel)
    {
        if (Input.GetMouseButton(0) && panel.activeSelf && !RectTransformUtility.RectangleContainsScreenPoint(panel.GetComponent<RectTransform>(), Input.mousePosition, Camera.main))
        {
            Util.hide(scrollRect.gameObject);
        }
    }
}

public class TypeMapRankModel
{
    public int id;
    public string name;
}
