using System;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;

namespace Siemens.OptiClient.DirectoryService
{
    /// <summary>
    /// Asks the directory search dialog to open with a search text; the handler that shows it
    /// hands back the contacts the user picked and the addresses selected among theirs.
    /// </summary>
    public class DirectorySearchEventArgs : EventArgs
    {
        private readonly string m_sTitle;
        private readonly string m_sSearchText;
        private readonly bool m_bSelectAll;
        private readonly bool m_bSetFocus;
        private readonly bool m_bUseUnifiedOnlySearch;
        private Contact[] m_contacts;
        private CommAddr[] m_commAddrsSelected;

        public DirectorySearchEventArgs(string sTitle, string sSearchText, bool bSelectAll, bool bSetFocus, bool bUseUnifiedOnlySearch)
        {
            m_sTitle = sTitle;
            m_sSearchText = sSearchText;
            m_bSelectAll = bSelectAll;
            m_bSetFocus = bSetFocus;
            m_bUseUnifiedOnlySearch = bUseUnifiedOnlySearch;
        }

        public string Title
        {
            get { return m_sTitle; }
        }

        public string SearchText
        {
            get { return m_sSearchText; }
        }

        /// <summary>
        /// True when the search text is to be shown selected.
        /// </summary>
        public bool SelectAll
        {
            get { return m_bSelectAll; }
        }

        public bool SetFocus
        {
            get { return m_bSetFocus; }
        }

        public bool UseUnifiedOnlySearch
        {
            get { return m_bUseUnifiedOnlySearch; }
        }

        /// <summary>
        /// The contacts picked in the dialog; null while nothing was picked.
        /// </summary>
        public Contact[] Contacts
        {
            get { return m_contacts; }
            set { m_contacts = value; }
        }

        public CommAddr[] SelectedCommAddrs
        {
            get { return m_commAddrsSelected; }
            set { m_commAddrsSelected = value; }
        }
    }
}
