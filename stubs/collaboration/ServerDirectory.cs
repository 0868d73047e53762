// Stand-in for the collaboration server (see ServerProvider.cs): the server's user directory. It
// searches the users of the store, those of the contact list and the others, by name, number and
// user id; adding a user to the contact list turns its <user> entry of the store into a <contact>
// entry, which the client's contact list takes over at once. The server's plug-in priority puts
// it ahead of the client's directory providers, so its directory is the one that
// PluginManager.GetService(typeof(DirectoryService)) finds.
using System;
using System.Collections.Generic;
using System.Xml;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Plugins;
using Application = Siemens.OptiClient.Runtime.Application;

namespace CollaborationServer
{
    /// <summary>
    /// The server's plug-in description: created before the plug-ins of the default priority.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ServerDescription : PluginDescriptionAttribute
    {
        public ServerDescription(string sName, string sDescription)
            : base(sName, sDescription)
        {
        }

        public override int Priority
        {
            get { return 1; }
        }
    }

    /// <summary>
    /// The users of the server as one directory.
    /// </summary>
    public class ServerDirectoryService : DirectoryService
    {
        private readonly ServerProvider m_provider;

        public ServerDirectoryService(ServerProvider provider)
            : base(provider, "ServerDirectory", "Server directory", true)
        {
            m_provider = provider;
            // The server's own directory; no licence of the client is asked for it.
            IsLicensed = true;
            AddDirectory(Id, Text);
        }

        /// <summary>
        /// The users in the store, those of the contact list first; none while the store cannot
        /// be read.
        /// </summary>
        private static List<ServerStore.Entry> Users()
        {
            List<ServerStore.Entry> listUsers = new List<ServerStore.Entry>();
            try
            {
                ServerStore store = ServerStore.Load(ServerProvider.StoreFile);
                listUsers.AddRange(store.Contacts);
                listUsers.AddRange(store.Users);
            }
            catch (Exception)
            {
                // A file being written is read again by the next search.
            }
            return listUsers;
        }

        /// <summary>
        /// The user as a contact: the contact list's one if the user is in it, else one whose
        /// presence address shows the user's status in the store.
        /// </summary>
        private static Contact ToContact(ServerStore.Entry entry)
        {
            Contact contact = ContactManager.Contacts.GetItemByExternalId(entry.Id);
            if (contact != null)
            {
                return contact;
            }
            contact = ServerProvider.NewContact(entry.Id, entry.Text, entry.Number, true);
            foreach (CommAddr commaddr in contact.CommAddrs)
            {
                if (commaddr.Format == "presence")
                {
                    commaddr.UserValue = entry.Status;
                }
            }
            return contact;
        }

        private static string Digits(string s)
        {
            return new string(Array.FindAll((s ?? "").ToCharArray(), char.IsDigit));
        }

        /// <summary>
        /// A name contains the term; a number ends with the digits of the term, e.g. "7221002"
        /// meets "+49897221002". A criterion the store has no data for is not met.
        /// </summary>
        private static bool Meets(Contact contact, string sNumber, Criterions eCriterion, string sTerm)
        {
            switch (eCriterion)
            {
                case Criterions.FirstName:
                    return contact.FirstName.IndexOf(sTerm ?? "", StringComparison.OrdinalIgnoreCase) >= 0;
                case Criterions.Name:
                    return contact.Name.IndexOf(sTerm ?? "", StringComparison.OrdinalIgnoreCase) >= 0;
                case Criterions.PhoneNumber:
                    string sDigits = Digits(sTerm);
                    return sDigits.Length > 0 && Digits(sNumber).EndsWith(sDigits);
                default:
                    return false;
            }
        }

        public override Contact[] Search(Contact contactFilter)
        {
            SearchCriteria criteria = new SearchCriteria(Operation.And);
            criteria.Add(Criterions.FirstName, contactFilter.FirstName);
            criteria.Add(Criterions.Name, contactFilter.Name);
            return new List<Contact>(SearchOnDirectory(criteria, Directories[0])).ToArray();
        }

        protected override IList<Contact> SearchOnDirectory(SearchCriteria searchCriteria, Directory directory)
        {
            List<Contact> listContacts = new List<Contact>();
            foreach (ServerStore.Entry entry in Users())
            {
                Contact contact = ToContact(entry);
                bool bAll = searchCriteria.Count > 0;
                bool bAny = false;
                foreach (KeyValuePair<Criterions, string> criterion in searchCriteria)
                {
                    bool bMeets = Meets(contact, entry.Number, criterion.Key, criterion.Value);
                    bAll &= bMeets;
                    bAny |= bMeets;
                }
                if (searchCriteria.Operation == Operation.And ? bAll : bAny)
                {
                    listContacts.Add(contact);
                }
            }
            return listContacts;
        }

        /// <summary>
        /// The user with the id, in any case; at most one.
        /// </summary>
        public override IList<Contact> SearchByUserId(string sUserId, int iMaxResults, bool bOnlyFirstDirectory)
        {
            List<Contact> listContacts = new List<Contact>();
            foreach (ServerStore.Entry entry in Users())
            {
                if (listContacts.Count < iMaxResults && string.Equals(entry.Id, sUserId, StringComparison.OrdinalIgnoreCase))
                {
                    listContacts.Add(ToContact(entry));
                }
            }
            return listContacts;
        }

        /// <summary>
        /// Puts the user in the contact list on the server, and so in the client's. False for an
        /// id the server does not know.
        /// </summary>
        public override bool CreateContactById(string sExternalId)
        {
            XmlDocument document = new XmlDocument();
            document.PreserveWhitespace = true;
            try
            {
                document.Load(ServerProvider.StoreFile);
            }
            catch (Exception)
            {
                return false;
            }
            foreach (XmlElement element in document.DocumentElement.SelectNodes("user"))
            {
                if (element.GetAttribute("id") == sExternalId)
                {
                    XmlElement elementContact = document.CreateElement("contact");
                    foreach (XmlAttribute attribute in element.Attributes)
                    {
                        elementContact.SetAttribute(attribute.Name, attribute.Value);
                    }
                    document.DocumentElement.ReplaceChild(elementContact, element);
                    document.Save(ServerProvider.StoreFile);
                    Application.SyncContext.Send(delegate { m_provider.Reload(); }, null);
                    break;
                }
            }
            return ContactManager.Contacts.GetItemByExternalId(sExternalId) != null;
        }
    }
}
