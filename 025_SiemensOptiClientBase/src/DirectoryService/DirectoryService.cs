using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using Siemens.Diagnostics;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Services;

namespace Siemens.OptiClient.DirectoryService
{
    /// <summary>
    /// A service that searches one or more directories for contacts. A derived service searches
    /// one directory in SearchOnDirectory; this base runs the searches over its directories,
    /// synchronously or on a thread that is aborted after ThreadAbortTimeout.
    /// </summary>
    public abstract class DirectoryService : Service
    {
        /// <summary>
        /// Raised on a worker thread when an asynchronous search ends.
        /// </summary>
        public event EventHandler<SearchResultEventArgs> SearchCompleted;

        /// <summary>
        /// Raised when the data of the directories changed.
        /// </summary>
        public event EventHandler Changed;

        private readonly List<Directory> m_listDirectories = new List<Directory>();
        private bool m_bIsLicensed;
        private bool m_bIsSizeLimitExceeded;
        private int m_iThreadAbortTimeout = 10000;

        public DirectoryService(Plugin plugin, string sId, string sText, bool bIsConnected)
        :   base(plugin, sId, sText, bIsConnected)
        {
        }

        public new virtual string Id
        {
            get { return base.Id; }
        }

        public new virtual string Text
        {
            get { return base.Text; }
        }

        /// <summary>
        /// The id of the configured directory the service stands for; the Id by default.
        /// </summary>
        public virtual string ConfigId
        {
            get { return Id; }
        }

        public virtual Image Image
        {
            get { return null; }
        }

        /// <summary>
        /// True when Lookup finds contacts by phone number.
        /// </summary>
        public virtual bool SupportsLookup
        {
            get { return false; }
        }

        /// <summary>
        /// Searches only run while the service is licensed.
        /// </summary>
        public bool IsLicensed
        {
            get { return m_bIsLicensed; }
            set { m_bIsLicensed = value; }
        }

        /// <summary>
        /// True when the last search found more entries than the directory returns.
        /// </summary>
        public bool IsSizeLimitExceeded
        {
            get { return m_bIsSizeLimitExceeded; }
            protected set { m_bIsSizeLimitExceeded = value; }
        }

        /// <summary>
        /// Milliseconds after which an asynchronous search is aborted; 10000 by default.
        /// </summary>
        public int ThreadAbortTimeout
        {
            get { return m_iThreadAbortTimeout; }
            set { m_iThreadAbortTimeout = value; }
        }

        public Directory[] Directories
        {
            get
            {
                lock (m_listDirectories)
                {
                    return m_listDirectories.ToArray();
                }
            }
        }

        /// <summary>
        /// Contacts like the given one.
        /// </summary>
        public abstract Contact[] Search(Contact contactFilter);

        /// <summary>
        /// Contacts that meet all terms, from every directory.
        /// </summary>
        public virtual IList<Contact> Search(SearchCriterionCollection searchCriteria)
        {
            SearchCriteria criteria = new SearchCriteria(Operation.And);
            foreach (SearchCriterion criterion in searchCriteria)
            {
                criteria[criterion.CriterionType] = criterion.Term;
            }
            return SearchOnDirectories(criteria, int.MaxValue, false);
        }

        /// <summary>
        /// Contacts with the phone number, e.g. "+498972212345".
        /// </summary>
        public virtual IList<Contact> Lookup(string sInternationalNumber)
        {
            SearchCriterionCollection searchCriteria = new SearchCriterionCollection();
            searchCriteria.Add(Criterions.PhoneNumber, sInternationalNumber);
            return Search(searchCriteria);
        }

