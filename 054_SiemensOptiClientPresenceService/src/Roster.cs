/*
 * Abstract collection of RosterItem objects keyed by string Id that also holds a subscription mode
 * and a reciprocate flag. Anyone can read both values, but only subclasses can set them. The
 * change and subscription requests report failure unless overridden.
 */
namespace Siemens.OptiClient.PresenceService
{
    using System;

    using Siemens.Collections.Generic;
    using Siemens.Runtime;
    using String = System.String;
    using Siemens.OptiClient.Serialization;

    /// <summary>
    /// Summary description for Roster.
    /// </summary>
    public abstract class Roster : DictionaryManager<String, RosterItem>
    {
        #region Fields

        /// <summary>
        /// Being static, the text is fetched once through Lng.GetString when the type is first
        /// used.
        /// </summary>
        private static readonly string l_sRemoveQuestionText = Lng.GetString("PresenceService", "RemoveQuestion.Text", "Do you want remove this contact from access control list, too?");
        #endregion

        #region Constructor

        public Roster()
            : base()
        {
        }

        #endregion

        #region Enums

        public enum SubscriptionModes
        {
            Ask = 0,
            Allow = 1,
            Block = 2
        }

        #endregion

        #region Properties

        /// <summary>
        /// New rosters start in Ask mode.
        /// </summary>
        private SubscriptionModes m_eSubscriptionMode = SubscriptionModes.Ask;

        public SubscriptionModes SubscriptionMode
        {
            get { return m_eSubscriptionMode; }
            protected set { m_eSubscriptionMode = value; }
        }

        /// <summary>
        /// Reciprocation starts enabled; only subclasses can change it, through the protected
        /// setter.
        /// </summary>
        private bool m_bReciprocateRequests = true;

        public bool ReciprocteRequests
        {
            get { return m_bReciprocateRequests; }
            protected set { m_bReciprocateRequests = value; }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// These base requests report failure and change nothing; SubscriptionMode and
        /// ReciprocteRequests keep their values.
        /// </summary>
        public virtual ResultArgs ChangeSubscriptionModeRequest(Roster.SubscriptionModes eSubscriptionMode)
        {
            return new ResultArgs(false);
        }

        public virtual ResultArgs ChangeReciprocateRequestsRequest(bool bReciprocateRequests)
        {
            return new ResultArgs(false);
        }

        public virtual bool RequestSubscription(string sId)
        {
            return false;
        }

        /// <summary>
        /// Removes the entry keyed by the item's Id; a null item or an empty Id is ignored.
        /// </summary>
        public void RemoveRoster(RosterItem item)
        {
            if (item != null)
            {
                if (!String.IsNullOrEmpty(item.Id))
                {
                    base.Remove(item.Id);
                }
            }
        }
        #endregion
    }
}
