/*
 * Dialog that asks for a form name and offers the forms of a Notes database in an editable list.
 * The caller sets ServerName, DatabaseName, ViewName and DefaultFormName before showing it,
 * because OnLoad reads them to build the label, fill the list and preset the text. Afterwards
 * FormName returns whatever text the combo box holds. OK and Cancel only set the dialog result and
 * close.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Dalvoro.LotusNotes.Directory;
using Siemens.Runtime;
using Siemens.OptiClient.Forms;
using Button = Siemens.OptiClient.Forms.Button;
using Label = Siemens.OptiClient.Forms.Label;

namespace Siemens.OptiClient.NotesDirectory
{
	/// <summary>
	/// Asks for the form whose documents in ViewName are checked against the mapping. Offers the
	/// forms of DatabaseName on ServerName and starts with DefaultFormName; FormName holds the
	/// choice.
	/// </summary>
	internal class MappingFormNameGetDialog : Dialog
	{
		private Label label;
		private Combobox comboboxFormName;
		private Button button_ok;
		private Button button_Cancel;
		private string _serverName;
		private string _databaseName;
		private string _viewName;
		private string _defaultFormName;

		public MappingFormNameGetDialog()
		{
			InitializeComponent();
			Text = Lng.GetString("MappingFormNameGetDialog", "MappingFormNameGetDialog.caption", "Form Name");
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			label.Text = string.Format(Lng.GetString("MappingFormNameGetDialog", "label", "Form of the documents in view '{0}':"), _viewName);
			try
			{
				// Forms are listed only when a session exists; otherwise the list stays empty and
				// the name must be typed.
				if (ConfigSession.Instance.GetSession() != null)
				{
					// An empty or null server name is passed as null, which the ServerName comment
					// ties to a local database; the using block disposes the database once its
					// form names are read.
					using (Database database = Database.GetDatabase(_databaseName, string.IsNullOrEmpty(_serverName) ? null : _serverName))
					{
						foreach (KeyValuePair<string, string> form in database.GetAllFormNames())
						{
							// Only the key of each pair is listed.
							comboboxFormName.Items.Add(form.Key);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Without the list the form name can still be typed.
				T.W("MappingFormNameGetDialog: cannot list forms: " + ex.Message);
			}
			// This is set after the list is filled, so the default shows even when it is not among
			// the listed forms or when listing failed.
			comboboxFormName.Text = _defaultFormName;
		}

		/// <summary>
		/// Name of the server of the database; empty for a local one
		/// </summary>
		public string ServerName
		{
			get {return _serverName;}
			set {_serverName = value;}
		}

		public string DatabaseName
		{
			get {return _databaseName;}
			set {_databaseName = value;}
		}

		public string ViewName
		{
			get {return _viewName;}
			set {_viewName = value;}
		}

		public string DefaultFormName
		{
			get {return _defaultFormName;}
			set {_defaultFormName = value;}
		}

		/// <summary>
		/// The form entered or chosen
		/// </summary>
		public string FormName
		{
			// Returns the text rather than the selected item, so a typed name that is not in the
			// list is returned as well.
			get {return comboboxFormName.Text;}
		}

		private void button_ok_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void button_Cancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void InitializeComponent()
		{
			this.label = new Label();
			this.comboboxFormName = new Combobox();
			this.button_ok = new Button();
			this.button_Cancel = new Button();
			this.SuspendLayout();
			// 
			// label
			// 
			this.label.Location = new Point(5, 5);
			this.label.Name = "label";
			this.label.Size = new Size(290, 20);
			this.label.TabIndex = 0;
			// 
			// comboboxFormName
			// 
			this.comboboxFormName.Location = new Point(5, 28);
			this.comboboxFormName.Name = "comboboxFormName";
			this.comboboxFormName.Size = new Size(290, 23);
			this.comboboxFormName.TabIndex = 1;
			// 
			// button_ok
			// 
			this.button_ok.DragSize = new Size(4, 4);
			this.button_ok.Location = new Point(129, 62);
			this.button_ok.Name = "button_ok";
			this.button_ok.Size = new Size(80, 24);
			this.button_ok.TabIndex = 2;
			this.button_ok.Text = "OK";
			this.button_ok.Click += new EventHandler(this.button_ok_Click);
			// 
			// button_Cancel
			// 
			this.button_Cancel.DragSize = new Size(4, 4);
			this.button_Cancel.Location = new Point(215, 62);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new Size(80, 24);
			this.button_Cancel.TabIndex = 3;
			this.button_Cancel.Text = "Cancel";
			this.button_Cancel.Click += new EventHandler(this.button_Cancel_Click);
			// 
			// MappingFormNameGetDialog
			// 
			this.AcceptButton = this.button_ok;
			this.CancelButton = this.button_Cancel;
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.button_ok);
			this.Controls.Add(this.comboboxFormName);
			this.Controls.Add(this.label);
			this.Name = "MappingFormNameGetDialog";
			this.Size = new Size(300, 125);
			this.ResumeLayout(false);
		}
	}
}
