/*
 * Provides a dialog for picking a forward mode, entering a destination and optional text, and
 * closing with OK only after validation. The constructor copies the manager's length, casing and
 * character restrictions onto the destination box and fills the mode combobox from the manager's
 * modes. The text boxes and combobox are internal, so other code in the assembly can set or read
 * them. Cancel closes the dialog without any checks.
 */
namespace Siemens.OptiClient.Device.Forward
{
    using Siemens.OptiClient.DeviceService.Forwards;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    internal class ForwardEditForm : Siemens.OptiClient.Forms.Dialog
    {
        private static readonly string l_sMsgBoxSelectForwardType = Siemens.Runtime.Lng.GetString("ForwardEditForm", "msgboxTypeRequired", "Bitte wählen Sie die Art der Anrufumleitung aus.");
        private static readonly string l_sMsgBoxSelectForwardDst = Siemens.Runtime.Lng.GetString("ForwardEditForm", "msgboxDestinationRequired", "Bitte geben Sie ein Ziel für die Anrufumleitung ein.");
        private Siemens.OptiClient.DeviceService.Forwards.Manager m_forwardManager = null;
        private Siemens.OptiClient.Forms.Button buttonOk;
        private Siemens.OptiClient.Forms.Label labelText;
        private Siemens.OptiClient.Forms.Label labelDestination;
        private Siemens.OptiClient.Forms.Label labelType;
        internal Siemens.OptiClient.Forms.Textbox textboxText;
        internal Siemens.OptiClient.Forms.Combobox comboboxType;
        private Siemens.OptiClient.Forms.Button buttonCancel;
        internal Siemens.OptiClient.Forms.Textbox textboxDestination;
        private Container components;

        public ForwardEditForm(Siemens.OptiClient.DeviceService.Forwards.Manager forwardManager)
        {
            // The controls must exist before the manager's settings are applied below. The later
            // MaxLength assignment replaces the designer's value of 60.
            this.InitializeComponent();
            this.m_forwardManager = forwardManager;
            this.textboxDestination.MaxLength = this.m_forwardManager.MaxLength;
            this.textboxDestination.CharacterCasing = this.m_forwardManager.CharacterCasing;
            this.textboxDestination.CharacterRestriction = this.m_forwardManager.CharacterRestriction;
            this.textboxDestination.CharacterRestrictionAlsoAllowed = this.m_forwardManager.CharacterRestrictionAlsoAllowed;
            this.textboxDestination.CharacterRestrictionAlsoRestricted = this.m_forwardManager.CharacterRestrictionAlsoRestricted;
            // Each Mode object is added as is, so SelectedItem returns that same object when
            // buttonOk_Click casts it back.
            foreach (Siemens.OptiClient.DeviceService.Forwards.Mode mode in forwardManager.Modes)
            {
                this.comboboxType.Items.Add(mode);
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Drops the reference to the manager; the manager itself is not disposed here.
                this.m_forwardManager = null;
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonCancel = new Siemens.OptiClient.Forms.Button();
            this.buttonOk = new Siemens.OptiClient.Forms.Button();
            this.labelText = new Siemens.OptiClient.Forms.Label();
            this.labelDestination = new Siemens.OptiClient.Forms.Label();
            this.labelType = new Siemens.OptiClient.Forms.Label();
            this.textboxText = new Siemens.OptiClient.Forms.Textbox();
            this.textboxDestination = new Siemens.OptiClient.Forms.Textbox();
            this.comboboxType = new Siemens.OptiClient.Forms.Combobox();
            base.SuspendLayout();
            this.buttonCancel.DragSize = new System.Drawing.Size(4, 4);
            this.buttonCancel.Location = new Point(0xd0, 0x68);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(80, 0x18);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Abbrechen";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.buttonOk.DragSize = new System.Drawing.Size(4, 4);
            this.buttonOk.Location = new Point(0x70, 0x68);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(80, 0x18);
            this.buttonOk.TabIndex = 6;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            this.labelText.Location = new Point(8, 0x48);
            this.labelText.Name = "labelText";
            this.labelText.Size = new Size(100, 0x17);
            this.labelText.TabIndex = 4;
            this.labelText.Text = "Optionaler Text:";
            this.labelDestination.Location = new Point(8, 40);
            this.labelDestination.Name = "labelDestination";
            this.labelDestination.Size = new Size(100, 0x17);
            this.labelDestination.TabIndex = 2;
            this.labelDestination.Text = "Ziel:";
            this.labelType.Location = new Point(8, 8);
            this.labelType.Name = "labelType";
            this.labelType.Size = new Size(100, 0x17);
            this.labelType.TabIndex = 0;
            this.labelType.Text = "Art:";
            this.textboxText.Location = new Point(0x70, 0x48);
            this.textboxText.MaxLength = 60;
            this.textboxText.Name = "textboxText";
            this.textboxText.Size = new Size(0xb0, 20);
            this.textboxText.TabIndex = 5;
            this.textboxDestination.Location = new Point(0x70, 40);
            this.textboxDestination.MaxLength = 60;
            this.textboxDestination.Name = "textboxDestination";
            this.textboxDestination.Size = new Size(0xb0, 20);
            this.textboxDestination.TabIndex = 3;
            this.comboboxType.Location = new Point(0x70, 8);
            this.comboboxType.Name = "comboboxType";
            this.comboboxType.Size = new Size(0xb0, 0x15);
            this.comboboxType.TabIndex = 1;
            base.AcceptButton = this.buttonOk;
            base.CancelButton = this.buttonCancel;
            base.Controls.Add(this.comboboxType);
            base.Controls.Add(this.textboxDestination);
            base.Controls.Add(this.textboxText);
            base.Controls.Add(this.labelType);
            base.Controls.Add(this.labelDestination);
            base.Controls.Add(this.labelText);
            base.Controls.Add(this.buttonOk);
            base.Controls.Add(this.buttonCancel);
            base.Name = "ForwardEditForm";
            base.Size = new Size(0x128, 0x88);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            base.Close(DialogResult.Cancel);
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // A missing mode is reported first, then a destination that is empty or whitespace
            // only; for example "   " trims to empty and is rejected. After either message the
            // dialog stays open, and the optional text is never checked.
            Siemens.OptiClient.DeviceService.Forwards.Mode selectedItem = this.comboboxType.SelectedItem as Siemens.OptiClient.DeviceService.Forwards.Mode;
            if (selectedItem == null)
            {
                Siemens.OptiClient.Forms.MessageBox.Show(this, l_sMsgBoxSelectForwardType);
            }
            else if (this.textboxDestination.Text.Trim() == "")
            {
                Siemens.OptiClient.Forms.MessageBox.Show(this, l_sMsgBoxSelectForwardDst);
            }
            else
            {
                base.Close(DialogResult.OK);
            }
        }
    }
}
