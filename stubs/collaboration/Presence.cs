// Stand-in for the collaboration server (see ServerProvider.cs): own status, presence and roster.
// The server knows the status catalogue, the own status and the presence of every roster entry;
// the presence service subscribes the "presence" addresses of the contacts (by their international
// value, the id) and hands them the status the server holds for their id, also as their user value
// ("available", "busy", ...), which the contact rows read.
using System.Collections.Generic;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.PresenceService;
using Siemens.OptiClient.Plugins;
using Siemens.Runtime;

namespace CollaborationServer
{
    /// <summary>
    /// The own status on the server; the client's conference dialog looks it up by this id.
    /// </summary>
    public class ServerStatusService : StatusService
    {
        private readonly ServerProvider m_provider;

        public ServerStatusService(ServerProvider provider)
            : base(provider, true, "presence", "OpenScapeUserStatus", "User status")
        {
            m_provider = provider;
        }

        internal void Load(ServerStore store)
        {
            foreach (ServerStore.Entry entry in store.Statuses)
            {
                AddStatus(entry.Available, entry.Id, entry.Text);
            }
            Status status = GetStatus(store.OwnStatus);
            if (status != null)
            {
                OwnStatus = status;
            }
            OwnAdditionalText = store.OwnText;
        }

        /// <summary>
        /// The server takes every status of its catalogue; the roster sees the own id with it.
        /// </summary>
        public override ResultArgs ChangeOwnStatus(Status status)
        {
            if (status == null || GetStatus(status.Id) == null)
            {
                return new ResultArgs("The server does not know this status.", "");
            }
            OwnStatus = GetStatus(status.Id);
            m_provider.PresenceService.Publish(m_provider.UserId, status.Id, OwnAdditionalText);
            return new ResultArgs(true);
        }

        public override ResultArgs ChangeOwnAdditionalText(string sAdditionalText)
        {
            OwnAdditionalText = sAdditionalText;
            m_provider.PresenceService.Publish(m_provider.UserId, OwnStatus.Id, OwnAdditionalText);
            return new ResultArgs(true);
        }
    }

    /// <summary>
    /// Presence of the roster: the server's status for each subscribed id.
    /// </summary>
    public class ServerPresenceService : PresenceService
    {
        /// <summary>
        /// The status id and additional text the server holds per lower-cased id.
        /// </summary>
        private readonly Dictionary<string, string[]> m_dictionaryPresence = new Dictionary<string, string[]>();

        public ServerPresenceService(ServerProvider provider)
            : base(provider, true, new ServerRoster(), "presence", "PresenceService", "Presence")
        {
        }

        internal void Load(ServerStore store)
        {
            foreach (ServerStore.Entry entry in store.Statuses)
            {
                AddStatus(entry.Available, entry.Id, entry.Text);
            }
            ContactManager.CommAddrs.Added += CommAddrs_Added;
        }

        internal void Start()
        {
            StartAutoSubscriptions(true);
        }

        internal void Stop()
        {
            ContactManager.CommAddrs.Added -= CommAddrs_Added;
            StoppAutoSubscriptions();
            ClearAutoSubscriptions();
        }

        internal Status FindStatus(string sId)
        {
            return GetStatus(sId);
        }

        /// <summary>
        /// The server has a new presence for the id; the addresses of the id show it at once.
        /// </summary>
        internal void Publish(string sId, string sStatusId, string sAdditionalText)
        {
            m_dictionaryPresence[sId.ToLowerInvariant()] = new string[] { sStatusId, sAdditionalText };
            Status status = GetStatus(sStatusId);
            SetStatus(sId, status, sAdditionalText);
            foreach (CommAddr commaddr in ContactManager.CommAddrs.GetItemsByInternationalId(sId, Format))
            {
                commaddr.UserValue = sStatusId;
            }
            RosterItem item = Roster[sId.ToLowerInvariant()];
            if (item != null)
            {
                ((ServerRosterItem)item).SetStatus(status, sAdditionalText);
            }
        }

        /// <summary>
        /// Only ids the server knows can be subscribed.
        /// </summary>
        protected override bool SubscribePresenceStatus(CommAddr commaddr)
        {
            string[] presence;
            if (!m_dictionaryPresence.TryGetValue(commaddr.InternationalValue.ToLowerInvariant(), out presence))
            {
                return false;
            }
            SetStatus(commaddr.InternationalValue, GetStatus(presence[0]), presence[1]);
            return true;
        }

        protected override bool UnsubscribePresenceStatus(CommAddr commaddr)
        {
            return true;
        }

        /// <summary>
        /// An address of an id the server knows gets the id's status as its user value.
        /// </summary>
        private void CommAddrs_Added(object sender, CommAddrEventArgs e)
        {
            string[] presence;
            if (e.CommAddr.Format == Format && m_dictionaryPresence.TryGetValue(e.CommAddr.InternationalValue.ToLowerInvariant(), out presence))
            {
                e.CommAddr.UserValue = presence[0];
            }
        }
    }

    /// <summary>
    /// The contacts the user follows, keyed by lower-cased presence id.
    /// </summary>
    public class ServerRoster : Roster
    {
        internal void AddItem(ServerRosterItem item)
        {
            Add(item.Id.ToLowerInvariant(), item);
        }

        public override ResultArgs ChangeSubscriptionModeRequest(SubscriptionModes eSubscriptionMode)
        {
            SubscriptionMode = eSubscriptionMode;
            return new ResultArgs(true);
        }

        public override ResultArgs ChangeReciprocateRequestsRequest(bool bReciprocateRequests)
        {
            ReciprocteRequests = bReciprocateRequests;
            return new ResultArgs(true);
        }
    }

    /// <summary>
    /// A roster entry: a contact whose presence the user may see.
    /// </summary>
    public class ServerRosterItem : RosterItem
    {
        public ServerRosterItem(PresenceService service, string sId, string sText, Contact contact)
            : base(service, sId, sText)
        {
            Contact = contact;
            Permission = Permissions.Active;
            Subscription = Subscriptions.Subscribed;
        }

        internal void SetStatus(Status status, string sAdditionalText)
        {
            Status = status;
            AdditionalText = sAdditionalText;
        }

        public override ResultArgs ChangePermission(Permissions ePermission)
        {
            Permission = ePermission;
            return new ResultArgs(true);
        }
    }
}
