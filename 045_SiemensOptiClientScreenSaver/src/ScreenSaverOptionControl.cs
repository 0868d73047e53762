/*
 * Builds an option page for a phone number to dial and a list of description and number pairs, and
 * writes them back to a ScreenSaverParameters object. The constructor places its controls at fixed
 * pixel positions, copies the current values into a text box and a two-column list, then sets the
 * button states. Add, Change (also on double-click) and Delete edit only the list, through modal
 * dialogs. The parameters stay untouched until ApplyChanges trims the number and rebuilds the
 * parameter list from the rows in their displayed order.
 */
using System;
using System.Windows.Forms;
using Siemens.OptiClient.Serialization;
using Siemens.Runtime;

namespace Siemens.OptiClient.ScreenSaver
{
    /// <summary>
    /// Option page of the screen-saver manager: the emergency number and the list of bypass
    /// numbers, added and changed through their dialogs. The edits go to the parameters on
    /// ApplyChanges.
    /// </summary>
    public class ScreenSaverOptionControl : OptionControl
    {
        /// <summary>
        /// The parameters object this page edits; the constructor only reads it, and only
        /// ApplyChanges writes to it.
        /// </summary>
        private ScreenSaverParameters m_param;
        private TextBox textboxEmergencyNumber;
        private ListView listviewByPassNumbers;
        private Button buttonAdd;
        private Button buttonChange;
        private Button buttonDelete;

        public ScreenSaverOptionControl(ScreenSaverParameters param)
        {
            m_param = param;
            Text = Lng.GetString("ScreenSaverManager", "OptionControl.Text", "Bildschirmschoner");
            SettingsPosition.Id = "ScreenSaverManager";
            Runtime = true;
            HelpContextId = 21100;

            Label labelEmergencyNumber = new Label();
            labelEmergencyNumber.Text = Lng.GetString("ScreenSaverManager", "labelEmergencyNumber.Text", "Notrufnummer:");
            labelEmergencyNumber.SetBounds(8, 11, 120, 20);
            textboxEmergencyNumber = new TextBox();
            textboxEmergencyNumber.SetBounds(130, 8, 200, 20);
            textboxEmergencyNumber.Text = param.EmergencyNumber;

            Label labelByPassNumbers = new Label();
            labelByPassNumbers.Text = Lng.GetString("ScreenSaverManager", "labelByPassNumbers.Text", "Schnellwahlnummern:");
            labelByPassNumbers.SetBounds(8, 40, 200, 20);
            listviewByPassNumbers = new ListView();
            listviewByPassNumbers.View = View.Details;
            listviewByPassNumbers.FullRowSelect = true;
            // Keeps the selected row highlighted while a button or dialog has focus, so the user
            // can see which row Change or Delete will act on.
            listviewByPassNumbers.HideSelection = false;
            // With single selection, Change and Delete act on SelectedItems[0] alone.
            listviewByPassNumbers.MultiSelect = false;
            listviewByPassNumbers.Columns.Add(Lng.GetString("ScreenSaverManager", "columnDescription", "Beschreibung"), 200);
            listviewByPassNumbers.Columns.Add(Lng.GetString("ScreenSaverManager", "columnNumber", "Rufnummer"), 200);
            listviewByPassNumbers.SetBounds(8, 62, 420, 180);
            listviewByPassNumbers.SelectedIndexChanged += new EventHandler(listviewByPassNumbers_SelectedIndexChanged);
            // Double-click reuses the Change handler, which returns early when no row is selected.
            listviewByPassNumbers.DoubleClick += new EventHandler(buttonChange_Click);

            // The left edges 8, 104 and 200 leave a 6-pixel gap between the 90-pixel buttons that
            // CreateButton puts at top 250.
            buttonAdd = CreateButton(Lng.GetString("ScreenSaverManager", "buttonAdd.Text", "Hinzufügen..."), 8, new EventHandler(buttonAdd_Click));
            buttonChange = CreateButton(Lng.GetString("ScreenSaverManager", "buttonChange.Text", "Ändern..."), 104, new EventHandler(buttonChange_Click));
            buttonDelete = CreateButton(Lng.GetString("ScreenSaverManager", "buttonDelete.Text", "Löschen"), 200, new EventHandler(buttonDelete_Click));
            Controls.AddRange(new Control[] { labelEmergencyNumber, textboxEmergencyNumber, labelByPassNumbers, listviewByPassNumbers, buttonAdd, buttonChange, buttonDelete });
            Size = new System.Drawing.Size(440, 290);

            foreach (ByPassNumber bypass in param.ByPassNumbers)
            {
                AddItem(bypass.Description, bypass.Number);
            }
            // No row is selected yet, so this starts with Change and Delete disabled.
            UpdateButtons();
        }

        /// <summary>
        /// The listed entries replace the bypass numbers, in list order.
        /// </summary>
        public override void ApplyChanges()
        {
            // Trimmed here and not in the constructor, so " 112 " is stored as "112".
            m_param.EmergencyNumber = textboxEmergencyNumber.Text.Trim();
            // Clearing first makes the list rows replace the stored entries rather than merge with
            // them; column 0 is the description and SubItems[1] the number, the same order AddItem
            // uses.
            m_param.ByPassNumbers.Clear();
            foreach (ListViewItem item in listviewByPassNumbers.Items)
            {
                m_param.ByPassNumbers.Add(new ByPassNumber(item.Text, item.SubItems[1].Text));
            }
        }

        private ListViewItem AddItem(string sDescription, string sNumber)
        {
            // Returns the new row so buttonAdd_Click can select it.
            return listviewByPassNumbers.Items.Add(new ListViewItem(new string[] { sDescription, sNumber }));
        }

        private Button CreateButton(string sText, int iLeft, EventHandler handlerClick)
        {
            Button button = new Button();
            button.Text = sText;
            button.SetBounds(iLeft, 250, 90, 24);
            button.Click += handlerClick;
            return button;
        }

        private void UpdateButtons()
        {
            buttonChange.Enabled = listviewByPassNumbers.SelectedItems.Count > 0;
            buttonDelete.Enabled = listviewByPassNumbers.SelectedItems.Count > 0;
        }

        private void listviewByPassNumbers_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            using (ByPassNumberAddForm form = new ByPassNumberAddForm())
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // Selecting the new row raises SelectedIndexChanged, which enables Change and
                    // Delete through UpdateButtons.
                    AddItem(form.Description, form.Number).Selected = true;
                }
            }
        }

        private void buttonChange_Click(object sender, EventArgs e)
        {
            if (listviewByPassNumbers.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = listviewByPassNumbers.SelectedItems[0];
            using (ByPassNumberChangeForm form = new ByPassNumberChangeForm(item.Text, item.SubItems[1].Text))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // The row is changed only when the dialog ends with OK; any other result
                    // leaves it as it was.
                    item.Text = form.Description;
                    item.SubItems[1].Text = form.Number;
                }
            }
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (listviewByPassNumbers.SelectedItems.Count > 0)
            {
                listviewByPassNumbers.Items.Remove(listviewByPassNumbers.SelectedItems[0]);
            }
            // Runs after removal so that Change and Delete are disabled once no row is selected.
            UpdateButtons();
        }
    }
}
