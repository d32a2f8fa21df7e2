/// <summary>
/// A vertical list (see PoolGroup). Every row is built, so scrolling has nothing to bring into view.
/// </summary>
public class VerticalPoolGroup : PoolGroup {
    public void scrollTo(int index, float duration, bool animated) {
    }

    public void scrollToLast(float duration) {
    }
}
