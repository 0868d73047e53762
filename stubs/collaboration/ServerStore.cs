// Stand-in for the collaboration server (see ServerProvider.cs): the server's store, read from
// collaboration.xml: the own user, the status catalogue, the roster with each contact's presence,
// the server's other users, the own status, the voicemail count, the workgroups and teams with
// their members and the numbering plan numbers are converted with; for the UC server's services
// the server's name, the mail client plug-ins' configurations and the addresses of the server's
// web pages.
using System;
using System.Collections.Generic;
using System.Xml;
using Siemens.OptiClient.PhoneProviderUtils.Param;

namespace CollaborationServer
{
    /// <summary>
    /// One read of the store file.
    /// </summary>
    internal class ServerStore
    {
        internal class Entry
        {
            public string Id;
            public string Text;
            public string Number;
            public string Status;
            public bool Available;
        }

        /// <summary>
        /// A workgroup or team: its id, name and the user ids of its members.
        /// </summary>
        internal class Group
        {
            public string Id;
            public string Name;
            public List<string> Members = new List<string>();
        }

        public string UserId = "";
        public string UserName = "";
        public string UserNumber = "";
        public string OwnStatus = "";
        public string OwnText = "";
        public int VoicemailCount;
        public Dialup Dialup = new Dialup();
        public List<Entry> Statuses = new List<Entry>();
        public List<Entry> Contacts = new List<Entry>();
        /// <summary>
        /// The users of the server that are not in the contact list.
        /// </summary>
        public List<Entry> Users = new List<Entry>();
        public List<Group> Workgroups = new List<Group>();
        public List<Group> Teams = new List<Group>();
        public string Server = "";
        public Dictionary<string, string> Plugins = new Dictionary<string, string>();
        public Dictionary<string, string> WebAddresses = new Dictionary<string, string>();

        public static ServerStore Load(string sFile)
        {
            XmlDocument document = new XmlDocument();
            document.Load(sFile);
            XmlElement root = document.DocumentElement;
            ServerStore store = new ServerStore();
            store.UserId = root.GetAttribute("user");
            store.UserName = root.GetAttribute("name");
            store.UserNumber = root.GetAttribute("number");
            store.Server = root.GetAttribute("server");
            foreach (XmlElement element in root.SelectNodes("*"))
            {
                switch (element.Name)
                {
                    case "dialup":
                        store.Dialup.CountryId = element.GetAttribute("country");
                        store.Dialup.CityId = element.GetAttribute("city");
                        store.Dialup.TrunkId = element.GetAttribute("trunk");
                        store.Dialup.AccessOutside = element.GetAttribute("access");
                        store.Dialup.PrefixInternational = element.GetAttribute("international");
                        store.Dialup.PrefixLongDistance = element.GetAttribute("longdistance");
                        break;
                    case "status":
                        store.Statuses.Add(new Entry { Id = element.GetAttribute("id"), Text = element.GetAttribute("text"), Available = element.GetAttribute("available") == "true" });
                        break;
                    case "own":
                        store.OwnStatus = element.GetAttribute("status");
                        store.OwnText = element.GetAttribute("text");
                        break;
                    case "contact":
                        store.Contacts.Add(new Entry { Id = element.GetAttribute("id"), Text = element.GetAttribute("name"), Number = element.GetAttribute("number"), Status = element.GetAttribute("status") });
                        break;
                    case "user":
                        store.Users.Add(new Entry { Id = element.GetAttribute("id"), Text = element.GetAttribute("name"), Number = element.GetAttribute("number"), Status = element.GetAttribute("status") });
                        break;
                    case "workgroup":
                    case "team":
                        Group group = new Group { Id = element.GetAttribute("id"), Name = element.GetAttribute("name") };
                        foreach (XmlElement member in element.SelectNodes("member"))
                        {
                            group.Members.Add(member.GetAttribute("id"));
                        }
                        (element.Name == "team" ? store.Teams : store.Workgroups).Add(group);
                        break;
                    case "plugin":
                        store.Plugins[element.GetAttribute("name")] = element.InnerText;
                        break;
                    case "web":
                        store.WebAddresses[element.GetAttribute("feature")] = element.GetAttribute("address");
                        break;
                    case "voicemail":
                        int.TryParse(element.GetAttribute("count"), out store.VoicemailCount);
                        break;
                }
            }
            return store;
        }
    }
}
