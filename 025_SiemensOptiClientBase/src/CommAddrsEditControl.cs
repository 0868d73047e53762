/*
 * Lets a contact dialog edit one contact's addresses of a single format, as a list page with an
 * add and change dialog. The page constructor fills the list from the contact's addresses whose
 * Format equals the lowercased format, and tags each row with its CommAddr. Add and Change open
 * CommAddrConnectionServiceDetailsDialog on a row; it checks the value against the page's regular
 * expression and writes the row only when OK is accepted. Rows remain plain list edits until
 * ApplyChanges copies them back to the contact, so callers must call ApplyChanges once editing is
 * finished.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Siemens.Runtime;

namespace Siemens.OptiClient.Base
{
    /// <summary>
    /// A page of the contact dialog that edits addresses of a contact; ApplyChanges writes the
    /// edits to the contact.
    /// </summary>
    public class CommAddrsControl : UserControl
    {
        /// <summary>
        /// Never null; a null caption becomes empty.
        /// </summary>
        private readonly string m_sCaption;

        public CommAddrsControl(string sCaption)
        {
            m_sCaption = sCaption == null ? "" : sCaption;
        }

        /// <summary>
        /// The title of the page, e.g. "E-Mail".
        /// </summary>
        public string Caption
        {
            get { return m_sCaption; }
        }

        /// <summary>
        /// Writes the edits to the contact; false when they cannot be taken.
        /// </summary>
        public virtual bool ApplyChanges()
        {
            return true;
        }
    }

    /// <summary>
    /// Lists the contact's addresses of one format with description, value and international
    /// value, and adds, changes and removes them through CommAddrConnectionServiceDetailsDialog.
    /// </summary>
    public class CommAddrsEditControl : CommAddrsControl
    {
        private static readonly string s_sLngTopic = "CommAddrsEditControl";

        protected ListView listviewAddr;
        protected Button buttonAdd;
        protected Button buttonChange;
        protected Button buttonRemove;

        private readonly string m_sFormat;
        private readonly Contacts.Contact m_contact;
        /// <summary>
        /// Read each time a dialog is opened, so a new value applies to dialogs opened after it is
        /// set.
        /// </summary>
        private string m_sValidValueRegExpr = "";
        private string m_sMsgInvalidValue = "";

        public CommAddrsEditControl(string sFormat, Contacts.Contact contact, string sCaption)
        :   base(sCaption)
        {
            // Stored in lowercase and compared with == against each CommAddr.Format, both when
            // listing and when removing.
            m_sFormat = sFormat == null ? "" : sFormat.ToLowerInvariant();
            m_contact = contact;

            listviewAddr = new ListView();
            listviewAddr.Dock = DockStyle.Fill;
            listviewAddr.View = View.Details;
            listviewAddr.FullRowSelect = true;
            listviewAddr.HideSelection = false;
            listviewAddr.MultiSelect = false;
            listviewAddr.Columns.Add(Lng.GetString(s_sLngTopic, "columnDescr", "Description"), 120);
            // The value column is headed by the page caption, e.g. "E-Mail".
            listviewAddr.Columns.Add(sCaption, 150);
            listviewAddr.Columns.Add(Lng.GetString(s_sLngTopic, "columnInternational", "International"), 150);
            listviewAddr.SelectedIndexChanged += delegate { UpdateButtons(); };
            // A double click does the same as the Change button and needs a selected row.
            listviewAddr.DoubleClick += buttonChange_Click;

            buttonAdd = CreateButton(Lng.GetString(s_sLngTopic, "buttonAdd", "Add..."), buttonAdd_Click);
            buttonChange = CreateButton(Lng.GetString(s_sLngTopic, "buttonChange", "Change..."), buttonChange_Click);
            buttonRemove = CreateButton(Lng.GetString(s_sLngTopic, "buttonRemove", "Remove"), buttonRemove_Click);

            FlowLayoutPanel panelButtons = new FlowLayoutPanel();
            panelButtons.Dock = DockStyle.Right;
            panelButtons.FlowDirection = FlowDirection.TopDown;
            panelButtons.Width = 90;
            panelButtons.Controls.AddRange(new Control[] { buttonAdd, buttonChange, buttonRemove });

            // The list is added before the button panel, so the panel takes the right edge and the
            // list fills the rest.
            Controls.Add(listviewAddr);
            Controls.Add(panelButtons);
            Size = new System.Drawing.Size(520, 200);

            // Without a contact the list stays empty, and ApplyChanges later writes nothing.
            if (m_contact != null)
            {
                foreach (CommAddr commAddr in m_contact.CommAddrs)
                {
                    if (commAddr.Format == m_sFormat)
                    {
                        // Descr may be the text of a predefined usage when the address has no
                        // description of its own. The Tag tells ApplyChanges to update this
                        // address rather than create one.
                        ListViewItem item = new ListViewItem(new string[] { commAddr.Descr, commAddr.UserValue, commAddr.InternationalValue });
                        item.Tag = commAddr;
                        listviewAddr.Items.Add(item);
                    }
                }
            }
            // No row is selected yet, so Change and Remove start disabled.
            UpdateButtons();
        }

        /// <summary>
        /// The format of the addresses, e.g. "tel".
        /// </summary>
        public string Format
        {
            get { return m_sFormat; }
        }

        public Contacts.Contact Contact
        {
            get { return m_contact; }
        }

        /// <summary>
        /// A value must match this expression; empty accepts every value.
        /// </summary>
        public string ValidValueRegExpr
        {
            get { return m_sValidValueRegExpr; }
            set { m_sValidValueRegExpr = value == null ? "" : value; }
        }

        /// <summary>
        /// The message shown for a value that does not match ValidValueRegExpr.
        /// </summary>
        public string MsgInvalidValue
        {
            get { return m_sMsgInvalidValue; }
            set { m_sMsgInvalidValue = value == null ? "" : value; }
        }

        /// <summary>
        /// Makes the contact's addresses of Format those of the list: changed ones are updated,
        /// new ones added and those no longer listed removed.
        /// </summary>
        public override bool ApplyChanges()
        {
            if (m_contact == null)
            {
                return true;
            }
            // Holds every address that still has a row; any address of this format not in it is
            // removed below.
            List<CommAddr> listKept = new List<CommAddr>();
            foreach (ListViewItem item in listviewAddr.Items)
            {
                CommAddr commAddr = item.Tag as CommAddr;
                if (commAddr == null)
                {
                    // A row added through the dialog has no Tag. For example, the row ("Home",
                    // "089 722 12345", "") gives an address whose Address is the user value,
                    // because the international value is empty. Setting the Tag makes a second
                    // ApplyChanges update this address instead of adding it again.
                    commAddr = new CommAddr(-1, -1, item.Text, item.SubItems[1].Text, item.SubItems[2].Text, m_sFormat);
                    m_contact.AddCommAddr(commAddr);
                    item.Tag = commAddr;
                }
                else
                {
                    // The Descr setter notifies CommAddrs.OnUpdated on every call. UserValue and
                    // InternationalValue notify only when their value actually changes.
                    commAddr.Descr = item.Text;
                    commAddr.UserValue = item.SubItems[1].Text;
                    commAddr.InternationalValue = item.SubItems[2].Text;
                }
                listKept.Add(commAddr);
            }
            // These are the addresses whose rows the user removed with the Remove button.
            foreach (CommAddr commAddr in m_contact.CommAddrs)
            {
                if (commAddr.Format == m_sFormat && !listKept.Contains(commAddr))
                {
                    m_contact.RemoveCommAddr(commAddr);
                }
            }
            return true;
        }

        /// <summary>
        /// Edits the selected item in the details dialog and returns it.
        /// </summary>
        protected virtual ListViewItem ChangeSelectedItem()
        {
            // Callers must make sure a row is selected. The dialog result is not needed here,
            // because the dialog writes the row only on OK, so Cancel leaves it unchanged.
            ListViewItem item = listviewAddr.SelectedItems[0];
            using (CommAddrConnectionServiceDetailsDialog dlg = new CommAddrConnectionServiceDetailsDialog(item, m_sValidValueRegExpr, m_sMsgInvalidValue, Caption, m_sFormat))
            {
                dlg.ShowDialog(this);
            }
            return item;
        }

        /// <summary>
        /// A new item filled in the details dialog; null when the user cancels.
        /// </summary>
        protected virtual ListViewItem CreateListViewItem()
        {
            // Three empty columns give the dialog a value column to write. The international
            // column stays empty, because the dialog does not edit it.
            ListViewItem item = new ListViewItem(new string[] { "", "", "" });
            using (CommAddrConnectionServiceDetailsDialog dlg = new CommAddrConnectionServiceDetailsDialog(item, m_sValidValueRegExpr, m_sMsgInvalidValue, Caption, m_sFormat))
            {
                // On Cancel the empty row is dropped, and buttonAdd_Click adds nothing.
                return dlg.ShowDialog(this) == DialogResult.OK ? item : null;
            }
        }

        private Button CreateButton(string sText, EventHandler handlerClick)
        {
            Button button = new Button();
            button.Text = sText;
            button.Width = 80;
            button.Click += handlerClick;
            return button;
        }

        private void UpdateButtons()
        {
            // Change and Remove act on the first selected row, so both need a selection.
            buttonChange.Enabled = listviewAddr.SelectedItems.Count > 0;
            buttonRemove.Enabled = listviewAddr.SelectedItems.Count > 0;
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            ListViewItem item = CreateListViewItem();
            if (item != null)
            {
                listviewAddr.Items.Add(item);
            }
        }

        private void buttonChange_Click(object sender, EventArgs e)
        {
            if (listviewAddr.SelectedItems.Count > 0)
            {
                ChangeSelectedItem();
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if (listviewAddr.SelectedItems.Count > 0)
            {
                // This only removes the row; the contact keeps the address until ApplyChanges
                // runs.
                listviewAddr.Items.Remove(listviewAddr.SelectedItems[0]);
            }
        }
    }

    /// <summary>
    /// Edits the description and value of one address row of a CommAddrsEditControl.
    /// </summary>
    public class CommAddrConnectionServiceDetailsDialog : Siemens.OptiClient.Forms.Dialog
    {
        private static readonly string s_sLngTopic = "CommAddrConnectionServiceDetailsDialog";

        protected TextBox textboxDescr;
        protected TextBox textboxAddress;

        private readonly ListViewItem m_listviewitem;
        private readonly string m_sValidValueRegExp;
        private readonly string m_sFailureMessage;
        private readonly string m_sFormat;

        public CommAddrConnectionServiceDetailsDialog(ListViewItem listviewitem, string sValidValueRegExpr, string sMsg, string sCaption, string sFormat)
        {
            m_listviewitem = listviewitem;
            m_sValidValueRegExp = sValidValueRegExpr == null ? "" : sValidValueRegExpr;
            m_sFailureMessage = sMsg == null ? "" : sMsg;
            // Lowercased the same way as CommAddrsEditControl.Format.
            m_sFormat = sFormat == null ? "" : sFormat.ToLowerInvariant();
            Text = sCaption;

            TableLayoutPanel panel = new TableLayoutPanel();
            panel.Dock = DockStyle.Fill;
            panel.ColumnCount = 2;
            panel.Padding = new Padding(8);
            textboxDescr = new TextBox();
            textboxDescr.Width = 220;
            // Starts from the row: the description comes from its Text, and the value from column
            // 1 when that column exists.
            textboxDescr.Text = listviewitem.Text;
            textboxAddress = new TextBox();
            textboxAddress.Width = 220;
            textboxAddress.Text = listviewitem.SubItems.Count > 1 ? listviewitem.SubItems[1].Text : "";
            Button buttonOK = new Button();
            buttonOK.Text = Lng.GetString(s_sLngTopic, "buttonOK", "OK");
            // OK has no DialogResult of its own, so an invalid value can keep the dialog open;
            // OnButtonOK decides whether to close.
            buttonOK.Click += delegate { OnButtonOK(); };
            Button buttonCancel = new Button();
            buttonCancel.Text = Lng.GetString(s_sLngTopic, "buttonCancel", "Cancel");
            // Cancel closes through its DialogResult without touching the row.
            buttonCancel.DialogResult = DialogResult.Cancel;
            panel.Controls.Add(new Label { Text = Lng.GetString(s_sLngTopic, "labelDescr", "Description:"), AutoSize = true });
            panel.Controls.Add(textboxDescr);
            panel.Controls.Add(new Label { Text = sCaption + ":", AutoSize = true });
            panel.Controls.Add(textboxAddress);
            panel.Controls.Add(buttonOK);
            panel.Controls.Add(buttonCancel);
            Controls.Add(panel);
            // Enter runs the OK check and Escape cancels.
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(360, 110);
        }

        public string ValidValueRegExp
        {
            get { return m_sValidValueRegExp; }
        }

        public string FailureMessage
        {
            get { return m_sFailureMessage; }
        }

        public string Format
        {
            get { return m_sFormat; }
        }

        /// <summary>
        /// True when sValue matches ValidValueRegExp, or when there is no expression.
        /// </summary>
        public bool IsValidValue(string sValue)
        {
            // Regex.IsMatch looks for a match anywhere in the text unless the expression is
            // anchored, e.g. "\d+" accepts "abc1" but "^\d+$" does not. A null value is tested as
            // an empty string.
            return m_sValidValueRegExp.Length == 0 || Regex.IsMatch(sValue == null ? "" : sValue, m_sValidValueRegExp);
        }

        /// <summary>
        /// Writes a valid value to the row and closes with OK; an invalid one shows
        /// FailureMessage and keeps the dialog open.
        /// </summary>
        protected virtual void OnButtonOK()
        {
            if (!IsValidValue(textboxAddress.Text))
            {
                // Shows FailureMessage, which may be empty if none was set, and returns focus to
                // the value box so the user can correct it.
                Siemens.OptiClient.Forms.MessageBox.Show(m_sFailureMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textboxAddress.Focus();
                return;
            }
            // Pads a shorter row to three columns, so that writing column 1 here and reading
            // column 2 in ApplyChanges both succeed.
            while (m_listviewitem.SubItems.Count < 3)
            {
                m_listviewitem.SubItems.Add("");
            }
            m_listviewitem.Text = textboxDescr.Text;
            m_listviewitem.SubItems[1].Text = textboxAddress.Text;
            // The OK result is what CreateListViewItem checks before it keeps a new row.
            Close(DialogResult.OK);
        }
    }
}
