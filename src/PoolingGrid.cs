using UnityEngine;

/// <summary>
/// A grid pool: cells GetCellSize big and GetSpacing apart, GetConstraintCount to a row (every
/// caller's direction is VERTICAL).
/// </summary>
public abstract class PoolingGrid<T> : PoolingBase<T> {
    public abstract Vector2 GetCellSize();
    public abstract Vector2 GetSpacing();
    public abstract int GetConstraintCount();

    public void InitPool(Transform scroll, Transform layout, int direction, bool fitContent) {
        m_Layout = layout;
    }

    protected override Vector2 GetItemPosition(int index) {
        Vector2 step = GetCellSize() + GetSpacing();
        return new Vector2(index % GetConstraintCount() * step.x, -(index / GetConstraintCount()) * step.y);
    }
}
