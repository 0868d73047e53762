// Stand-in for the collaboration server behind the client's collaboration services, which cannot
// be had here. This provider plug-in subclasses the abstract services of 015 (tell-me-when
// alerts), 034 (workgroups), 039 (journal), 054 (own status, presence, roster, status map page),
// 062 (conferences, number translation) and 065 (voicemail) and keeps their data in memory. Its
// store is collaboration.xml beside the program (ServerStore.cs); the roster contacts join the
// client's contact list, its workgroups and teams the client's groups and teams. A change to that
// file while the client runs is a change on the server: presence, own status, groups, teams and
// voicemail count follow it, and alerts fire. Licences stay refused.
// For the remote-control adapter it also stands in for the UC server's conference servlet
// (CallControl.cs) and its professional, plug-in configuration and web address services
// (UcServices.cs). Its user directory (ServerDirectory.cs) is the client's directory service.
using System;
using System.Collections.Generic;
using System.IO;
using Siemens.Diagnostics;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;
using Siemens.OptiClient.PresenceService;
using Siemens.OptiClient.Serialization;
using PresenceStatus = Siemens.OptiClient.Base.PresenceStatus;
using Application = Siemens.OptiClient.Runtime.Application;

namespace CollaborationServer
{
    /// <summary>
    /// The stand-in's parameters: the status map of 054, shown as its option page.
    /// </summary>
    public class ServerParameters : PresenceStatusParams
    {
        internal ServerProvider Provider;

        public override OptionControl[] CreateOptionControls()
        {
            return new OptionControl[] { new StatusMapOptions(Provider) };
        }
    }

    [Parameter(typeof(ServerParameters))]
    [ServerDescription("Collaboration server", "Stand-in for the collaboration server")]
    public class ServerProvider : Provider
    {
        internal readonly ServerStatusService StatusService;
        internal readonly ServerPresenceService PresenceService;
        internal readonly ServerTellMeWhenService TellMeWhenService;
        internal readonly ServerConferenceService ConferenceService;
        internal readonly ServerAddressTranslator AddressTranslator;
        internal readonly ServerWorkgroupService WorkgroupService;
        internal readonly ServerJournalService JournalService;
        internal readonly ServerVoicemailService VoicemailService;
        internal readonly ServerCallControl CallControl;
        internal readonly ServerProfessionalService ProfessionalService;
        internal readonly ServerPluginConfiguration PluginConfiguration;
        internal readonly ServerCredentialsService CredentialsService;
        internal readonly ServerDirectoryService UserDirectory;
        internal Contact OwnContact;
        internal string UserId = "";

        private readonly ServerParameters m_param;
        /// <summary>
        /// The roster contacts by lower-cased id, with the status id the server holds.
        /// </summary>
        private readonly Dictionary<string, KeyValuePair<Contact, string>> m_dictionaryRoster = new Dictionary<string, KeyValuePair<Contact, string>>();
        private FileSystemWatcher m_watcher;

        public ServerProvider(ServerParameters param)
            : base(param)
        {
            m_param = param;
            m_param.Provider = this;
            StatusService = new ServerStatusService(this);
            PresenceService = new ServerPresenceService(this);
            TellMeWhenService = new ServerTellMeWhenService(this);
            ConferenceService = new ServerConferenceService(this);
            AddressTranslator = new ServerAddressTranslator(this);
            WorkgroupService = new ServerWorkgroupService(this);
            JournalService = new ServerJournalService(this);
            VoicemailService = new ServerVoicemailService(this);
            CallControl = new ServerCallControl(this);
            ProfessionalService = new ServerProfessionalService(this);
            PluginConfiguration = new ServerPluginConfiguration(this);
            CredentialsService = new ServerCredentialsService(this);
            UserDirectory = new ServerDirectoryService(this);
        }

        public override IEnumerable<Service> GetServices()
        {
            yield return StatusService;
            yield return PresenceService;
            yield return TellMeWhenService;
            yield return ConferenceService;
            yield return AddressTranslator;
            yield return WorkgroupService;
            yield return JournalService;
            yield return VoicemailService;
            yield return CallControl;
            yield return ProfessionalService;
            yield return PluginConfiguration;
            yield return CredentialsService;
            yield return UserDirectory;
        }

        internal static string StoreFile
        {
            get { return Path.GetFullPath(Path.Combine(Siemens.Runtime.Application.AppPath, "collaboration.xml")); }
        }

        public override void Start()
        {
            base.Start();
            ServerStore store;
            try
            {
                store = ServerStore.Load(StoreFile);
            }
            catch (Exception ex)
            {
                Failure.DoException(ex, "collaboration server store '" + StoreFile + "'");
                return;
            }
            UserId = store.UserId;
            OwnContact = NewContact(store.UserId, store.UserName, store.UserNumber, false);
            StatusService.Load(store);
            PresenceService.Load(store);
            AddressTranslator.Load(store);
            System.Collections.Generic.List<PresenceStatus> listServerStatus = new System.Collections.Generic.List<PresenceStatus>();
            foreach (ServerStore.Entry entry in store.Statuses)
            {
                listServerStatus.Add(new PresenceStatus(entry.Id, entry.Text));
                // The client offers the statuses its status service knows.
                PresenceStatusManager.Add(new PresenceStatus(entry.Id, entry.Text));
            }
            m_param.ServerStatus = listServerStatus.ToArray();
            PresenceService.Publish(store.UserId, store.OwnStatus, store.OwnText);
            Apply(store);
            PresenceService.Start();
            CallControl.Start();
            ProfessionalService.Start(store);
            CredentialsService.Load(store);
            IsConnected = true;

            m_watcher = new FileSystemWatcher(Path.GetDirectoryName(StoreFile), Path.GetFileName(StoreFile));
            // An editor that saves by replacing the file creates or renames it.
            m_watcher.Changed += delegate { Application.SyncContext.Post(delegate { Reload(); }, null); };
            m_watcher.Created += delegate { Application.SyncContext.Post(delegate { Reload(); }, null); };
            m_watcher.Renamed += delegate { Application.SyncContext.Post(delegate { Reload(); }, null); };
            m_watcher.EnableRaisingEvents = true;
        }

