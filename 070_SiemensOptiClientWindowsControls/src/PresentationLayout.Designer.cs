namespace Siemens.OptiClient.Windows.Controls.BarControl
{
    partial class PresentationLayout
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
            this.labelPresentationLayout = new Siemens.Windows.Forms.NewButton();
            this.pictureboxPresentationLayout = new Siemens.OptiClient.Forms.Picturebox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxPresentationLayout)).BeginInit();
            this.SuspendLayout();
            // 
            // labelPresentationLayout
            // 
            this.labelPresentationLayout.AutoSize = true;
            this.labelPresentationLayout.BackColor = System.Drawing.Color.Transparent;
            this.labelPresentationLayout.DisableAccessibility = false;
            this.labelPresentationLayout.FlatAppearance.BorderSize = 0;
            this.labelPresentationLayout.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.labelPresentationLayout.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.labelPresentationLayout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelPresentationLayout.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelPresentationLayout.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPresentationLayout.Location = new System.Drawing.Point(20, 0);
            this.labelPresentationLayout.MinimumSize = new System.Drawing.Size(147, 29);
            this.labelPresentationLayout.Name = "labelPresentationLayout";
            this.labelPresentationLayout.OriginalImage = null;
            this.labelPresentationLayout.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.labelPresentationLayout.Size = new System.Drawing.Size(147, 29);
            this.labelPresentationLayout.TabIndex = 0;
            this.labelPresentationLayout.Text = "Presentation layout";
            this.labelPresentationLayout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPresentationLayout.UseVisualStyleBackColor = false;
            this.labelPresentationLayout.Click += new System.EventHandler(this.labelSingleLayout_Click);
            this.labelPresentationLayout.MouseLeave += new System.EventHandler(this.labelSingleLayout_MouseLeave);
            this.labelPresentationLayout.MouseHover += new System.EventHandler(this.labelSingleLayout_MouseHover);
            // 
            // pictureboxPresentationLayout
            //            
            this.pictureboxPresentationLayout.Image = global::Siemens.OptiClient.Windows.Properties.Resources.presentationLayout;
            this.pictureboxPresentationLayout.Location = new System.Drawing.Point(3, 6);
            this.pictureboxPresentationLayout.Name = "pictureboxPresentationLayout";
            this.pictureboxPresentationLayout.Size = new System.Drawing.Size(17, 17);
            this.pictureboxPresentationLayout.TabIndex = 2;
            this.pictureboxPresentationLayout.TabStop = false;
            this.pictureboxPresentationLayout.Click += new System.EventHandler(this.labelSingleLayout_Click);
            this.pictureboxPresentationLayout.MouseLeave += new System.EventHandler(this.labelSingleLayout_MouseLeave);
            this.pictureboxPresentationLayout.MouseHover += new System.EventHandler(this.labelSingleLayout_MouseHover);
            //
            //PresentationLayout
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pictureboxPresentationLayout);
            this.Controls.Add(this.labelPresentationLayout);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Location = new System.Drawing.Point(20, 0);
            this.MinimumSize = new System.Drawing.Size(150, 29);
            this.Name = "PresentationLayout";
            this.Size = new System.Drawing.Size(170, 32);
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxPresentationLayout)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private Siemens.Windows.Forms.NewButton labelPresentationLayout;
        private Siemens.OptiClient.Forms.Picturebox pictureboxPresentationLayout;
    }
}
