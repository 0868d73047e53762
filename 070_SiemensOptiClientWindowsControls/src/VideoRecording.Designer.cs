namespace Siemens.OptiClient.Windows.Controls.BarControl
{
    partial class VideoRecording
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
            this.labelVideoRecording = new Siemens.Windows.Forms.NewButton();
            this.pictureboxRecording = new Siemens.OptiClient.Forms.Picturebox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxRecording)).BeginInit();
            this.SuspendLayout();
            // 
            // labelVideoRecording
            // 
            this.labelVideoRecording.AutoSize = true;
            this.labelVideoRecording.BackColor = System.Drawing.Color.Transparent;
            this.labelVideoRecording.DisableAccessibility = false;
            this.labelVideoRecording.FlatAppearance.BorderSize = 0;
            this.labelVideoRecording.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.labelVideoRecording.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.labelVideoRecording.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelVideoRecording.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelVideoRecording.Location = new System.Drawing.Point(20, 0);
            this.labelVideoRecording.MinimumSize = new System.Drawing.Size(147, 29);
            this.labelVideoRecording.Name = "labelVideoRecording";
            this.labelVideoRecording.OriginalImage = null;
            this.labelVideoRecording.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.labelVideoRecording.Size = new System.Drawing.Size(147, 29);
            this.labelVideoRecording.TabIndex = 0;
            this.labelVideoRecording.Text = "Video Recording";
            this.labelVideoRecording.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelVideoRecording.UseVisualStyleBackColor = false;
            this.labelVideoRecording.Click += new System.EventHandler(this.labelVideoRecording_Click);
            this.labelVideoRecording.MouseLeave += new System.EventHandler(this.labelVideoRecording_MouseLeave);
            this.labelVideoRecording.MouseHover += new System.EventHandler(this.labelVideoRecording_MouseHover);
            // 
            // pictureboxRecording
            // 
            this.pictureboxRecording.Image = Properties.Resources.recording;
            this.pictureboxRecording.Location = new System.Drawing.Point(3, 6);
            this.pictureboxRecording.Name = "pictureboxRecording";
            this.pictureboxRecording.Size = new System.Drawing.Size(17, 17);
            this.pictureboxRecording.TabIndex = 2;
            this.pictureboxRecording.TabStop = false;
            this.pictureboxRecording.Click += new System.EventHandler(this.labelVideoRecording_Click);
            this.pictureboxRecording.MouseLeave += new System.EventHandler(this.labelVideoRecording_MouseLeave);
            this.pictureboxRecording.MouseHover += new System.EventHandler(this.labelVideoRecording_MouseHover);
            // 
            // VideoRecording
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pictureboxRecording);
            this.Controls.Add(this.labelVideoRecording);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimumSize = new System.Drawing.Size(150, 29);
            this.Name = "VideoRecording";
            this.Size = new System.Drawing.Size(170, 33);
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxRecording)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Siemens.Windows.Forms.NewButton labelVideoRecording;
        private Siemens.OptiClient.Forms.Picturebox pictureboxRecording;
    }
}
