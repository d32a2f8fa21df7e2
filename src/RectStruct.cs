using UnityEngine;

/// <summary>
/// Edges of a rect anchored at the canvas's bottom-left corner, in canvas units.
/// </summary>
public struct RectStruct {
    public float xLeft;
    public float xRight;
    public float yTop;
    public float yBottom;

    public static explicit operator RectStruct(RectTransform r) {
        RectStruct s;
        s.xLeft = r.anchoredPosition.x - r.rect.width * r.pivot.x;
        s.xRight = s.xLeft + r.rect.width;
        s.yBottom = r.anchoredPosition.y - r.rect.height * r.pivot.y;
        s.yTop = s.yBottom + r.rect.height;
        return s;
    }
}
