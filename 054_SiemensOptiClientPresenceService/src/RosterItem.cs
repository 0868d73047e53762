/*
 * Abstract base for one roster entry. It holds an Id and display text, the presence service it
 * belongs to, and its status, additional text, permission and subscription state. Only subclasses
 * set the four state properties, and each raises its Changed event only when the value actually
 * differs, so repeated identical updates stay silent. Requests to change permission or
 * subscription, to reciprocate or to refresh return failure or the current value unless
 * overridden.
 */
namespace Siemens.OptiClient.PresenceService
{
    using System;
    using System.Collections.Generic;

    using Siemens.OptiClient.Base;
    using Siemens.OptiClient.Base.Contacts;
    using Siemens.OptiClient.Plugins;
    using Siemens.Runtime;
    using String = System.String;

    /// <summary>
    /// Summary description for RosterItem.
    /// </summary>
    public abstract class RosterItem
    {
        #region Fields

        private string m_sId = "";
        private string m_sText = "";
        private string m_sAdditionalText = "";

        private PresenceService m_serviceRoster;

        /// <summary>
        /// Live list handed to subclasses through CommAddrs; this class itself never adds to it.
        /// </summary>
        private List<CommAddr> m_listCommAddrs = new List<CommAddr>();
        private Status m_status;

        /// <summary>
        /// New items start with no permission and with Subscription set to Available.
        /// </summary>
        private Permissions m_ePermission = Permissions.None;
        private Subscriptions m_eSubscription = Subscriptions.Available;
        private Contact m_Contact = null;
        #endregion

        #region Enums
        public enum Permissions
        {
            None = 0, Active = 1, Pending = 2, Block = 3
        }

        public enum Subscriptions
        {
            Available = 0, Error = 1, Invisible = 2, Subscribe = 3, Subscribed = 4,
            Unavailable = 5, Unsubscribe = 6, Unsubscribed = 7
        }
        #endregion

        #region Events

        public event EventHandler StatusChanged;
        public event EventHandler AdditionalTextChanged;
        public event EventHandler PermissionChanged;
        public event EventHandler SubscriptionChanged;

        #endregion

        #region Constructor

        public RosterItem(PresenceService serviceRoster, string sId, string sText)
        {
            m_serviceRoster = serviceRoster;
            m_sId = sId;
            m_sText = sText;
        }
        #endregion

        #region Protected Methods and Properties

        protected List<CommAddr> CommAddrs
        {
            get { return m_listCommAddrs; }
        }

        public String Id
        {
            get { return m_sId; }
        }

        public String Text
        {
            get { return m_sText; }
            protected set
            {
                m_sText = value;
            }
        }

        public PresenceService RosterService
        {
            get { return m_serviceRoster; }
        }

        public virtual Permissions Permission
        {
            get
            {
                return m_ePermission;
            }
            protected set
            {
                // An equal value returns early, so PermissionChanged fires only on a real change.
                if (m_ePermission == value)
                {
                    return;
                }

                m_ePermission = value;

                if (PermissionChanged != null)
                {
                    PermissionChanged(this, EventArgs.Empty);
                }
            }
        }

        public virtual Subscriptions Subscription
        {
            get
            {
                return m_eSubscription;
            }
            protected set
            {
                // Same early return as Permission, so SubscriptionChanged fires only on a real
                // change.
                if (m_eSubscription == value)
                {
                    return;
                }

                m_eSubscription = value;

                if (SubscriptionChanged != null)
                {
                    SubscriptionChanged(this, EventArgs.Empty);
                }
            }
        }

        public Status Status
        {
            get { return m_status; }
            protected set
            {
                // Compared with ==, which for Status is reference equality unless the type
                // overloads it. In that case, assigning an equal but distinct object still raises
                // StatusChanged.
                if (m_status == value)
                {
                    return;
                }

                m_status = value;

                OnStatusChanged();
            }
        }

        public String AdditionalText
        {
            get { return m_sAdditionalText; }
            protected set
            {
                // String == compares content, so only a different text raises
                // AdditionalTextChanged; null and empty count as different.
                if (m_sAdditionalText == value)
                {
                    return;
                }

                m_sAdditionalText = value;

                OnAdditionalTextChanged();
            }
        }

        /// <summary>
        /// Virtual so that subclasses can react to a change; the base raises the event only when
        /// handlers are attached.
        /// </summary>
        protected virtual void OnStatusChanged()
        {
            if (StatusChanged == null)
            {
                return;
            }

            StatusChanged(this, EventArgs.Empty);
        }

        protected virtual void OnAdditionalTextChanged()
        {
            if (AdditionalTextChanged == null)
            {
                return;
            }

            AdditionalTextChanged(this, EventArgs.Empty);
        }
        #endregion

        #region Public Methods

        public virtual bool ChangeSubscription(Subscriptions eSubscription)
        {
            return false;
        }

        public virtual ResultArgs ChangePermission(Permissions ePermission)
        {
            return new ResultArgs(false);
        }

        /// <summary>
        /// The base ignores sUserId and returns the cached Permission.
        /// </summary>
        public virtual Permissions RefreshPermission(string sUserId)
        {
            return Permission;
        }

        public virtual ResultArgs RequestSubscription()
        {
            return new ResultArgs(false);
        }
        #endregion

        #region Overloads
        /// <summary>
        /// Shows Text, falling back to Id when Text is null or empty.
        /// </summary>
        public override string ToString()
        {
            if (String.IsNullOrEmpty(this.m_sText))
            {
                return this.m_sId;
            }
            else
            {
                return this.m_sText;
            }
        }
        #endregion

        #region Reciprocate attribute
        /// <summary>
        /// Only available if SubscriptionMode of Roster is Ask.
        /// Sets and resets the allow persmission of the Roster Item.
        /// </summary>
        public virtual bool Reciprocate()
        {
            // The base does nothing and reports false.
            return false;
        }
        #endregion

        /// <summary>
        /// Unlike the state properties, setting Contact raises no event.
        /// </summary>
        public Contact Contact
        {
            get
            {
                return this.m_Contact;
            }
            protected set
            {
                this.m_Contact = value;
            }
        }
    }
}
