/*
 * Tracks presence status per contact address and writes it onto the CommAddr objects of the
 * contact list. Every CommAddr whose Format equals the service format is grouped under its
 * lowercased InternationalValue in an IdStatus entry, so addresses that share a value share one
 * status and one subscription. StartAutoSubscriptions wires contact and address events, so entries
 * follow the contact list as it changes. Subclasses call AddStatus to build a catalog of Status
 * objects and SetStatus to assign one to an Id, and IdStatus then copies that status into each
 * grouped CommAddr. The subscribe, unsubscribe and reciprocate hooks return false unless
 * overridden.
 */
namespace Siemens.OptiClient.PresenceService
{
    using System;
    using System.Collections.Generic;

    using Siemens.Diagnostics;
    using Siemens.OptiClient.Base;
    using Siemens.OptiClient.Base.Contacts;
    using Siemens.OptiClient.Plugins;
    using Siemens.Runtime;
    using String = System.String;

    /// <summary>
    /// Summary description for PresenceService.
    /// </summary>
    public class PresenceService :
       ConnectionService
    {
        #region Fields

        /// <summary>
        /// Stored lowercased. AddCommAddr and RemoveCommAddr compare it with CommAddr.Format using
        /// exact, case-sensitive equality, so only addresses whose Format is already lowercase can
        /// match.
        /// </summary>
        private string m_sFormat = "";
        /// <summary>
        /// Catalog of known Status objects, searched linearly by GetStatus and replaced as a whole
        /// by FlushStatus.
        /// </summary>
        private Siemens.Collections.Generic.List<Status> m_listPresenceStatus = new Siemens.Collections.Generic.List<Status>();

        /// <summary>
        /// Keyed by a lowercased Id or InternationalValue. Entries stay here after their last
        /// CommAddr is removed and are dropped only by ClearAutoSubscriptions.
        /// </summary>
        private Dictionary<string, IdStatus> m_dictionaryIdStatus = new Dictionary<string, IdStatus>();

        private Roster m_roster;

        #endregion

        #region Events

        /// <summary>
        /// Raised through OnPresencePromptRequest; nothing in this class calls that method, so
        /// subclasses decide when the event fires.
        /// </summary>
        public event EventHandler<PresencePromptingEventArgs> PresencePromptRequest;

        #endregion

        #region Constructor

        /// <summary>
        /// sFormat is lowercased at once, so it must not be null; a null throws here after the base
        /// constructor has run.
        /// </summary>
        public PresenceService(Plugin plugin, bool bIsConnected, Roster roster, string sFormat, string sId, string sText)
            : base(plugin, bIsConnected, MediaTypes.Presence, sId, sText)
        {
            m_roster = roster;
            m_sFormat = sFormat.ToLowerInvariant();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Lowercases the new format the same way the constructor does; entries already in the
        /// dictionary are not re-evaluated against it.
        /// </summary>
        protected void SetFormat(string sFormat)
        {
            m_sFormat = sFormat.ToLowerInvariant();
        }

        public string Format
        {
            get { return m_sFormat; }
        }

        public Roster Roster
        {
            get { return m_roster; }
        }

        protected Status[] Statuses
        {
            get { return m_listPresenceStatus.Items; }
        }

        internal Dictionary<string, IdStatus> IdStatusses
        {
            get { return m_dictionaryIdStatus; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Presence offers no connection of its own: both overrides answer with a ResultArgs built
        /// from false, whatever the media type or destination.
        /// </summary>
        public override ResultArgs CanInitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
        {
            return new ResultArgs(false);
        }

        public override ResultArgs InitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
        {
            return new ResultArgs(false);
        }
        #endregion

        #region Protected Methods

        #region Subscriptions
        /// <summary>
        /// StoppAutoSubscriptions runs first to detach earlier handlers and release existing
        /// addresses, so repeated starts neither attach handlers twice nor register addresses
        /// twice. bSubscribeExistingCommAddr applies only to contacts present now; contacts added
        /// later always have their addresses registered through the Added handler.
        /// </summary>
        protected void StartAutoSubscriptions(bool bSubscribeExistingCommAddr)
        {
            StoppAutoSubscriptions();
            ContactManager.Contacts.Added += new ContactEventHandler(Contacts_Added);
            ContactManager.Contacts.Removed += new ContactEventHandler(Contacts_Removed);
            foreach (Contact contact in ContactManager.Contacts.Items)
            {
                Contacts_Added(contact, bSubscribeExistingCommAddr);
            }
        }


        private void Contacts_Added(object sender, ContactEventArgs e)
        {
            Contacts_Added(e.Contact, true);                 
        }

        /// <summary>
        /// Hooks the contact's address events first, then optionally feeds its current addresses
        /// through the same handler, so existing and future addresses take one path into
        /// AddCommAddr.
        /// </summary>
        private void Contacts_Added(Contact contact, bool bSubscribeExistingCommAddr)
        {
            contact.CommAddrAdded += new CommAddrEventHandler(Contact_CommAddrAdded);
            contact.CommAddrRemoved += new CommAddrEventHandler(Contact_CommAddrRemoved);
            
            if (bSubscribeExistingCommAddr)
            {
                foreach (CommAddr commaddr in contact.CommAddrs)
                {
                    Contact_CommAddrAdded(contact, new CommAddrEventArgs(commaddr));
                }
            }        
        }

        /// <summary>
        /// Detaches the address handlers and releases every current address. This clears the status
        /// fields of those addresses and can unsubscribe Ids that are left without addresses.
        /// </summary>
        private void Contacts_Removed(object sender, ContactEventArgs e)
        {
            e.Contact.CommAddrAdded -= new CommAddrEventHandler(Contact_CommAddrAdded);
            e.Contact.CommAddrRemoved -= new CommAddrEventHandler(Contact_CommAddrRemoved);
            foreach (CommAddr commaddr in e.Contact.CommAddrs)
            {
                Contact_CommAddrRemoved(e.Contact, new CommAddrEventArgs(commaddr));
            }      
        }

        private void Contact_CommAddrAdded(object sender, CommAddrEventArgs e)
        {
            this.AddCommAddr(e.CommAddr);
        }

        private void Contact_CommAddrRemoved(object sender, CommAddrEventArgs e)
        {
            this.RemoveCommAddr(e.CommAddr);
        }

        /// <summary>
        /// Removing a handler built with a new delegate works because delegates to the same method
        /// and target compare equal. Every contact then goes through Contacts_Removed. IdStatus
        /// entries remain in the dictionary, with Subscribed as UnsubscribePresenceStatus left it.
        /// </summary>
        protected void StoppAutoSubscriptions()
        {
            ContactManager.Contacts.Added -= new ContactEventHandler(Contacts_Added);
            ContactManager.Contacts.Removed -= new ContactEventHandler(Contacts_Removed);
            foreach (Contact contact in ContactManager.Contacts.Items)
            {
                Contacts_Removed(contact, new ContactEventArgs(contact));
            }
        }

        /// <summary>
        /// Each IdStatus first blanks Id, Text and UserText on its addresses, then the dictionary
        /// is emptied; UnsubscribePresenceStatus is not called on this path.
        /// </summary>
        protected void ClearAutoSubscriptions()
        {
            foreach (IdStatus idStatus in m_dictionaryIdStatus.Values)
            {
                idStatus.ClearCommAddrs();
            }
            m_dictionaryIdStatus.Clear();
        }
        #endregion

        /// <summary>
        /// sets all subscribed status to given PresenceStatus
        /// </summary>
        /// <param name="status"></param>
        protected void SetStatusForAll(Status status)
        {
            
            // The loop runs over a copy of the values rather than the dictionary itself. Passing
            // an empty additional text also blanks UserText on every address.
            List<IdStatus> list = new List<IdStatus>();
            list.AddRange(m_dictionaryIdStatus.Values);
            foreach (IdStatus idStatus in list)
            {
                idStatus.SetStatus(status, "");
            }
        }

        /// <summary>
        /// The Id is lowercased before the lookup. If a status with that Id exists it is returned
        /// unchanged, so bAvailable and sText of a repeated call are ignored. Example:
        /// AddStatus(true, "Away", "Away") followed by AddStatus(false, "AWAY", "x") returns the
        /// first object.
        /// </summary>
        protected Status AddStatus(bool bAvailable, string sId, string sText)
        {
            this.TWE("AddStatus", "Id = '" + sId + "' - Text = '" + sText + "' - Available = " + bAvailable.ToString());
            sId = sId.ToLowerInvariant();

            Status status = this.GetStatus(sId);

            if (status == null)
            {
                this.TW("Creating new status object for Id = '" + sId + "'");
                status = new Status(m_sFormat, bAvailable, sId, sText);
                m_listPresenceStatus.Add(status);
            }
            this.TWL("AddStatus", status);
            return status;
        }

        /// <summary>
        /// Replaces the catalog with a new empty list; Status objects already handed to IdStatus
        /// entries stay referenced there.
        /// </summary>
        protected void FlushStatus()
        {
            this.TWE("FlushStatus", "flushing all status");
            m_listPresenceStatus = new Siemens.Collections.Generic.List<Status>();
            this.TWL("FlushStatus", "done!");
        }

        /// <summary>
        /// The argument is lowercased before it is compared with status.Id, and AddStatus creates
        /// statuses with lowercased Ids, so "Busy" finds a status added as "BUSY". Returns null
        /// when nothing matches.
        /// </summary>
        protected Status GetStatus(string sId)
        {
            this.TWE("GetStatus", "Id = '" + sId + "'");
            sId = sId.ToLowerInvariant();

            foreach (Status status in m_listPresenceStatus)
            {
                if (status.Id == sId)
                {
                    this.TWL("GetStatus", "Status was found - Id = '" + status.Id + "'");
                    return status;
                }
            }
            this.TWL("GetStatus", "Status was not found");
            return null;
        }

        /// <summary>
        /// AddCommAddr calls this only while the Id is not yet Subscribed, and true marks the Id
        /// Subscribed. The base returns false, so every later address for the Id tries again.
        /// </summary>
        protected virtual bool SubscribePresenceStatus(CommAddr commaddr)
        {
            return false;
        }

        /// <summary>
        /// Called when the last address of an Id has been removed; true clears Subscribed.
        /// </summary>
        protected virtual bool UnsubscribePresenceStatus(CommAddr commaddr)
        {
            return false;
        }


        /// <summary>
        /// Raises PresencePromptRequest with this service as sender; with no handlers attached
        /// nothing happens.
        /// </summary>
        protected virtual void OnPresencePromptRequest(PresencePromptingEventArgs e)
        {
            if (PresencePromptRequest != null)
            {
                PresencePromptRequest(this, e);
            }
        }
        #endregion

        #region Public Methods

        public virtual bool SetUserPreferenceReciprocate(bool bReciprocate)
        {
            return false;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// sets the internal PresenceStatus for indicated Id and informs all receiving commaddr objects about the status change.
        /// </summary>
        /// <param name="sId"></param>
        /// <param name="status"></param>
        protected void SetStatus(string sId, Status status)
        {
            // Empty Ids and null statuses are ignored silently.
            if (String.IsNullOrEmpty(sId))
            {
                return;
            }

            if (status == null)
            {
                return;
            }

            sId = sId.ToLowerInvariant();

            this.TWE("SetStatus", "Id = '" + sId + "' - status.Id = " + status.Id);

            IdStatus idStatus;

            // A missing entry is created unsubscribed, so a status can arrive before any address
            // does. IdStatus keeps that status, and AddCommAddr later copies it onto addresses
            // grouped under this Id.
            if (m_dictionaryIdStatus.ContainsKey(sId))
            {
                idStatus = m_dictionaryIdStatus[sId];
            }
            else
            {
                idStatus = new IdStatus(sId, false);
                m_dictionaryIdStatus.Add(sId, idStatus);
            }

            // This overload updates only Id and Text on the addresses and leaves UserText as it
            // was.
            idStatus.SetStatus(status);
            this.TWL("SetStatus", null);
        }

        protected void SetStatus(string sId, Status status, string sAdditionalText)
        {
            if (String.IsNullOrEmpty(sId))
            {
                return;
            }

            if (status == null)
            {
                return;
            }

            sId = sId.ToLowerInvariant();

            // A null text becomes empty, which blanks UserText on every address in the entry.
            if (sAdditionalText == null)
            {
                sAdditionalText = "";
            }

            this.TWE("SetStatus", "Id = '" + sId + "' - Status.Id = " + status.Id.ToString() + " - AdditionalText = '" + sAdditionalText + "'");

            IdStatus idStatus;

            if (this.m_dictionaryIdStatus.ContainsKey(sId))
            {
                idStatus = m_dictionaryIdStatus[sId];
            }
            else
            {
                // Unlike the other overload and AddCommAddr, an entry created here starts with
                // Subscribed true. AddCommAddr therefore never calls SubscribePresenceStatus for
                // addresses later grouped under it.
                idStatus = new IdStatus(sId, true);
                this.m_dictionaryIdStatus.Add(sId, idStatus);
            }

            idStatus.SetStatus(status, sAdditionalText);
            this.TWL("SetStatus", null);
        }

        private void AddCommAddr(CommAddr commaddr)
        {
            // Only addresses in this service's format take part.
            if (commaddr.Format != m_sFormat)
            {
                return;
            }

            // Addresses are grouped by their lowercased InternationalValue. Example: two contacts
            // that both hold "+49891234" land in one IdStatus, and SubscribePresenceStatus runs
            // only until one call for that Id succeeds.
            string sInternationalValue = commaddr.InternationalValue.ToLowerInvariant();

            if (String.IsNullOrEmpty(sInternationalValue))
            {
                // Addresses without an international value are not tracked.
                return;
            }

            this.TWE("AddCommAddr", "CommAddr.Format = '" + commaddr.Format + "' - CommAddr.InternationalValue = '" + sInternationalValue + "'");

            IdStatus idStatus;
                        
            if (this.m_dictionaryIdStatus.ContainsKey(sInternationalValue))
            {
                idStatus = m_dictionaryIdStatus[sInternationalValue];
            }
            else
            {
                idStatus = new IdStatus(sInternationalValue, false);
                this.m_dictionaryIdStatus.Add(sInternationalValue, idStatus);
            }

            // IdStatus.AddCommAddr ignores an address it already holds and copies any known status
            // onto a new one.
            idStatus.AddCommAddr(commaddr);

            if (idStatus.Subscribed == false)
            {
                if (SubscribePresenceStatus(commaddr))
                {
                    idStatus.Subscribed = true;
                }
            }
            this.TWL("AddCommAddr", null);
        }

        private void RemoveCommAddr(CommAddr commaddr)
        {
            if (commaddr.Format != m_sFormat)
            {
                return;
            }

            string sInternationalValue = commaddr.InternationalValue.ToLowerInvariant();

            if (String.IsNullOrEmpty(sInternationalValue))
            {
                return;
            }

            // An unknown Id means the address was never tracked, so there is nothing to release.
            if (!m_dictionaryIdStatus.ContainsKey(sInternationalValue))
            {
                return;
            }

            this.TWE("RemoveCommAddr", "CommAddr.Format = '" + commaddr.Format + "' - CommAddr.InternationalValue = '" + sInternationalValue + "'");

            IdStatus idStatus = m_dictionaryIdStatus[sInternationalValue];

            // Unsubscribes only when this address was actually held and was the last one. The
            // now-empty entry stays in the dictionary and keeps its status for later addresses.
            if (idStatus.RemoveCommAddr(commaddr) &&
                (idStatus.CommAddrCount() == 0))
            {
                if (UnsubscribePresenceStatus(commaddr))
                {
                    idStatus.Subscribed = false;
                }
            }
            this.TWL("RemoveCommAddr", null);
        }

        /// <summary>
        /// These address handlers forward to the same AddCommAddr and RemoveCommAddr paths that the
        /// contact handlers use.
        /// </summary>
        private void ContactManager_CommAddrs_Added(object sender, CommAddrEventArgs e)
        {
            this.AddCommAddr(e.CommAddr);
        }

        private void ContactManager_CommAddrs_Removed(object sender, CommAddrEventArgs e)
        {
            this.RemoveCommAddr(e.CommAddr);
        }

        /// <summary>
        /// Handles an address whose InternationalValue changed. The entry holding this exact object
        /// is found by reference, and if its Id no longer matches, the address moves. Example: if
        /// an entry "+4989100" holds the address and its value becomes "+4989200", "+4989100" loses
        /// it, unsubscribing if now empty, and "+4989200" gains it.
        /// </summary>
        private void ContactManager_CommAddrs_Updated(object sender, CommAddrEventArgs e)
        {
            

            foreach (IdStatus idStatus in m_dictionaryIdStatus.Values)
            {
                // idStatus.CommAddrs returns a fresh array, so removing from the entry inside this
                // loop does not disturb the iteration.
                foreach (CommAddr commaddr in idStatus.CommAddrs)
                {
                    if (commaddr == e.CommAddr)
                    {
                        if (e.CommAddr.InternationalValue.ToLowerInvariant() != idStatus.Id)
                        {
                            if (idStatus.RemoveCommAddr(commaddr) &&
                                (idStatus.CommAddrCount() == 0))
                            {
                                if (UnsubscribePresenceStatus(commaddr))
                                {
                                    idStatus.Subscribed = false;
                                }
                            }
                            this.AddCommAddr(e.CommAddr);
                        }
                        // Returning at once also stops the outer loop from going on over a
                        // dictionary that AddCommAddr may just have added to, which would make its
                        // enumerator throw.
                        return; // handled already
                    }
                }
            }
        }
              
        #endregion

        #region TW (Trace Wrapper)
        /// <summary>
        /// TWE writes an entry line "Name (E)", adding the parameters when they are not empty. TWL
        /// writes a leave line "Name (L)", adding the return value when it is not null. TW writes
        /// under category "SOPRS", and only while Trace.Active is set.
        /// </summary>
        private void TWE(string sName, string sParameters)
        {
            if (String.IsNullOrEmpty(sParameters))
            {
                this.TW(sName + " (E)");
            }
            else
            {
                this.TW(sName + " (E) - " + sParameters);
            }
        }

        private void TWL(string sName, object oReturn)
        {
            if (oReturn == null)
            {
                this.TW(sName + " (L)");
            }
            else
            {
                this.TW(sName + " (L) - Return = " + oReturn.ToString());
            }
        }

        private void TW(string sText)
        {
            if (!Trace.Active)
            {
                return;
            }
            Trace.WriteLine(sText, "SOPRS");
        }
        #endregion

        #region IdStatus
        /// <summary>
        /// Helper class that maps an Id like an internationalized phone number to a PresenceStatus.
        /// </summary>
        internal class IdStatus
        {
            #region Fields

            /// <summary>
            /// Lowercased key under which this entry is stored in the service dictionary; the
            /// update handler compares it with the lowercased InternationalValue.
            /// </summary>
            private string m_sId = "";

            /// <summary>
            /// Last assigned status, kept while no address is held so that newly added addresses
            /// inherit it.
            /// </summary>
            private Status m_status;
            private string m_sAdditionalText = "";
            private bool m_bSubscribed = false;
            private List<CommAddr> m_listCommAddr = new List<CommAddr>();
            #endregion

            #region Constructor

            public IdStatus(string sId, bool bSubscribed)
            {
                this.m_sId = sId;
                this.m_bSubscribed = bSubscribed;
            }
            #endregion

            #region Public Properties

            public String Id
            {
                get { return this.m_sId; }
            }

            public bool Subscribed
            {
                get { return this.m_bSubscribed; }
                set { this.m_bSubscribed = value; }
            }


            /// <summary>
            /// Stores the status and the text, then writes both onto every held address; an empty
            /// text blanks UserText. Always returns true.
            /// </summary>
            public bool SetStatus(Status status, string sAdditionalText)
            {
                this.TWE("IdStatus.SetStatus", "Status = " + status.Id + " - AdditionalText = '" + sAdditionalText + "'");
                m_status = status;
                m_sAdditionalText = sAdditionalText;

                // The loop runs over a copy, so changes to m_listCommAddr during the loop cannot
                // break the enumeration.
                List<CommAddr> hListCommAddr = new List<CommAddr>(this.m_listCommAddr.ToArray());

                foreach (CommAddr commaddr in hListCommAddr.ToArray())
                {
                    this.TW("Setting status for commaddr.Id = '" + commaddr.QualifiedAddress + "'");
                    if (this.m_status == null)
                    {
                        commaddr.Status.Id = "";
                        commaddr.Status.Text = "";
                    }
                    else
                    {
                        commaddr.Status.Id = this.m_status.Id;
                        commaddr.Status.Text = this.m_status.Text;
                    }

                    if (String.IsNullOrEmpty(this.m_sAdditionalText))
                    {
                        commaddr.Status.UserText = "";
                    }
                    else
                    {
                        commaddr.Status.UserText = this.m_sAdditionalText;
                    }
                }
                this.TWL("IdStatus.SetStatus", true);
                return true;
            }

            /// <summary>
            /// Like the other overload, but it leaves UserText and the stored additional text
            /// untouched; a null status blanks Id and Text on each address.
            /// </summary>
            public bool SetStatus(Status status)
            {
                this.m_status = status;

                List<CommAddr> hListCommAddr = new List<CommAddr>(this.m_listCommAddr.ToArray());

                foreach (CommAddr commaddr in hListCommAddr)
                {
                    if (this.m_status == null)
                    {
                        commaddr.Status.Id = "";
                        commaddr.Status.Text = "";
                    }
                    else
                    {
                        commaddr.Status.Id = this.m_status.Id;
                        commaddr.Status.Text = this.m_status.Text;
                    }
                }

                return true;
            }

            /// <summary>
            /// Duplicates are rejected through List.Contains. On a new address only known values
            /// are copied, so with no status yet, or an empty text, the address keeps its own Id,
            /// Text or UserText. Returns whether the address was added.
            /// </summary>
            public bool AddCommAddr(CommAddr commaddrAdd)
            {
                if (!this.m_listCommAddr.Contains(commaddrAdd))
                {
                    this.m_listCommAddr.Add(commaddrAdd);

                    if (this.m_status != null)
                    {
                        commaddrAdd.Status.Id = this.m_status.Id;
                        commaddrAdd.Status.Text = this.m_status.Text;
                    }

                    if (!String.IsNullOrEmpty(this.m_sAdditionalText))
                    {
                        commaddrAdd.Status.UserText = this.m_sAdditionalText;
                    }

                    return true;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Blanks all three status fields before dropping the address, so an address that
            /// leaves an entry shows no presence. Returns false when the address was not held.
            /// </summary>
            public bool RemoveCommAddr(CommAddr commaddrRemove)
            {
                if (this.m_listCommAddr.Contains(commaddrRemove))
                {
                    commaddrRemove.Status.Id = "";
                    commaddrRemove.Status.Text = "";
                    commaddrRemove.Status.UserText = "";
                    this.m_listCommAddr.Remove(commaddrRemove);
                    return true;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Iterates a copy because RemoveCommAddr shrinks the list.
            /// </summary>
            public void ClearCommAddrs()
            {
                foreach (CommAddr commaddr in m_listCommAddr.ToArray())
                {
                    this.RemoveCommAddr(commaddr);
                }
            }

            /// <summary>
            /// Returns a new array on each call, so callers may remove addresses while looping over
            /// it.
            /// </summary>
            public CommAddr[] CommAddrs
            {
                get { return m_listCommAddr.ToArray(); }
            }

            public int CommAddrCount()
            {
                return m_listCommAddr.Count;
            }
            #endregion

            #region TW (Trace Wrapper)
            /// <summary>
            /// Same trace helpers as in the outer class, but writing under category "SOPIS".
            /// </summary>
            private void TWE(string sName, string sParameters)
            {
                if (String.IsNullOrEmpty(sParameters))
                {
                    this.TW(sName + " (E)");
                }
                else
                {
                    this.TW(sName + " (E) - " + sParameters);
                }
            }

            private void TWL(string sName, object oReturn)
            {
                if (oReturn == null)
                {
                    this.TW(sName + " (L)");
                }
                else
                {
                    this.TW(sName + " (L) - Return = " + oReturn.ToString());
                }
            }

            private void TW(string sText)
            {
                if (!Trace.Active)
                {
                    return;
                }
                Trace.WriteLine(sText, "SOPIS");
            }
            #endregion
        }

        #endregion
    }
}
