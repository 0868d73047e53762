namespace Siemens.OptiClient.Windows.Controls.BarControl
{
    partial class CameraPreview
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
            if (disposing && (components != null)) {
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
            this.pictureboxCameraPreview = new Siemens.OptiClient.Forms.Picturebox();
            this.labelCameraPreview = new Siemens.Windows.Forms.NewButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxCameraPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureboxCameraPreview
            // 
            this.pictureboxCameraPreview.Image = global::Siemens.OptiClient.Windows.Properties.Resources.refresh_VideoService_Preview;
            this.pictureboxCameraPreview.Location = new System.Drawing.Point(3, 6);
            this.pictureboxCameraPreview.Name = "pictureboxCameraPreview";
            this.pictureboxCameraPreview.Size = new System.Drawing.Size(17, 17);
            this.pictureboxCameraPreview.TabIndex = 2;
            this.pictureboxCameraPreview.TabStop = false;
            this.pictureboxCameraPreview.Click += new System.EventHandler(this.labelCameraPreview_Click);
            this.pictureboxCameraPreview.MouseLeave += new System.EventHandler(this.labelCameraPreview_MouseLeave);
            this.pictureboxCameraPreview.MouseHover += new System.EventHandler(this.labelCameraPreview_MouseHover);
            // 
            // labelCameraPreview
            // 
            this.labelCameraPreview.AutoSize = true;
            this.labelCameraPreview.BackColor = System.Drawing.Color.Transparent;
            this.labelCameraPreview.DisableAccessibility = false;
            this.labelCameraPreview.FlatAppearance.BorderSize = 0;
            this.labelCameraPreview.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.labelCameraPreview.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.labelCameraPreview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelCameraPreview.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelCameraPreview.Location = new System.Drawing.Point(20, 0);
            this.labelCameraPreview.MinimumSize = new System.Drawing.Size(147, 29);
            this.labelCameraPreview.Name = "labelCameraPreview";
            this.labelCameraPreview.OriginalImage = null;
            this.labelCameraPreview.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.labelCameraPreview.Size = new System.Drawing.Size(147, 29);
            this.labelCameraPreview.TabIndex = 0;
            this.labelCameraPreview.Text = "Camera Preview";
            this.labelCameraPreview.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelCameraPreview.UseVisualStyleBackColor = false;
            this.labelCameraPreview.Click += new System.EventHandler(this.labelCameraPreview_Click);
            this.labelCameraPreview.MouseLeave += new System.EventHandler(this.labelCameraPreview_MouseLeave);
            this.labelCameraPreview.MouseHover += new System.EventHandler(this.labelCameraPreview_MouseHover);
            // 
            // CameraPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pictureboxCameraPreview);
            this.Controls.Add(this.labelCameraPreview);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimumSize = new System.Drawing.Size(150, 29);
            this.Name = "CameraPreview";
            this.Size = new System.Drawing.Size(170, 32);
            this.MouseLeave += new System.EventHandler(this.CameraPreview_MouseLeave);
            this.MouseHover += new System.EventHandler(this.CameraPreview_MouseHover);
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxCameraPreview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Siemens.OptiClient.Forms.Picturebox pictureboxCameraPreview;
        private Siemens.Windows.Forms.NewButton labelCameraPreview;
    }
}
