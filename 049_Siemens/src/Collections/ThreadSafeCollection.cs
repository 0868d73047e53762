using System;
using System.Collections;

namespace Siemens.Collections
{
	/// <summary>
	/// Base of the typed, thread-safe collections. Derived classes keep their items in
	/// <see cref="InnerList"/>; every access to it locks on <see cref="SyncRoot"/>.
	/// </summary>
	public abstract class ThreadSafeCollection : ICollection
	{
		/// <summary>
		/// The synchronized list; each of its calls locks on its SyncRoot.
		/// </summary>
		private readonly ArrayList m_arraylist = ArrayList.Synchronized(new ArrayList());

		/// <summary>
		/// Creates an empty collection.
		/// </summary>
		protected ThreadSafeCollection()
		{
		}

		/// <summary>
		/// The list that holds the items. Each call is synchronized; derived classes lock on
		/// <see cref="SyncRoot"/> when several calls must act as one.
		/// </summary>
		protected ArrayList InnerList
		{
			get { return m_arraylist; }
		}

		/// <summary>
		/// The number of items.
		/// </summary>
		public int Count
		{
			get
			{
				lock (SyncRoot)
				{
					return m_arraylist.Count;
				}
			}
		}

		/// <summary>
		/// The object all access to the collection locks on.
		/// </summary>
		public object SyncRoot
		{
			get { return m_arraylist.SyncRoot; }
		}

		/// <summary>
		/// Always true.
		/// </summary>
		public bool IsSynchronized
		{
			get { return true; }
		}

		/// <summary>
		/// Copies the items into <paramref name="array"/>, starting at <paramref name="index"/>.
		/// </summary>
		public void CopyTo(Array array, int index)
		{
			lock (SyncRoot)
			{
				m_arraylist.CopyTo(array, index);
			}
		}

		/// <summary>
		/// Enumerates a copy taken under the lock, so the collection may change meanwhile.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			lock (SyncRoot)
			{
				return m_arraylist.ToArray().GetEnumerator();
			}
		}
	}
}