        public override void Stopp()
        {
            if (m_watcher != null)
            {
                m_watcher.Dispose();
                m_watcher = null;
            }
            PresenceService.Stop();
            WorkgroupService.Stop();
            foreach (KeyValuePair<Contact, string> entry in m_dictionaryRoster.Values)
            {
                ContactManager.Contacts.Remove(entry.Key);
            }
            m_dictionaryRoster.Clear();
            ContactManager.UCGroups.Clear();
            ContactManager.UCTeams.Clear();
            IsConnected = false;
            base.Stopp();
        }

        /// <summary>
        /// Takes over what changed in the store: new roster contacts, presence, own status, groups,
        /// teams and the voicemail count.
        /// </summary>
        internal void Reload()
        {
            ServerStore store;
            try
            {
                store = ServerStore.Load(StoreFile);
            }
            catch (Exception)
            {
                // A file being written is read again on its next change.
                return;
            }
            Status statusOwn = PresenceService.FindStatus(store.OwnStatus);
            if (statusOwn != null && (statusOwn.Id != StatusService.OwnStatus.Id || store.OwnText != StatusService.OwnAdditionalText))
            {
                StatusService.ChangeOwnStatus(statusOwn);
                StatusService.ChangeOwnAdditionalText(store.OwnText);
            }
            Apply(store);
        }

        private void Apply(ServerStore store)
        {
            foreach (ServerStore.Entry entry in store.Contacts)
            {
                string sKey = entry.Id.ToLowerInvariant();
                KeyValuePair<Contact, string> known;
                if (!m_dictionaryRoster.TryGetValue(sKey, out known))
                {
                    Contact contact = NewContact(entry.Id, entry.Text, entry.Number, true);
                    ((ServerRoster)PresenceService.Roster).AddItem(new ServerRosterItem(PresenceService, entry.Id, entry.Text, contact));
                    PresenceService.Publish(entry.Id, entry.Status, "");
                    m_dictionaryRoster[sKey] = new KeyValuePair<Contact, string>(contact, entry.Status);
                    ContactManager.Contacts.Add(contact);
                }
                else if (known.Value != entry.Status)
                {
                    m_dictionaryRoster[sKey] = new KeyValuePair<Contact, string>(known.Key, entry.Status);
                    PresenceService.Publish(entry.Id, entry.Status, "");
                    Status status = PresenceService.FindStatus(entry.Status);
                    if (status != null)
                    {
                        TellMeWhenService.PresenceChanged(known.Key, status);
                    }
                }
            }
            Publish(ContactManager.UCGroups, store.Workgroups);
            Publish(ContactManager.UCTeams, store.Teams);
            VoicemailService.SetCount(store.VoicemailCount);
            PluginConfiguration.Load(store);
        }

        /// <summary>
        /// The server's groups (or teams) as the store holds them: a new one is added, one whose
        /// name or members changed is replaced, one the store no longer has is removed. Members
        /// are the contacts of the contact list with the member's id.
        /// </summary>
        private static void Publish(UCGroupCollection groups, System.Collections.Generic.List<ServerStore.Group> listStore)
        {
            System.Collections.Generic.List<string> listIds = new System.Collections.Generic.List<string>();
            foreach (ServerStore.Group entry in listStore)
            {
                UCGroup group = new UCGroup(entry.Id, entry.Name);
                foreach (string sMember in entry.Members)
                {
                    group.AddContact(ContactManager.Contacts.GetItemByExternalId(sMember));
                }
                UCGroup known = groups.GetGroup(entry.Id);
                if (known == null || known.DisplayName != group.DisplayName || MemberIds(known) != MemberIds(group))
                {
                    groups.UpdateUCGroup(group);
                }
                listIds.Add(entry.Id);
            }
            foreach (UCGroup group in groups.Groups)
            {
                if (!listIds.Contains(group.GroupId))
                {
                    groups.RemoveUCGroup(group);
                }
            }
        }

        private static string MemberIds(UCGroup group)
        {
            return string.Join(";", Array.ConvertAll(group.Contacts, delegate(Contact contact) { return contact.ExternalId; }));
        }

        /// <summary>
        /// A user of the server: its phone number, mail address and, for a roster contact, its
        /// presence id. The own user shows the own status instead.
        /// </summary>
        internal static Contact NewContact(string sId, string sName, string sNumber, bool bPresence)
        {
            Contact contact = new Contact();
            int iBlank = sName.LastIndexOf(' ');
            contact.FirstName = iBlank > 0 ? sName.Substring(0, iBlank) : "";
            contact.Name = iBlank > 0 ? sName.Substring(iBlank + 1) : sName;
            contact.ExternalId = sId;
            contact.CustomFields.Set("SymUserId", sId);
            if (bPresence)
            {
                contact.AddCommAddr(new CommAddr(-1, -1, "Presence", sId, sId, "presence"));
            }
            contact.AddCommAddr(new CommAddr(-1, -1, "Business", sNumber, sNumber, "tel") { Usage = CommAddr.PredefinedUsages.Business.ToString() });
            contact.AddCommAddr(new CommAddr(-1, -1, "Email", sId, sId, "mailto") { Usage = CommAddr.PredefinedUsages.OLAlias.ToString() });
            return contact;
        }
    }
}
