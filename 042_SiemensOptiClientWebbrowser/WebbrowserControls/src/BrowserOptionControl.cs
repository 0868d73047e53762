/*
 * Builds an option page that copies the links of BrowserParameters into a list view, lets the user
 * edit the rows through the two text boxes and three buttons, and writes nothing back until
 * ApplyChanges. Each row's Tag holds the Link it was loaded from, or null for a row added on this
 * page, and ApplyChanges uses that to tell kept, changed and new links apart. In every row column
 * 0 is the text and SubItems[1] the address.
 */
namespace Siemens.OptiClient.WebbrowserControls
{
    using Siemens.OptiClient.Serialization;
    using Siemens.Runtime;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Option page of the web links: lists the links with their text and address and adds,
    /// changes and deletes them. The edits go to the parameters on ApplyChanges.
    /// </summary>
    public class BrowserOptionControl : OptionControl
    {
        private BrowserParameters m_param;
        private ListView listviewLinks;
        private TextBox textboxText;
        private TextBox textboxUrl;
        private Button buttonAdd;
        private Button buttonChange;
        private Button buttonDelete;

        public BrowserOptionControl(BrowserParameters param)
        {
            this.m_param = param;
            base.Text = Lng.GetString("BrowserOptionControl", "Text", "Web links");
            base.SettingsPosition.Id = "Webbrowser";
            base.Runtime = true;

            // Single selection makes SelectedItems[0] the only selected row the handlers read;
            // with HideSelection off the row stays marked while the user types in a text box.
            this.listviewLinks = new ListView();
            this.listviewLinks.View = View.Details;
            this.listviewLinks.FullRowSelect = true;
            this.listviewLinks.HideSelection = false;
            this.listviewLinks.MultiSelect = false;
            this.listviewLinks.Columns.Add(Lng.GetString("BrowserOptionControl", "columnText", "Name"), 150);
            this.listviewLinks.Columns.Add(Lng.GetString("BrowserOptionControl", "columnUrl", "Address"), 250);
            // The list spans 8 to 428 across; the labels take 8 to 88 and the text boxes start at
            // 90 below it, with the buttons under them at 272.
            this.listviewLinks.SetBounds(8, 8, 420, 200);
            this.listviewLinks.SelectedIndexChanged += new EventHandler(this.listviewLinks_SelectedIndexChanged);
            this.textboxText = new TextBox();
            this.textboxText.SetBounds(90, 216, 338, 20);
            this.textboxUrl = new TextBox();
            this.textboxUrl.SetBounds(90, 242, 338, 20);
            this.buttonAdd = this.CreateButton(Lng.GetString("BrowserOptionControl", "buttonAdd", "Add"), 8, new EventHandler(this.buttonAdd_Click));
            this.buttonChange = this.CreateButton(Lng.GetString("BrowserOptionControl", "buttonChange", "Change"), 96, new EventHandler(this.buttonChange_Click));
            this.buttonDelete = this.CreateButton(Lng.GetString("BrowserOptionControl", "buttonDelete", "Delete"), 184, new EventHandler(this.buttonDelete_Click));
            Label labelText = new Label();
            labelText.Text = Lng.GetString("BrowserOptionControl", "labelText", "Name:");
            labelText.SetBounds(8, 219, 80, 20);
            Label labelUrl = new Label();
            labelUrl.Text = Lng.GetString("BrowserOptionControl", "labelUrl", "Address:");
            labelUrl.SetBounds(8, 245, 80, 20);
            base.Controls.AddRange(new Control[] { this.listviewLinks, labelText, this.textboxText, labelUrl, this.textboxUrl, this.buttonAdd, this.buttonChange, this.buttonDelete });
            base.Size = new System.Drawing.Size(440, 310);

            // Tagging each row with its Link lets ApplyChanges match rows to parameter links by
            // reference, since Link does not override Equals.
            foreach (Link link in param.Urls)
            {
                this.AddItem(link.Text, link.Url).Tag = link;
            }
            // Nothing is selected yet, so Change and Delete start disabled.
            this.UpdateButtons();
        }

