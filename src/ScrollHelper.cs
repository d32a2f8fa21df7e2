/*
 * Pages a horizontal scroll view: scrollToX moves the content so that page index (pages one
 * viewport wide) lines up with the viewport, plus the given offset, over duration seconds, or at
 * once when not animated.
 */
using UnityEngine;

public class ScrollHelper : MonoBehaviour {
    [SerializeField] private RectTransform m_Viewport;
    [SerializeField] private RectTransform m_Content;

    public void scrollToX(int index, Vector2 offset, float duration, bool animated) {
        Vector3 to = new Vector3(-index * m_Viewport.rect.width + offset.x, m_Content.anchoredPosition.y + offset.y, 0);
        if (animated) {
            Util.MoveGameObject(m_Content.gameObject, to, duration, GoEaseType.Linear);
        } else {
            m_Content.localPosition = to;
        }
    }
}
