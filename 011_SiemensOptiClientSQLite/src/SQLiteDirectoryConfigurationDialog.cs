/*
 * Edits a SQLite-backed directory configuration: its name and database file, with the icon and
 * last sync time shown read-only. The constructor stores the shared parameters object. OnLoad
 * reloads that object from its database, fills the controls and sets _initialized. OK checks the
 * file through testDB, copies the edited values back into the same object, and in add mode makes
 * the name unique against the option control's existing names. The Sync Now button runs a sync and
 * turns the time label into a clickable control that reloads the time.
 */
using System;
using Siemens.OptiClient.Forms;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

namespace Siemens.OptiClient.SQLite
{
    internal class SQLiteDirectoryConfigurationDialog : Dialog
    {
        private Button buttonOK;
        private Button buttonCancel;
        private Button buttonTest;
        private System.ComponentModel.Container components;
        private TabControl tabControl;
        private TabPage tabPage_generalConfig;
        private Label lableFile;
        private Label labelName;
        private Textbox textBoxName;
        private Picturebox pictureBoxIcon;
        private Label lableIcon;
        private Textbox textBoxFile;
        private Button buttonFileBrowse;
        private Label LabelLastSyncTime;
        private Label LabelLST;
        /// <summary>
        /// Set only at the end of OnLoad; until then OK skips all validation and write-back and
        /// simply closes with an OK result.
        /// </summary>
        private bool _initialized;
        /// <summary>
        /// The caller's own object, edited in place, so the caller reads the edited values from it
        /// after the dialog closes.
        /// </summary>
        private readonly SQLiteDirectoryServiceParameters _serviceParameters;
        private readonly SQLiteDirectoryOptionControl _optionControl;