        /// <summary>
        /// Deletes the links no longer listed, changes the edited ones and adds the new ones.
        /// </summary>
        public override void ApplyChanges()
        {
            // Rows still tagged hold the links to keep; rows added on this page have a null Tag
            // and do not enter this list.
            System.Collections.Generic.List<Link> listKept = new System.Collections.Generic.List<Link>();
            foreach (ListViewItem item in this.listviewLinks.Items)
            {
                if (item.Tag != null)
                {
                    listKept.Add((Link) item.Tag);
                }
            }
            foreach (Link link in this.m_param.Urls)
            {
                if (!listKept.Contains(link))
                {
                    this.m_param.DeleteLink(link);
                }
            }
            foreach (ListViewItem item in this.listviewLinks.Items)
            {
                // A null Tag marks a row added on this page: it gets a new Link, which AddLink
                // appends and raises LinkAdded for. Setting the Tag keeps a second call from
                // adding the same link again.
                Link link = (Link) item.Tag;
                if (link == null)
                {
                    link = new Link(item.Text, item.SubItems[1].Text);
                    item.Tag = link;
                    this.m_param.AddLink(link);
                }
                else if ((link.Text != item.Text) || (link.Url != item.SubItems[1].Text))
                {
                    // Only rows whose text or address differ from their Link are passed on, so
                    // unchanged links raise no LinkChanged.
                    this.m_param.ChangeLink(link, item.Text, item.SubItems[1].Text);
                }
            }
        }

        private ListViewItem AddItem(string sText, string sUrl)
        {
            return this.listviewLinks.Items.Add(new ListViewItem(new string[] { sText, sUrl }));
        }

        /// <summary>
        /// All buttons share one row at 272, each 80 wide; left edges 8, 96 and 184 leave 8 pixels
        /// between them.
        /// </summary>
        private Button CreateButton(string sText, int iLeft, EventHandler handlerClick)
        {
            Button button = new Button();
            button.Text = sText;
            button.SetBounds(iLeft, 272, 80, 24);
            button.Click += handlerClick;
            return button;
        }

        private void UpdateButtons()
        {
            // Add needs no selection; Change and Delete act on the selected row.
            this.buttonChange.Enabled = this.listviewLinks.SelectedItems.Count > 0;
            this.buttonDelete.Enabled = this.listviewLinks.SelectedItems.Count > 0;
        }

        private void listviewLinks_SelectedIndexChanged(object sender, EventArgs e)
        {
            // On deselection the text boxes keep their text, so it can be added again as a new
            // row.
            if (this.listviewLinks.SelectedItems.Count > 0)
            {
                this.textboxText.Text = this.listviewLinks.SelectedItems[0].Text;
                this.textboxUrl.Text = this.listviewLinks.SelectedItems[0].SubItems[1].Text;
            }
            this.UpdateButtons();
        }

        /// <summary>
        /// Adds a row for the address; the address stands for the name when none is given.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // The address is required; for an address box holding ' example.org ' and an empty
            // name box, the new row shows 'example.org' in both columns.
            string sUrl = this.textboxUrl.Text.Trim();
            if (sUrl.Length == 0)
            {
                return;
            }
            string sText = this.textboxText.Text.Trim();
            // Selecting the new row raises SelectedIndexChanged, which fills the text boxes from
            // it and enables Change and Delete.
            this.AddItem((sText.Length > 0) ? sText : sUrl, sUrl).Selected = true;
        }

        private void buttonChange_Click(object sender, EventArgs e)
        {
            string sUrl = this.textboxUrl.Text.Trim();
            // Only the row changes; its Tag stays, so ApplyChanges sees the difference and calls
            // ChangeLink.
            if ((this.listviewLinks.SelectedItems.Count == 0) || (sUrl.Length == 0))
            {
                return;
            }
            string sText = this.textboxText.Text.Trim();
            ListViewItem item = this.listviewLinks.SelectedItems[0];
            item.Text = (sText.Length > 0) ? sText : sUrl;
            item.SubItems[1].Text = sUrl;
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // Removing the row drops its Tag from the kept links, so ApplyChanges deletes that
            // link from the parameters.
            if (this.listviewLinks.SelectedItems.Count > 0)
            {
                this.listviewLinks.Items.Remove(this.listviewLinks.SelectedItems[0]);
            }
            this.UpdateButtons();
        }
    }
}
