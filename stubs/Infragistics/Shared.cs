// Stand-in for Infragistics.Shared (a vendor library that is not served): the keyed objects and
// collections the toolbars stand-in builds on, and the note of a changed property. Only the
// members the client's code calls.
using System;
using System.Collections;

namespace Infragistics.Shared
{
    /// <summary>
    /// Names the property of an object that changed, e.g. "Checked".
    /// </summary>
    public class PropChangeInfo
    {
        private readonly object m_propId;

        public PropChangeInfo(object propId)
        {
            m_propId = propId;
        }

        public object PropId
        {
            get { return m_propId; }
        }
    }

    /// <summary>
    /// An object kept in a collection under its key.
    /// </summary>
    public abstract class KeyedSubObjectBase
    {
        private readonly string m_sKey;

        protected KeyedSubObjectBase(string key)
        {
            m_sKey = key;
        }

        public string Key
        {
            get { return m_sKey; }
        }
    }

    /// <summary>
    /// Objects in the order they were added, each key once (keys compare without case).
    /// </summary>
    public abstract class KeyedSubObjectsCollectionBase : IEnumerable
    {
        private readonly ArrayList m_list = new ArrayList();

        public int Count
        {
            get { return m_list.Count; }
        }

        public bool Exists(string key)
        {
            return GetItem(key) != null;
        }

        protected KeyedSubObjectBase GetItem(string key)
        {
            foreach (KeyedSubObjectBase item in m_list)
            {
                if (string.Compare(item.Key, key, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return item;
                }
            }
            return null;
        }

        protected void InternalAdd(KeyedSubObjectBase item)
        {
            if (Exists(item.Key))
            {
                throw new ArgumentException("Key already exists: " + item.Key);
            }
            m_list.Add(item);
        }

        protected bool InternalRemove(KeyedSubObjectBase item)
        {
            if (!m_list.Contains(item))
            {
                return false;
            }
            m_list.Remove(item);
            return true;
        }

        public IEnumerator GetEnumerator()
        {
            return ((ArrayList)m_list.Clone()).GetEnumerator();
        }
    }
}