        /// <summary>
        /// Starts a search of one directory on a worker thread and returns at once; SearchCompleted
        /// reports its result under iSearchId. A search that runs longer than ThreadAbortTimeout is
        /// aborted and reported with IsThreadAbort and no contacts.
        /// </summary>
        public void Search(SearchFilter searchFilter, Directory directory, int iSearchId)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                IList<Contact> contacts = null;
                Thread threadSearch = new Thread(delegate()
                {
                    try
                    {
                        contacts = SearchOnDirectory(searchFilter.SearchCriteria, directory);
                    }
                    catch (ThreadAbortException)
                    {
                    }
                    catch (Exception ex)
                    {
                        Failure.DoException(ex);
                    }
                });
                threadSearch.IsBackground = true;
                threadSearch.Start();
                bool bIsThreadAbort = !threadSearch.Join(m_iThreadAbortTimeout);
                if (bIsThreadAbort)
                {
                    threadSearch.Abort();
                    contacts = null;
                }
                Contact[] result = contacts == null ? new Contact[0] : new List<Contact>(contacts).ToArray();
                EventHandler<SearchResultEventArgs> handler = SearchCompleted;
                if (handler != null)
                {
                    handler(this, new SearchResultEventArgs(result, iSearchId, bIsThreadAbort, false));
                }
            });
        }

        public IList<Contact> SearchByName(string sName, int iMaxResults)
        {
            return SearchByName(sName, iMaxResults, false);
        }

        /// <summary>
        /// Contacts whose name or first name matches, at most iMaxResults; with
        /// bOnlyFirstDirectory the directories after the first that finds any are skipped.
        /// </summary>
        public virtual IList<Contact> SearchByName(string sName, int iMaxResults, bool bOnlyFirstDirectory)
        {
            SearchCriteria criteria = new SearchCriteria(Operation.Or);
            criteria.Add(Criterions.Name, sName);
            criteria.Add(Criterions.FirstName, sName);
            return SearchOnDirectories(criteria, iMaxResults, bOnlyFirstDirectory);
        }

        public IList<Contact> SearchByNumber(string sNumber, int iMaxResults)
        {
            return SearchByNumber(sNumber, iMaxResults, false);
        }

        /// <summary>
        /// Contacts with the phone number, at most iMaxResults.
        /// </summary>
        public virtual IList<Contact> SearchByNumber(string sNumber, int iMaxResults, bool bOnlyFirstDirectory)
        {
            SearchCriteria criteria = new SearchCriteria(Operation.And);
            criteria.Add(Criterions.PhoneNumber, sNumber);
            return SearchOnDirectories(criteria, iMaxResults, bOnlyFirstDirectory);
        }

        /// <summary>
        /// Contacts of the department, at most iMaxResults.
        /// </summary>
        public virtual IList<Contact> SearchByDepartment(string sDepartment, int iMaxResults, bool bOnlyFirstDirectory)
        {
            SearchCriteria criteria = new SearchCriteria(Operation.And);
            criteria.Add(Criterions.Department, sDepartment);
            return SearchOnDirectories(criteria, iMaxResults, bOnlyFirstDirectory);
        }

        /// <summary>
        /// The contact of a user of the communication server; none unless the service knows users.
        /// </summary>
        public virtual IList<Contact> SearchByUserId(string sUserId, int iMaxResults, bool bOnlyFirstDirectory)
        {
            return new List<Contact>();
        }

        /// <summary>
        /// Adds the directory entry with the external id to the user's contacts; false unless the
        /// service can do that.
        /// </summary>
        public virtual bool CreateContactById(string sExternalId)
        {
            return false;
        }

        /// <summary>
        /// Contacts of one directory that meet the criteria.
        /// </summary>
        protected abstract IList<Contact> SearchOnDirectory(SearchCriteria searchCriteria, Directory directory);

        protected void AddDirectory(string sConfigId, string sName)
        {
            lock (m_listDirectories)
            {
                m_listDirectories.Add(new Directory(sConfigId, sName));
            }
        }

        protected void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Searches the directories in order until iMaxResults contacts are found; nothing while the
        /// service is not licensed.
        /// </summary>
        private IList<Contact> SearchOnDirectories(SearchCriteria criteria, int iMaxResults, bool bOnlyFirstDirectory)
        {
            List<Contact> listContacts = new List<Contact>();
            if (!m_bIsLicensed)
            {
                return listContacts;
            }
            foreach (Directory directory in Directories)
            {
                IList<Contact> found = SearchOnDirectory(criteria, directory);
                if (found != null)
                {
                    listContacts.AddRange(found);
                }
                if (listContacts.Count >= iMaxResults || (bOnlyFirstDirectory && listContacts.Count > 0))
                {
                    break;
                }
            }
            if (listContacts.Count > iMaxResults)
            {
                listContacts.RemoveRange(iMaxResults, listContacts.Count - iMaxResults);
            }
            return listContacts;
        }
    }

    /// <summary>
    /// A configured directory of a directory service.
    /// </summary>
    public class Directory
    {
        private readonly string m_sConfigId;
        private readonly string m_sName;

        public Directory(string sConfigId, string sName)
        {
            m_sConfigId = sConfigId;
            m_sName = sName;
        }

        public string ConfigId
        {
            get { return m_sConfigId; }
        }

        public string Name
        {
            get { return m_sName; }
        }

        public override string ToString()
        {
            return m_sName;
        }
    }

    /// <summary>
    /// What a directory search can do.
    /// </summary>
    [Flags]
    public enum DirectoryServiceCapabilities
    {
        None = 0,
        LdapSearch = 1,
        MatchingSearch = 2,
        NameLookup = 4,
        PhoneNumberResolution = 8
    }

    /// <summary>
    /// A directory a provider's parameters configure.
    /// </summary>
    public class DirectoryServiceInfo
    {
        private readonly string m_sDisplayName;
        private readonly string m_sConfigId;
        private readonly Image m_image;
        private readonly DirectoryServiceCapabilities m_eCapabilities;
        private readonly bool m_bEnabled;

        public DirectoryServiceInfo(string sDisplayName, string sConfigId, Image image, DirectoryServiceCapabilities eCapabilities, bool bEnabled)
        {
            m_sDisplayName = sDisplayName;
            m_sConfigId = sConfigId;
            m_image = image;
            m_eCapabilities = eCapabilities;
            m_bEnabled = bEnabled;
        }

        public string DisplayName
        {
            get { return m_sDisplayName; }
        }

        public string ConfigId
        {
            get { return m_sConfigId; }
        }

        public Image Image
        {
            get { return m_image; }
        }

        public DirectoryServiceCapabilities Capabilities
        {
            get { return m_eCapabilities; }
        }

        public bool Enabled
        {
            get { return m_bEnabled; }
        }
    }

    /// <summary>
    /// The parameters of a provider of directories.
    /// </summary>
    public abstract class DirectoryProviderParameter : Siemens.OptiClient.Serialization.Parameter
    {
        /// <summary>
        /// The directories the parameters configure.
        /// </summary>
        public abstract IEnumerable<DirectoryServiceInfo> GetDirectoryServiceInfos();
    }

    /// <summary>
    /// The result of an asynchronous search.
    /// </summary>
    public class SearchResultEventArgs : EventArgs
    {
        private readonly Contact[] m_contacts;
        private readonly int m_iSearchId;
        private readonly bool m_bIsThreadAbort;
        private readonly bool m_bIsPending;

        public SearchResultEventArgs(Contact[] contacts, int iSearchId, bool bIsThreadAbort, bool bIsPending)
        {
            m_contacts = contacts;
            m_iSearchId = iSearchId;
            m_bIsThreadAbort = bIsThreadAbort;
            m_bIsPending = bIsPending;
        }

        public Contact[] Contacts
        {
            get { return m_contacts; }
        }

        public int SearchId
        {
            get { return m_iSearchId; }
        }

        /// <summary>
        /// True when the search was aborted after the timeout.
        /// </summary>
        public bool IsThreadAbort
        {
            get { return m_bIsThreadAbort; }
        }

        /// <summary>
        /// True for a part result; more results of the search follow.
        /// </summary>
        public bool IsPending
        {
            get { return m_bIsPending; }
        }
    }

    /// <summary>
    /// One search of a lookup over several directory services: where it runs, what it looks for
    /// and, once it ended, its result.
    /// </summary>
    public class SearchInformation
    {
        private readonly DirectoryService m_directoryService;
        private readonly Directory[] m_directories;
        private readonly SearchFilter m_searchFilter;
        private readonly int m_iSearchId;
        private SearchResultEventArgs m_searchResultEventArgs;

        public SearchInformation(DirectoryService directoryService, Directory[] directories, SearchFilter searchFilter, int iSearchId)
        {
            m_directoryService = directoryService;
            m_directories = directories;
            m_searchFilter = searchFilter;
            m_iSearchId = iSearchId;
        }

        public DirectoryService DirectoryService
        {
            get { return m_directoryService; }
        }

        public Directory[] Directories
        {
            get { return m_directories; }
        }

        public SearchFilter SearchFilter
        {
            get { return m_searchFilter; }
        }

        public int SearchId
        {
            get { return m_iSearchId; }
        }

        /// <summary>
        /// The result; null while the search runs.
        /// </summary>
        public SearchResultEventArgs SearchResultEventArgs
        {
            get { return m_searchResultEventArgs; }
            set { m_searchResultEventArgs = value; }
        }
    }
}
