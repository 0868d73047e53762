/*
 * Keeps the client's contact list in static, process-wide collections: contacts keyed by Cnt,
 * groups, contact-to-group memberships, the contacts' addresses, UC groups and UC teams, along
 * with the sort order and the own device. ContactCollection.Add stores a contact, subscribes to
 * its address events so CommAddrs follows later changes, raises Added and then copies in the
 * contact's current addresses. Removing a contact or a group also removes its memberships from
 * ContactGroups. The contact, group, membership and address collections change their store under
 * its own lock, after a check that makes a repeated Add or Remove do nothing, and raise events
 * only after the lock is released.
 */
using System;
using System.Collections.Generic;

namespace Siemens.OptiClient.Base.Contacts
{
    /// <summary>
    /// The contact list of the client: its contacts, groups, group memberships and the
    /// communication addresses of its contacts, each collection announcing its changes.
    /// </summary>
    public static class ContactManager
    {
        /// <summary>
        /// How contact names are sorted and shown. The names that mean first name first are one
        /// value.
        /// </summary>
        public enum SortOrder
        {
            /// <summary>
            /// LastName is the default set on s_eSortOrder; Contact.SortName checks only against
            /// FirstName, so any other value sorts as "Doe, John".
            /// </summary>
            LastName = 0,
            FirstName = 1,
            /// <summary>
            /// These aliases all have the value 1, so parsing or assigning any of them gives the
            /// same value as FirstName and compares equal to it.
            /// </summary>
            FirstNameFirst = FirstName,
            FirstNameLastName = FirstName,
            FirstnameLastname = FirstName,
            ByFirstName = FirstName
        }

        /// <summary>
        /// The own user.
        /// </summary>
        public static class MyOwn
        {
            /// <summary>
            /// Starts empty and can never become null, because the setter stores null as "".
            /// </summary>
            private static string s_sMyDevice = "";

            /// <summary>
            /// The address of the own phone device, e.g. "+498972212345".
            /// </summary>
            public static string MyDevice
            {
                get { return s_sMyDevice; }
                set { s_sMyDevice = value == null ? "" : value; }
            }
        }

        /// <summary>
        /// Raised when the user answers a team invitation.
        /// </summary>
        public static event UCTeamMemberInvitationAcceptedEventHandler TeamMemberInvitationAcceptedEvent;

        /// <summary>
        /// Each collection is created once per process and shared by all callers; the nested
        /// collection classes reach one another through these fields, e.g. ContactCollection.Add
        /// fills s_commAddrs.
        /// </summary>
        private static readonly ContactCollection s_contacts = new ContactCollection();
        private static readonly GroupCollection s_groups = new GroupCollection();
        private static readonly ContactGroupCollection s_contactGroups = new ContactGroupCollection();
        private static readonly CommAddrCollection s_commAddrs = new CommAddrCollection();
        private static readonly UCGroupCollection s_ucGroups = new UCGroupCollection();
        private static readonly UCGroupCollection s_ucTeams = new UCGroupCollection();
        /// <summary>
        /// Plain field with no lock and no change event; Contact.SortName reads it again on each
        /// call, so a change affects sort texts read afterwards.
        /// </summary>
        private static SortOrder s_eSortOrder = SortOrder.LastName;

        public static ContactCollection Contacts
        {
            get { return s_contacts; }
        }

        public static GroupCollection Groups
        {
            get { return s_groups; }
        }

        public static ContactGroupCollection ContactGroups
        {
            get { return s_contactGroups; }
        }

        /// <summary>
        /// The addresses of all contacts in Contacts.
        /// </summary>
        public static CommAddrCollection CommAddrs
        {
            get { return s_commAddrs; }
        }

        public static UCGroupCollection UCGroups
        {
            get { return s_ucGroups; }
        }

        public static UCGroupCollection UCTeams
        {
            get { return s_ucTeams; }
        }

        public static SortOrder SortOrderSetting
        {
            get { return s_eSortOrder; }
            set { s_eSortOrder = value; }
        }

