namespace Siemens.OptiClient.Base.Contacts
{
    /// <summary>
    /// The membership of a contact in a group; a contact may be a member of several groups.
    /// </summary>
    public class ContactGroup
    {
        private readonly Contact m_contact;
        private readonly Group m_group;

        public ContactGroup(Contact contact, Group group)
        {
            m_contact = contact;
            m_group = group;
        }

        public Contact Contact
        {
            get { return m_contact; }
        }

        public Group Group
        {
            get { return m_group; }
        }

        /// <summary>
        /// The sort text of the contact.
        /// </summary>
        public string SortName
        {
            get { return m_contact == null ? "" : m_contact.SortName; }
        }

        public override string ToString()
        {
            return SortName;
        }
    }
}
