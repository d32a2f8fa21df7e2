using UnityEngine;

/// <summary>
/// A vertical or horizontal list pool: items GetItemSize long, GetSpacing apart, in a column
/// (VERTICAL) or a row (HORIZONTAL).
/// </summary>
public abstract class PoolingHorVer<T> : PoolingBase<T> {
    public abstract float GetItemSize();
    public abstract float GetSpacing();

    public void InitPool(Transform scroll, Transform layout, int direction) {
        init(scroll, layout, direction);
    }

    protected override Vector2 GetItemPosition(int index) {
        float pos = index * (GetItemSize() + GetSpacing());
        return m_Direction == VERTICAL ? new Vector2(0, -pos) : new Vector2(pos, 0);
    }
}