        /// <summary>
        /// Passes the user's answer to a team invitation on to TeamMemberInvitationAcceptedEvent.
        /// </summary>
        public static void TeamMemberInvitationAccepted(string sTeamId, bool bAccepted, bool bTakeMyCalls)
        {
            // The handler is copied into a local so that a handler removed on another thread
            // between the null check and the call cannot make the call hit null; the sender is
            // null because the class is static.
            UCTeamMemberInvitationAcceptedEventHandler handler = TeamMemberInvitationAcceptedEvent;
            if (handler != null)
            {
                handler(null, new UCTeamMemberInvitationAcceptedEventArgs(new UCTeamMemberAccepted(sTeamId, bAccepted, bTakeMyCalls)));
            }
        }

        /// <summary>
        /// The contacts of the contact list, keyed by Cnt.
        /// </summary>
        public class ContactCollection
        {
            public event ContactEventHandler Added;
            public event ContactEventHandler Removed;

            /// <summary>
            /// Two different Contact objects get different Cnt values from Interlocked.Increment,
            /// so the key check in Add rejects only the same contact added again.
            /// </summary>
            private readonly Dictionary<int, Contact> m_dict = new Dictionary<int, Contact>();

            public Contact[] Items
            {
                get
                {
                    lock (m_dict)
                    {
                        // Copies the values while holding the lock, so callers iterate a snapshot
                        // that later adds and removes cannot change; the order is that of the
                        // dictionary, not a sort order.
                        return new List<Contact>(m_dict.Values).ToArray();
                    }
                }
            }

            /// <summary>
            /// The contact with the given Cnt, or null.
            /// </summary>
            public Contact GetItem(int iCnt)
            {
                Contact contact;
                lock (m_dict)
                {
                    m_dict.TryGetValue(iCnt, out contact);
                }
                return contact;
            }

            /// <summary>
            /// The first contact with the given ExternalId, or null.
            /// </summary>
            public Contact GetItemByExternalId(string sExternalId)
            {
                // Linear search over a snapshot with an ordinal, case-sensitive comparison.
                // ExternalId is never null, so passing null finds nothing, and passing "" returns
                // the first contact that has no ExternalId set.
                foreach (Contact contact in Items)
                {
                    if (contact.ExternalId == sExternalId)
                    {
                        return contact;
                    }
                }
                return null;
            }

            /// <summary>
            /// Adds the contact and its addresses; a contact already held is ignored.
            /// </summary>
            public void Add(Contact contact)
            {
                lock (m_dict)
                {
                    // The check and the insert share one lock, so when two threads add the same
                    // contact, only one goes on to subscribe and raise Added.
                    if (m_dict.ContainsKey(contact.Cnt))
                    {
                        return;
                    }
                    m_dict.Add(contact.Cnt, contact);
                }
                // Subscribing before the addresses are copied means that an address added in
                // between reaches CommAddrCollection.Add twice; its Contains check drops the
                // second one.
                contact.CommAddrAdded += Contact_CommAddrAdded;
                contact.CommAddrRemoved += Contact_CommAddrRemoved;
                if (Added != null)
                {
                    Added(this, new ContactEventArgs(contact));
                }
                // Copies the addresses the contact already had before it was added; later ones
                // arrive through Contact_CommAddrAdded.
                foreach (CommAddr commAddr in contact.CommAddrs)
                {
                    s_commAddrs.Add(commAddr);
                }
            }

