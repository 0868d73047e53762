namespace Siemens.OptiClient.PhoneControls
{
    partial class UserContactEx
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contactCompany = new System.Windows.Forms.Label();
            this.contactNameFormat = new System.Windows.Forms.Label();
            this.tellMeWhenNotification = new System.Windows.Forms.PictureBox();
            this.UserPresence = new System.Windows.Forms.PictureBox();
            this.hamburger = new System.Windows.Forms.PictureBox();
            this.makeCall = new System.Windows.Forms.PictureBox();
            this.UserImage = new System.Windows.Forms.PictureBox();
            this.add2Board = new System.Windows.Forms.PictureBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panelHorizontalLine = new System.Windows.Forms.Panel();
            this.panelVerticalLine = new System.Windows.Forms.Panel();
            this.pictureboxMuted = new System.Windows.Forms.PictureBox();
            this.contactName = new System.Windows.Forms.Label();
            this.buttonNav = new Siemens.Windows.Forms.NewButton2();
            ((System.ComponentModel.ISupportInitialize)(this.tellMeWhenNotification)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UserPresence)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hamburger)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.makeCall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UserImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.add2Board)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxMuted)).BeginInit();
            this.SuspendLayout();
            // 
            // contactCompany
            // 
            this.contactCompany.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.contactCompany.AutoEllipsis = true;
            this.contactCompany.BackColor = System.Drawing.Color.Transparent;
            this.contactCompany.Cursor = System.Windows.Forms.Cursors.Hand;
            this.contactCompany.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contactCompany.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.contactCompany.Location = new System.Drawing.Point(2, 32);
            this.contactCompany.Name = "contactCompany";
            this.contactCompany.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.contactCompany.Size = new System.Drawing.Size(105, 18);
            this.contactCompany.TabIndex = 7;
            this.contactCompany.Text = "Company Name";
            this.contactCompany.MouseEnter += new System.EventHandler(this.UserButton_MouseHover);
            this.contactCompany.MouseLeave += new System.EventHandler(this.UserButton_MouseLeave);
            this.contactCompany.MouseHover += new System.EventHandler(this.UserButton_MouseHover);
            // 
            // contactNameFormat
            // 
            this.contactNameFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.contactNameFormat.AutoEllipsis = true;
            this.contactNameFormat.BackColor = System.Drawing.Color.Transparent;
            this.contactNameFormat.Cursor = System.Windows.Forms.Cursors.Hand;
            this.contactNameFormat.Enabled = false;
            this.contactNameFormat.Font = new System.Drawing.Font("Segoe UI", 10.25F, System.Drawing.FontStyle.Bold);
            this.contactNameFormat.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.contactNameFormat.Location = new System.Drawing.Point(50, 19);
            this.contactNameFormat.Name = "contactNameFormat";
            this.contactNameFormat.Size = new System.Drawing.Size(22, 18);
            this.contactNameFormat.TabIndex = 8;
            this.contactNameFormat.Visible = false;
            // 
            // tellMeWhenNotification
            // 
            this.tellMeWhenNotification.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tellMeWhenNotification.BackColor = System.Drawing.Color.Transparent;
            this.tellMeWhenNotification.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tellMeWhenNotification.Image = global::Siemens.OptiClient.PhoneControls.Properties.Resources.tmw;
            this.tellMeWhenNotification.Location = new System.Drawing.Point(11, 11);
            this.tellMeWhenNotification.Name = "tellMeWhenNotification";
            this.tellMeWhenNotification.Size = new System.Drawing.Size(20, 20);
            this.tellMeWhenNotification.TabIndex = 9;
            this.tellMeWhenNotification.TabStop = false;
            this.tellMeWhenNotification.Visible = false;
            this.tellMeWhenNotification.MouseEnter += new System.EventHandler(this.UserButton_MouseHover);
            this.tellMeWhenNotification.MouseLeave += new System.EventHandler(this.UserButton_MouseLeave);
            this.tellMeWhenNotification.MouseHover += new System.EventHandler(this.UserButton_MouseHover);
            // 
            // UserPresence
            // 
            this.UserPresence.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.UserPresence.BackColor = System.Drawing.Color.Transparent;
            this.UserPresence.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.PresenceStateOffline;
            this.UserPresence.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.UserPresence.Cursor = System.Windows.Forms.Cursors.Hand;
            this.UserPresence.Location = new System.Drawing.Point(29, 29);
            this.UserPresence.Name = "UserPresence";
            this.UserPresence.Size = new System.Drawing.Size(15, 15);
            this.UserPresence.TabIndex = 3;
            this.UserPresence.TabStop = false;
            this.UserPresence.MouseEnter += new System.EventHandler(this.UserButton_MouseHover);
            this.UserPresence.MouseLeave += new System.EventHandler(this.UserButton_MouseLeave);
            this.UserPresence.MouseHover += new System.EventHandler(this.UserButton_MouseHover);
            // 
            // hamburger
            // 
            this.hamburger.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hamburger.BackColor = System.Drawing.Color.Transparent;
            this.hamburger.Cursor = System.Windows.Forms.Cursors.Hand;
            this.hamburger.Image = global::Siemens.OptiClient.PhoneControls.Properties.Resources.Hamburger;
            this.hamburger.Location = new System.Drawing.Point(46, 10);
            this.hamburger.Margin = new System.Windows.Forms.Padding(0);
            this.hamburger.Name = "hamburger";
            this.hamburger.Size = new System.Drawing.Size(30, 30);
            this.hamburger.TabIndex = 6;
            this.hamburger.TabStop = false;
            this.hamburger.Click += new System.EventHandler(this.hamburger_Click);
            this.hamburger.MouseEnter += new System.EventHandler(this.UserButton_MouseHover);
            this.hamburger.MouseLeave += new System.EventHandler(this.UserButton_MouseLeave);
            this.hamburger.MouseHover += new System.EventHandler(this.UserButton_MouseHover);
            // 
            // makeCall
            // 
            this.makeCall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.makeCall.BackColor = System.Drawing.Color.Transparent;
            this.makeCall.Cursor = System.Windows.Forms.Cursors.Hand;
            this.makeCall.Image = global::Siemens.OptiClient.PhoneControls.Properties.Resources.makeCall;
            this.makeCall.Location = new System.Drawing.Point(17, 10);
            this.makeCall.Margin = new System.Windows.Forms.Padding(0);
            this.makeCall.Name = "makeCall";
            this.makeCall.Size = new System.Drawing.Size(30, 30);
            this.makeCall.TabIndex = 5;
            this.makeCall.TabStop = false;
            this.makeCall.Click += new System.EventHandler(this.makeCall_Click);
            this.makeCall.MouseEnter += new System.EventHandler(this.UserButton_MouseHover);
            this.makeCall.MouseLeave += new System.EventHandler(this.UserButton_MouseLeave);
            this.makeCall.MouseHover += new System.EventHandler(this.UserButton_MouseHover);
            // 
            // UserImage
            // 
            this.UserImage.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.UserImage.BackColor = System.Drawing.Color.Transparent;
            this.UserImage.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.defaultuser;
            this.UserImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.UserImage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.UserImage.Location = new System.Drawing.Point(9, 8);
            this.UserImage.Margin = new System.Windows.Forms.Padding(0);
            this.UserImage.Name = "UserImage";
            this.UserImage.Size = new System.Drawing.Size(42, 42);
            this.UserImage.TabIndex = 4;
            this.UserImage.TabStop = false;
            this.UserImage.Click += new System.EventHandler(this.contactName_Click);
            this.UserImage.MouseEnter += new System.EventHandler(this.UserButton_MouseHover);
            this.UserImage.MouseLeave += new System.EventHandler(this.UserButton_MouseLeave);
            this.UserImage.MouseHover += new System.EventHandler(this.UserButton_MouseHover);
            // 
            // add2Board
            // 
            this.add2Board.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.add2Board.BackColor = System.Drawing.Color.Transparent;
            this.add2Board.Cursor = System.Windows.Forms.Cursors.Hand;
            this.add2Board.Image = global::Siemens.OptiClient.PhoneControls.Properties.Resources.add2Board;
            this.add2Board.Location = new System.Drawing.Point(75, 10);
            this.add2Board.Margin = new System.Windows.Forms.Padding(0);
            this.add2Board.Name = "add2Board";
            this.add2Board.Size = new System.Drawing.Size(30, 30);
            this.add2Board.TabIndex = 10;
            this.add2Board.TabStop = false;
            this.add2Board.Click += new System.EventHandler(this.add2Board_Click);
            this.add2Board.MouseEnter += new System.EventHandler(this.UserButton_MouseHover);
            this.add2Board.MouseLeave += new System.EventHandler(this.UserButton_MouseLeave);
            this.add2Board.MouseHover += new System.EventHandler(this.UserButton_MouseHover);
            // 
            // panelHorizontalLine
            // 
            this.panelHorizontalLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.panelHorizontalLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelHorizontalLine.Location = new System.Drawing.Point(0, 59);
            this.panelHorizontalLine.Margin = new System.Windows.Forms.Padding(0);
            this.panelHorizontalLine.Name = "panelHorizontalLine";
            this.panelHorizontalLine.Size = new System.Drawing.Size(164, 1);
            this.panelHorizontalLine.TabIndex = 11;
            // 
            // panelVerticalLine
            // 
            this.panelVerticalLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelVerticalLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.panelVerticalLine.Location = new System.Drawing.Point(163, 0);
            this.panelVerticalLine.Margin = new System.Windows.Forms.Padding(0);
            this.panelVerticalLine.Name = "panelVerticalLine";
            this.panelVerticalLine.Size = new System.Drawing.Size(1, 59);
            this.panelVerticalLine.TabIndex = 12;
            // 
            // pictureboxMuted
            // 
            this.pictureboxMuted.BackColor = System.Drawing.Color.Transparent;
            this.pictureboxMuted.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.MyPhoneMuted;
            this.pictureboxMuted.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureboxMuted.Location = new System.Drawing.Point(10, 7);
            this.pictureboxMuted.Name = "pictureboxMuted";
            this.pictureboxMuted.Size = new System.Drawing.Size(25, 24);
            this.pictureboxMuted.TabIndex = 13;
            this.pictureboxMuted.TabStop = false;
            this.pictureboxMuted.Visible = false;
            // 
            // contactName
            // 
            this.contactName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.contactName.AutoEllipsis = true;
            this.contactName.BackColor = System.Drawing.Color.Transparent;
            this.contactName.Cursor = System.Windows.Forms.Cursors.Hand;
            this.contactName.Font = new System.Drawing.Font("Segoe UI", 10.25F, System.Drawing.FontStyle.Bold);
            this.contactName.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.contactName.Location = new System.Drawing.Point(54, 5);
            this.contactName.Margin = new System.Windows.Forms.Padding(0);
            this.contactName.Name = "contactName";
            this.contactName.Padding = new System.Windows.Forms.Padding(0, 10, 0, 10);
            this.contactName.Size = new System.Drawing.Size(105, 48);
            this.contactName.TabIndex = 0;
            this.contactName.Text = "contactName";
            this.contactName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.contactName.UseCompatibleTextRendering = true;
            this.contactName.Click += new System.EventHandler(this.contactName_Click);
            this.contactName.MouseEnter += new System.EventHandler(this.UserButton_MouseHover);
            this.contactName.MouseLeave += new System.EventHandler(this.UserButton_MouseLeave);
            this.contactName.MouseHover += new System.EventHandler(this.UserButton_MouseHover);
            // 
            // buttonNav
            // 
            this.buttonNav.AutoEllipsis = true;
            this.buttonNav.BackColor = System.Drawing.Color.Transparent;
            this.buttonNav.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonNav.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonNav.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonNav.FlatAppearance.BorderSize = 0;
            this.buttonNav.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonNav.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.buttonNav.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonNav.Font = new System.Drawing.Font("Segoe UI", 10.25F, System.Drawing.FontStyle.Bold);
            this.buttonNav.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.buttonNav.Location = new System.Drawing.Point(0, 0);
            this.buttonNav.Name = "buttonNav";
            this.buttonNav.OriginalImage = null;
            this.buttonNav.Padding = new System.Windows.Forms.Padding(0, 10, 0, 10);
            this.buttonNav.Size = new System.Drawing.Size(164, 60);
            this.buttonNav.TabIndex = 0;
            this.buttonNav.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonNav.UseCompatibleTextRendering = true;
            this.buttonNav.UseVisualStyleBackColor = false;
            this.buttonNav.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonNav_KeyDown);
            // 
            // UserContactEx
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.Controls.Add(this.pictureboxMuted);
            this.Controls.Add(this.contactName);
            this.Controls.Add(this.add2Board);
            this.Controls.Add(this.hamburger);
            this.Controls.Add(this.makeCall);
            this.Controls.Add(this.panelVerticalLine);
            this.Controls.Add(this.panelHorizontalLine);
            this.Controls.Add(this.tellMeWhenNotification);
            this.Controls.Add(this.UserPresence);
            this.Controls.Add(this.UserImage);
            this.Controls.Add(this.contactNameFormat);
            this.Controls.Add(this.contactCompany);
            this.Controls.Add(this.buttonNav);
            this.Name = "UserContactEx";
            this.Size = new System.Drawing.Size(164, 60);
            this.Load += new System.EventHandler(this.UserContactEx_Load);
            this.EnabledChanged += new System.EventHandler(this.UserContactEx_EnabledChanged);
            this.MouseEnter += new System.EventHandler(this.UserButton_MouseHover);
            this.MouseLeave += new System.EventHandler(this.UserButton_MouseLeave);
            this.MouseHover += new System.EventHandler(this.UserButton_MouseHover);
            ((System.ComponentModel.ISupportInitialize)(this.tellMeWhenNotification)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UserPresence)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hamburger)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.makeCall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UserImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.add2Board)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxMuted)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label contactName;
        private System.Windows.Forms.PictureBox UserPresence;
        private System.Windows.Forms.PictureBox UserImage;
        private System.Windows.Forms.PictureBox makeCall;
        private System.Windows.Forms.PictureBox hamburger;
        private System.Windows.Forms.Label contactCompany;
        private System.Windows.Forms.Label contactNameFormat;
        private System.Windows.Forms.PictureBox tellMeWhenNotification;
        private System.Windows.Forms.PictureBox add2Board;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Panel panelHorizontalLine;
        private System.Windows.Forms.Panel panelVerticalLine;
        private System.Windows.Forms.PictureBox pictureboxMuted;
        private Siemens.Windows.Forms.NewButton2 buttonNav;
    }
}
