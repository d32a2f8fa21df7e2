using UnityEngine;

/// <summary>
/// Tooltip with an arrow that opens beside the point it points at (base of ToolTipRankDetail,
/// which sits with BaseToolTip in ToolTipWithArrow.cs). It opens on the right of the point, moved
/// by offsetX and offsetY; when that runs past the canvas's right edge it opens on the left.
/// </summary>
public class ToolTipWithArrow : BaseToolTip {
	protected void checkPosLR(Vector3 worldPoint, float offsetX, float offsetY) {
		normalizeUIAnchor(m_RectContent);
		Canvas canvas = GetComponentInParent<Canvas>();
		RectTransform rectParent = canvas.GetComponent<RectTransform>();

		Vector2 point = UIAdjust.PixelAdjustPoint(m_RectContent.anchorMin, m_RectContent.anchorMax, worldPoint, canvas)[0];
		m_RectContent.anchoredPosition = point + new Vector2(offsetX, offsetY);

		RectStruct rectS = (RectStruct)m_RectContent;
		float x = m_RectContent.anchoredPosition.x;
		if (rectS.xRight > rectParent.rect.width) {
			x = x - m_RectContent.rect.width - 2 * offsetX;
		}
		float y = m_RectContent.anchoredPosition.y + calOffsetY(rectS.yTop, rectS.yBottom, rectParent.rect.height);
		m_RectContent.anchoredPosition = new Vector2(x, y);
	}
}
