using System;
using System.Collections;

namespace Siemens.Collections.Generic
{
	/// <summary>
	/// Base of the managers that hold items under a unique key and announce every change through
	/// <see cref="ItemAdded"/> and <see cref="ItemRemoved"/>. Access is thread-safe; the events are
	/// raised outside the lock, on the thread that made the change.
	/// </summary>
	public class DictionaryManager<TKey, TValue>
	{
		/// <summary>
		/// Data of the <see cref="ItemAdded"/> and <see cref="ItemRemoved"/> events.
		/// </summary>
		public class ItemEventArgs : EventArgs
		{
			private readonly TKey m_key;
			private readonly TValue m_value;

			public ItemEventArgs(TKey key, TValue value)
			{
				m_key = key;
				m_value = value;
			}

			/// <summary>
			/// The key of the item.
			/// </summary>
			public TKey Key
			{
				get { return m_key; }
			}

			/// <summary>
			/// The item added or removed.
			/// </summary>
			public TValue Value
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

		private readonly System.Collections.Generic.Dictionary<TKey, TValue> m_dictionary = new System.Collections.Generic.Dictionary<TKey, TValue>();
		private IComparer m_comparer;

		public DictionaryManager()
		{
		}

		/// <summary>
		/// Orders <see cref="ItemsSorted"/>; it compares two values. Null leaves them unsorted.
		/// </summary>
		public IComparer ItemComparer
		{
			get { return m_comparer; }
			set { m_comparer = value; }
		}

		/// <summary>
		/// A copy of the values.
		/// </summary>
		public TValue[] Items
		{
			get
			{
				lock (m_dictionary)
				{
					TValue[] items = new TValue[m_dictionary.Count];
					m_dictionary.Values.CopyTo(items, 0);
					return items;
				}
			}
		}

		/// <summary>
		/// A copy of the values, sorted with <see cref="ItemComparer"/>.
		/// </summary>
		public TValue[] ItemsSorted
		{
			get
			{
				TValue[] items = Items;
				IComparer comparer = m_comparer;
				if (comparer != null)
				{
					Array.Sort(items, comparer);
				}
				return items;
			}
		}

		/// <summary>
		/// The value stored under <paramref name="key"/>, or the default value (null) if there is
		/// none. Setting replaces a value without events, or adds a new one and raises
		/// <see cref="ItemAdded"/>.
		/// </summary>
		public TValue this[TKey key]
		{
			get
			{
				lock (m_dictionary)
				{
					TValue value;
					m_dictionary.TryGetValue(key, out value);
					return value;
				}
			}
			set
			{
				bool bAdded;
				lock (m_dictionary)
				{
					bAdded = !m_dictionary.ContainsKey(key);
					m_dictionary[key] = value;
				}
				if (bAdded)
				{
					OnItemAdded(key, value);
				}
			}
		}

		public bool ContainsKey(TKey key)
		{
			lock (m_dictionary)
			{
				return m_dictionary.ContainsKey(key);
			}
		}

		/// <summary>
		/// Adds <paramref name="value"/> under <paramref name="key"/> and raises
		/// <see cref="ItemAdded"/>; a key already present throws <see cref="ArgumentException"/>.
		/// </summary>
		public void Add(TKey key, TValue value)
		{
			lock (m_dictionary)
			{
				m_dictionary.Add(key, value);
			}
			OnItemAdded(key, value);
		}

		/// <summary>
		/// Removes the item under <paramref name="key"/> and raises <see cref="ItemRemoved"/>.
		/// Returns false, and raises nothing, if there was none.
		/// </summary>
		public bool Remove(TKey key)
		{
			TValue value;
			lock (m_dictionary)
			{
				if (!m_dictionary.TryGetValue(key, out value))
				{
					return false;
				}
				m_dictionary.Remove(key);
			}
			OnItemRemoved(key, value);
			return true;
		}

		/// <summary>
		/// Raises <see cref="ItemAdded"/>.
		/// </summary>
		protected virtual void OnItemAdded(TKey key, TValue value)
		{
			ItemEventHandler handler = ItemAdded;
			if (handler != null)
			{
				handler(this, new ItemEventArgs(key, value));
			}
		}

		/// <summary>
		/// Raises <see cref="ItemRemoved"/>.
		/// </summary>
		protected virtual void OnItemRemoved(TKey key, TValue value)
		{
			ItemEventHandler handler = ItemRemoved;
			if (handler != null)
			{
				handler(this, new ItemEventArgs(key, value));
			}
		}
	}
}
