namespace SettlersEngine
{
	/// <summary>
	/// An item that knows its place in a PriorityQueue.
	/// </summary>
	public interface IIndexedObject
	{
		int Index { get; set; }
	}
}
