using UnityEngine;

/// <summary>
/// Converts a world point into the anchored position of a rect whose anchors are anchorMin and
/// anchorMax in the canvas ([0]).
/// </summary>
public class UIAdjust {
    public static Vector2[] PixelAdjustPoint(Vector2 anchorMin, Vector2 anchorMax, Vector3 worldPoint, Canvas canvas) {
        RectTransform rectCanvas = canvas.GetComponent<RectTransform>();
        float width = rectCanvas.rect.width;
        float height = rectCanvas.rect.height;
        Vector3 local = worldPoint - rectCanvas.position;
        Vector2 fromCorner = new Vector2(local.x + width * rectCanvas.pivot.x, local.y + height * rectCanvas.pivot.y);
        Vector2 anchor = new Vector2(width * (anchorMin.x + anchorMax.x) / 2, height * (anchorMin.y + anchorMax.y) / 2);
        return new Vector2[] { fromCorner - anchor };
    }
}
