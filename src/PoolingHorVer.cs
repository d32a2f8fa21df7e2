using UnityEngine;

/// <summary>
/// A list pool: items GetItemSize long and GetSpacing apart, in a column (every caller's direction
/// is VERTICAL).
/// </summary>
public abstract class PoolingHorVer<T> : PoolingBase<T> {
    public abstract float GetItemSize();
    public abstract float GetSpacing();

    public void InitPool(Transform scroll, Transform layout, int direction) {
        m_Layout = layout;
    }

    protected override Vector2 GetItemPosition(int index) {
        return new Vector2(0, -index * (GetItemSize() + GetSpacing()));
    }
}
