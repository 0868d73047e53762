namespace Siemens.Collections
{
	/// <summary>
	/// A collection of objects kept under a key. Its one user (the ringer settings) only creates
	/// and exposes it, so it has no members yet.
	/// </summary>
	public class KeyedObjectCollection
	{
		/// <summary>
		/// Creates an empty collection.
		/// </summary>
		public KeyedObjectCollection()
		{
		}
	}
}
