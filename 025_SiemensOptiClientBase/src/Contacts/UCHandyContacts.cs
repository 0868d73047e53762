/*
 * Lazily creates one instance that exposes a static dictionary mapping string keys to lists of
 * Contact; the instance holds no state of its own, so all access goes through the shared static
 * field.
 */
using System.Collections.Generic;

namespace Siemens.OptiClient.Base.Contacts
{
    /// <summary>
    /// Singleton class.
    /// </summary>
    public class UCHandyContacts
    {
        private static UCHandyContacts _UCHandyContacts = null;

        private static Dictionary<string, IList<Contact>> m_dictContacts =
            new Dictionary<string, IList<Contact>>();

        public static UCHandyContacts getInstance()
        {
            if (_UCHandyContacts == null)
            {
                _UCHandyContacts = new UCHandyContacts();
            }
            return _UCHandyContacts;
        }

        public Dictionary<string, IList<Contact>> Contacts
        {
            get
            {
                return m_dictContacts;
            }
            set
            {
                // Setting a different dictionary empties the old one first, so callers still
                // holding it see it cleared; assigning the same reference keeps its contents, and
                // assigning null clears the old one and leaves the getter returning null.
                if (!ReferenceEquals(m_dictContacts, value))
                {
                    m_dictContacts.Clear();
                }
                m_dictContacts = value;
            }
        }
    }
}