            /// <summary>
            /// Removes the contact, its addresses and its group memberships.
            /// </summary>
            public void Remove(Contact contact)
            {
                lock (m_dict)
                {
                    // Dictionary.Remove returns false for a contact that is not held, so removing
                    // it again raises nothing and touches no other collection.
                    if (!m_dict.Remove(contact.Cnt))
                    {
                        return;
                    }
                }
                // Unsubscribing first means address changes on a removed contact no longer reach
                // the shared address list.
                contact.CommAddrAdded -= Contact_CommAddrAdded;
                contact.CommAddrRemoved -= Contact_CommAddrRemoved;
                foreach (CommAddr commAddr in contact.CommAddrs)
                {
                    s_commAddrs.Remove(commAddr);
                }
                // Iterates the array copy from Items, because s_contactGroups.Remove changes the
                // underlying list; memberships are matched by reference to the contact.
                foreach (ContactGroup contactGroup in s_contactGroups.Items)
                {
                    if (contactGroup.Contact == contact)
                    {
                        s_contactGroups.Remove(contactGroup);
                    }
                }
                // Raised last, so handlers already see the contact's addresses and memberships
                // gone.
                if (Removed != null)
                {
                    Removed(this, new ContactEventArgs(contact));
                }
            }

            /// <summary>
            /// Adds the address of whichever held contact raised the event; the sender is not
            /// checked.
            /// </summary>
            private void Contact_CommAddrAdded(object sender, CommAddrEventArgs e)
            {
                s_commAddrs.Add(e.CommAddr);
            }

            private void Contact_CommAddrRemoved(object sender, CommAddrEventArgs e)
            {
                s_commAddrs.Remove(e.CommAddr);
            }
        }

        /// <summary>
        /// The groups of the contact list, indexed by Cnt.
        /// </summary>
        public class GroupCollection
        {
            public event GroupEventHandler Added;
            public event GroupEventHandler Removed;

            /// <summary>
            /// Keyed by the group's Cnt, so Add ignores a second group with a Cnt that is already
            /// present.
            /// </summary>
            private readonly Dictionary<int, Group> m_dict = new Dictionary<int, Group>();

            /// <summary>
            /// The group with the given Cnt, or null.
            /// </summary>
            public Group this[int iCnt]
            {
                get
                {
                    Group group;
                    lock (m_dict)
                    {
                        m_dict.TryGetValue(iCnt, out group);
                    }
                    return group;
                }
            }

            public Group[] Items
            {
                get
                {
                    lock (m_dict)
                    {
                        return new List<Group>(m_dict.Values).ToArray();
                    }
                }
            }

            /// <summary>
            /// Follows the same pattern as ContactCollection.Add, but groups carry no addresses, so
            /// only Added is raised.
            /// </summary>
            public void Add(Group group)
            {
                lock (m_dict)
                {
                    if (m_dict.ContainsKey(group.Cnt))
                    {
                        return;
                    }
                    m_dict.Add(group.Cnt, group);
                }
                if (Added != null)
                {
                    Added(this, new GroupEventArgs(group));
                }
            }

            /// <summary>
            /// Removes the group and the memberships in it.
            /// </summary>
            public void Remove(Group group)
            {
                lock (m_dict)
                {
                    if (!m_dict.Remove(group.Cnt))
                    {
                        return;
                    }
                }
                // Each membership removed here raises ContactGroupCollection.Removed before this
                // collection raises its own Removed, and it iterates a snapshot for the same
                // reason as ContactCollection.Remove.
                foreach (ContactGroup contactGroup in s_contactGroups.Items)
                {
                    if (contactGroup.Group == group)
                    {
                        s_contactGroups.Remove(contactGroup);
                    }
                }
                if (Removed != null)
                {
                    Removed(this, new GroupEventArgs(group));
                }
            }
        }

        /// <summary>
        /// The memberships of contacts in groups.
        /// </summary>
        public class ContactGroupCollection
        {
            public event ContactGroupEventHandler Added;
            public event ContactGroupEventHandler Removed;

            /// <summary>
            /// ContactGroup does not override Equals, so Contains compares references: two separate
            /// ContactGroup objects for the same contact and group are both kept, and only the same
            /// object added again is ignored.
            /// </summary>
            private readonly List<ContactGroup> m_list = new List<ContactGroup>();

            public ContactGroup[] Items
            {
                get
                {
                    lock (m_list)
                    {
                        return m_list.ToArray();
                    }
                }
            }

