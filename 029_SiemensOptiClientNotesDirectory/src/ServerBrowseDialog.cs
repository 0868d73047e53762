/*
 * Dialog that lists candidate servers with checkboxes and returns the checked ones to the
 * NotesDirectoryConfigurationDialog that opened it. ServerList must be set before the dialog is
 * shown, because OnLoad sorts that list in place and fills the checked list box from each entry's
 * ToString text. OK hands the checked entries to FillAdditionalServerTextBox and closes. Cancel
 * closes with DialogResult.Cancel and passes nothing back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Dalvoro.LotusNotes.Directory;
using Siemens.Runtime;
using Siemens.Windows.Forms;
using Siemens.Diagnostics;
using Siemens.OptiClient.Forms;

namespace Siemens.OptiClient.NotesDirectory
{
	internal class ServerBrowseDialog : Siemens.OptiClient.Forms.Dialog
	{
		private List<object>		_serverList = null;
		private NotesDirectoryConfigurationDialog _configDialog = null;
		private System.ComponentModel.IContainer components = null;

		#region Controls
		private Siemens.OptiClient.Forms.Label label1;
		private Siemens.OptiClient.Forms.Checkedlistbox checkedlistbox_addServers;
		private Siemens.OptiClient.Forms.Button button_ok;
		private Siemens.OptiClient.Forms.Button button_cancel;
		#endregion Controls

		/// <summary>
		/// This property contains all available additional servers and will be added in the dialog box listbox.
		/// </summary>
		public List<object> ServerList
		{
			set { _serverList = value; }
		}

		/// <summary>
		/// constructor
		/// </summary>
		public ServerBrowseDialog( NotesDirectoryConfigurationDialog configDialog ) :
			base()
		{
			_configDialog = configDialog;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.Text = Lng.GetString( "ServerBrowseDialog", "ServerBrowseDialog.caption", "Server Name" );
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// Sorting also reorders the caller's list. It needs entries the default comparer can
			// compare with one another, such as all strings, and a null list throws here.
			_serverList.Sort();
			foreach ( object serv in _serverList )
				checkedlistbox_addServers.Items.Add( serv.ToString() );
		}

		/// <summary>
		/// Cancels the dialog.
		/// </summary>
		/// <param name="sender">standard parameter</param>
		/// <param name="e">standard parameter</param>
		private void button_cancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Closes the dialog and passes the selected server list back to the configuration dialog
		/// </summary>
		/// <param name="sender">standard parameter</param>
		/// <param name="e">standard parameter</param>
		private void button_ok_Click(object sender, System.EventArgs e)
		{
			// The items are the display strings added in OnLoad, not the original server objects.
			// If nothing is checked, an empty list is still passed on.
			ArrayList serverList = new ArrayList();
			foreach (object o in checkedlistbox_addServers.CheckedItems)
				serverList.Add( o );

			_configDialog.FillAdditionalServerTextBox( serverList );

			// This method sets no DialogResult; the selection reaches the caller only through
			// FillAdditionalServerTextBox.
			this.Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{	
			if ( disposing && ( components != null ) )
				components.Dispose();

			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Form Designer support. Do not change the 
		/// contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1                   = new Siemens.OptiClient.Forms.Label();
			this.checkedlistbox_addServers = new Siemens.OptiClient.Forms.Checkedlistbox();
			this.button_ok                = new Siemens.OptiClient.Forms.Button();
			this.button_cancel            = new Siemens.OptiClient.Forms.Button();
			this.SuspendLayout();

			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(2, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(375, 35);
			this.label1.TabIndex = 0;
			this.label1.Text = "Select the additional servers";

			// 
			// checkedlistbox_addServers
			// 
			this.checkedlistbox_addServers.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.checkedlistbox_addServers.FormattingEnabled = true;
			this.checkedlistbox_addServers.Location = new System.Drawing.Point(5, 44);
			this.checkedlistbox_addServers.Name = "checkedlistbox_addServers";
			this.checkedlistbox_addServers.Size = new System.Drawing.Size(372, 319);
			this.checkedlistbox_addServers.TabIndex = 1;

			// 
			// button_ok
			// 
			this.button_ok.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.button_ok.DragSize = new System.Drawing.Size(4, 4);
			this.button_ok.Location = new System.Drawing.Point(211, 344);
			this.button_ok.Name = "button_ok";
			this.button_ok.Size = new System.Drawing.Size(80, 24);
			this.button_ok.TabIndex = 2;
			this.button_ok.Text = "OK";
			this.button_ok.Click += new System.EventHandler(this.button_ok_Click);

			// 
			// button_cancel
			// 
			this.button_cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.button_cancel.DragSize = new System.Drawing.Size(4, 4);
			this.button_cancel.Location = new System.Drawing.Point(297, 344);
			this.button_cancel.Name = "button_cancel";
			this.button_cancel.Size = new System.Drawing.Size(80, 24);
			this.button_cancel.TabIndex = 3;
			this.button_cancel.Text = "Cancel";
			this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);

			// 
			// ServerBrowseDialog
			// 
			this.AcceptButton = this.button_ok;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.CancelButton = this.button_cancel;
			this.Controls.Add(this.button_cancel);
			this.Controls.Add(this.button_ok);
			this.Controls.Add(this.checkedlistbox_addServers);
			this.Controls.Add(this.label1);
			this.HelpContextId = 79710;
			this.Name = "ServerBrowseDialog";

			this.Size = new System.Drawing.Size(382, 373);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
