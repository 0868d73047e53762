// Stand-in for the collaboration server (see ServerProvider.cs): tell-me-when alerts. The server
// keeps each alert until it expires or fires: it fires when the observed contact's presence
// changes to the alert's trigger value ("available" unless the alert names another status).
using System;
using System.Collections.Generic;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.PresenceService;
using Siemens.OptiClient.TellMeWhenService;

namespace CollaborationServer
{
    public class ServerTellMeWhenService : Siemens.OptiClient.TellMeWhenService.TellMeWhenService
    {
        private static readonly TellMeWhenNotificationType s_notificationPopup = new TellMeWhenNotificationType("3", "POPUP");
        private static readonly TriggerType s_triggerPresence = new TriggerType("presence", "Presence");

        private readonly ServerProvider m_provider;
        private readonly List<TellMeWhenInfo> m_listAlerts = new List<TellMeWhenInfo>();

        public ServerTellMeWhenService(ServerProvider provider)
            : base(provider, "TellMeWhenService", "Tell me when")
        {
            m_provider = provider;
        }

        /// <summary>
        /// Stores a copy; an alert with the id of a stored one replaces it. The expiry is taken
        /// from SetTMWExpiry, without one the alert stays until it happens.
        /// </summary>
        public override void CreateTellMeWhen(TellMeWhenInfo tellMeWhenInfo)
        {
            TellMeWhenInfo alert = (TellMeWhenInfo)tellMeWhenInfo.Clone();
            if (string.IsNullOrEmpty(alert.TellMeWhenID))
            {
                alert.TellMeWhenID = Guid.NewGuid().ToString();
            }
            if (alert.TriggerType == null)
            {
                alert.TriggerType = s_triggerPresence;
            }
            if (alert.TriggerValue == null)
            {
                alert.TriggerValue = new TriggerValue("available", "Available");
            }
            alert.NotificationExpiryDateTime = alert.SetTMWExpiry > TimeSpan.Zero ? DateTime.Now + alert.SetTMWExpiry : DateTime.MaxValue;
            int iIndex = IndexOf(alert.TellMeWhenID);
            if (iIndex >= 0)
            {
                m_listAlerts[iIndex] = alert;
                OnTellMeWhenUpdated(new TellMeWhenListEventArgs(alert));
            }
            else
            {
                m_listAlerts.Add(alert);
                OnTellMeWhenAdded(new TellMeWhenListEventArgs(alert));
            }
        }

        public override void DeleteTellMeWhen(TellMeWhenInfo tellMeWhenInfo)
        {
            int iIndex = IndexOf(tellMeWhenInfo.TellMeWhenID);
            if (iIndex >= 0)
            {
                Remove(m_listAlerts[iIndex]);
            }
        }

        public override void UpdateTellMeWhen(TellMeWhenInfo tellMeWhenInfo)
        {
            CreateTellMeWhen(tellMeWhenInfo);
        }

        public override TellMeWhenInfo[] GetAllTellMeWhen()
        {
            DropExpired();
            return m_listAlerts.ToArray();
        }

        public override TellMeWhenInfo GetTellMeWhenByContact(Contact cntct)
        {
            DropExpired();
            return m_listAlerts.Find(delegate(TellMeWhenInfo alert) { return IsFor(alert, cntct); });
        }

        public override TellMeWhenNotificationType[] GetNotificationTypes()
        {
            return new TellMeWhenNotificationType[] { s_notificationPopup };
        }

        public override TriggerType[] GetTriggerTypes()
        {
            return new TriggerType[] { s_triggerPresence };
        }

        /// <summary>
        /// The statuses of the server's catalogue.
        /// </summary>
        public override TriggerValue[] GetTriggerValues(TriggerType triggerType)
        {
            List<TriggerValue> values = new List<TriggerValue>();
            if (triggerType == s_triggerPresence)
            {
                foreach (Status status in m_provider.StatusService.Statuses)
                {
                    values.Add(new TriggerValue(status.Id, status.ToString()));
                }
            }
            return values.ToArray();
        }

        /// <summary>
        /// The contact's presence changed on the server to the given status.
        /// </summary>
        internal void PresenceChanged(Contact contact, Status status)
        {
            DropExpired();
            foreach (TellMeWhenInfo alert in m_listAlerts.ToArray())
            {
                if (IsFor(alert, contact) && alert.TriggerValue.ID == status.Id)
                {
                    OnTellMeWhenTriggered(new TellMeWhenListEventArgs(alert));
                    Remove(alert);
                }
            }
        }

        /// <summary>
        /// An alert is for the contact it was set on, or for the contact of the same user that
        /// the contact list took over when the user was added to it.
        /// </summary>
        private static bool IsFor(TellMeWhenInfo alert, Contact contact)
        {
            return (object)alert.ContactInfo == (object)contact || (contact != null && alert.ContactInfo != null
                && !string.IsNullOrEmpty(contact.ExternalId) && alert.ContactInfo.ExternalId == contact.ExternalId);
        }

        private int IndexOf(string sTellMeWhenId)
        {
            return m_listAlerts.FindIndex(delegate(TellMeWhenInfo alert) { return alert.TellMeWhenID == sTellMeWhenId; });
        }

        private void DropExpired()
        {
            foreach (TellMeWhenInfo alert in m_listAlerts.ToArray())
            {
                if (alert.NotificationExpiryDateTime < DateTime.Now)
                {
                    Remove(alert);
                }
            }
        }

        private void Remove(TellMeWhenInfo alert)
        {
            m_listAlerts.Remove(alert);
            OnTellMeWhenDeleted(new TellMeWhenListEventArgs(alert));
        }
    }
}
