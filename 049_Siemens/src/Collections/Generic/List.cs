using System;
using System.Collections;
using System.Collections.Generic;

namespace Siemens.Collections.Generic
{
	/// <summary>
	/// A list that raises <see cref="ItemAdded"/> and <see cref="ItemRemoved"/> for every item
	/// that goes in or out. It is an <see cref="IList"/>, so the settings serializer can store it.
	/// </summary>
	public class List<T> : IList, IEnumerable<T>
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

		public List()
		{
		}

		/// <summary>
		/// The number of items.
		/// </summary>
		public int Count
		{
			get { return m_list.Count; }
		}

		/// <summary>
		/// The item at <paramref name="index"/>.
		/// </summary>
		public T this[int index]
		{
			get { return m_list[index]; }
		}

		/// <summary>
		/// A copy of the items, in list order.
		/// </summary>
		public T[] Items
		{
			get { return m_list.ToArray(); }
		}

		/// <summary>
		/// Adds <paramref name="item"/> at the end.
		/// </summary>
		public void Add(T item)
		{
			m_list.Add(item);
			OnItemAdded(item);
		}

		/// <summary>
		/// Adds each item of <paramref name="items"/> at the end.
		/// </summary>
		public void AddRange(IEnumerable<T> items)
		{
			// Copied first, so a list can be added to itself.
			foreach (T item in new System.Collections.Generic.List<T>(items))
			{
				Add(item);
			}
		}

		/// <summary>
		/// Inserts <paramref name="item"/> at <paramref name="index"/>.
		/// </summary>
		public void Insert(int index, T item)
		{
			m_list.Insert(index, item);
			OnItemAdded(item);
		}

		/// <summary>
		/// Removes the first occurrence of <paramref name="item"/>; false if it was not there.
		/// </summary>
		public bool Remove(T item)
		{
			if (!m_list.Remove(item))
			{
				return false;
			}
			OnItemRemoved(item);
			return true;
		}

		/// <summary>
		/// Removes all items, raising <see cref="ItemRemoved"/> for each.
		/// </summary>
		public void Clear()
		{
			T[] items = m_list.ToArray();
			m_list.Clear();
			foreach (T item in items)
			{
				OnItemRemoved(item);
			}
		}

		public bool Contains(T item)
		{
			return m_list.Contains(item);
		}

		/// <summary>
		/// Enumerates a copy, so the list may change meanwhile.
		/// </summary>
		public IEnumerator<T> GetEnumerator()
		{
			return ((IEnumerable<T>)m_list.ToArray()).GetEnumerator();
		}

		private void OnItemAdded(T item)
		{
			ItemEventHandler handler = ItemAdded;
			if (handler != null)
			{
				handler(this, new ItemEventArgs(item));
			}
		}

		private void OnItemRemoved(T item)
		{
			ItemEventHandler handler = ItemRemoved;
			if (handler != null)
			{
				handler(this, new ItemEventArgs(item));
			}
		}

		#region IList

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		object IList.this[int index]
		{
			get { return m_list[index]; }
			set
			{
				// Replacing counts as removing the old item and adding the new one.
				T itemOld = m_list[index];
				m_list[index] = (T)value;
				OnItemRemoved(itemOld);
				OnItemAdded((T)value);
			}
		}

		bool IList.IsFixedSize
		{
			get { return false; }
		}

		bool IList.IsReadOnly
		{
			get { return false; }
		}

		int IList.Add(object value)
		{
			Add((T)value);
			return m_list.Count - 1;
		}

		bool IList.Contains(object value)
		{
			return ((IList)m_list).Contains(value);
		}

		int IList.IndexOf(object value)
		{
			return ((IList)m_list).IndexOf(value);
		}

		void IList.Insert(int index, object value)
		{
			Insert(index, (T)value);
		}

		void IList.Remove(object value)
		{
			if (value is T)
			{
				Remove((T)value);
			}
		}

		void IList.RemoveAt(int index)
		{
			T item = m_list[index];
			m_list.RemoveAt(index);
			OnItemRemoved(item);
		}

		void ICollection.CopyTo(Array array, int index)
		{
			((ICollection)m_list).CopyTo(array, index);
		}

		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		object ICollection.SyncRoot
		{
			get { return ((ICollection)m_list).SyncRoot; }
		}

		#endregion
	}
}
