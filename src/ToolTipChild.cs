using UnityEngine;

/// <summary>
/// Tooltip panel placed next to the element that opened it: the opener sets padding and pivot,
/// then initPos puts the content at that world point and keeps it inside the canvas.
/// </summary>
public class ToolTipChild : BaseToolTip {
    public Vector2 padding {
        get { return m_Padding; }
        set { m_Padding = value; }
    }

    public Vector2 pivot {
        get { return m_Pivot; }
        set { m_Pivot = value; }
    }

    public void initPos(Vector3 worldPos) {
        checkPos(worldPos);
    }
}