            public void Add(ContactGroup contactGroup)
            {
                lock (m_list)
                {
                    if (m_list.Contains(contactGroup))
                    {
                        return;
                    }
                    m_list.Add(contactGroup);
                }
                if (Added != null)
                {
                    Added(this, new ContactGroupEventArgs(contactGroup));
                }
            }

            public void Remove(ContactGroup contactGroup)
            {
                lock (m_list)
                {
                    if (!m_list.Remove(contactGroup))
                    {
                        return;
                    }
                }
                if (Removed != null)
                {
                    Removed(this, new ContactGroupEventArgs(contactGroup));
                }
            }
        }

        /// <summary>
        /// The addresses of the contacts in Contacts; it follows the contacts by itself.
        /// </summary>
        public class CommAddrCollection
        {
            public event CommAddrEventHandler Added;
            public event CommAddrEventHandler Removed;

            /// <summary>
            /// Raised when a value, the usage or the description of an address changes.
            /// </summary>
            public event CommAddrEventHandler Updated;

            /// <summary>
            /// Holds the addresses of the contacts in s_contacts; only ContactCollection adds and
            /// removes entries, through the internal Add and Remove.
            /// </summary>
            private readonly List<CommAddr> m_list = new List<CommAddr>();

            public CommAddr[] Items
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
            /// The addresses of the contact with the given Cnt that have the format, e.g. "tel".
            /// </summary>
            public CommAddr[] GetItemsByFormat(int iCntContact, string sFormat)
            {
                List<CommAddr> listFound = new List<CommAddr>();
                foreach (CommAddr commAddr in Items)
                {
                    // Skips addresses without an owning contact and compares the format without
                    // case, so "TEL" matches "tel".
                    if (commAddr.Contact != null && commAddr.Contact.Cnt == iCntContact && string.Compare(commAddr.Format, sFormat, true) == 0)
                    {
                        listFound.Add(commAddr);
                    }
                }
                return listFound.ToArray();
            }

            /// <summary>
            /// The addresses with the international value and format, e.g. ("+498972212345", "tel").
            /// </summary>
            public CommAddr[] GetItemsByInternationalId(string sInternationalId, string sFormat)
            {
                List<CommAddr> listFound = new List<CommAddr>();
                foreach (CommAddr commAddr in Items)
                {
                    // Both the value and the format are compared without case, over a snapshot of
                    // Items.
                    if (string.Compare(commAddr.InternationalValue, sInternationalId, true) == 0 && string.Compare(commAddr.Format, sFormat, true) == 0)
                    {
                        listFound.Add(commAddr);
                    }
                }
                return listFound.ToArray();
            }

            /// <summary>
            /// Internal, so only this assembly can add entries; a duplicate returns before Added is
            /// raised.
            /// </summary>
            internal void Add(CommAddr commAddr)
            {
                lock (m_list)
                {
                    if (m_list.Contains(commAddr))
                    {
                        return;
                    }
                    m_list.Add(commAddr);
                }
                if (Added != null)
                {
                    Added(this, new CommAddrEventArgs(commAddr));
                }
            }

            /// <summary>
            /// An address that is not held returns early, so Removed is raised at most once per
            /// removal.
            /// </summary>
            internal void Remove(CommAddr commAddr)
            {
                lock (m_list)
                {
                    if (!m_list.Remove(commAddr))
                    {
                        return;
                    }
                }
                if (Removed != null)
                {
                    Removed(this, new CommAddrEventArgs(commAddr));
                }
            }

            /// <summary>
            /// Raises Updated for an address of the contact list; others are not announced.
            /// </summary>
            internal void OnUpdated(CommAddr commAddr)
            {
                // Only the membership check runs under the lock; the lock is released before
                // Updated is raised, so handlers on other threads can still use Items.
                lock (m_list)
                {
                    if (!m_list.Contains(commAddr))
                    {
                        return;
                    }
                }
                if (Updated != null)
                {
                    Updated(this, new CommAddrEventArgs(commAddr));
                }
            }
        }
    }
}
