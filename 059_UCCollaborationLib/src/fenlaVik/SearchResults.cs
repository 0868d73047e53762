/*
 * Collects contacts into an in-memory search result that COM callers read back as arrays, and
 * answers connection-point requests with minimal bookkeeping. Callers fill it with
 * AddFoundContact, empty it with ClearResutls, then read Contacts or AllContactsAndGroups, each
 * copying the current list.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using UCCollaborationLib;
using log4net;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;


namespace fenlaVik
{

    #region ContactsAndGroupsCallbackOpenscape
    [ComVisible(true)]
    public partial class ContactsAndGroupsCallbackOpenscape : _IContactsAndGroupsCallback
        , IConnectionPointContainer, IConnectionPoint
    {
    }
    #endregion
    // End of ContactsAndGroupsCallbackOpenscape




    // Override SearchResults
    [ComVisible(true)]
    public partial class SearchResultsOpenscape : SearchResults, ISearchResults
                , IConnectionPointContainer, IConnectionPoint
    {
        // Logging
        private static readonly ILog log = LogManager.GetLogger("SearchResults");

        /// <summary>
        /// Holds contacts in insertion order; duplicates are kept.
        /// </summary>
        private List<Contact> contactsData = new List<Contact>();
        /// <summary>
        /// Last array handed out by either property; replaced on every read.
        /// </summary>
        private Array contactList = null;

        public int GetCount()
        {
            return contactsData.Count();
        }

        public void ClearResutls()
        {
            contactsData.Clear();
        }

        public void AddFoundContact(Contact foundContact)
        {
            contactsData.Add(foundContact);
        }

        /// <summary>
        /// Returns the same contacts as Contacts, since only Contact objects are ever added.
        /// </summary>
        public Array AllContactsAndGroups { get {  
                log.Debug("AllContactsAndGroups");
                contactList = contactsData.ToArray();
                return contactList; } }

        public Array Contacts { get {                
                log.Debug("Contacts");
                contactList = contactsData.ToArray();
                return contactList; } }

        /// <summary>
        /// Always false, however many contacts were added.
        /// </summary>
        public bool IsMoreAvailable { get {
                log.Debug("IsMoreAvailable - (no)");
                return false; } }



        #region IConnectionPointContainer, IConnectionPoint functions
        /// <summary>
        /// Static, so cookies differ across all instances: the first Advise gets 700, the next 701.
        /// </summary>
        private static int myCookie = 700;

        /// <summary>
        /// The sink is not stored; only a cookie is issued.
        /// </summary>
        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = myCookie;
            myCookie++;
        }

        /// <summary>
        /// Returns this object for any interface id.
        /// </summary>
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            ppCP = this;
        }
        #endregion


    }
}