        public SQLiteDirectoryConfigurationDialog(SQLiteDirectoryServiceParameters parameters, SQLiteDirectoryOptionControl optionControl, bool addConfig)
        {
            _serviceParameters = parameters;
            _optionControl = optionControl;
            _addConfig = addConfig;
            InitializeComponent();
            Text = Localization.ConfigurationDialogName;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Reloading before the controls are filled makes the icon and last sync time come from
            // the database file rather than from stale values.
            _serviceParameters.LoadDataFromDB();
            textBoxName.Text = _serviceParameters.Name;
            textBoxFile.Text = _serviceParameters.DB_File;
            pictureBoxIcon.Image = _serviceParameters.Icon;
            LabelLST.Text = _serviceParameters.LastSyncTime;
            // Both strings must be non-empty; a LastSyncTime with an empty ForceToSync keeps the
            // button hidden.
            if( (_serviceParameters.LastSyncTime.Length > 0) && (_serviceParameters.ForceToSync.Length > 0) )
            {
                buttonSyncNow.Visible = true;
            }
            else
            {
                buttonSyncNow.Visible = false;
            }

            _initialized = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            buttonOK = new Siemens.OptiClient.Forms.Button();
            buttonCancel = new Siemens.OptiClient.Forms.Button();
            buttonTest = new Siemens.OptiClient.Forms.Button();
            tabControl = new Siemens.OptiClient.Forms.TabControl();
            tabPage_generalConfig = new Siemens.OptiClient.Forms.TabPage();
            this.buttonSyncNow = new Siemens.OptiClient.Forms.Button();
            this.LabelLST = new Siemens.OptiClient.Forms.Label();
            this.LabelLastSyncTime = new Siemens.OptiClient.Forms.Label();
            buttonFileBrowse = new Siemens.OptiClient.Forms.Button();
            pictureBoxIcon = new Siemens.OptiClient.Forms.Picturebox();
            lableIcon = new Siemens.OptiClient.Forms.Label();
            textBoxFile = new Siemens.OptiClient.Forms.Textbox();
            lableFile = new Siemens.OptiClient.Forms.Label();
            labelName = new Siemens.OptiClient.Forms.Label();
            textBoxName = new Siemens.OptiClient.Forms.Textbox();
            tabControl.SuspendLayout();
            tabPage_generalConfig.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxIcon)).BeginInit();
            SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Text = "OK";
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.DragSize = new System.Drawing.Size(4, 4);
            this.buttonOK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonOK.ForeColorDisabled = System.Drawing.SystemColors.GrayText;
            this.buttonOK.Location = new System.Drawing.Point(328, 213);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(72, 23);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Click += new System.EventHandler(buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.DragSize = new System.Drawing.Size(4, 4);
            this.buttonCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonCancel.ForeColorDisabled = System.Drawing.SystemColors.GrayText;
            this.buttonCancel.Location = new System.Drawing.Point(406, 213);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(72, 23);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
            // 
            // buttonTest
            // 
            this.buttonTest.Text = "Test";
            this.buttonTest.DragSize = new System.Drawing.Size(4, 4);
            this.buttonTest.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonTest.ForeColorDisabled = System.Drawing.SystemColors.GrayText;
            this.buttonTest.Location = new System.Drawing.Point(14, 213);
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.Size = new System.Drawing.Size(72, 23);
            this.buttonTest.TabIndex = 5;
            this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
            // 
            // tabControl
            // 
            this.tabControl.ButtonActiveColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.tabControl.ButtonInactiveColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.tabControl.Location = new System.Drawing.Point(1, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SelectedTab = this.tabPage_generalConfig;
            this.tabControl.Size = new System.Drawing.Size(492, 207);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new Siemens.OptiClient.Forms.TabPage[] {
            this.tabPage_generalConfig});
            this.tabControl.SelectionChanged += new System.EventHandler(this.tabControl_SelectionChanged);
            // 
            // tabPage_generalConfig
            // 
            this.tabPage_generalConfig.Controls.Add(this.buttonSyncNow);
            this.tabPage_generalConfig.Controls.Add(this.LabelLST);
            this.tabPage_generalConfig.Controls.Add(this.LabelLastSyncTime);
            this.tabPage_generalConfig.Controls.Add(this.buttonFileBrowse);
            this.tabPage_generalConfig.Controls.Add(this.pictureBoxIcon);
            this.tabPage_generalConfig.Controls.Add(this.lableIcon);
            this.tabPage_generalConfig.Controls.Add(this.textBoxFile);
            this.tabPage_generalConfig.Controls.Add(this.lableFile);
            this.tabPage_generalConfig.Controls.Add(this.labelName);
            this.tabPage_generalConfig.Controls.Add(this.textBoxName);
            this.tabPage_generalConfig.Location = new System.Drawing.Point(3, 28);
            this.tabPage_generalConfig.Name = "tabPage_generalConfig";
            this.tabPage_generalConfig.Padding = new System.Windows.Forms.Padding(4);
            this.tabPage_generalConfig.Size = new System.Drawing.Size(486, 176);
            this.tabPage_generalConfig.TabIndex = 0;
            this.tabPage_generalConfig.Text = "General";
            this.tabPage_generalConfig.Title = "General";
            // 
            // buttonSyncNow
            // 
            this.buttonSyncNow.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.TransparentPicture | Siemens.OptiClient.Forms.ButtonBackgroundTypes.ObjectPicture;
            this.buttonSyncNow.Text = "&Sync Now";
            this.buttonSyncNow.DragSize = new System.Drawing.Size(4, 4);
            this.buttonSyncNow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSyncNow.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonSyncNow.ForeColorDisabled = System.Drawing.SystemColors.GrayText;
            this.buttonSyncNow.Location = new System.Drawing.Point(383, 125);
            this.buttonSyncNow.Name = "buttonSyncNow";
            this.buttonSyncNow.Size = new System.Drawing.Size(91, 22);
            this.buttonSyncNow.TabIndex = 4;
            this.buttonSyncNow.Visible = false;
            this.buttonSyncNow.Click += new System.EventHandler(this.buttonSyncNow_Click);
            // 
            // LabelLST
            // 
            this.LabelLST.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.LabelLST.AutoSize = true;
            this.LabelLST.Location = new System.Drawing.Point(178, 128);
            this.LabelLST.Name = "LabelLST";
            this.LabelLST.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.LabelLST.Size = new System.Drawing.Size(58, 15);
            this.LabelLST.TabIndex = 0;
            this.LabelLST.Text = "DateTime";
            this.LabelLST.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelLastSyncTime
            // 
            this.LabelLastSyncTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.LabelLastSyncTime.AutoSize = true;
            this.LabelLastSyncTime.Location = new System.Drawing.Point(7, 128);
            this.LabelLastSyncTime.Name = "LabelLastSyncTime";
            this.LabelLastSyncTime.Size = new System.Drawing.Size(89, 15);
            this.LabelLastSyncTime.TabIndex = 0;
            this.LabelLastSyncTime.Text = "Last Sync Time:";
            this.LabelLastSyncTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonFileBrowse
            // 
            this.buttonFileBrowse.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.TransparentPicture | Siemens.OptiClient.Forms.ButtonBackgroundTypes.ObjectPicture;
            this.buttonFileBrowse.Text = "&Browse...";
            this.buttonFileBrowse.DragSize = new System.Drawing.Size(4, 4);
            this.buttonFileBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonFileBrowse.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonFileBrowse.ForeColorDisabled = System.Drawing.SystemColors.GrayText;
            this.buttonFileBrowse.Location = new System.Drawing.Point(383, 49);
            this.buttonFileBrowse.Name = "buttonFileBrowse";
            this.buttonFileBrowse.Size = new System.Drawing.Size(91, 22);
            this.buttonFileBrowse.TabIndex = 3;
            this.buttonFileBrowse.Click += new System.EventHandler(this.buttonFileBrowse_Click);
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.Image = global::Siemens.OptiClient.SQLite.Properties.Resources.book_angle;
            this.pictureBoxIcon.InitialImage = global::Siemens.OptiClient.SQLite.Properties.Resources.book_angle;
            this.pictureBoxIcon.Location = new System.Drawing.Point(73, 92);
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxIcon.TabIndex = 6;
            this.pictureBoxIcon.TabStop = false;
            // 
            // lableIcon
            // 
            this.lableIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.lableIcon.AutoSize = true;
            this.lableIcon.Location = new System.Drawing.Point(7, 92);
            this.lableIcon.Name = "lableIcon";
            this.lableIcon.Size = new System.Drawing.Size(33, 15);
            this.lableIcon.TabIndex = 0;
            this.lableIcon.Text = "Icon:";
            this.lableIcon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxFile
            // 
            this.textBoxFile.Location = new System.Drawing.Point(74, 49);
            this.textBoxFile.MaxLength = 200;
            this.textBoxFile.Name = "textBoxFile";
            this.textBoxFile.Size = new System.Drawing.Size(297, 23);
            this.textBoxFile.TabIndex = 2;
            // 
            // lableFile
            // 
            this.lableFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.lableFile.AutoSize = true;
            this.lableFile.Location = new System.Drawing.Point(7, 52);
            this.lableFile.Name = "lableFile";
            this.lableFile.Size = new System.Drawing.Size(28, 15);
            this.lableFile.TabIndex = 0;
            this.lableFile.Text = "File:";
            this.lableFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelName
            // 
            this.labelName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(7, 17);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(42, 15);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name:";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxName.Location = new System.Drawing.Point(74, 14);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(297, 23);
            this.textBoxName.TabIndex = 1;
            // 
            // SQLiteDirectoryConfigurationDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonTest);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.tabControl);
            this.HelpContextId = 71910;
            this.Name = "SQLiteDirectoryConfigurationDialog";
            this.Size = new System.Drawing.Size(493, 247);
            tabControl.ResumeLayout(false);
            tabPage_generalConfig.ResumeLayout(false);
            tabPage_generalConfig.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxIcon)).EndInit();
            ResumeLayout(false);
		}

		/// <summary>
		/// Copies the typed name and file into the given parameters, then reloads from the database
		/// so the icon and sync data match the typed file.
		/// </summary>
		private void GetParameters(SQLiteDirectoryServiceParameters serviceParameters)
		{
            serviceParameters.Name = textBoxName.Text;
            serviceParameters.DB_File = textBoxFile.Text;
            // A newly added configuration gets an ExternalSource built from a fresh Guid; an edited one keeps its own.
            if (_addConfig)
                serviceParameters.ExternalSource = "SQLite:" + Guid.NewGuid();
            // Runs after DB_File is assigned so the reload reads the file just entered.
            serviceParameters.LoadDataFromDB();
        }

		private void buttonOK_Click(object sender, EventArgs e)
		{ 
            if (_initialized)
			{
                // A silent check that still shows an error box on failure; returning here keeps
                // the dialog open and leaves the parameters unchanged.
                if (!testDB(false)) 
                {
                    return;
                }
                GetParameters(_serviceParameters);
                // By this point GetParameters has already written into the shared object, so an
                // empty name leaves those edits in place while focus goes back to the name box.
                if (string.IsNullOrEmpty(_serviceParameters.Name))
				{
					tabControl.SelectedTab = tabPage_generalConfig;
					textBoxName.Focus();
					return;
				}

                if (_addConfig)
                {
                    // The suffix is always appended to the original name, not to the last try.
                    // With "Book" and "Book(1)" taken, the loop tries "Book", then "Book(1)", and
                    // settles on "Book(2)".
                    int suffix = 1;
                    string tempName = _serviceParameters.Name;
                    while (_optionControl.HasConfigName(tempName))
                    {
                        tempName = _serviceParameters.Name + string.Format("({0})", suffix);
                        suffix++;
                    }
                    _serviceParameters.Name = tempName; 
                }
            }

            DialogResult = System.Windows.Forms.DialogResult.OK;
			Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Close();
		}

		private void buttonTest_Click(object sender, EventArgs e)
		{
            testDB(true);
		}

        /// <summary>
        /// Fails with an error box when the path is empty, the file is missing, or any of contacts,
        /// numbers or settings is absent. On success it refreshes the icon and time label from a
        /// throwaway parameters object, so _serviceParameters itself is not changed.
        /// </summary>
        private bool testDB(bool showInfoMessage)
        {
            SQLiteDirectoryServiceParameters tempParameters = new SQLiteDirectoryServiceParameters();
            //check if file exists 
            if (string.IsNullOrEmpty(textBoxFile.Text) || !System.IO.File.Exists(textBoxFile.Text))
            {
                tabControl.SelectedTab = tabPage_generalConfig;
                textBoxFile.Focus();
                MessageBox.Show(this, string.Format(Localization.DatabaseConnectionFailed, Localization.NoDatabaseMessage), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            SQLiteDBConnector sqliteConnecter = new SQLiteDBConnector(textBoxFile.Text);
            if (sqliteConnecter.hasTable("contacts")
                && sqliteConnecter.hasTable("numbers")
                && sqliteConnecter.hasTable("settings"))
            { // the tables exist
                if (showInfoMessage)
                {
                    MessageBox.Show(this, Localization.DatabaseConnectionPassed, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                tempParameters.DB_File = textBoxFile.Text;
                tempParameters.LoadDataFromDB();
                pictureBoxIcon.Image = tempParameters.Icon;
                LabelLST.Text = tempParameters.LastSyncTime;
                // Visibility is decided from _serviceParameters, whose values come from the last
                // OnLoad or GetParameters, not from the file just tested.
                if ((_serviceParameters.LastSyncTime.Length > 0) && (_serviceParameters.ForceToSync.Length > 0))
                {
                    buttonSyncNow.Visible = true;
                }
                else
                {
                    buttonSyncNow.Visible = false;
                }
                return true;
            }
            else
            {
                MessageBox.Show(this, string.Format(Localization.DatabaseConnectionFailed, Localization.NoTableMessage), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
        }

		private void tabControl_SelectionChanged(object sender, System.EventArgs e)
		{
            // With a single tab page this always leaves the Test button enabled.
            buttonTest.Enabled = (tabControl.SelectedTab == tabPage_generalConfig);
		}

		private void buttonFileBrowse_Click(object sender, System.EventArgs e)
		{
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = Localization.FileDialogFilter;
            openFileDialog.Title = Localization.FileDialogTitle;
            // The start folder is the text up to the last backslash, so "C:\data\book.db" gives
            // "C:\data". A path with no backslash, or one only at index 0, keeps the dialog's
            // default folder.
            if(textBoxFile.Text.Length > 1)
            {
                int separatorIndex = textBoxFile.Text.LastIndexOf('\\');
                if(separatorIndex > 0)
                    openFileDialog.InitialDirectory = textBoxFile.Text.Substring(0, separatorIndex);
            }
            // Cancelling leaves the file box unchanged.
            if(openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                return;
            try
            {
                textBoxFile.Text = openFileDialog.FileName;
            }
            catch(Exception ex)
            {
                Diagnostics.Trace.WriteLine("buttonFileBrowse_Click ", ex.Message);
				MessageBox.Show(null, Localization.FileErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
		}

        private void buttonSyncNow_Click(object sender, EventArgs e)
        {
            // After the sync the label shows the new time and is styled as a link, with blue text
            // and a hand cursor; clicking it calls LabelLST_Click.
            _serviceParameters.SyncNow();
            LabelLST.Text = _serviceParameters.LastSyncTime;
            LabelLST.ForeColor = System.Drawing.Color.Blue;
            LabelLST.Cursor = System.Windows.Forms.Cursors.Hand;
            LabelLST.Click += new System.EventHandler(this.LabelLST_Click);
        }

        private void LabelLST_Click(object sender, System.EventArgs e)
        {
            // Reloads only the last sync time and resets the colour to black; the hand cursor and
            // the click handler stay in place.
            _serviceParameters.LoadLastSyncTime();
            LabelLST.Text = _serviceParameters.LastSyncTime;
            LabelLST.ForeColor = System.Drawing.Color.Black;
        }

        private Button buttonSyncNow;
        private bool _addConfig;
	}
}
