/*
 * Holds a named group of contacts keyed by external id and raises events as members join or leave.
 * The id and display name are fixed at construction. Membership lives in a dictionary that also
 * serves as the lock, so adds, removes and snapshot reads are serialized across threads. Added and
 * removed events fire while that lock is held. Handler exceptions go to the failure reporter
 * instead of reaching the caller.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace Siemens.OptiClient.Base.Contacts
{
    public class UCGroup
    {
        public UCGroup(string groupId, string displayName)
        {
            // Both id and name must be non-empty. UCGroupCollection keys groups by GroupId and
            // skips groups whose id is empty.
            if(string.IsNullOrEmpty(groupId))
            {
                throw new ArgumentException("GroupId cannot be null or empty");
            }
            if(string.IsNullOrEmpty(displayName))
            {
                throw new ArgumentException("DisplayName cannot be null or empty");
            }

            m_sGroupId = groupId;
            m_sDisplayName = displayName;
        }
        
        public string GroupId
        {
            get { return m_sGroupId; }
        }

        public string DisplayName
        {
            get { return m_sDisplayName; }
        }

        /// <summary>
        /// Returns a fresh array copy each call, so callers may iterate it while contacts are added
        /// or removed. The copy is taken under the lock.
        /// </summary>
        public Contact[] Contacts
        {
            get
            {
                lock (m_dictContacts)
                {
                    var colContacts = new List<Contact>(m_dictContacts.Values);
                    return colContacts.ToArray();
                }
            }
        }

        public void AddContact(Contact contact)
        {
            // Null contacts and contacts without an ExternalId are silently ignored, because the
            // id is the dictionary key.
            if ((contact != null) && !string.IsNullOrEmpty(contact.ExternalId))
            {
                lock (m_dictContacts)
                {
                    // A second contact with the same ExternalId is dropped. It does not replace
                    // the first and raises no ContactAdded.
                    if (!m_dictContacts.ContainsKey(contact.ExternalId))
                    {
                        m_dictContacts.Add(contact.ExternalId, contact);
                        // Raised inside the lock, so a handler on this thread may call back into
                        // the group, since Monitor locks are re-entrant, while other threads wait
                        // until it returns.
                        OnContactAdded(contact);
                    }
                }
            }
        }

        public void RemoveContact(string externalId)
        {
            if (!string.IsNullOrEmpty(externalId))
            {
                lock (m_dictContacts)
                {
                    if (m_dictContacts.ContainsKey(externalId))
                    {
                        Contact contact = m_dictContacts[externalId];
                        m_dictContacts.Remove(externalId);
                        // ContactRemoved receives the removed contact instance, not the id. An
                        // unknown id raises nothing.
                        OnContactRemoved(contact);
                    }
                }
            }
        }

        /// <summary>
        /// Removal goes by ExternalId, so whichever stored contact has that id is removed, not
        /// necessarily this instance.
        /// </summary>
        public void RemoveContact(Contact contact)
        {
            if (contact != null)
            {
                RemoveContact(contact.ExternalId);
            }
        }

        public event ContactEventHandler ContactAdded;
        public event ContactEventHandler ContactRemoved;

        private void OnContactAdded(Contact contact)
        {
            if (ContactAdded != null)
            {
                // An exception from a subscriber is reported and swallowed, so any later
                // subscribers in the invocation list are skipped but the add still stands.
                try
                {
                    ContactAdded(this, new ContactEventArgs(contact));
                }
                catch (Exception ex)
                {
                    Siemens.Diagnostics.Failure.DoException(ex);
                }
            }
        }

        private void OnContactRemoved(Contact contact)
        {
            if (ContactRemoved != null)
            {
                try
                {
                    ContactRemoved(this, new ContactEventArgs(contact));
                }
                catch (Exception ex)
                {
                    Siemens.Diagnostics.Failure.DoException(ex);
                }
            }
        }

        public override string ToString()
        {
            var bld = new StringBuilder();
            bld.Append("UCGroup [GroupId: ");
            bld.Append(m_sGroupId);
            bld.Append(", DisplayName: ");
            bld.Append(m_sDisplayName);
            bld.Append("]");

            return bld.ToString();
        }

        private string m_sGroupId;
        private string m_sDisplayName;
        /// <summary>
        /// Keyed by ExternalId, and also the lock object for every member access.
        /// </summary>
        private readonly Dictionary<string, Contact> m_dictContacts = new Dictionary<string, Contact>();
    }
}
