using System;
using System.Collections;
using System.Collections.Generic;

namespace Siemens.Collections.Generic
{
	/// <summary>
	/// A dictionary that works like the framework one. It is an <see cref="IDictionary"/>, so the
	/// settings serializer can store it.
	/// </summary>
	public class Dictionary<TKey, TValue> : IDictionary
	{
		private readonly System.Collections.Generic.Dictionary<TKey, TValue> m_dictionary = new System.Collections.Generic.Dictionary<TKey, TValue>();

		public Dictionary()
		{
		}

		/// <summary>
		/// The value stored under <paramref name="key"/>; an unknown key throws
		/// <see cref="KeyNotFoundException"/>.
		/// </summary>
		public TValue this[TKey key]
		{
			get { return m_dictionary[key]; }
		}

		/// <summary>
		/// The values, as a live view of the dictionary.
		/// </summary>
		public ICollection<TValue> Values
		{
			get { return m_dictionary.Values; }
		}

		/// <summary>
		/// Adds <paramref name="value"/> under <paramref name="key"/>; a key already present throws
		/// <see cref="ArgumentException"/>.
		/// </summary>
		public void Add(TKey key, TValue value)
		{
			m_dictionary.Add(key, value);
		}

		/// <summary>
		/// Removes the entry of <paramref name="key"/>; false if there was none.
		/// </summary>
		public bool Remove(TKey key)
		{
			return m_dictionary.Remove(key);
		}

		public bool ContainsKey(TKey key)
		{
			return m_dictionary.ContainsKey(key);
		}

		public void Clear()
		{
			m_dictionary.Clear();
		}

		#region IDictionary

		private IDictionary InnerDictionary
		{
			get { return m_dictionary; }
		}

		object IDictionary.this[object key]
		{
			get { return InnerDictionary[key]; }
			set { InnerDictionary[key] = value; }
		}

		ICollection IDictionary.Keys
		{
			get { return InnerDictionary.Keys; }
		}

		ICollection IDictionary.Values
		{
			get { return InnerDictionary.Values; }
		}

		bool IDictionary.IsFixedSize
		{
			get { return false; }
		}

		bool IDictionary.IsReadOnly
		{
			get { return false; }
		}

		void IDictionary.Add(object key, object value)
		{
			InnerDictionary.Add(key, value);
		}

		bool IDictionary.Contains(object key)
		{
			return InnerDictionary.Contains(key);
		}

		void IDictionary.Remove(object key)
		{
			InnerDictionary.Remove(key);
		}

		IDictionaryEnumerator IDictionary.GetEnumerator()
		{
			return InnerDictionary.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return InnerDictionary.GetEnumerator();
		}

		int ICollection.Count
		{
			get { return m_dictionary.Count; }
		}

		void ICollection.CopyTo(Array array, int index)
		{
			InnerDictionary.CopyTo(array, index);
		}

		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		object ICollection.SyncRoot
		{
			get { return InnerDictionary.SyncRoot; }
		}

		#endregion
	}
}
