/*
 * Lays out the column configuration dialog and connects its list box and buttons to the handlers
 * in DirectoryColumnConfig. OK and Cancel carry dialog results and serve as the accept and cancel
 * buttons, so Enter and Escape trigger them.
 */
namespace Siemens.OptiClient.Ldap.Options
{
	partial class DirectoryColumnConfig : Siemens.OptiClient.Forms.Dialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Designer Code

		/// <summary>
		/// These controls are internal, so code in the same assembly can reach them; buttonAccept
		/// starts disabled until an item is selected.
		/// </summary>
		internal Siemens.OptiClient.Forms.Listbox listboxColumn;
		internal Siemens.OptiClient.Forms.Textbox textboxColumnName;
		internal Siemens.OptiClient.Forms.Button buttonAccept;
		internal Siemens.OptiClient.Forms.Label labelColumnName;
		internal Siemens.OptiClient.Forms.Label labelColumn;
		internal Siemens.OptiClient.Forms.Label labelInfo;
		internal Siemens.OptiClient.Forms.Button buttonOk;
		internal Siemens.OptiClient.Forms.Button buttonCancel;
		internal Siemens.OptiClient.Forms.Button buttonStandard;


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			listboxColumn = new Siemens.OptiClient.Forms.Listbox();
			textboxColumnName = new Siemens.OptiClient.Forms.Textbox();
			buttonOk = new Siemens.OptiClient.Forms.Button();
			buttonAccept = new Siemens.OptiClient.Forms.Button();
			labelColumnName = new Siemens.OptiClient.Forms.Label();
			labelColumn = new Siemens.OptiClient.Forms.Label();
			labelInfo = new Siemens.OptiClient.Forms.Label();
			buttonCancel = new Siemens.OptiClient.Forms.Button();
			buttonStandard = new Siemens.OptiClient.Forms.Button();
			SuspendLayout();
			// 
			// listboxColumn
			// 
			listboxColumn.Location = new System.Drawing.Point(8, 71);
			listboxColumn.Name = "listboxColumn";
			listboxColumn.Size = new System.Drawing.Size(192, 199);
			listboxColumn.TabIndex = 2;
			listboxColumn.SelectedIndexChanged += new System.EventHandler(listboxColumn_SelectedIndexChanged);
			// 
			// textboxColumnName
			// 
			textboxColumnName.Location = new System.Drawing.Point(328, 76);
			textboxColumnName.Name = "textboxColumnName";
			textboxColumnName.Size = new System.Drawing.Size(152, 20);
			textboxColumnName.TabIndex = 4;
			// 
			// buttonOk
			// 
			buttonOk.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Office2003;
			buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			buttonOk.DragSize = new System.Drawing.Size(4, 4);
			buttonOk.DropDownArrowColor = System.Drawing.Color.Black;
			buttonOk.Location = new System.Drawing.Point(312, 287);
			buttonOk.Name = "buttonOk";
			buttonOk.Size = new System.Drawing.Size(80, 24);
			buttonOk.TabIndex = 7;
			buttonOk.Text = "OK";
			buttonOk.Click += new System.EventHandler(buttonOk_Click);
			// 
			// buttonAccept
			// 
			buttonAccept.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Office2003;
			buttonAccept.DragSize = new System.Drawing.Size(4, 4);
			buttonAccept.DropDownArrowColor = System.Drawing.Color.Black;
			buttonAccept.Enabled = false;
			buttonAccept.Location = new System.Drawing.Point(400, 107);
			buttonAccept.Name = "buttonAccept";
			buttonAccept.Size = new System.Drawing.Size(80, 24);
			buttonAccept.TabIndex = 5;
			buttonAccept.Text = "Über&nehmen";
			buttonAccept.Click += new System.EventHandler(buttonAccept_Click);
			// 
			// labelColumnName
			// 
			labelColumnName.Location = new System.Drawing.Point(206, 71);
			labelColumnName.Name = "labelColumnName";
			labelColumnName.Size = new System.Drawing.Size(120, 28);
			labelColumnName.TabIndex = 3;
			labelColumnName.Text = "Spaltenname:";
			// 
			// labelColumn
			// 
			labelColumn.Location = new System.Drawing.Point(8, 40);
			labelColumn.Name = "labelColumn";
			labelColumn.Size = new System.Drawing.Size(192, 28);
			labelColumn.TabIndex = 1;
			labelColumn.Text = "Unterstützte Spalten:";
			// 
			// labelInfo
			// 
			labelInfo.Location = new System.Drawing.Point(8, 8);
			labelInfo.Name = "labelInfo";
			labelInfo.Size = new System.Drawing.Size(472, 28);
			labelInfo.TabIndex = 0;
			labelInfo.Text = "Ordnen Sie den unterstützten Spalten den Spaltennamen aus der Datenbank zu.";
			// 
			// buttonCancel
			// 
			buttonCancel.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Office2003;
			buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			buttonCancel.DragSize = new System.Drawing.Size(4, 4);
			buttonCancel.DropDownArrowColor = System.Drawing.Color.Black;
			buttonCancel.Location = new System.Drawing.Point(400, 287);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new System.Drawing.Size(80, 24);
			buttonCancel.TabIndex = 8;
			buttonCancel.Text = "Abbrechen";
			buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
			// 
			// buttonStandard
			// 
			buttonStandard.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Office2003;
			buttonStandard.DragSize = new System.Drawing.Size(4, 4);
			buttonStandard.DropDownArrowColor = System.Drawing.Color.Black;
			buttonStandard.Location = new System.Drawing.Point(320, 139);
			buttonStandard.Name = "buttonStandard";
			buttonStandard.Size = new System.Drawing.Size(160, 24);
			buttonStandard.TabIndex = 6;
			buttonStandard.Text = "Standard wiederherstellen";
			buttonStandard.Click += new System.EventHandler(buttonStandard_Click);
			// 
			// DirectoryColumnConfig
			// 
			AcceptButton = buttonOk;
			CancelButton = buttonCancel;
			Controls.Add(buttonStandard);
			Controls.Add(buttonCancel);
			Controls.Add(labelInfo);
			Controls.Add(labelColumn);
			Controls.Add(labelColumnName);
			Controls.Add(buttonAccept);
			Controls.Add(buttonOk);
			Controls.Add(textboxColumnName);
			Controls.Add(listboxColumn);
			HelpContextId = 76200;
			Name = "DirectoryColumnConfig";
			Size = new System.Drawing.Size(488, 316);
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion
	}
}
