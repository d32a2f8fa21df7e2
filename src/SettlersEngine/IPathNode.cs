namespace SettlersEngine
{
	/// <summary>
	/// A grid cell the searches (BFS, SpatialAStar) walk over.
	/// </summary>
	public interface IPathNode<TUserContext>
	{
		int Weight();
		int NodeType(TUserContext inContext);
		bool IsWalkable(TUserContext inContext);
	}
}
