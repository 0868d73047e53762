using System;
using System.Collections.Generic;
using System.Threading;

using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Plugins;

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
    /// handlers. The Outlook contacts are the directories of the client's Outlook directory
    /// services (every SQLite directory carries their id, e.g. outlook.db3, which the Outlook sync
    /// fills); they are searched by name, or by the digits of a number when the text is a phone
    /// number.
    /// </summary>
    public class SearchOutlookContactsTask
    {
        /// <summary>
        /// The id of the Outlook directory services.
        /// </summary>
        private const string OutlookDirectoryId = "MicrosoftOutlookProvider";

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
                List<Contact> contacts = new List<Contact>();
                try
                {
                    foreach (DirectoryService.DirectoryService service in new List<DirectoryService.DirectoryService>(PluginManager.GetServices<DirectoryService.DirectoryService>()))
                    {
                        if (service.Id == OutlookDirectoryId && service.IsConnected)
                            contacts.AddRange(Utils.getInstance().IsPhoneNumber(_search) ? service.Lookup(Utils.getInstance().getOnlyNumbers(_search)) : service.SearchByName(_search, int.MaxValue));
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("SearchOutlookContactsTask, search for '" + _search + "' failed: " + ex.Message);
                    if (_failed != null)
                        _failed(this, new SearchOutlookContactsEventArgs(_search, contacts.ToArray()));
                    return;
                }
                if (_succeeded != null)
                    _succeeded(this, new SearchOutlookContactsEventArgs(_search, contacts.ToArray()));
            });
        }
    }
}
