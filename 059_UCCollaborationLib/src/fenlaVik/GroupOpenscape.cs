/*
 * Keeps one group's contact list in memory and resolves lookups against it with case-insensitive
 * substring matches. When the list has no match, it asks the server through the automation
 * singleton and caches what comes back. Searches go first to the directory address book and then,
 * if nothing was found, to personal UC contacts. The personal contacts are loaded in the
 * background by a one-shot timer that retries until a load succeeds. The automation object is
 * obtained lazily by whichever public lookup runs first. Registry flags read in the constructor
 * decide whether contacts are dumped, presence is subscribed and personal contacts are used.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using log4net;
using System.Xml.Serialization;
using System.Timers;

using UCCollaborationLib;
using occaInterface;

using System.DirectoryServices;


namespace fenlaVik
{
#pragma warning disable 1591

    /// <summary>
    /// Group exposed to COM. Lookups, adds and removes all act on _contactsCollection, while search
    /// results come from the directory and personal-contact sources and are handed to the caller.
    /// </summary>
    [ComVisibleAttribute(true)]
    public class GroupOpenscape : Group, IGroup
    {

        private static readonly ILog log = LogManager.GetLogger("Group");
        /// <summary>
        /// The first personal-contact load runs 5 s after it is requested; each failed attempt is
        /// retried 30 s later.
        /// </summary>
        private const int FIRST_TIMER_INTERVAL = 5000;
        private const int TIMER_INTERVAL = 30000;

        #region variables

		private string _groupId;
		private string _groupName;
        private ContactManagerOpenScape _contactManager;
        private GroupType _groupType;
		/// <summary>
		/// Cache of group members; Count, GetEnumerator and every TryGet lookup read it, and server
		/// results are appended to it.
		/// </summary>
		private List<ContactOpenScape> _contactsCollection = new List<ContactOpenScape>();
        /// <summary>
        /// Buffer passed by ref to LoadAllPersonalContacts; it is cleared before each attempt so
        /// that retries do not stack results.
        /// </summary>
        private System.Collections.Generic.List<occaInterface.ContactObject> _private_UCcontactsCollection = new List<ContactObject>();
        /// <summary>
        /// Personal contacts converted to ContactOpenScape; TryGetAllContacts searches this list by
        /// name.
        /// </summary>
        private List<ContactOpenScape> _searchCollection = new List<ContactOpenScape>();
        /// <summary>
        /// Raw directory results for the current search; cleared before each search.
        /// </summary>
        private List<ContactObject> _exchangeGlobalCollection = new List<ContactObject>();
        /// <summary>
        /// Collects every wrapper built from directory results, across all searches.
        /// </summary>
        private List<ContactOpenScape> _exchangeCollection = new List<ContactOpenScape>();

        /// <summary>
        /// Set on first use by ForcePresenceSubscriptionForAll, TryGetAllContacts, TryGetContact or
        /// TryGetContactEx. The timer handler uses it without a null check, and the timer is only
        /// started from TryGetContact after this is set.
        /// </summary>
        private AutomationOpenscape _imAutomation = null;

        /// <summary>
        /// Settings are read once in the constructor; SubscribePresence is later cleared by
        /// ForcePresenceSubscriptionForAll.
        /// </summary>
        bool DumpContacts { get; set; }
        bool SubscribePresence { get; set; }
        bool UsePersonalContacts { get; set; }
        bool DumpLdapProperties { get; set; }

        /// <summary>
        /// Becomes true only after a successful load; TryGetContact checks it before asking to
        /// start loading.
        /// </summary>
        private bool private_contacts_loaded = false;
        private System.Timers.Timer loadPrivateContactsTimer;
        /// <summary>
        /// Serialises timer callbacks, because System.Timers raises Elapsed on thread-pool threads.
        /// </summary>
        private object loadPrivateContactsLock = new object();
        #endregion

        #region constructor
        /// <summary>
        /// Shared address-book singleton used by TryGetAllContacts; its LoggedIn state gates every
        /// directory search.
        /// </summary>
        public AddressBookSearch exchangeServer = null;

		/// <summary>
		/// The id and name are fixed for the group's lifetime; the contact manager is handed to
		/// every ContactOpenScape this group creates.
		/// </summary>
		public GroupOpenscape( ContactManagerOpenScape contactMgn, string id, string name )
		{
            log.Debug("GroupOpenscape");
			_contactManager = contactMgn;
            _groupId = id;
			_groupName = name;
            _groupType = GroupType.ucDelegateGroup;

            // The registry values are converted once here, so a registry change only affects
            // groups created after it.
            DumpContacts = Convert.ToBoolean(registry.getDumpContacts());
            SubscribePresence = Convert.ToBoolean(registry.getPresenceSubscription());
            UsePersonalContacts = Convert.ToBoolean(registry.getPersonalUCContacts());
            DumpLdapProperties = Convert.ToBoolean(registry.getDumpLdapProperties());

            exchangeServer = AddressBookSearch.getInstance();

        }

        /// <summary>
        /// Creates the timer at most once per group, and only when personal contacts are enabled.
        /// AutoReset false makes it fire once; the handler re-arms it only on failure.
        /// </summary>
        private void StartLoadPersonalContactsProcess()
        {
            if (UsePersonalContacts)
            {
                if (loadPrivateContactsTimer == null)
                {
                    log.Debug("Try to load personal contacts from server");
                    loadPrivateContactsTimer = new System.Timers.Timer(FIRST_TIMER_INTERVAL);
                    loadPrivateContactsTimer.Elapsed += new ElapsedEventHandler(loadPrivateContactsTimer_Elapsed);
                    loadPrivateContactsTimer.AutoReset = false;
                    loadPrivateContactsTimer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Loads all personal contacts with an empty filter and converts the usable ones into
        /// _searchCollection.
        /// </summary>
        private void loadPrivateContactsTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (loadPrivateContactsLock)
            {
                try
                {
                    // Disabled first, so an attempt does not fire again while it is still running.
                    loadPrivateContactsTimer.Enabled = false;

                    // provate UC contacts of UC user
                    bool bres = false;

                    _private_UCcontactsCollection.Clear();
                    // Get private contacts (with no filté)
                    bres = _imAutomation.LoadAllPersonalContacts(string.Empty, ref _private_UCcontactsCollection);

                    // On success, only contacts with an id, a primary email and a name are kept;
                    // the rest are only logged.
                    if (bres == true)
                    {
                        private_contacts_loaded = true;
                        foreach (var x in _private_UCcontactsCollection)
                        {
                            if (!string.IsNullOrEmpty(x.Id) && !string.IsNullOrEmpty(x.PrimaryEmail) && !string.IsNullOrEmpty(x.Name))
                            {
                                string proper_address;
                                string proper_availability;
                                string proper_custom_presence_location;
                                // The address prefers the IM address and falls back to the primary
                                // email.
                                if (! string.IsNullOrEmpty(x.PrimaryIMaddress))
                                    proper_address = x.PrimaryIMaddress;
                                else
                                    proper_address = x.PrimaryEmail;

                                // A missing presence status becomes the literal "unknow".
                                if (!string.IsNullOrEmpty(x.PresenceStatus))
                                    proper_availability = x.PresenceStatus;
                                else
                                    proper_availability = "unknow";

                                if (!string.IsNullOrEmpty(x.PresenceCustomLocation))
                                    proper_custom_presence_location = x.PresenceCustomLocation;
                                else
                                    proper_custom_presence_location = string.Empty;

                                // Personal contacts are wrapped with their display name as Name,
                                // while server-imported contacts in TryGetContact use the email as
                                // Name.
                                var v_cont = new ContactOpenScape(_contactManager, x.Name, "SIP", x.Id, proper_address, proper_availability, proper_custom_presence_location);

                                _searchCollection.Add(v_cont);
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(x.Name))
                                    log.Debug("ignore invalid UC contact (no id, no email or no name:" + x.Name);
                                else
                                    log.Debug("ignore invalid UC contact (no name");
                            }
                        }
                    }
                    else
                    {
                        // Failed load: re-arm as a one-shot with the 30 s interval. For example, a
                        // first failure at 5 s retries at 35 s, then 65 s, and so on until a load
                        // succeeds.
                        loadPrivateContactsTimer.Enabled = true;
                        loadPrivateContactsTimer.Interval = TIMER_INTERVAL;
                        loadPrivateContactsTimer.AutoReset = false;
                    }

                }
                catch (Exception)
                {

                }
            }
        }


        #endregion

        #region IGroup Members

		//----------------------------------------------------------------------------
		public AsynchronousOperation AddContact( Contact _contact, [Optional] [MarshalAs ( UnmanagedType.IUnknown )] [IUnknownConstant] object _groupCallback, [Optional] object _state)
		{
            log.Debug("AddContact");
            // Appends to the cache that every lookup scans; an AsynchronousOperation is never
            // produced, so callers get null.
            _contactsCollection.Add(_contact as ContactOpenScape);
			return null;
		}
		//----------------------------------------------------------------------------
		public AsynchronousOperation RemoveContact( Contact pContact, [Optional] [MarshalAs ( UnmanagedType.IUnknown )] [IUnknownConstant] object _groupCallback, [Optional] object _state)
		{
            log.Debug("RemoveContact");
            // Removes the first entry holding the same reference, if any.
            _contactsCollection.Remove(pContact as ContactOpenScape);
			return null;
		}
		//----------------------------------------------------------------------------
		/// <summary>
		/// Contacts can be added and removed; the group itself cannot be deleted or renamed.
		/// </summary>
		public bool CanInvoke( GroupAction _action, Contact _contact = null )
		{
            return _action == GroupAction.ucGroupAddContact || _action == GroupAction.ucGroupRemoveContact;
		}
		//----------------------------------------------------------------------------
		public ContactManager ContactManager
		{
			get { return _contactManager; }
		}
		//----------------------------------------------------------------------------
		public int Count
		{
			// Counts only cached members, not search results.
			get { return _contactsCollection.Count; }
		}		
		//----------------------------------------------------------------------------
		public System.Collections.IEnumerator GetEnumerator()
		{
			return ( (System.Collections.IEnumerator) _contactsCollection.GetEnumerator() );
		}
		//----------------------------------------------------------------------------
		public string Id
		{
            get { return _groupId; }
		}
		//----------------------------------------------------------------------------
		public string Name
		{
            get { return _groupName; }
		}

        //----------------------------------------------------------------------------
        public void ForcePresenceSubscriptionForAll(bool _bForce = false)
        {
            // Triggers a presence subscription for every cached contact through the automation
            // object.
            log.Debug("ForcePresenceSubscriptionForAll");

            // Obtains the automation singleton and registers for its events on first use.
            if (_imAutomation == null)
            {
                _imAutomation = AutomationOpenscape.getInstance();
                _imAutomation.SubscriberForEvents();
            }

            // Runs when the registry flag is still set or when the caller forces it.
            if (SubscribePresence || _bForce)
            {
                if (_bForce)
                    log.Debug("Perform the presence force subscription for all contacts");
                else
                    log.Debug("Perform the presence force subscription for all contacts just one time");
                _imAutomation.ForcePresenceSubscriptionForAll(_contactsCollection);
            }
            // Cleared unconditionally, so flag-driven subscription happens at most once per group.
            // For example, the first qualifying lookup subscribes, while later lookups skip it and
            // only _bForce = true subscribes again.
            SubscribePresence = false;
        }
		//----------------------------------------------------------------------------
		public bool TryGetAllContacts( string _uri, ref SearchResultsOpenscape _foundResults )
		{
            log.Debug("TryGetAllContacts of the predicate: " + _uri);
            if (_imAutomation == null)
            {
                _imAutomation = AutomationOpenscape.getInstance();
                _imAutomation.SubscriberForEvents();
            }

            Contact newContact = null;
            Contact alrdeyCached = null;

            if (_foundResults.GetCount() == 0)
            {
                try
                {
                    // The query is lowercased for both sources.
                    log.Debug("Searching in the AD: " + _uri.ToLower());
                    if (exchangeServer.LoggedIn == true)
                    {
                        // Cleared because Search fills the list by ref.
                        _exchangeGlobalCollection.Clear();

                        if (exchangeServer.Search(_uri.ToLower(), ref _exchangeGlobalCollection) == true)
                        {
                            log.Debug("Found valid contacts in the exchange server: " + _exchangeGlobalCollection.Count);
                            foreach (var x in _exchangeGlobalCollection)
                            {
                                // Directory entries without an id, primary email or name are
                                // skipped and only logged.
                                if (!string.IsNullOrEmpty(x.Id) && !string.IsNullOrEmpty(x.PrimaryEmail) && !string.IsNullOrEmpty(x.Name))
                                {
                                    var aux_uc_contact = new ContactOpenScape(_contactManager, x.Name, "SIP", x.Id, x.PrimaryIMaddress, x.PresenceStatus, x.PresenceCustomLocation);
                                    _exchangeCollection.Add(aux_uc_contact);
                                    log.Debug("The contact was found in the AD server: " + x.Name + " id: " + x.PrimaryEmail);

                                    newContact = aux_uc_contact;
                                    // Check if some contact arleady loaded
                                    if (TryGetInternalContactByID(x.PrimaryEmail, out alrdeyCached) == true)
                                    {
                                        log.Debug("Found same AD contact in the internal list, use it: " + x.PrimaryIMaddress);
                                        newContact = alrdeyCached;
                                    }
                                    _foundResults.AddFoundContact(newContact);
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(x.Name))
                                        log.Debug("ignore invalid UC contact (no id, no email or no name:" + x.Name);
                                    else
                                        log.Debug("ignore invalid UC contact (no name");
                                }
                            }

                            // all required data has been fetched -> forece presence subscription
                            if (SubscribePresence && !_uri.Contains("self") )
                                ForcePresenceSubscriptionForAll(false);
                        }
                    }
                    else
                    {
                        log.Debug("Could not logged in MS exchange");
                    }
                }
                catch (Exception e)
                {
                    log.Debug("Searching in the AD, error: " + e.Message);
                }
            }


            if (_foundResults.GetCount() == 0)
            {
                // Search in Openscape personal ucs
                if (UsePersonalContacts)
                {
                    log.Debug("Searching in the UC persolnal contacts: " + _uri.ToLower());
                    // _searchCollection stays empty until the timer has loaded it, so this search
                    // finds nothing before the first successful load.
                    foreach (var x in _searchCollection)
                    {
                        // "try to solve" a bug that sometimes, o other windows message, be processed betwen displayExceptionMessage and SearchBox_onSearch
                        // and   _imAutomation.FindContact(_uri.ToLower(), ref foundContact); return a invalid contact ( mail = "contoso.net", presence = "no presence available"
                        // and so any many misc contacts added in the ui list
                        if (x.Name.ToLower().Contains(_uri.ToLower()) && (!x.Name.ToLower().Contains("contoso.net")) && (!x.Name.ToLower().Contains("self@system")))
                        {
                            log.Debug("The contact was found in the personal UC contacts: " + _uri);
                            newContact = x;
                            // Every personal contact whose name contains the query is added, not
                            // just the first.
                            _foundResults.AddFoundContact(newContact);

                            // all required data has been fetched -> forece presence subscription
                            if (SubscribePresence && !_uri.Contains("self"))
                                ForcePresenceSubscriptionForAll(false);
                        }
                    }
                }
            }

            if (_foundResults.GetCount() > 0)
                return true;
            else
                return false;
        }
        //----------------------------------------------------------------------------
        public bool TryGetInternalContactByID(string _uri, out Contact _value)
        {
            _value = null;
            foreach (var x in _contactsCollection)
            {
                if (x.Name.ToLower().Contains(_uri.ToLower()))
                {
                    log.Debug("The internal contact was found: " + _uri);
                    _value = x;
                    return true;
                }
            }
            return false;

        }
		//----------------------------------------------------------------------------
		public bool TryGetContact( string _uri, out Contact _value )
		{
            if (_imAutomation == null)
            {
                _imAutomation = AutomationOpenscape.getInstance();
                _imAutomation.SubscriberForEvents();
            }

            // When enabled, the whole cache is logged on every lookup.
            if (DumpContacts)
                DumpCurrentContacts();


			_value = null;
            bool found = false;
            foreach (var x in _contactsCollection)
            {
                // Only the name pass excludes queries containing "self" from triggering the
                // presence subscription.
                if (x.Name.ToLower().Contains(_uri.ToLower()))
                {
                    log.Debug("The contact was found: " + _uri);
                    _value = x;
                    // all required data has been fetched -> forece presence subscription
                    if (SubscribePresence && !_uri.Contains("self"))
                        ForcePresenceSubscriptionForAll(false);
                    return true;
                }
            }
                
            foreach (var x in _contactsCollection)
            {
                if (x.Identification.ToLower().Contains(_uri.ToLower()))
                {
                    log.Debug("The contact was found (based in the ID): " + _uri);
                    _value = x;
                    // all required data has been fetched -> forece presence subscription
                    if (SubscribePresence)
                        ForcePresenceSubscriptionForAll(false);
                    return true;
                }
            }
                
            foreach (var x in _contactsCollection)
            {
                // Contacts without an IM address are skipped in this pass and only logged.
                if (x.IMaddress != null)
                {
                    if (x.IMaddress.ToLower().Contains(_uri.ToLower()))
                    {
                        log.Debug("The contact was found (based in the ImAddress): " + _uri);
                        _value = x;
                        // all required data has been fetched -> forece presence subscription
                        if (SubscribePresence)
                            ForcePresenceSubscriptionForAll(false);
                        return true;
                    }
                }
                else
                {
                    log.Debug("Invalid IM address or null pointer acces");
                }
            }
            // _value is still null here because each pass returns on its first hit.
            if (_value == null)
            {
                log.Debug("Contact not found in the current cache, asking the server by the contact: " + _uri.ToLower());
                var foundContact = new ContactObject();

                // A cache miss is what starts the background personal-contact load; it does not
                // block this lookup.
                if (!private_contacts_loaded)
                {
                    StartLoadPersonalContactsProcess();
                }
                
                // The server is asked with the lowercased query; foundContact is filled by ref.
                found = _imAutomation.FindContact(_uri.ToLower(), ref foundContact);

                if (found == true)
                {
                    log.Debug("Found something");
                    var alreadyAdded = false;

                    foreach (var x in _contactsCollection)

                    {
                        // A cached member counts as the same contact when its lowercased name
                        // contains the returned PrimaryEmail, which is used as returned without
                        // lowercasing.
                        if (x.Name.ToLower().Contains(foundContact.PrimaryEmail))
                        {
                            alreadyAdded = true;

                            // Force Interafce to manage such information includes in search result (id && imAddress
                            x.Identification = foundContact.Id;
                            x.IMaddress = foundContact.PrimaryIMaddress;

                            log.Debug("Contact already in the group - updating data: " + _uri);
                            // The converted status is compared with the cached one, but the
                            // manager is given the raw server status and the email to apply the
                            // change.
                            var state = ContactManagerOpenScape.ConvertPresenceStatus( foundContact.PresenceStatus);
                            if (x.PresenceStatus != state)
                            {
                                log.Debug("Current presence status has been changed");
                                if (!string.IsNullOrEmpty(foundContact.PrimaryEmail))
                                {
                                    _contactManager.ChangeUserPresence(foundContact.PrimaryEmail, foundContact.PresenceStatus);
                                }
                                else
                                {
                                    log.Error("Invalid user address");
                                }
                            }
                            // The custom location is compared as a plain string and pushed through
                            // the manager when it differs.
                            if (x.PresenceCustomLocation != foundContact.PresenceCustomLocation)
                            {
                                log.Debug("Current presence custom location has been changed");
                                if (!string.IsNullOrEmpty(foundContact.PrimaryEmail))
                                {
                                    _contactManager.ChangeUserPresenceCustomLocation(foundContact.PrimaryEmail, foundContact.PresenceCustomLocation);
                                }
                                else
                                {
                                    log.Error("Invalid user address");
                                }
                            }
                            _value = x;
                            return true;
                        }
                    }

                    if (alreadyAdded == false)
                    {
                        log.Debug("The contact was found (adding to cache): " + _uri);
                        // The new contact is named by its primary email, which is what the matches
                        // by email above and in TryGetInternalContactByID rely on.
                        var import_contact = new ContactOpenScape(_contactManager, foundContact.PrimaryEmail, "SIP", foundContact.Id, foundContact.PrimaryIMaddress, foundContact.PresenceStatus, foundContact.PresenceCustomLocation);
                        _contactsCollection.Add(import_contact);

                        // The contact is searched for again by the original query. If the query
                        // does not appear in the email, the newly added contact is returned.
                        foreach (var x in _contactsCollection)
                        {
                            if (x.Name.ToLower().Contains(_uri.ToLower()))
                            {
                                log.Debug("after added to the cache - the contact was found: " + _uri);
                                _value = x;
                                return true;
                            }
                        }
                        // Reached when no cached name contains the query, for example when the
                        // query matched the server by id; the new contact is returned.
                        _value = import_contact;
                        return true;
                    }

                }
            }
            log.Debug("Contact NOT found: " + _uri);
			return false;
		}
        //----------------------------------------------------------------------------
        public bool TryGetContactEx(string _uri, out Contact _value)
        {
            log.Debug("TryGetContactEx using only current contacts for: " + _uri);
            if (_imAutomation == null)
            {
                _imAutomation = AutomationOpenscape.getInstance();
                _imAutomation.SubscriberForEvents();
            }

            if (DumpContacts)
                DumpCurrentContacts();


            _value = null;

            foreach (var x in _contactsCollection)
            {

                if (x.Name.ToLower().Contains(_uri.ToLower()))
                {
                    log.Debug("The contact was found: " + _uri);
                    _value = x;
                    // all required data has been fetched -> forece presence subscription
                    if (SubscribePresence && !_uri.Contains("self"))
                        ForcePresenceSubscriptionForAll(false);
                    return true;
                }
            }
            foreach (var x in _contactsCollection)
            {
                if (x.Identification.ToLower().Contains(_uri.ToLower()))
                {
                    log.Debug("The contact was found (based in the ID): " + _uri);
                    _value = x;
                    // all required data has been fetched -> forece presence subscription
                    if (SubscribePresence)
                        ForcePresenceSubscriptionForAll(false);
                    return true;
                }
            }
            foreach (var x in _contactsCollection)
            {
                if (x.IMaddress != null)
                {
                    if (x.IMaddress.ToLower().Contains(_uri.ToLower()))
                    {
                        log.Debug("The contact was found (based in the ImAddress): " + _uri);
                        _value = x;
                        // all required data has been fetched -> forece presence subscription
                        if (SubscribePresence)
                            ForcePresenceSubscriptionForAll(false);
                        return true;
                    }
                }
                else
                {
                    log.Debug("Invalid IM address or null pointer acces");
                }
            }


            log.Debug("Contact NOT found: " + _uri);
            return false;
        }
		//----------------------------------------------------------------------------
		public GroupType Type 
		{
            get { return _groupType; }
		}

		#endregion

        #region utils
        /// <summary>
        /// Logs each cached contact with a 1-based index and its hash code, so log lines can be
        /// matched to object instances.
        /// </summary>
        private void DumpCurrentContacts() 
        {
            log.Debug("Dump current contacts: (" + _contactsCollection.Count + ") >>>>>>>>>>>>>>>>>");
            int i = 1;
            foreach (var x in _contactsCollection)
            {
                log.Debug("Contact " + i.ToString());
                i++;
                log.Debug("Contact " + x.Name + " - uri: " + x.Uri + " -  id: " + x.Identification + " (" +
                    x._address[0] + ") - status: " + x.PresenceStatus + " - IM (" + x.IMaddress + ") - hashcode " + x.GetHashCode());
            }
            log.Debug("Dump current contacts ended    <<<<<<<<<<<<<<<<<<");

        }
        #endregion
    }
#pragma warning restore 1591
}
