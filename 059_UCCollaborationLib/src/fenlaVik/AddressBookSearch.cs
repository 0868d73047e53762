/*
 * Looks up contacts in the Exchange global address lists through Active Directory and turns each
 * hit into a ContactObject. One shared instance comes from getInstance. Its constructor starts a
 * one-shot timer, and about five seconds later the timer's handler builds the directory connection
 * and the address list service and records the outcome in a static LoggedIn flag. Search then
 * walks every global address list and reads a few LDAP attributes from each member that matches
 * the name. It appends the entries that have both a display name and an address to the caller's
 * list. The service field is set only by the timer handler, so Search depends on that login having
 * finished first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.DirectoryServices;
using occaInterface;
using log4net;
using System.Timers;
using System.Threading;

namespace fenlaVik
{
    public class AddressBookSearch
    {
        private static readonly ILog log = LogManager.GetLogger("AddrBookSearch");

        /// <summary>
        /// Delay in milliseconds before the single login attempt: 5000 means the handler runs about
        /// five seconds after construction.
        /// </summary>
        private const int EXCHANGE_TIMER = 5000;
        private System.Timers.Timer exchangeLoginTimer;
        /// <summary>
        /// When true, Search writes every LDAP attribute of every result to the console; the value
        /// is read once from the registry in the constructor.
        /// </summary>
        private bool dumpLdapProperties;
        private bool DumpLdapProperties
        {
            get { return dumpLdapProperties; }
            set { dumpLdapProperties = value; }
        }

        /// <summary>
        /// Created lazily by getInstance and returned on every later call.
        /// </summary>
        static AddressBookSearch _addressbook = null;
        /// <summary>
        /// Static, so the LoggedIn property reads and writes one value that all instances share.
        /// </summary>
        static Boolean _loggedin = false;

        public Boolean LoggedIn
        {
            get
            {
                return _loggedin;
            }
            set
            {
                _loggedin = value;
            }
        }

        public static AddressBookSearch getInstance()
        {
            if (_addressbook == null)
            {
                _addressbook = new AddressBookSearch();
            }
            return _addressbook;
        }

        /// <summary>
        /// Guards the timer handler's assignment of the connection and service fields.
        /// </summary>
        private object exchangeLoginLock = new object();

        //Globals
        ExchangeAddressListService exchangeservice = null;
        ActiveDirectoryConnection exchangeconnection = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public AddressBookSearch()
        {
            log.Debug("Starting the Exchange address module");
            this.DumpLdapProperties = Convert.ToBoolean(registry.getDumpLdapProperties());
            if (exchangeLoginTimer == null)
            {
                log.Debug("Try to load exchange connection");
                exchangeLoginTimer = new System.Timers.Timer(EXCHANGE_TIMER);
                exchangeLoginTimer.Elapsed += new ElapsedEventHandler(exchangeLoginTimer_Elapsed);
                // With AutoReset false the timer fires once, and nothing in this class restarts
                // it, so this class does not retry a failed login.
                exchangeLoginTimer.AutoReset = false;
                exchangeLoginTimer.Enabled = true;
            }
        }

        void exchangeLoginTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (exchangeLoginLock)
            {
                try
                {
                    log.Debug("Performing login in AD...");
                    // The connection is created first because the service is built on it; an
                    // exception from either one lands in the catch and leaves LoggedIn false.
                    exchangeconnection = new ActiveDirectoryConnection();
                    exchangeservice = new ExchangeAddressListService(exchangeconnection);

                    if (exchangeservice != null)
                    {
                        log.Debug("AD login successfully");
                        this.LoggedIn = true;
                    }
                    else
                    {
                        log.Debug("AD login failed");
                    }
                }

                catch (Exception ex)
                {
                    log.Error("Could not log into exchange server: " + ex.Message);
                    this.LoggedIn = false;
                }
            }
        }

        /// <summary>
        /// Returns true when the directory produced at least one result, even if every result was
        /// skipped for lacking a name or an address; contacts are appended to the passed list,
        /// which is not cleared first.
        /// </summary>
        public bool Search(string strNameToSearch, ref List<ContactObject> _contactsCollection)
        {
            string prop, p_name, p_print_name, p_mail, p_imaddr, p_presenceStatus, p_TelephoneNumber, p_PresenceActivity, p_user;
            int totalsearchresults = 0;

            // Search one directory storage at a time...
            foreach (AddressList list in exchangeservice.GetGlobalAddressLists())
            {
                log.Debug("Starting search...");

                // Iterate through the search results for the current AddressList object
                foreach (SearchResult result in list.GetMembers(strNameToSearch))
                {
                    // Counts every raw result, including those dropped below, and this count alone
                    // decides the return value.
                    totalsearchresults++;

                    if (DumpLdapProperties)
                    {
                        // Iterate through all of the different properties
                        foreach (String strPropertyName in result.Properties.PropertyNames)
                        {
                            ResultPropertyValueCollection c = result.Properties[strPropertyName];
                            foreach (Object obj in c)
                            {
                                Console.WriteLine("{0}:{1}", strPropertyName, obj.ToString());
                            }
                        }
                    }

                    // Initialize the strings to blank...
                    p_name = String.Empty;
                    p_print_name = String.Empty;
                    p_mail = String.Empty;
                    p_imaddr = String.Empty;
                    // Presence is not read from the directory: every contact gets this fixed
                    // status string and an empty activity.
                    p_presenceStatus = "unknow";
                    p_PresenceActivity = String.Empty;
                    p_TelephoneNumber = String.Empty;
                    p_user = String.Empty;

                    // Set the variables from the search.
                    // Document: http://msdn.microsoft.com/library/default.asp?url=/library/en-us/adschema/ad/user_attributes_linked_to_ldap_attribute_names.asp

                    //Get the legacy name
                    prop = "name";
                    // When the attribute has no value, reading index 0 throws
                    // ArgumentOutOfRangeException, which is logged and leaves the blank default in
                    // place; each attribute below follows the same pattern.
                    try
                    {
                        p_name = result.Properties[prop][0].ToString();
                    }
                    catch (ArgumentOutOfRangeException) { log.Debug("The property contains no value at the specified index: " + prop); }

                    prop = "displayname";
                    try
                    {
                        p_print_name = result.Properties[prop][0].ToString();
                    }
                    catch (ArgumentOutOfRangeException) { log.Debug("The property contains no value at the specified index: " + prop); }

                    prop = "userPrincipalName";
                    try
                    {
                        p_user = result.Properties[prop][0].ToString();
                    }
                    catch (ArgumentOutOfRangeException) { log.Debug("The property contains no value at the specified index: " + prop); }

                    prop = "mail";
                    try
                    {
                        p_mail = result.Properties[prop][0].ToString();
                        // The IM address is copied only from mail, so a contact whose address
                        // falls back to the principal name below keeps an empty IM address.
                        p_imaddr = p_mail;
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        log.Debug("The property contains no value at the specified index: " + prop);
                    }

                    prop = "telephonenumber"; //Exchange 2010
                    try
                    {
                        p_TelephoneNumber = result.Properties[prop][0].ToString();
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        log.Debug("The property contains no value at the specified index: " + prop);
                    }

                    //Set e-mail address
                    if (String.IsNullOrEmpty(p_mail))
                    {
                        // Example: a user with no mail but with principal name P gets P as
                        // PrimaryEmail and as Id, while PrimaryIMaddress stays empty.
                        p_mail = p_user;
                    }

                    // A contact needs both a display name and an address; p_name is used only in
                    // the log messages for skipped entries.
                    if (!String.IsNullOrEmpty(p_print_name) && !String.IsNullOrEmpty(p_mail))
                    {
                        ContactObject _contact = new ContactObject();
                        _contact.Name = p_print_name;
                        _contact.PrimaryEmail = p_mail;
                        _contact.PrimaryIMaddress = p_imaddr;
                        _contact.PresenceStatus = p_presenceStatus;
                        _contact.PresenceCustomLocation = p_PresenceActivity;
                        // The address also serves as the contact's identifier.
                        _contact.Id = p_mail;
                        _contact.PrimaryNumber = p_TelephoneNumber;
                        _contactsCollection.Add(_contact);
                    }
                    else
                    {
                        if (String.IsNullOrEmpty(p_print_name)) log.Debug("Ignore invalid exchange user(no name): " + p_name);
                        if (String.IsNullOrEmpty(p_mail)) log.Debug("Ignore invalid exchange user(no e-mail address): " + p_name);
                    }
                }
            }
            log.Debug("Search in AD done, search results: " + totalsearchresults);
            if (totalsearchresults > 0) return true;
            return false;
        }
    }
}
