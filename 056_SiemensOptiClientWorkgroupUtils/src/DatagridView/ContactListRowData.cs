/*
 * Holds the data behind one row of the contact list grid. Each constructor fills only the fields
 * for one kind of row: a grouping header with a title, a conference with or without a member, a
 * workgroup with or without a participant, a contact-group entry, a contact or a group. Type then
 * classifies the row by which fields are set, and the comparer switches on that value to choose
 * its ordering rules. Except for TellMeWhenInfo, nothing can be changed after construction.
 */
using System;

using ConferenceMember = Siemens.OptiClient.ConferenceService.Member;

using TellMeWhenInfo = Siemens.OptiClient.TellMeWhenService.TellMeWhenInfo;

namespace Siemens.OptiClient.WorkgroupUtils.DatagridView
{
    public class ContactListRowData
    {
        ConferenceMember m_conferenceMember = null;
        Siemens.OptiClient.WorkgroupService.WorkgroupParticipant m_workgroupMember = null;
        Siemens.OptiClient.WorkgroupService.Workgroup m_workgroup = null;
        
        Siemens.OptiClient.Base.Contacts.ContactGroup m_contactGroup = null;
        Siemens.OptiClient.Base.Contacts.Contact m_contact = null;
        Siemens.OptiClient.Base.Contacts.Group m_group = null;

        Siemens.OptiClient.ConferenceService.Conference m_conference = null;

        string m_sTitle = null;
        Grouping m_Grouping;


        private TellMeWhenInfo _TellMeWhenInfo;



        public ContactListRowData(Siemens.OptiClient.ConferenceService.Conference conference, ConferenceMember member)
        {
            m_conference = conference;
            m_conferenceMember = member;
        }

        /// <summary>
        /// A header row; Type reports Grouping only when sTitle is not null.
        /// </summary>
        public ContactListRowData(String sTitle, Grouping contactListGroups)
        {
            m_sTitle = sTitle;
            m_Grouping = contactListGroups;
        }

        public ContactListRowData(Siemens.OptiClient.WorkgroupService.Workgroup workgroup)
        {
            m_workgroup = workgroup;
        }

        public ContactListRowData(Siemens.OptiClient.WorkgroupService.Workgroup workgroup, Siemens.OptiClient.WorkgroupService.WorkgroupParticipant member)
        {
            m_workgroup = workgroup;
            m_workgroupMember = member;
        }

        public ContactListRowData(Siemens.OptiClient.ConferenceService.Conference conference)
        {
            m_conference = conference;
        }
        
        public ContactListRowData(Siemens.OptiClient.Base.Contacts.ContactGroup contactGroup)
        {
            m_contactGroup = contactGroup;
        }
        
        public ContactListRowData(Siemens.OptiClient.Base.Contacts.ContactGroup contactGroup, TellMeWhenInfo tellMeWhenInfo)
        {
            m_contactGroup = contactGroup;
            _TellMeWhenInfo = tellMeWhenInfo;
        }

        public ContactListRowData(Siemens.OptiClient.Base.Contacts.Contact contact, TellMeWhenInfo tellMeWhenInfo)
        {
            m_contact = contact;
            _TellMeWhenInfo = tellMeWhenInfo;
        }

        public ContactListRowData(Siemens.OptiClient.Base.Contacts.Group group)
        {
            m_group = group;
        }

        public Siemens.OptiClient.Base.Contacts.Group Group
        {
            get
            {
                return m_group;
            }
        }

        public Siemens.OptiClient.Base.Contacts.ContactGroup ContactGroup
        {
            get
            {
                return m_contactGroup;
            }
        }

        /// <summary>
        /// A contact-group row exposes its entry's contact here too, so Contact is non-null for
        /// both contact rows and contact-group rows.
        /// </summary>
        public Siemens.OptiClient.Base.Contacts.Contact Contact
        {
            get
            {
                if (m_contactGroup != null)
                {
                    return m_contactGroup.Contact;
                }

                return m_contact;
            }
        }

        public ConferenceMember ConferenceMember
        {
            get
            {
                return m_conferenceMember;
            }
        }

        public Siemens.OptiClient.WorkgroupService.WorkgroupParticipant WorkgroupMember
        {
            get
            {
                return m_workgroupMember;
            }
        }

        public Siemens.OptiClient.WorkgroupService.Workgroup Workgroup
        {
            get { return m_workgroup; }
        }

        public Siemens.OptiClient.ConferenceService.Conference Conference
        {
            get { return m_conference; }
        }
        public string Title
        {
            get { return m_sTitle; }
        }
        public Grouping Grouping
        {
            get { return m_Grouping; }
        }

        /// <summary>
        /// Checks run in a fixed priority: title, group, conference without a member, conference
        /// with a member, contact-group entry, contact. A contact-group row also has a non-null
        /// Contact, but it is reported as ContactGroup because that check comes first. Rows built
        /// only from a workgroup, with or without a participant, match none of these and give None.
        /// </summary>
        public RowDataType Type
        {
            get
            {
                if (m_sTitle != null)
                    return RowDataType.Grouping;
                else if (Group != null)
                    return RowDataType.Group;
                else if (Conference != null && ConferenceMember == null)
                    return RowDataType.Conference;
                else if (Conference != null && ConferenceMember != null)
                    return RowDataType.ConferenceMember;
                else if (ContactGroup != null && Workgroup == null && Conference == null)
                    return RowDataType.ContactGroup;
                else if (Contact != null && Workgroup == null && Conference == null)
                    return RowDataType.Contact;

                return RowDataType.None;
            }
        }

        /// <summary>
        /// The only property with a setter; the contact and contact-group constructors that take it
        /// fill it initially.
        /// </summary>
        public TellMeWhenInfo TellMeWhenInfo
        {
            get { return _TellMeWhenInfo; }
            set { _TellMeWhenInfo = value; }
        }
    }
}
