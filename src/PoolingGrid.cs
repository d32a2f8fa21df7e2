using UnityEngine;

/// <summary>
/// A grid pool: cells GetCellSize big and GetSpacing apart, GetConstraintCount to a row when
/// VERTICAL (to a column when HORIZONTAL).
/// </summary>
public abstract class PoolingGrid<T> : PoolingBase<T> {
    public abstract Vector2 GetCellSize();
    public abstract Vector2 GetSpacing();
    public abstract int GetConstraintCount();

    public void InitPool(Transform scroll, Transform layout, int direction, bool fitContent) {
        init(scroll, layout, direction);
    }

    protected override Vector2 GetItemPosition(int index) {
        int line = index / GetConstraintCount();
        int cell = index % GetConstraintCount();
        Vector2 step = GetCellSize() + GetSpacing();
        if (m_Direction == VERTICAL) {
            return new Vector2(cell * step.x, -line * step.y);
        }
        return new Vector2(line * step.x, -cell * step.y);
    }
}
