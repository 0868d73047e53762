using System;
using System.Threading;

using Siemens.OptiClient.Base.Contacts;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// The search text and the Outlook contacts found for it.
    /// </summary>
    public class SearchOutlookContactsEventArgs : EventArgs
    {
        public readonly string search;
        public readonly Contact[] contacts;

        public SearchOutlookContactsEventArgs(string search, Contact[] contacts)
        {
            this.search = search;
            this.contacts = contacts;
        }
    }

    /// <summary>
    /// Searches the user's Outlook contacts in the background and reports to one of the two
    /// handlers. This client has no Outlook to ask: every search fails with no contacts.
    /// </summary>
    public class SearchOutlookContactsTask
    {
        private readonly string _search;
        private readonly EventHandler _succeeded;
        private readonly EventHandler _failed;
        private readonly int _timeout;

        public SearchOutlookContactsTask(string search, EventHandler succeeded, EventHandler failed, int timeout)
        {
            _search = search;
            _succeeded = succeeded;
            _failed = failed;
            _timeout = timeout;
        }

        /// <summary>
        /// Starts the search; the handler is called on a pool thread.
        /// </summary>
        public void run()
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                Trace.WriteLine("SearchOutlookContactsTask, no Outlook to search for '" + _search + "'");
                if (_failed != null)
                    _failed(this, new SearchOutlookContactsEventArgs(_search, new Contact[0]));
            });
        }
    }
}
