using System;
using System.Collections.Generic;
using System.Xml;
using Siemens.OptiClient.Base.Contacts;

namespace Siemens.OptiClient.Base.Interoperation
{
    /// <summary>
    /// Reads the text of a drag and drop: the XML of an Encoder, whose contacts, groups and
    /// addresses are looked up in ContactManager, or flat text, which is read as one address.
    /// </summary>
    public class Decoder
    {
        private readonly SourceTypes m_eSourceType = SourceTypes.Unknown;
        private readonly bool m_bIsFlatText;
        private readonly List<Contact> m_listContacts = new List<Contact>();
        private readonly List<Group> m_listGroups = new List<Group>();
        private readonly List<CommAddr> m_listCommAddrs = new List<CommAddr>();

        public Decoder(string sData)
        {
            sData = sData == null ? "" : sData.Trim();
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(sData);
            }
            catch (XmlException)
            {
                doc = null;
            }
            if (doc == null || doc.DocumentElement.Name != NodeNames.Root)
            {
                m_bIsFlatText = true;
                if (sData.Length > 0)
                {
                    m_listCommAddrs.Add(new CommAddr(sData, "", ""));
                }
                return;
            }

            string sSourceType = doc.DocumentElement.GetAttribute(NodeNames.SourceType);
            if (Enum.IsDefined(typeof(SourceTypes), sSourceType))
            {
                m_eSourceType = (SourceTypes)Enum.Parse(typeof(SourceTypes), sSourceType);
            }
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node.Name == NodeNames.Contact)
                {
                    m_listContacts.Add(ReadContact(node));
                }
                else if (node.Name == NodeNames.Group)
                {
                    Group group = ContactManager.Groups[ReadInt(node, NodeNames.Cnt)];
                    if (group != null)
                    {
                        m_listGroups.Add(group);
                    }
                }
                else if (node.Name == NodeNames.CommAddr)
                {
                    m_listCommAddrs.Add(ReadCommAddr(node));
                }
            }
        }

        public SourceTypes SourceType
        {
            get { return m_eSourceType; }
        }

        /// <summary>
        /// True when the text was no Encoder XML; CommAddrs then holds the text as an address.
        /// </summary>
        public bool IsFlatText
        {
            get { return m_bIsFlatText; }
        }

        public Contact[] Contacts
        {
            get { return m_listContacts.ToArray(); }
        }

        public Group[] Groups
        {
            get { return m_listGroups.ToArray(); }
        }

        /// <summary>
        /// The contacts and the members of the groups, each once.
        /// </summary>
        public Contact[] ContactsAll
        {
            get
            {
                List<Contact> listAll = new List<Contact>(m_listContacts);
                foreach (ContactGroup contactGroup in ContactManager.ContactGroups.Items)
                {
                    if (m_listGroups.Contains(contactGroup.Group) && !listAll.Contains(contactGroup.Contact))
                    {
                        listAll.Add(contactGroup.Contact);
                    }
                }
                return listAll.ToArray();
            }
        }

        /// <summary>
        /// The addresses passed on their own, without those of the contacts.
        /// </summary>
        public CommAddr[] CommAddrs
        {
            get { return m_listCommAddrs.ToArray(); }
        }

        /// <summary>
        /// The contact of the contact list with the Cnt, else a new contact from the node.
        /// </summary>
        private static Contact ReadContact(XmlNode node)
        {
            Contact contact = ContactManager.Contacts.GetItem(ReadInt(node, NodeNames.Cnt));
            if (contact != null)
            {
                return contact;
            }
            contact = new Contact();
            contact.Name = ReadText(node, NodeNames.Name);
            contact.FirstName = ReadText(node, NodeNames.FirstName);
            contact.Company = ReadText(node, NodeNames.Company);
            contact.Department = ReadText(node, NodeNames.Department);
            contact.ExternalSource = ReadText(node, NodeNames.ExternalSource);
            contact.ExternalId = ReadText(node, NodeNames.ExternalId);
            foreach (XmlNode nodeCommAddr in node.SelectNodes(NodeNames.CommAddr))
            {
                contact.AddCommAddr(ReadCommAddr(nodeCommAddr));
            }
            return contact;
        }

        /// <summary>
        /// The address of the contact list with the Cnt, else a new address from the node.
        /// </summary>
        private static CommAddr ReadCommAddr(XmlNode node)
        {
            int iCnt = ReadInt(node, NodeNames.Cnt);
            foreach (CommAddr commAddr in ContactManager.CommAddrs.Items)
            {
                if (commAddr.Cnt == iCnt)
                {
                    return commAddr;
                }
            }
            CommAddr commAddrNew = new CommAddr(-1, -1, ReadText(node, NodeNames.Descr), ReadText(node, NodeNames.UserValue), ReadText(node, NodeNames.InternationalValue), ReadText(node, NodeNames.Format));
            commAddrNew.Usage = ReadText(node, NodeNames.Usage);
            return commAddrNew;
        }

        private static string ReadText(XmlNode node, string sName)
        {
            XmlNode child = node.SelectSingleNode(sName);
            return child == null ? "" : child.InnerText;
        }

        private static int ReadInt(XmlNode node, string sName)
        {
            int iValue;
            return int.TryParse(ReadText(node, sName), out iValue) ? iValue : -1;
        }
    }
}
