/*
 * Gives the contact manager's callback object and the search results object the COM
 * connection-point members a caller uses to subscribe, and logs what reaches them at debug level.
 * ContactsAndGroupsCallbackOpenscape logs each completed contact or group operation, answers
 * FindConnectionPoint with itself and hands out cookies from one counter shared by all its
 * instances. SearchResultsOpenscape reports no groups and returns its contact data as the full
 * result set. Unadvise on either object only logs the cookie it is given.
 */
using System;
using UCCollaborationLib;
using log4net;
using System.Runtime.InteropServices.ComTypes;


namespace fenlaVik
{
    #region ContactsAndGroupsCallbackOpenscape
    /// <summary>
    /// Receives the completion of contact and group operations; each notification is logged.
    /// </summary>
    public partial class ContactsAndGroupsCallbackOpenscape
    {
        private static readonly ILog log = LogManager.GetLogger("ContactsAndGroupsCallback");
        /// <summary>
        /// Static, so every instance draws from the same counter. The first Advise in the process
        /// returns 800, the next 801, and so on.
        /// </summary>
        private static int myCookie = 800;

        public void OnAddCustomGroup(ContactManager _source, AsynchronousOperation _asyncOperation)
        {
            log.Debug("OnAddCustomGroup");
        }

        public void OnAddDistributionGroup(ContactManager _source, AsynchronousOperation _asyncOperation)
        {
            log.Debug("OnAddDistributionGroup");
        }

        public void OnRemoveContactFromAllGroups(ContactManager _source, AsynchronousOperation _asyncOperation)
        {
            log.Debug("OnRemoveContactFromAllGroups");
        }

        public void OnRemoveGroup(ContactManager _source, AsynchronousOperation _asyncOperation)
        {
            log.Debug("OnRemoveGroup");
        }

        /// <summary>
        /// The results and the operation passed in are not read. The call is only logged.
        /// </summary>
        public void OnSearch(ContactManager _source, SearchResults _searchResults, AsynchronousOperation _asyncOperation)
        {
            log.Debug("OnSearch");
        }

        public void OnLookup(ContactManager _source, object _lookupResult, AsynchronousOperation _asyncOperation)
        {
            log.Debug("OnLookup");
        }

        #region IConnectionPointContainer, IConnectionPoint functions
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            // Whatever interface id is asked for, this same object is returned as the connection
            // point.
            ppCP = this;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            // The cookie is the counter's current value. Incrementing it afterwards gives each
            // Advise call a distinct number.
            pdwCookie = myCookie;
            myCookie++;
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            throw new NotImplementedException();
        }

        public void Unadvise(int dwCookie)
        {
            // The cookie is not looked up or checked. Any value is accepted and logged.
            log.Debug("Unadvise: " + dwCookie);
        }
        #endregion
    }
    #endregion

    public partial class SearchResultsOpenscape
    {
        /// <summary>
        /// Searches find contacts only, so there are no groups.
        /// </summary>
        public Array Groups { get {
                // A new empty Group array is made on each read, so a caller always counts zero
                // groups.
                log.Debug("Groups");
                return new Group[0]; } }

        public Array AllResults { get {
                log.Debug("AllResults");
                // The contact data becomes the whole result set, because there are no groups to
                // add to it.
                return contactsData.ToArray(); } }

        #region IConnectionPointContainer, IConnectionPoint functions
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            throw new NotImplementedException();
        }

        public void Unadvise(int dwCookie)
        {
            log.Debug("Unadvise: " + dwCookie);
        }
        #endregion
    }
}
