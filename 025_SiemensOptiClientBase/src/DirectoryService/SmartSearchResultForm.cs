/*
 * A borderless pop-up list that shows the contacts of ContactManager whose display name, or the
 * user or international value of one of their addresses, contains the typed text. Matching uses a
 * trimmed, lower-case copy of the text, and the matches are sorted by SortName. Search records the
 * full match count and the single match before it limits the list to iMaxResults, so both values
 * describe every match and not only the listed ones. A click or Return calls Choose, which raises
 * ContactClick for a Contact entry or DirectorySearchClick for the trailing text entry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.Runtime;

namespace Siemens.OptiClient.DirectoryService
{
    /// <summary>
    /// The drop-down under a search box: the contacts of the contact list whose name or address
    /// holds the typed text, and a last entry that opens the directory search.
    /// </summary>
    public class SmartSearchResultForm : Form
    {
        /// <summary>
        /// Read once, when the type is first used; Choose tells this entry apart from the contacts
        /// only because it is a string and not a Contact.
        /// </summary>
        private static readonly string l_sDirectorySearch = Lng.GetString("SmartSearchResultForm", "DirectorySearch.Text", "Search in directory...");

        public event ContactEventHandler ContactClick;
        public event EventHandler DirectorySearchClick;

        private readonly ListBox m_listbox = new ListBox();
        /// <summary>
        /// Starts as "" so SearchText is never null, even before the first search.
        /// </summary>
        private string m_sSearchText = "";
        /// <summary>
        /// Counts all matches, e.g. 12 matches with iMaxResults 5 list five contacts but store 12.
        /// </summary>
        private int m_iLastNumberOfContactsFound;
        private Contact m_contactLastUnique;

        public SmartSearchResultForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(260, 160);
            m_listbox.Dock = DockStyle.Fill;
            // Without this, the list box would snap its height to whole rows and would not fill
            // the form.
            m_listbox.IntegralHeight = false;
            m_listbox.Click += new EventHandler(Listbox_Click);
            m_listbox.KeyDown += new KeyEventHandler(Listbox_KeyDown);
            Controls.Add(m_listbox);
        }

        /// <summary>
        /// The text of the last search.
        /// </summary>
        public string SearchText
        {
            get { return m_sSearchText; }
        }

        public int LastNumberOfContactsFoundBySearch
        {
            get { return m_iLastNumberOfContactsFound; }
        }

        /// <summary>
        /// The contact the last search found when it found exactly one, else null.
        /// </summary>
        public Contact LastUniqueContactReturnedBySearch
        {
            get { return m_contactLastUnique; }
        }

        /// <summary>
        /// Lists up to iMaxResults contacts whose display name or an address holds sText, ignoring
        /// case.
        /// </summary>
        public void Search(string sText, int iMaxResults)
        {
            // SearchText keeps the raw text as typed; only the local copy is trimmed and lowered
            // for matching.
            m_sSearchText = sText == null ? "" : sText;
            string sSearch = m_sSearchText.Trim().ToLowerInvariant();
            List<Contact> listFound = new List<Contact>();
            // Text that is empty or only white space matches nothing, so the count becomes 0 and
            // the list holds only the directory entry.
            if (sSearch.Length > 0)
            {
                foreach (Contact contact in ContactManager.Contacts.Items)
                {
                    if (Matches(contact, sSearch))
                    {
                        listFound.Add(contact);
                    }
                }
            }
            // The list is sorted before it is capped, so the entries shown are the first
            // iMaxResults by SortName.
            listFound.Sort(delegate(Contact a, Contact b) { return string.Compare(a.SortName, b.SortName, StringComparison.CurrentCultureIgnoreCase); });
            m_iLastNumberOfContactsFound = listFound.Count;
            // This is taken from the uncapped list, so a single match is reported even when
            // iMaxResults is 0.
            m_contactLastUnique = listFound.Count == 1 ? listFound[0] : null;

            m_listbox.BeginUpdate();
            m_listbox.Items.Clear();
            for (int i = 0; i < listFound.Count && i < iMaxResults; i++)
            {
                m_listbox.Items.Add(listFound[i]);
            }
            // The directory entry is added even when there are no matches, so after any Search the
            // list holds at least one item.
            m_listbox.Items.Add(l_sDirectorySearch);
            m_listbox.EndUpdate();
        }

        /// <summary>
        /// Moves the keyboard to the first entry.
        /// </summary>
        public void SelectPanel()
        {
            m_listbox.Focus();
            // Before the first Search the list is empty, and setting SelectedIndex to 0 would
            // throw.
            if (m_listbox.Items.Count > 0)
            {
                m_listbox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Reports the contact as chosen.
        /// </summary>
        public void OnSelectContact(Contact contact)
        {
            if (ContactClick != null)
            {
                ContactClick(this, new ContactEventArgs(contact));
            }
        }

        /// <summary>
        /// sSearch must already be lower case. For example, "123" matches an address whose user
        /// value is "0123 45".
        /// </summary>
        private static bool Matches(Contact contact, string sSearch)
        {
            if (contact.DisplayName.ToLowerInvariant().Contains(sSearch))
            {
                return true;
            }
            foreach (CommAddr commAddr in contact.CommAddrs)
            {
                if (commAddr.UserValue.ToLowerInvariant().Contains(sSearch) || commAddr.InternationalValue.ToLowerInvariant().Contains(sSearch))
                {
                    return true;
                }
            }
            return false;
        }

        private void Choose()
        {
            // For the directory text, the cast gives null; with nothing selected, neither event is
            // raised.
            Contact contact = m_listbox.SelectedItem as Contact;
            if (contact != null)
            {
                OnSelectContact(contact);
            }
            else if (m_listbox.SelectedItem != null && DirectorySearchClick != null)
            {
                DirectorySearchClick(this, EventArgs.Empty);
            }
        }

        private void Listbox_Click(object sender, EventArgs e)
        {
            Choose();
        }

        private void Listbox_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return chooses; other keys keep the list box's own navigation.
            if (e.KeyCode == Keys.Return)
            {
                Choose();
            }
        }
    }
}
