/*
 * Shared part of the list pools PoolingHorVer and PoolingGrid (plain objects owned by a popup).
 * InitPool gives the layout the items go under; SetListData makes one item per model from the
 * prefab at GetPrefabName (reusing the items it already has), places it, hands it to SetItemData
 * and removes the items left over from a longer list.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class PoolingBase<T> {
    public int VERTICAL = 0;

    protected Transform m_Layout;
    protected List<GameObject> m_Items = new List<GameObject>();

    public abstract string GetPrefabName();
    public abstract void SetItemData(GameObject go, T data);
    protected abstract Vector2 GetItemPosition(int index);

    public void SetListData(List<T> data, bool resetPos = true) {
        for (int i = 0; i < data.Count; i++) {
            if (i >= m_Items.Count) {
                m_Items.Add(PoolGroup.createCell((GameObject)Util.createPrefab(GetPrefabName()), m_Layout));
            }
            GameObject item = m_Items[i];
            Util.show(item);
            item.GetComponent<RectTransform>().anchoredPosition = GetItemPosition(i);
            SetItemData(item, data[i]);
        }
        while (m_Items.Count > data.Count) {
            GameObject last = m_Items[m_Items.Count - 1];
            m_Items.RemoveAt(m_Items.Count - 1);
            Util.hide(last);
            Object.Destroy(last);
        }
        if (resetPos) {
            m_Layout.localPosition = Vector3.zero;
        }
    }
}
