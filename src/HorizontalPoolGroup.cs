/// <summary>
/// A horizontal list (see PoolGroup).
/// </summary>
public class HorizontalPoolGroup : PoolGroup {
}
