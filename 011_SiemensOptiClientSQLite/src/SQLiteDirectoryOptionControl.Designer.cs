namespace Siemens.OptiClient.SQLite
{
	internal partial class SQLiteDirectoryOptionControl
	{
		private System.ComponentModel.IContainer components;
		private Forms.Listbox listBoxDirectory;
		private Forms.Button buttonAdd;
		private Forms.Button buttonRemove;
		private Forms.Button buttonEdit;
		private Forms.Button buttonEnable;
		private Forms.Button buttonDisable;

	    #region Component Designer generated code
		private void InitializeComponent()
		{
			this.listBoxDirectory = new Forms.Listbox();
			this.buttonAdd = new Forms.Button();
			this.buttonRemove = new Forms.Button();
			this.buttonEdit = new Forms.Button();
			this.buttonEnable = new Forms.Button();
			this.buttonDisable = new Forms.Button();
			this.SuspendLayout();
			// 
			// listBoxDirectory
			// 
			this.listBoxDirectory.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.listBoxDirectory.FormattingEnabled = true;
			this.listBoxDirectory.IntegralHeight = false;
			this.listBoxDirectory.ItemHeight = 18;
			this.listBoxDirectory.Location = new System.Drawing.Point(8, 8);
			this.listBoxDirectory.Name = "listBoxDirectory";
			this.listBoxDirectory.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listBoxDirectory.Size = new System.Drawing.Size(256, 329);
			this.listBoxDirectory.Sorted = true;
			this.listBoxDirectory.TabIndex = 0;
			this.listBoxDirectory.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBoxDirecotry_DrawItem);
			this.listBoxDirectory.SelectedIndexChanged += new System.EventHandler(this.listBoxDirecotry_SelectedIndexChanged);
			this.listBoxDirectory.DoubleClick += new System.EventHandler(this.listBoxDirecotry_DoubleClick);
			// 
			// buttonAdd
			// 
			this.buttonAdd.BackgroundType = Forms.ButtonBackgroundTypes.System;
			this.buttonAdd.DragSize = new System.Drawing.Size(4, 4);
			this.buttonAdd.Location = new System.Drawing.Point(272, 8);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(88, 23);
			this.buttonAdd.TabIndex = 1;
			this.buttonAdd.Text = "&Add...";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// buttonRemove
			// 
			this.buttonRemove.BackgroundType = Forms.ButtonBackgroundTypes.System;
			this.buttonRemove.DragSize = new System.Drawing.Size(4, 4);
			this.buttonRemove.Enabled = false;
			this.buttonRemove.Location = new System.Drawing.Point(272, 72);
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(88, 23);
			this.buttonRemove.TabIndex = 2;
			this.buttonRemove.Text = "&Remove";
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			// 
			// buttonEdit
			// 
			this.buttonEdit.BackgroundType = Forms.ButtonBackgroundTypes.System;
			this.buttonEdit.DragSize = new System.Drawing.Size(4, 4);
			this.buttonEdit.Enabled = false;
			this.buttonEdit.Location = new System.Drawing.Point(272, 40);
			this.buttonEdit.Name = "buttonEdit";
			this.buttonEdit.Size = new System.Drawing.Size(88, 23);
			this.buttonEdit.TabIndex = 3;
			this.buttonEdit.Text = "&Edit...";
			this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
			// 
			// buttonEnable
			// 
			this.buttonEnable.BackgroundType = Forms.ButtonBackgroundTypes.System;
			this.buttonEnable.DragSize = new System.Drawing.Size(4, 4);
			this.buttonEnable.Enabled = false;
			this.buttonEnable.Location = new System.Drawing.Point(272, 120);
			this.buttonEnable.Name = "buttonEnable";
			this.buttonEnable.Size = new System.Drawing.Size(88, 24);
			this.buttonEnable.TabIndex = 4;
			this.buttonEnable.Text = "E&nable";
			this.buttonEnable.Click += new System.EventHandler(this.buttonEnable_Click);
			// 
			// buttonDisable
			// 
			this.buttonDisable.BackgroundType = Forms.ButtonBackgroundTypes.System;
			this.buttonDisable.DragSize = new System.Drawing.Size(4, 4);
			this.buttonDisable.Enabled = false;
			this.buttonDisable.Location = new System.Drawing.Point(272, 150);
			this.buttonDisable.Name = "buttonDisable";
			this.buttonDisable.Size = new System.Drawing.Size(88, 24);
			this.buttonDisable.TabIndex = 5;
			this.buttonDisable.Text = "&Disable";
			this.buttonDisable.Click += new System.EventHandler(this.buttonDisable_Click);
			// 
			// SQLiteDirectoryOptionControl
			// 
			this.Controls.Add(this.buttonDisable);
			this.Controls.Add(this.buttonEnable);
			this.Controls.Add(this.buttonEdit);
			this.Controls.Add(this.buttonRemove);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.listBoxDirectory);
			this.HelpContextId = 71900;
			this.Name = "SQLiteDirectoryOptionControl";
			this.Text = "SQLite Directories";
			this.ResumeLayout(false);

		}

	    #endregion
	}
}
