/*
 * Shared part of the list groups VerticalPoolGroup, HorizontalPoolGroup and GridPoolGroup (the
 * component on a list). The owner says how to bind a cell (howToUseCellData), and optionally which
 * prefab (howToUseCellPrefab, else the first one) and size (howToUseCellSize) each index takes.
 * setAdapter then makes one cell per model under this object, reusing the cells it has when their
 * prefab matches, and removes the rest. Every cell is built and shown, so the scroll calls have
 * nothing to bring into view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PoolGroup : MonoBehaviour {
    [SerializeField] protected GameObject m_CellPrefab;
    [SerializeField] protected GameObject[] m_CellPrefabs;

    private Action<GameObject, object> m_CellData;
    private Func<int, GameObject> m_CellPrefabPicker;
    private Func<int, Vector2> m_CellSize;

    private List<object> m_Data = new List<object>();
    private List<GameObject> m_Cells = new List<GameObject>();
    private List<GameObject> m_CellSources = new List<GameObject>();

    void Awake() {
        hideTemplate(m_CellPrefab);
        if (m_CellPrefabs != null) {
            foreach (GameObject go in m_CellPrefabs) {
                hideTemplate(go);
            }
        }
    }

    // A template that sits in the list itself (not a prefab asset) is never shown.
    private void hideTemplate(GameObject go) {
        if (go != null && go.transform.parent != null) {
            Util.hide(go);
        }
    }

    public void howToUseCellData(Action<GameObject, object> bind) {
        m_CellData = bind;
    }

    public void howToUseCellPrefab(Func<int, GameObject> pick) {
        m_CellPrefabPicker = pick;
    }

    public void howToUseCellSize(Func<int, Vector2> size) {
        m_CellSize = size;
    }

    public GameObject getCellPrefab(int i) {
        if (m_CellPrefabs != null && i < m_CellPrefabs.Length) {
            return m_CellPrefabs[i];
        }
        return m_CellPrefab;
    }

    public object getCellData(int index) {
        return m_Data[index];
    }

    public void setAdapter(List<object> data, bool toFirst = false) {
        m_Data = new List<object>(data);
        for (int i = 0; i < m_Data.Count; i++) {
            GameObject prefab = m_CellPrefabPicker != null ? m_CellPrefabPicker(i) : getCellPrefab(0);
            if (i < m_Cells.Count && m_CellSources[i] != prefab) {
                Util.hide(m_Cells[i]);
                Destroy(m_Cells[i]);
                m_Cells[i] = createCell(prefab, transform);
                m_CellSources[i] = prefab;
            }
            if (i >= m_Cells.Count) {
                m_Cells.Add(createCell(prefab, transform));
                m_CellSources.Add(prefab);
            }
            GameObject cell = m_Cells[i];
            Util.show(cell);
            if (m_CellSize != null) {
                cell.GetComponent<RectTransform>().sizeDelta = m_CellSize(i);
            }
            if (m_CellData != null) {
                m_CellData(cell, m_Data[i]);
            }
        }
        while (m_Cells.Count > m_Data.Count) {
            int last = m_Cells.Count - 1;
            Util.hide(m_Cells[last]);
            Destroy(m_Cells[last]);
            m_Cells.RemoveAt(last);
            m_CellSources.RemoveAt(last);
        }
    }

    // A shown copy of prefab under parent (a row of a list).
    public static GameObject createCell(GameObject prefab, Transform parent) {
        GameObject go = Instantiate(prefab) as GameObject;
        go.transform.SetParent(parent);
        go.transform.localScale = Vector3.one;
        Util.show(go);
        return go;
    }
}
