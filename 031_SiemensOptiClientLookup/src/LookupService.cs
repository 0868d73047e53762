/*
 * Resolves an international id to contacts and communication addresses. It looks in the local
 * contact list first and, when that finds nothing, searches every directory of each connected,
 * licensed directory service, one search per directory. The synchronous path queues its searches,
 * subscribes DirectoryService_SearchCompleted, and blocks on a wait handle for up to ten seconds
 * until no queued search is pending. The asynchronous path uses its own queue and contact list and
 * raises LookupCommAddrsCompleted from DirectoryService_AsyncSearchCompleted. Both paths share
 * m_locker and the request-id counter, and m_UriAsync decides which addresses the event reports.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Siemens.Diagnostics;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.ILookup;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Services;
using Siemens.PluginModel;
using Siemens.Runtime;
using Uri = Siemens.Runtime.Uri;
using String = System.String;

namespace Siemens.OptiClient.Lookup
{
  public class LookupService : ILookup.ILookup, IService
  {
    #region Private Members
    
    /// <summary>
    /// Both directory-search methods enter this lock, and the synchronous one holds it for its
    /// whole wait, so an asynchronous start blocks until that wait ends.
    /// </summary>
    private object m_locker = new Object();
    /// <summary>
    /// One entry per directory searched by the current synchronous lookup; the completion handler
    /// uses it to recognise its own ids and to count pending searches.
    /// </summary>
    private List<SearchInformation> m_SearchQueue = new List<SearchInformation>();
    private List<SearchInformation> m_SearchQueueAsync = new List<SearchInformation>();
    /// <summary>
    /// Filled by DirectoryService_SearchCompleted; cleared at the start of each synchronous
    /// directory lookup.
    /// </summary>
    private List<Contact> m_listContacts = new List<Contact>();
    /// <summary>
    /// Signalled by the completion handler once no queued search is pending, and set to null after
    /// the wait so later completions do not signal it.
    /// </summary>
    private EventWaitHandle m_waithandleMain;
    private List<Contact> m_listContactsAsync = new List<Contact>();
    /// <summary>
    /// Holds the uri of the latest AsyncGetCommAddrsForUri call; OnLookupCommAddrsCompleted filters
    /// against it, so a second call before the first completes changes what the first reports.
    /// </summary>
    private Uri m_UriAsync;
    /// <summary>
    /// Starts at 1, so id 0, which the handlers treat as meaning every queued search, is never
    /// issued.
    /// </summary>
    private int m_iNextRequestId = 1;
    #endregion

    #region Event "LookupCommAddrsCompleted"
    public event EventHandler<LookupCommAddrsEventArgs> LookupCommAddrsCompleted;
    #endregion
    #region Create instance

    /// <summary>
    /// The context is not kept; services come from the static PluginManager and ContactManager.
    /// </summary>
    public LookupService(IPluginContext context)
    { }
    #endregion

    #region ILookup Members

    /// <summary>
    /// Contact-list matches take priority; directories are searched only when the list has none. A
    /// null format throws at ToLowerInvariant.
    /// </summary>
    Contact[] ILookup.ILookup.Lookup(String sFormat, String sInternationalId)
    {
      sFormat = sFormat.ToLowerInvariant();
      Contact[] arrContacts;

      arrContacts = GetContactsFromContactList(sFormat, sInternationalId);

      if (arrContacts.Length > 0)
        return arrContacts;

      arrContacts = GetContactsFromDirectories(sFormat, sInternationalId);

      return arrContacts;
    }

    /// <summary>
    /// Only addresses whose Format and Address both equal the uri are returned, so a matched
    /// contact adds just its matching entries. On an exception, whatever has been collected so far
    /// is returned.
    /// </summary>
    CommAddr[] ILookup.ILookup.GetCommAddrsForUri(Uri uri, Boolean bOnlyFirstDirectory)
    {
      String sMethod = "GetCommAddrsForUri";
      TWE(sMethod, "uri.Format = '" + uri.Format + "' - uri.Address = '" + uri.Address + "' - OnlyFirstDirectory = " + bOnlyFirstDirectory.ToString());

      List<CommAddr> listCommAddrs = new List<CommAddr>();

      try
      {
        Contact[] arrContacts;
        arrContacts = GetContactsFromContactList(uri.Format, uri.Address);

        // The null test guards the contact-list result before falling back to the directories.
        if (arrContacts == null || arrContacts.Length == 0)
          arrContacts = GetContactsFromDirectories(uri.Format, uri.Address);

        if (arrContacts != null)
        {
          foreach (Contact contact in arrContacts)
            foreach (CommAddr commAddr in contact.CommAddrs)
              if (((Uri)commAddr).Format == uri.Format && ((Uri)commAddr).Address == uri.Address)
                listCommAddrs.Add(commAddr);
        }
      }
      catch (Exception ex)
      {
        Failure.DoException(ex);
      }

      TWL(sMethod, listCommAddrs.Count.ToString() + " CommAddrs returned");
      return listCommAddrs.ToArray();
    }

    /// <summary>
    /// When the contact list matches, the event is raised on the caller's thread before this
    /// returns, or nothing happens if no handler is subscribed. Otherwise the result arrives later
    /// from the directory completion handler.
    /// </summary>
    void ILookup.ILookup.AsyncGetCommAddrsForUri(Uri uri, Boolean bOnlyFirstDirectory)
    {
      string sMethod = "GetCommAddrsForUri";
      TWE(sMethod, "uri.Format = '" + uri.Format + "' - uri.Address = '" + uri.Address + "' - OnlyFirstDirectory = " + bOnlyFirstDirectory.ToString());

      m_UriAsync = uri;
      Contact[] arrContacts;
      arrContacts = GetContactsFromContactList(uri.Format, uri.Address);
 
      if (arrContacts != null && arrContacts.Length > 0)
      {
        if (LookupCommAddrsCompleted != null)
        {
          List<Contact> listContacts = new List<Contact>();
          listContacts.AddRange(arrContacts);
          OnLookupCommAddrsCompleted(listContacts);
        }
        else
          return;
      }
      else
        AsyncGetContactsFromDirectories(uri.Format, uri.Address);
    }
    #endregion

    #region Private methods

    /// <summary>
    /// Searches for the id in every directory, starts all searches, and waits up to ten seconds. It
    /// returns whatever contacts arrived by then, which is a partial list after a timeout.
    /// </summary>
    private Contact[] GetContactsFromDirectories(String sFormat, String sInternationalId)
    {
      try
      {
        TWE("GetContactsFromDirectories", "");
        Monitor.Enter(m_locker);
        TW("GetContactsFromDirectories After Monitor.Enter");
        m_listContacts.Clear();

        SearchCriteria searchCriteria = new SearchCriteria(Operation.Or);
        searchCriteria.Add(Criterions.InternationalId, sInternationalId);

        // Request ids continue from the previous call, so ids do not repeat across sync and
        // async calls.
        int iRequestId = m_iNextRequestId;
        m_SearchQueue.Clear();

        SearchFilter searchFilter = new SearchFilter(Operation.Or, searchCriteria);
        foreach (DirectoryService.DirectoryService directoryService in PluginManager.GetServices<DirectoryService.DirectoryService>())
          if (((Service)directoryService).IsConnected && directoryService.IsLicensed)
            foreach (Directory directory in directoryService.Directories)
            {
              // Each directory gets the next id; with two directories and a counter of 5, the ids
              // are 5 and 6 and the counter becomes 7.
              m_SearchQueue.Add(new SearchInformation(directoryService, new Directory[] { directory }, searchFilter, iRequestId++));
            }

        m_iNextRequestId = iRequestId;

        // Created before any search starts, so a completion that arrives immediately still finds a
        // handle to set.
        m_waithandleMain = new EventWaitHandle(false, EventResetMode.ManualReset);

        foreach (SearchInformation searchInformation in m_SearchQueue)
        {
          // One subscription per queued search, so a service with three directories is subscribed
          // three times; each of its own completions removes one.
          searchInformation.DirectoryService.SearchCompleted += DirectoryService_SearchCompleted;
          searchInformation.DirectoryService.Search(searchInformation.SearchFilter, searchInformation.Directories[0], searchInformation.SearchId);
        }

        // With no connected, licensed directories nothing is waited for and an empty array is
        // returned.
        if (m_SearchQueue.Count > 0)
        {
          // The timeout result is ignored; a timed-out lookup simply returns the contacts
          // collected so far.
          m_waithandleMain.WaitOne(10000, false);
          m_waithandleMain = null;
        }
      }
      catch (Exception ex)
      {
        TW("GetContactsFromDirectories - " + ex.Message);
      }
      finally
      {
        // Releases the lock on both the normal and the exception path.
        Monitor.Exit(m_locker);
        TWL("GetContactsFromDirectories. Count: ", m_listContacts.Count);
      }

      return m_listContacts.ToArray();
    }
      
    /// <summary>
    /// Queues searches like GetContactsFromDirectories but returns right after starting them. If no
    /// directory is queued, LookupCommAddrsCompleted is never raised for this lookup.
    /// </summary>
    private void AsyncGetContactsFromDirectories(String sFormat, String sInternationalId)
    {
      try
      {
        TWE("AsyncGetContactsFromDirectories", "");
        Monitor.Enter(m_locker);
        TW("AsyncGetContactsFromDirectories After Monitor.Enter");
        m_listContactsAsync.Clear();

        SearchCriteria searchCriteria = new SearchCriteria(Operation.Or);
        searchCriteria.Add(Criterions.InternationalId, sInternationalId);

        int iRequestId = m_iNextRequestId;
        m_SearchQueueAsync.Clear();

        SearchFilter searchFilter = new SearchFilter(Operation.Or, searchCriteria);
        foreach (DirectoryService.DirectoryService directoryService in PluginManager.GetServices<DirectoryService.DirectoryService>())
          if (((Service)directoryService).IsConnected && directoryService.IsLicensed)
            foreach (Directory directory in directoryService.Directories)
              m_SearchQueueAsync.Add(new SearchInformation(directoryService, new Directory[] { directory }, searchFilter, iRequestId++));
        m_iNextRequestId = iRequestId;

        foreach (SearchInformation searchInformation in m_SearchQueueAsync)
        {
          searchInformation.DirectoryService.SearchCompleted += DirectoryService_AsyncSearchCompleted;
          searchInformation.DirectoryService.Search(searchInformation.SearchFilter, searchInformation.Directories[0], searchInformation.SearchId);
        }
      }
      catch (Exception ex)
      {
        TW("AsyncGetContactsFromDirectories - " + ex.Message);
      }
      finally
      {
        Monitor.Exit(m_locker);
      }
    }

    private void DirectoryService_SearchCompleted(Object sender, SearchResultEventArgs e)
    {
      try
      {
        if (sender != null)
        {
          DirectoryService.DirectoryService directoryService = sender as DirectoryService.DirectoryService;
          // Completions whose id is not in the current queue belong to another lookup and are
          // ignored; the handler stays subscribed for its own.
          if (!IsOwnSearch(m_SearchQueue, e.SearchId))
            return;

          // Removes one of the subscriptions added per queued search, after the id has been
          // confirmed as belonging to this lookup.
          directoryService.SearchCompleted -= DirectoryService_SearchCompleted;

          TW("DirectoryService_SearchCompleted - Directory Service = " + directoryService.Id + " - Results = " + e.Contacts.Length.ToString() + " - SID(" + e.SearchId.ToString() + ")");   
          
          // An aborted search adds no contacts; it still counts as finished once its arguments
          // report not pending.
          if (!e.IsThreadAbort)
          {
            foreach (Contact contact in e.Contacts)
              m_listContacts.Add(contact);
          }

          // The count starts at the queue size and drops for each entry holding a non-pending
          // result; with three queued and two finished, one remains and nothing is signalled.
          int iPendingSearchs = m_SearchQueue.Count;

          foreach (SearchInformation searchInformation in m_SearchQueue)
          {
            // A completion with id 0 is stored on every entry, so a single non-pending one can
            // finish the whole queue.
            if ((searchInformation.SearchId == e.SearchId) || (e.SearchId == 0))
              searchInformation.SearchResultEventArgs = e;

            if (searchInformation.SearchResultEventArgs != null && !searchInformation.SearchResultEventArgs.IsPending)
              --iPendingSearchs;
          }

          // The null test skips signalling once the waiting call has finished or timed out.
          if (iPendingSearchs == 0 && m_waithandleMain != null)
            m_waithandleMain.Set();
        }
      }
      catch (Exception ex)
      {
        TW("DirectoryService_SearchCompleted - Exception" + ex.Message);
      }
    }

    private void DirectoryService_AsyncSearchCompleted(Object sender, SearchResultEventArgs e)
    {
      try
      {
        if (sender != null)
        {
          DirectoryService.DirectoryService directoryService = sender as DirectoryService.DirectoryService;
          if (!IsOwnSearch(m_SearchQueueAsync, e.SearchId))
            return;
          directoryService.SearchCompleted -= DirectoryService_AsyncSearchCompleted;

          TW("DirectoryService_AsyncSearchCompleted - Directory Service = " + directoryService.Id + " - Results = " + e.Contacts.Length.ToString() + " - SID(" + e.SearchId.ToString() + ")");

          if (!e.IsThreadAbort)
          {
            foreach (Contact contact in e.Contacts)
              m_listContactsAsync.Add(contact);
          }

          // The pending count works the same way as in the synchronous handler, but over the
          // asynchronous queue.
          int iPendingSearchs = m_SearchQueueAsync.Count;

          foreach (SearchInformation searchInformation in m_SearchQueueAsync)
          {
            if ((searchInformation.SearchId == e.SearchId) || (e.SearchId == 0))
              searchInformation.SearchResultEventArgs = e;

            if (searchInformation.SearchResultEventArgs != null && !searchInformation.SearchResultEventArgs.IsPending)
              --iPendingSearchs;
          }

          // When all searches are done, the accumulated asynchronous contacts are filtered and
          // reported, provided a handler is subscribed.
          if (iPendingSearchs == 0)
          {
            if (LookupCommAddrsCompleted != null)
              OnLookupCommAddrsCompleted(m_listContactsAsync);
          }
        }
      }
      catch (Exception ex)
      {
        TW("DirectoryService_AsyncSearchCompleted - Exception" + ex.Message);
      }
    }

    /// <summary>
    /// A completion belongs to a lookup when its id is queued there, or when it is 0, which
    /// stands for every queued search.
    /// </summary>
    private static bool IsOwnSearch(List<SearchInformation> listSearchQueue, int iSearchId)
    {
      if (iSearchId == 0)
        return true;
      foreach (SearchInformation searchInformation in listSearchQueue)
        if (searchInformation.SearchId == iSearchId)
          return true;
      return false;
    }

    /// <summary>
    /// Keeps only addresses whose Format and Address equal m_UriAsync. The event is invoked without
    /// a null check, so callers test for subscribers first.
    /// </summary>
    private void OnLookupCommAddrsCompleted(List<Contact> listContacts)
    {
      List<CommAddr> listCommAddrs = new List<CommAddr>();

      if (listContacts != null)
      {
        foreach (Contact contact in listContacts)
          foreach (CommAddr commAddr in contact.CommAddrs)
          {
            if (((Uri)commAddr).Format == m_UriAsync.Format && ((Uri)commAddr).Address == m_UriAsync.Address)
              listCommAddrs.Add(commAddr);
          }
      }

      LookupCommAddrsCompleted(this, new LookupCommAddrsEventArgs(listCommAddrs.ToArray(), m_UriAsync));
    }

    /// <summary>
    /// Each matching address adds its owning contact, so a contact with two matching addresses
    /// appears twice. Addresses without a contact are skipped, and no match gives an empty array.
    /// </summary>
    private Contact[] GetContactsFromContactList(String sFormat, String sInternationalId)
    {
      List<Contact> listAllContacts = new List<Contact>();

      CommAddr[] arrCommAddrs = ContactManager.CommAddrs.GetItemsByInternationalId(sInternationalId, sFormat);
      foreach (CommAddr commAddr in arrCommAddrs)
      {
        if (commAddr.Contact != null)
          listAllContacts.Add(commAddr.Contact);
      }

      return listAllContacts.ToArray();
    }

    #endregion

    #region Trace and profile

    /// <summary>
    /// Marks method entry with "(E)", adding the parameters only when they are not empty.
    /// </summary>
    private void TWE(String sName, String sParameters)
    {
      if (Trace.Active)
      {
        if (String.IsNullOrEmpty(sParameters))
          TW(sName + " (E)");
        else
          TW(sName + " (E) - " + sParameters);
      }
    }

    /// <summary>
    /// Marks method exit with "(L)" and the return value when one is given.
    /// </summary>
    private void TWL(String sName, Object oReturn)
    {
      if (Trace.Active)
      {
        if (oReturn == null)
          TW(sName + " (L)");
        else
          TW(sName + " (L) - Return = " + oReturn.ToString());
      }
    }

    /// <summary>
    /// All trace output goes to the "SOLUS" category and is written only while tracing is active.
    /// </summary>
    private void TW(String sText)
    {
      if (Trace.Active)
        Trace.WriteLine(sText, "SOLUS");
    }

    #endregion
  }
}
