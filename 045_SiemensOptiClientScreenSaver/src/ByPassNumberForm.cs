/*
 * Builds a small fixed-layout dialog that edits a description and a number, both read back
 * trimmed. Every change of the number box runs textboxNumber_TextChanged, which enables OK only
 * while the trimmed number is not empty, and the constructor runs it once so the empty dialog
 * opens with OK disabled. OK and Cancel close the dialog with the matching DialogResult, and OK
 * does so only while enabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.OptiClient.Forms;
using Siemens.Runtime;

namespace Siemens.OptiClient.ScreenSaver
{
    /// <summary>
    /// Dialog for one bypass entry: a description and a number. OK is enabled once a number is
    /// entered; the add and change dialogs only set the caption and the starting values.
    /// </summary>
    public class ByPassNumberForm : Dialog
    {
        private Siemens.OptiClient.Forms.Label labelDescription = new Siemens.OptiClient.Forms.Label();
        private Textbox textboxDescription = new Textbox();
        private Siemens.OptiClient.Forms.Label labelNumber = new Siemens.OptiClient.Forms.Label();
        private Textbox textboxNumber = new Textbox();
        private Siemens.OptiClient.Forms.Button buttonOk = new Siemens.OptiClient.Forms.Button();
        private Siemens.OptiClient.Forms.Button buttonCancel = new Siemens.OptiClient.Forms.Button();

        public ByPassNumberForm()
        {
            labelDescription.Location = new Point(8, 11);
            labelDescription.Size = new Size(90, 20);
            labelDescription.Text = Lng.GetString("ScreenSaverManager", "labelDescription.Text", "Beschreibung:");
            textboxDescription.Location = new Point(100, 8);
            textboxDescription.Size = new Size(192, 20);

            labelNumber.Location = new Point(8, 37);
            labelNumber.Size = new Size(90, 20);
            labelNumber.Text = Lng.GetString("ScreenSaverManager", "labelNumber.Text", "Rufnummer:");
            textboxNumber.Location = new Point(100, 34);
            textboxNumber.Size = new Size(192, 20);
            // Every edit of the number checks again whether OK may be used.
            textboxNumber.TextChanged += new EventHandler(textboxNumber_TextChanged);

            buttonOk.BackgroundType = ButtonBackgroundTypes.Normal;
            buttonOk.Click += new EventHandler(buttonOk_Click);
            buttonOk.Location = new Point(132, 64);
            buttonOk.Size = new Size(76, 24);
            buttonOk.Text = Lng.GetString("Siemens.OptiClient", "Forms", "buttonOK.Text", "OK");

            buttonCancel.BackgroundType = ButtonBackgroundTypes.Normal;
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            buttonCancel.Location = new Point(216, 64);
            buttonCancel.Size = new Size(76, 24);
            buttonCancel.Text = Lng.GetString("Siemens.OptiClient", "Forms", "buttonCancel.Text", "Abbrechen");

            ClientSize = new Size(300, 96);
            Controls.AddRange(new Control[] { labelDescription, textboxDescription, labelNumber, textboxNumber, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            // Escape closes through buttonCancel_Click with Cancel, and Enter goes to
            // buttonOk_Click.
            CancelButton = buttonCancel;
            // Runs the check once by hand: the number box is still empty here, so OK starts
            // disabled.
            textboxNumber_TextChanged(null, EventArgs.Empty);
        }

        public string Description
        {
            // Trimmed on read, so a description or number made only of spaces reads as empty.
            get { return textboxDescription.Text.Trim(); }
            // A null value is stored as empty text.
            set { textboxDescription.Text = value == null ? "" : value; }
        }

        public string Number
        {
            get { return textboxNumber.Text.Trim(); }
            set { textboxNumber.Text = value == null ? "" : value; }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Enter reaches the accept button also while it is disabled.
            if (buttonOk.Enabled)
                Close(DialogResult.OK);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Cancel closes without any check, whatever the boxes hold.
            Close(DialogResult.Cancel);
        }

        private void textboxNumber_TextChanged(object sender, EventArgs e)
        {
            // Uses the trimmed Number: "  12 " gives length 2 and enables OK, while "   " gives 0
            // and disables it.
            buttonOk.Enabled = Number.Length > 0;
        }
    }
}
