/*
 * Snapping page scroller of the activity hub: InitScrollSnap counts the pages under the content
 * and goes back to the first one; NextScreen and PreviousScreen step one page at a time.
 */
using UnityEngine;

public class ScrollSnapRect : MonoBehaviour {
    [SerializeField] private RectTransform m_Content;
    [SerializeField] private RectTransform m_Viewport;

    private int m_PageCount;
    private int m_CurrentPage;

    public void InitScrollSnap() {
        m_PageCount = m_Content.childCount;
        setPage(0);
    }

    public void NextScreen() {
        setPage(m_CurrentPage + 1);
    }

    public void PreviousScreen() {
        setPage(m_CurrentPage - 1);
    }

    private void setPage(int page) {
        if (page < 0 || page >= Mathf.Max(m_PageCount, 1)) {
            return;
        }
        m_CurrentPage = page;
        Util.MoveGameObject(m_Content.gameObject, new Vector3(-page * m_Viewport.rect.width, 0, 0), 0.3f, GoEaseType.Linear);
    }
}
