using System;

namespace Siemens.Collections.Generic
{
	/// <summary>
	/// Base of the managers that hold each item at most once and announce every change through
	/// <see cref="ItemAdded"/> and <see cref="ItemRemoved"/>. Access is thread-safe; the events are
	/// raised outside the lock, on the thread that made the change.
	/// </summary>
	public class ListManager<T>
	{
		/// <summary>
		/// Data of the <see cref="ItemAdded"/> and <see cref="ItemRemoved"/> events.
		/// </summary>
		public class ItemEventArgs : EventArgs
		{
			private readonly T m_value;

			public ItemEventArgs(T value)
			{
				m_value = value;
			}

			/// <summary>
			/// The item added or removed.
			/// </summary>
			public T Value
			{
				get { return m_value; }
			}
		}

		public delegate void ItemEventHandler(object sender, ItemEventArgs e);

		/// <summary>
		/// Raised after an item was added.
		/// </summary>
		public event ItemEventHandler ItemAdded;

		/// <summary>
		/// Raised after an item was removed.
		/// </summary>
		public event ItemEventHandler ItemRemoved;

		private readonly System.Collections.Generic.List<T> m_list = new System.Collections.Generic.List<T>();

		public ListManager()
		{
		}

		/// <summary>
		/// A copy of the items, in the order they were added.
		/// </summary>
		public T[] Items
		{
			get
			{
				lock (m_list)
				{
					return m_list.ToArray();
				}
			}
		}

		/// <summary>
		/// Adds <paramref name="item"/> and raises <see cref="ItemAdded"/>. Returns false, and
		/// raises nothing, if the item is already held.
		/// </summary>
		public bool Add(T item)
		{
			lock (m_list)
			{
				if (m_list.Contains(item))
				{
					return false;
				}
				m_list.Add(item);
			}
			OnItemAdded(item);
			return true;
		}

		/// <summary>
		/// Removes <paramref name="item"/> and raises <see cref="ItemRemoved"/>. Returns false, and
		/// raises nothing, if the item was not held.
		/// </summary>
		public bool Remove(T item)
		{
			lock (m_list)
			{
				if (!m_list.Remove(item))
				{
					return false;
				}
			}
			OnItemRemoved(item);
			return true;
		}

		/// <summary>
		/// Raises <see cref="ItemAdded"/>.
		/// </summary>
		protected virtual void OnItemAdded(T item)
		{
			ItemEventHandler handler = ItemAdded;
			if (handler != null)
			{
				handler(this, new ItemEventArgs(item));
			}
		}

		/// <summary>
		/// Raises <see cref="ItemRemoved"/>.
		/// </summary>
		protected virtual void OnItemRemoved(T item)
		{
			ItemEventHandler handler = ItemRemoved;
			if (handler != null)
			{
				handler(this, new ItemEventArgs(item));
			}
		}
	}
}
