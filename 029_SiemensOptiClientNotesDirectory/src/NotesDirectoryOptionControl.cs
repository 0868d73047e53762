/*
 * Options page that lists the configured Notes databases as paramNotesDirectory objects and lets
 * the user add, edit, remove, enable and disable them. The constructor fills the listbox from the
 * parameters' NotesServices, the button handlers change the list and the objects in it, and
 * ApplyChanges writes the listbox contents back. Selection changes decide which buttons are
 * enabled; the enable and disable handlers rerun that logic and repaint, because rows are
 * owner-drawn with a state icon.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Siemens.OptiClient.Forms;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Serialization;

using Siemens.Runtime;

using Button = Siemens.OptiClient.Forms.Button;
using MessageBox = Siemens.OptiClient.Forms.MessageBox;

namespace Siemens.OptiClient.NotesDirectory
{
    /// <summary>
    /// Editor for the configured Notes databases
    /// </summary>
    public class NotesDirectoryOptionControl : OptionControl
    {
        /// <summary>
        /// Used by b_Remove_Click when exactly one item is selected; confirmMesMore is used for two
        /// or more.
        /// </summary>
        private static readonly string confirmMes =
                Lng.GetString("NotesDirectoryOptionControl", "ConfirmationMessageRemove.Text", "Do you really want to remove the selected Notes database from your configuration?");

        private static readonly string confirmMesMore =
                Lng.GetString("NotesDirectoryOptionControl", "ConfirmationMessageRemoveMore.Text", "Do you really want to remove the selected Notes databases from your configuration?");

		
		/// <summary>
		/// Holds the paramNotesDirectory objects themselves in a sorted, multi-select list, and
		/// every handler casts its items back to that type.
		/// </summary>
		private OptiClient.Forms.Listbox listbox_add;
		private OptiClient.Forms.Button b_Add;
		private OptiClient.Forms.Button b_Edit;
		private OptiClient.Forms.Button b_Remove;
		private NotesDirectoryParameters parameters;
        System.ComponentModel.IContainer components;
		private OptiClient.Forms.Button buttonEnable;
		private OptiClient.Forms.Button buttonDisable;

        public NotesDirectoryOptionControl(NotesDirectoryParameters param)
        {
			parameters = param;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			this.Text = Lng.GetString("NotesDirectoryOptionControl", "notesDirectoryOptionControl.Text", "Notes Databases");
			b_Add.Text = Lng.GetString("NotesDirectoryOptionControl", "notesDirectoryOptionControl.add", "&Add...");
			b_Edit.Text = Lng.GetString("NotesDirectoryOptionControl", "notesDirectoryOptionControl.edit", "&Edit...");
			b_Remove.Text = Lng.GetString("NotesDirectoryOptionControl", "notesDirectoryOptionControl.remove", "&Remove");
			b_Add.Click += new EventHandler(b_Add_Click);
			b_Edit.Click += new EventHandler(b_Edit_Click);
			b_Remove.Click += new EventHandler(b_Remove_Click);
			listbox_add.SelectedIndexChanged += new EventHandler(listbox_add_SelectedIndexChanged);
			listbox_add.DoubleClick += new EventHandler(listbox_add_DoubleClick);

			// In the designer, and whenever parameters is null, the list stays empty.
			if (!DesignMode)
			{
				if (parameters != null)
				{
					listbox_add.ValueMember = "ConfigurationName";
					
					// The stored objects are added, not copies, so the Enable and Disable buttons
					// change the stored entries' serviceEnabled at once, while additions and
					// removals reach NotesServices only through ApplyChanges.
					foreach (paramNotesDirectory item in parameters.NotesServices)
					{
						listbox_add.Items.Add(item);
					}
				}
			}
        }

        /// <summary>
        /// Replaces NotesServices with the listbox contents in their displayed, sorted order;
        /// clearing first drops removed entries and avoids duplicating ones that were already
        /// stored.
        /// </summary>
        public override void ApplyChanges()
        {
			parameters.NotesServices.Clear();
			foreach (paramNotesDirectory item in listbox_add.Items)
			{
				parameters.NotesServices.Add(item);
			}
            base.ApplyChanges();
        }

        /// <summary>
        /// Built lazily from the listbox, so it reflects unsaved additions and removals;
        /// NotesDirectoryParameters uses it while this control's window exists.
        /// </summary>
        internal IEnumerable<DirectoryServiceInfo> GetDirectoryServiceInfos()
        {
            foreach (paramNotesDirectory serviceParameters in listbox_add.Items)
            {
                yield return serviceParameters.GetDirectoryServiceInfo();
            }
        }

        void listbox_add_DoubleClick(object sender, EventArgs e)
        {
            b_Edit_Click(this, new EventArgs());
        }

        private void b_Edit_Click(object sender, EventArgs e)
        {
            // Editing needs a single target, so with zero or several items selected the click (or
            // double-click) is ignored, matching b_Edit.Enabled.
            if (listbox_add.SelectedItems.Count == 1)
            {
                paramNotesDirectory paramNotesDirectory = (paramNotesDirectory)listbox_add.SelectedItems[0];
                // Unlike b_Add_Click, this passes false as the last argument and ignores the
                // dialog result, so the selected object stays in the list either way.
                NotesDirectoryConfigurationDialog dlg = new NotesDirectoryConfigurationDialog(paramNotesDirectory, parameters, this, false);
                dlg.ShowDialog(this);
            }

        }

        private void b_Add_Click(object sender, EventArgs e)
        {
            // The new object enters the list only if the dialog returns OK; otherwise it is
            // dropped.
            paramNotesDirectory newParamNotesDirectory = new paramNotesDirectory(true);
            NotesDirectoryConfigurationDialog dlg = new NotesDirectoryConfigurationDialog(newParamNotesDirectory, parameters, this, true);
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // Der Eintrag kann gespeichert werden
                listbox_add.Items.Add(newParamNotesDirectory);
                // Clearing first leaves the new entry as the only selection in the multi-select
                // list.
                listbox_add.SelectedItems.Clear();
                listbox_add.SelectedItem = newParamNotesDirectory;
            }
        }

		private void b_Remove_Click(object sender, EventArgs e)
		{
			int selectedItemsCount = listbox_add.SelectedItems.Count;
            string removeMessage = null;
            // Zero selections leave the message null, and the condition below then skips the
            // prompt.
            switch (selectedItemsCount)
            {
                case 1: removeMessage = confirmMes; break;
                case 0: break;
                default: removeMessage = confirmMesMore; break;
            }

            // Button2 (No) is the default, so pressing Enter removes nothing.
            if ((selectedItemsCount > 0) && (MessageBox.Show(this, removeMessage, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes))
			{
				// The selection is copied to an array first because removing items changes
				// SelectedItems, which would break enumerating it directly.
				paramNotesDirectory[] tmpArray = new paramNotesDirectory[selectedItemsCount];
				listbox_add.SelectedItems.CopyTo(tmpArray, 0);
				foreach (paramNotesDirectory serviceToRemove in tmpArray)
				{
					listbox_add.Items.Remove(serviceToRemove);
				}
			}
		}

		/// <summary>
		/// Also called with null arguments by the enable and disable handlers. Enable lights up
		/// when at least one selected entry is disabled and Disable when at least one is enabled:
		/// one enabled plus one disabled entry turns both on, two enabled entries turn on only
		/// Disable. Each loop stops at its first match so a later item cannot switch the button
		/// back off.
		/// </summary>
		private void listbox_add_SelectedIndexChanged(object sender, EventArgs e)
		{
			b_Remove.Enabled = listbox_add.SelectedItems.Count > 0;
			b_Edit.Enabled = listbox_add.SelectedItems.Count == 1;
			buttonEnable.Enabled = false;
			buttonDisable.Enabled = false;
			if (listbox_add.SelectedItems.Count > 0)
			{
				foreach (paramNotesDirectory selectedItem in listbox_add.SelectedItems)
				{
					buttonDisable.Enabled = selectedItem.serviceEnabled;
					if (buttonDisable.Enabled)
						break;
				}
				foreach (paramNotesDirectory selectedItem in listbox_add.SelectedItems)
				{
					buttonEnable.Enabled = !selectedItem.serviceEnabled;
					if (buttonEnable.Enabled)
						break;
				}
			}
		}
		
		/// <summary>
		/// Scans the listbox, not NotesServices, so unsaved additions count and removed entries do
		/// not.
		/// </summary>
		public bool HasConfigName(string configName)
		{
			foreach (paramNotesDirectory paramNotesService in listbox_add.Items)
			{
				if (configName == paramNotesService.ConfigurationName)
				{
				    return true;
				}
			}
			
		    return false;
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listbox_add = new Listbox();
			this.b_Add = new Button();
			this.b_Edit = new Button();
			this.b_Remove = new Button();
			this.buttonEnable = new Button();
			this.buttonDisable = new Button();
			this.SuspendLayout();
			// 
			// listbox_add
			// 
			this.listbox_add.DrawMode = DrawMode.OwnerDrawFixed;
			this.listbox_add.FormattingEnabled = true;
			this.listbox_add.IntegralHeight = false;
			this.listbox_add.Location = new System.Drawing.Point(8, 8);
			this.listbox_add.Name = "listbox_add";
			this.listbox_add.SelectionMode = SelectionMode.MultiExtended;
			this.listbox_add.Size = new System.Drawing.Size(264, 328);
			this.listbox_add.Sorted = true;
			this.listbox_add.TabIndex = 0;
			this.listbox_add.ItemHeight = 18;
			this.listbox_add.DrawItem += new DrawItemEventHandler(listbox_add_DrawItem);
			// 
			// b_Add
			// 
			this.b_Add.BackgroundType = OptiClient.Forms.ButtonBackgroundTypes.Gradient;
			this.b_Add.DragSize = new System.Drawing.Size(4, 4);
			this.b_Add.Location = new System.Drawing.Point(280, 8);
			this.b_Add.Name = "b_Add";
			this.b_Add.Size = new System.Drawing.Size(80, 24);
			this.b_Add.TabIndex = 1;
			// 
			// b_Edit
			// 
			this.b_Edit.BackgroundType = OptiClient.Forms.ButtonBackgroundTypes.Gradient;
			this.b_Edit.DragSize = new System.Drawing.Size(4, 4);
			this.b_Edit.Location = new System.Drawing.Point(280, 40);
			this.b_Edit.Name = "b_Edit";
			this.b_Edit.Size = new System.Drawing.Size(80, 24);
			this.b_Edit.TabIndex = 2;
			// 
			// b_Remove
			// 
			this.b_Remove.BackgroundType = OptiClient.Forms.ButtonBackgroundTypes.Gradient;
			this.b_Remove.DragSize = new System.Drawing.Size(4, 4);
			this.b_Remove.Location = new System.Drawing.Point(280, 72);
			this.b_Remove.Name = "b_Remove";
			this.b_Remove.Size = new System.Drawing.Size(80, 24);
			this.b_Remove.TabIndex = 3;
			// 
			// buttonEnable
			// 
			this.buttonEnable.BackgroundType = OptiClient.Forms.ButtonBackgroundTypes.Gradient;
			this.buttonEnable.DragSize = new System.Drawing.Size(4, 4);
			this.buttonEnable.Enabled = false;
			this.buttonEnable.Location = new System.Drawing.Point(280, 120);
			this.buttonEnable.Name = "buttonEnable";
			this.buttonEnable.Size = new System.Drawing.Size(80, 24);
			this.buttonEnable.TabIndex = 4;
			this.buttonEnable.Text = "E&nable";
			this.buttonEnable.Click += new EventHandler(buttonEnable_Click);
			// 
			// buttonDisable
			// 
			this.buttonDisable.BackgroundType = OptiClient.Forms.ButtonBackgroundTypes.Gradient;
			this.buttonDisable.DragSize = new System.Drawing.Size(4, 4);
			this.buttonDisable.Enabled = false;
			this.buttonDisable.Location = new System.Drawing.Point(280, 150);
			this.buttonDisable.Name = "buttonDisable";
			this.buttonDisable.Size = new System.Drawing.Size(80, 24);
			this.buttonDisable.TabIndex = 5;
			this.buttonDisable.Text = "&Disable";
			this.buttonDisable.Click += new EventHandler(buttonDisable_Click);
			// 
			// NotesDirectoryOptionControl
			// 
			this.Controls.Add(this.buttonDisable);
			this.Controls.Add(this.buttonEnable);
			this.Controls.Add(this.b_Remove);
			this.Controls.Add(this.b_Edit);
			this.Controls.Add(this.b_Add);
			this.Controls.Add(this.listbox_add);
			this.HelpContextId = 79100;
			this.Name = "NotesDirectoryOptionControl";
			this.ResumeLayout(false);
		}
		#endregion
		
        #region Properties
           
        public OptiClient.Forms.Listbox Listbox
        {
            get { return listbox_add; }
        }
		public NotesDirectoryParameters Parameters
		{
			get { return parameters; }
		}
		
        /// <summary>
        /// Reruns the selection logic so Enable greys out, and invalidates because the owner-drawn
        /// icon and text color depend on serviceEnabled.
        /// </summary>
        private void buttonEnable_Click(object sender, EventArgs eventArgs)
        {
            foreach (paramNotesDirectory serviceParameters in  listbox_add.SelectedItems)
            {
                serviceParameters.serviceEnabled = true;
            }
            listbox_add_SelectedIndexChanged(null, null);
            if (listbox_add.SelectedItems.Count > 0) listbox_add.Invalidate();
        }

        private void buttonDisable_Click(object sender, EventArgs eventArgs)
        {
            foreach (paramNotesDirectory serviceParameters in  listbox_add.SelectedItems)
            {
                serviceParameters.serviceEnabled = false;
            }
            listbox_add_SelectedIndexChanged(null, null);
            if (listbox_add.SelectedItems.Count > 0) listbox_add.Invalidate();
        }
		#endregion

		/// <summary>
		/// Draws each row as a state icon one pixel in from the top-left, then the name in a
		/// rectangle starting 20 pixels in, vertically centred; disabled entries get gray text
		/// unless selected.
		/// </summary>
		void listbox_add_DrawItem(object sender, DrawItemEventArgs e)
		{
			e.DrawBackground();
			// Index is -1 when there is no item to draw, and then only the background and focus
			// rectangle are painted.
			if (e.Index >= 0)
			{
				paramNotesDirectory paramNotesService = (paramNotesDirectory)listbox_add.Items[e.Index];
				e.Graphics.DrawImageUnscaled(
				    paramNotesService.serviceEnabled
				    ? Properties.Resources.enabled
				    : Properties.Resources.disabled, e.Bounds.Left + 1, e.Bounds.Top + 1);
				    
				bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
				Color foreColor = e.ForeColor;
				if (!paramNotesService.serviceEnabled && !selected)
                    foreColor = SystemColors.GrayText;
				// For example, a row 260 pixels wide leaves a 240-pixel text area beginning at
				// Left + 20.
				Rectangle bounds = new Rectangle(e.Bounds.Left + 20, e.Bounds.Top, e.Bounds.Width - 20, e.Bounds.Height);
				StringFormat format = StringFormat.GenericDefault;
				format.LineAlignment |= StringAlignment.Center;
				using (Brush brush = new SolidBrush(foreColor))
				{
					e.Graphics.DrawString(paramNotesService.ConfigurationName, e.Font, brush, bounds, format);
				}
			}
			e.DrawFocusRectangle();
		}
    }
}
