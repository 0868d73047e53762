using System;

namespace Siemens.OptiClient.Base.Contacts
{
    /// <summary>
    /// Carries the contact that was added, removed or changed.
    /// </summary>
    public class ContactEventArgs : EventArgs
    {
        private readonly Contact m_contact;

        public ContactEventArgs(Contact contact)
        {
            m_contact = contact;
        }

        public Contact Contact
        {
            get { return m_contact; }
        }
    }

    /// <summary>
    /// Carries the membership of a contact in a group that was added or removed.
    /// </summary>
    public class ContactGroupEventArgs : EventArgs
    {
        private readonly ContactGroup m_contactGroup;

        public ContactGroupEventArgs(ContactGroup contactGroup)
        {
            m_contactGroup = contactGroup;
        }

        public ContactGroup ContactGroup
        {
            get { return m_contactGroup; }
        }
    }

    /// <summary>
    /// Carries the group that was added or removed.
    /// </summary>
    public class GroupEventArgs : EventArgs
    {
        private readonly Group m_group;

        public GroupEventArgs(Group group)
        {
            m_group = group;
        }

        public Group Group
        {
            get { return m_group; }
        }
    }
}
