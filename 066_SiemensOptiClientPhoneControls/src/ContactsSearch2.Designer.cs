namespace Siemens.OptiClient.PhoneControls
{
    partial class ContactsSearch2
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactsSearch2));
            this.SearchResult = new Siemens.OptiClient.Forms.Panel();
            this.SearchTop = new System.Windows.Forms.Panel();
            this.makeCallButton = new Siemens.OptiClient.Forms.Button();
            this.SearchLabel = new System.Windows.Forms.Label();
            this.SearchText = new System.Windows.Forms.TextBox();
            this.SearchClean = new System.Windows.Forms.PictureBox();
            this.pictureSearch = new Siemens.OptiClient.Forms.Picturebox();
            this.SearchTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SearchClean)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSearch)).BeginInit();
            this.SuspendLayout();
            // 
            // SearchResult
            // 
            this.SearchResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.SearchResult.AutoScroll = true;
            this.SearchResult.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.SearchResult.Location = new System.Drawing.Point(1, 45);
            this.SearchResult.Name = "SearchResult";
            this.SearchResult.Size = new System.Drawing.Size(418, 42);
            this.SearchResult.TabIndex = 1;
            // 
            // SearchTop
            // 
            this.SearchTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchTop.AutoScroll = true;
            this.SearchTop.BackColor = System.Drawing.Color.Transparent;
            this.SearchTop.Controls.Add(this.makeCallButton);
            this.SearchTop.Controls.Add(this.SearchLabel);
            this.SearchTop.Controls.Add(this.SearchText);
            this.SearchTop.Controls.Add(this.SearchClean);
            this.SearchTop.Controls.Add(this.pictureSearch);
            this.SearchTop.Location = new System.Drawing.Point(0, 0);
            this.SearchTop.Name = "SearchTop";
            this.SearchTop.Size = new System.Drawing.Size(420, 42);
            this.SearchTop.TabIndex = 5;
            // 
            // makeCallButton
            // 
            this.makeCallButton.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Image;
            this.makeCallButton.BackImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.MakeCall_28x28;
            this.makeCallButton.DragSize = new System.Drawing.Size(4, 4);
            this.makeCallButton.DropDownArrowColor = System.Drawing.Color.Black;
            this.makeCallButton.Location = new System.Drawing.Point(389, 8);
            this.makeCallButton.Name = "makeCallButton";
            this.makeCallButton.Size = new System.Drawing.Size(28, 28);
            this.makeCallButton.TabIndex = 7;
            this.makeCallButton.Visible = false;
            this.makeCallButton.Click += new System.EventHandler(this.makeCallButton_Click);
            this.makeCallButton.MouseLeave += new System.EventHandler(this.makeCallButton_MouseLeave);
            this.makeCallButton.MouseHover += new System.EventHandler(this.makeCallButton_MouseHover);
            // 
            // SearchLabel
            // 
            this.SearchLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.SearchLabel.AutoSize = true;
            this.SearchLabel.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.SearchLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SearchLabel.ForeColor = System.Drawing.Color.Gray;
            this.SearchLabel.Location = new System.Drawing.Point(6, 11);
            this.SearchLabel.Margin = new System.Windows.Forms.Padding(0);
            this.SearchLabel.Name = "SearchLabel";
            this.SearchLabel.Size = new System.Drawing.Size(57, 21);
            this.SearchLabel.TabIndex = 5;
            this.SearchLabel.Text = "Search";
            this.SearchLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.SearchLabel.Click += new System.EventHandler(this.SearchText_Click);
            this.SearchLabel.MouseHover += new System.EventHandler(this.SearchText_Click);
            // 
            // SearchText
            // 
            this.SearchText.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.SearchText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SearchText.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.SearchText.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SearchText.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SearchText.Location = new System.Drawing.Point(5, 11);
            this.SearchText.Margin = new System.Windows.Forms.Padding(0);
            this.SearchText.MaximumSize = new System.Drawing.Size(362, 23);
            this.SearchText.MinimumSize = new System.Drawing.Size(362, 23);
            this.SearchText.Multiline = true;
            this.SearchText.Name = "SearchText";
            this.SearchText.Size = new System.Drawing.Size(362, 23);
            this.SearchText.TabIndex = 0;
            this.SearchText.WordWrap = false;
            this.SearchText.TextChanged += new System.EventHandler(this.SearchText_TextChanged);
            this.SearchText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SearchText_KeyDown);
            // 
            // SearchClean
            // 
            this.SearchClean.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.SearchClean.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SearchClean.Image = global::Siemens.OptiClient.PhoneControls.Properties.Resources.Button_Close;
            this.SearchClean.Location = new System.Drawing.Point(369, 15);
            this.SearchClean.Name = "SearchClean";
            this.SearchClean.Size = new System.Drawing.Size(14, 14);
            this.SearchClean.TabIndex = 4;
            this.SearchClean.TabStop = false;
            this.SearchClean.Click += new System.EventHandler(this.SearchClean_Click);
            this.SearchClean.MouseEnter += new System.EventHandler(this.SearchClean_MouseEnter);
            this.SearchClean.MouseLeave += new System.EventHandler(this.SearchClean_MouseLeave);
            this.SearchClean.MouseHover += new System.EventHandler(this.SearchClean_MouseEnter);
            // 
            // pictureSearch
            // 
            this.pictureSearch.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.SearchPicture;
            this.pictureSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureSearch.Location = new System.Drawing.Point(0, 0);
            this.pictureSearch.Margin = new System.Windows.Forms.Padding(0);
            this.pictureSearch.Name = "pictureSearch";
            this.pictureSearch.Size = new System.Drawing.Size(420, 42);
            this.pictureSearch.TabIndex = 6;
            this.pictureSearch.TabStop = false;
            // 
            // ContactsSearch2
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.ClientSize = new System.Drawing.Size(420, 89);
            this.Controls.Add(this.SearchTop);
            this.Controls.Add(this.SearchResult);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ContactsSearch2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Directory Search";
            this.Deactivate += new System.EventHandler(this.SearchForContact_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ContactsSearch2_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ContactsSearch2_FormClosed);
            this.Load += new System.EventHandler(this.ContactsSearch2_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SearchForContact_Paint);
            this.SearchTop.ResumeLayout(false);
            this.SearchTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SearchClean)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSearch)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Siemens.OptiClient.Forms.Panel SearchResult;
        private System.Windows.Forms.Panel SearchTop;
        private System.Windows.Forms.TextBox SearchText;
        private System.Windows.Forms.PictureBox SearchClean;
        private System.Windows.Forms.Label SearchLabel;
        private Siemens.OptiClient.Forms.Picturebox pictureSearch;
        private Siemens.OptiClient.Forms.Button makeCallButton;
    }
}
