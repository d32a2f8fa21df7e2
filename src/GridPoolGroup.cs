/// <summary>
/// A grid (see PoolGroup). Every cell is built, so scrolling has nothing to bring into view.
/// </summary>
public class GridPoolGroup : PoolGroup {
    public void scrollToFirst() {
    }

    public void scrollTo(int index, float duration, bool animated, bool center) {
    }
}
