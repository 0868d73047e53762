namespace Siemens.OptiClient.Windows.Controls.BarControl
{
    partial class VideoInfo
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelVideoInfo = new Siemens.Windows.Forms.NewButton();
            this.pictureboxVideoInfo = new Siemens.OptiClient.Forms.Picturebox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxVideoInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // labelVideoInfo
            // 
            this.labelVideoInfo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelVideoInfo.AutoSize = true;
            this.labelVideoInfo.BackColor = System.Drawing.Color.Transparent;
            this.labelVideoInfo.DisableAccessibility = false;
            this.labelVideoInfo.FlatAppearance.BorderSize = 0;
            this.labelVideoInfo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.labelVideoInfo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.labelVideoInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelVideoInfo.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelVideoInfo.Location = new System.Drawing.Point(20, 0);
            this.labelVideoInfo.MinimumSize = new System.Drawing.Size(147, 29);
            this.labelVideoInfo.Name = "labelVideoInfo";
            this.labelVideoInfo.OriginalImage = null;
            this.labelVideoInfo.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.labelVideoInfo.Size = new System.Drawing.Size(147, 29);
            this.labelVideoInfo.TabIndex = 0;
            this.labelVideoInfo.Text = "Video Info";
            this.labelVideoInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelVideoInfo.UseVisualStyleBackColor = false;
            this.labelVideoInfo.Click += new System.EventHandler(this.labelVideoInfo_Click);
            this.labelVideoInfo.MouseLeave += new System.EventHandler(this.labelVideoInfo_MouseLeave);
            this.labelVideoInfo.MouseHover += new System.EventHandler(this.labelVideoInfo_MouseHover);
            // 
            // pictureboxVideoInfo
            // 
            this.pictureboxVideoInfo.Image = global::Siemens.OptiClient.Windows.Properties.Resources.videoInfo;
            this.pictureboxVideoInfo.Location = new System.Drawing.Point(3, 6);
            this.pictureboxVideoInfo.Name = "pictureboxVideoInfo";
            this.pictureboxVideoInfo.Size = new System.Drawing.Size(17, 17);
            this.pictureboxVideoInfo.TabIndex = 1;
            this.pictureboxVideoInfo.TabStop = false;
            this.pictureboxVideoInfo.Click += new System.EventHandler(this.labelVideoInfo_Click);
            this.pictureboxVideoInfo.MouseLeave += new System.EventHandler(this.labelVideoInfo_MouseLeave);
            this.pictureboxVideoInfo.MouseHover += new System.EventHandler(this.labelVideoInfo_MouseHover);
            // 
            // VideoInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pictureboxVideoInfo);
            this.Controls.Add(this.labelVideoInfo);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimumSize = new System.Drawing.Size(150, 29);
            this.Name = "VideoInfo";
            this.Size = new System.Drawing.Size(153, 32);
            this.MouseLeave += new System.EventHandler(this.ConferenceInfo_MouseLeave);
            this.MouseHover += new System.EventHandler(this.ConferenceInfo_MouseHover);
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxVideoInfo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Siemens.Windows.Forms.NewButton labelVideoInfo;
        private Siemens.OptiClient.Forms.Picturebox pictureboxVideoInfo;
    }
}
