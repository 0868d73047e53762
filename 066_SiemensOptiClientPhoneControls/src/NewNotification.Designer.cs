namespace Siemens.OptiClient.PhoneControls
{
    partial class NewNotification
    {
        private System.ComponentModel.IContainer components = null;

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
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelText1 = new System.Windows.Forms.Label();
            this.labelText2 = new System.Windows.Forms.Label();
            this.labelDateTime = new System.Windows.Forms.Label();
            this.panelToast = new System.Windows.Forms.Panel();
            this.pictureboxRedirectMediaType = new Siemens.OptiClient.Forms.Picturebox();
            this.labelForChat = new System.Windows.Forms.Label();
            this.pictureBoxImage = new System.Windows.Forms.PictureBox();
            this.pictureBoxClose = new System.Windows.Forms.PictureBox();
            this.panelToast.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxRedirectMediaType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.ForeColor = System.Drawing.Color.DarkGray;
            this.labelTitle.Location = new System.Drawing.Point(61, 14);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(29, 13);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Title";
            this.labelTitle.MouseLeave += new System.EventHandler(this.NewNotification_MouseLeave);
            this.labelTitle.MouseHover += new System.EventHandler(this.NewNotification_MouseHover);
            // 
            // labelText1
            // 
            this.labelText1.BackColor = System.Drawing.Color.Transparent;
            this.labelText1.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, System.Drawing.FontStyle.Bold);
            this.labelText1.ForeColor = System.Drawing.Color.White;
            this.labelText1.Location = new System.Drawing.Point(61, 27);
            this.labelText1.Name = "labelText1";
            this.labelText1.Size = new System.Drawing.Size(200, 20);
            this.labelText1.TabIndex = 2;
            this.labelText1.Text = "labelText1";
            this.labelText1.MouseLeave += new System.EventHandler(this.NewNotification_MouseLeave);
            this.labelText1.MouseHover += new System.EventHandler(this.NewNotification_MouseHover);
            // 
            // labelText2
            // 
            this.labelText2.BackColor = System.Drawing.Color.Transparent;
            this.labelText2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelText2.ForeColor = System.Drawing.Color.DarkGray;
            this.labelText2.Location = new System.Drawing.Point(65, 45);
            this.labelText2.Name = "labelText2";
            this.labelText2.Size = new System.Drawing.Size(200, 20);
            this.labelText2.TabIndex = 3;
            this.labelText2.Text = "labelText2";
            this.labelText2.MouseLeave += new System.EventHandler(this.NewNotification_MouseLeave);
            this.labelText2.MouseHover += new System.EventHandler(this.NewNotification_MouseHover);
            // 
            // labelDateTime
            // 
            this.labelDateTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDateTime.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDateTime.ForeColor = System.Drawing.Color.White;
            this.labelDateTime.Location = new System.Drawing.Point(313, 9);
            this.labelDateTime.Margin = new System.Windows.Forms.Padding(0);
            this.labelDateTime.Name = "labelDateTime";
            this.labelDateTime.Size = new System.Drawing.Size(70, 26);
            this.labelDateTime.TabIndex = 5;
            this.labelDateTime.Text = "labelDate";
            this.labelDateTime.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelDateTime.MouseLeave += new System.EventHandler(this.NewNotification_MouseLeave);
            this.labelDateTime.MouseHover += new System.EventHandler(this.NewNotification_MouseHover);
            // 
            // panelToast
            // 
            this.panelToast.Controls.Add(this.pictureboxRedirectMediaType);
            this.panelToast.Controls.Add(this.labelText1);
            this.panelToast.Controls.Add(this.labelText2);
            this.panelToast.Controls.Add(this.labelForChat);
            this.panelToast.Controls.Add(this.labelTitle);
            this.panelToast.Controls.Add(this.pictureBoxImage);
            this.panelToast.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(61)))), ((int)(((byte)(66)))));
            this.panelToast.Location = new System.Drawing.Point(22, 0);
            this.panelToast.Name = "panelToast";
            this.panelToast.Size = new System.Drawing.Size(280, 109);
            this.panelToast.TabIndex = 6;
            this.panelToast.MouseLeave += new System.EventHandler(this.NewNotification_MouseLeave);
            this.panelToast.MouseHover += new System.EventHandler(this.NewNotification_MouseHover);
            // 
            // pictureboxRedirectMediaType
            // 
            this.pictureboxRedirectMediaType.Image = global::Siemens.OptiClient.PhoneControls.Properties.Resources.voicemail_menu;
            this.pictureboxRedirectMediaType.Location = new System.Drawing.Point(74, 61);
            this.pictureboxRedirectMediaType.Name = "pictureboxRedirectMediaType";
            this.pictureboxRedirectMediaType.Size = new System.Drawing.Size(26, 16);
            this.pictureboxRedirectMediaType.TabIndex = 5;
            this.pictureboxRedirectMediaType.TabStop = false;
            this.pictureboxRedirectMediaType.Visible = false;
            // 
            // labelForChat
            // 
            this.labelForChat.BackColor = System.Drawing.Color.Transparent;
            this.labelForChat.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelForChat.ForeColor = System.Drawing.Color.DarkGray;
            this.labelForChat.Location = new System.Drawing.Point(61, 47);
            this.labelForChat.Margin = new System.Windows.Forms.Padding(0);
            this.labelForChat.Name = "labelForChat";
            this.labelForChat.Size = new System.Drawing.Size(200, 20);
            this.labelForChat.TabIndex = 4;
            this.labelForChat.Visible = false;
            // 
            // pictureBoxImage
            // 
            this.pictureBoxImage.BackColor = System.Drawing.Color.White;
            this.pictureBoxImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxImage.Image = global::Siemens.OptiClient.PhoneControls.Properties.Resources.ExtendedView;
            this.pictureBoxImage.Location = new System.Drawing.Point(3, 14);
            this.pictureBoxImage.Name = "pictureBoxImage";
            this.pictureBoxImage.Size = new System.Drawing.Size(59, 59);
            this.pictureBoxImage.TabIndex = 1;
            this.pictureBoxImage.TabStop = false;
            this.pictureBoxImage.MouseLeave += new System.EventHandler(this.NewNotification_MouseLeave);
            this.pictureBoxImage.MouseHover += new System.EventHandler(this.NewNotification_MouseHover);
            // 
            // pictureBoxClose
            // 
            this.pictureBoxClose.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.CloseWindow;
            this.pictureBoxClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxClose.Location = new System.Drawing.Point(5, 44);
            this.pictureBoxClose.Name = "pictureBoxClose";
            this.pictureBoxClose.Size = new System.Drawing.Size(12, 12);
            this.pictureBoxClose.TabIndex = 4;
            this.pictureBoxClose.TabStop = false;
            this.pictureBoxClose.Visible = false;
            this.pictureBoxClose.Click += new System.EventHandler(this.pictureBoxClose_Click);
            // 
            // NewNotification
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(51)))), ((int)(((byte)(56)))));
            this.Controls.Add(this.panelToast);
            this.Controls.Add(this.labelDateTime);
            this.Controls.Add(this.pictureBoxClose);
            this.Name = "NewNotification";
            this.Size = new System.Drawing.Size(385, 109);
            this.MouseLeave += new System.EventHandler(this.NewNotification_MouseLeave);
            this.MouseHover += new System.EventHandler(this.NewNotification_MouseHover);
            this.panelToast.ResumeLayout(false);
            this.panelToast.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxRedirectMediaType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.PictureBox pictureBoxImage;
        private System.Windows.Forms.Label labelText1;
        private System.Windows.Forms.Label labelText2;
        private System.Windows.Forms.PictureBox pictureBoxClose;
        private System.Windows.Forms.Label labelDateTime;
        private System.Windows.Forms.Panel panelToast;
        private System.Windows.Forms.Label labelForChat;
        private Siemens.OptiClient.Forms.Picturebox pictureboxRedirectMediaType;
    }
}
