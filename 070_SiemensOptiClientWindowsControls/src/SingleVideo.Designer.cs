namespace Siemens.OptiClient.Windows.Controls.BarControl
{
    partial class SingleVideo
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
            this.labelSingleLayout = new Siemens.Windows.Forms.NewButton();
            this.pictureboxSingleLayout = new Siemens.OptiClient.Forms.Picturebox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxSingleLayout)).BeginInit();
            this.SuspendLayout();
            // 
            // labelSingleLayout
            // 
            this.labelSingleLayout.AutoSize = true;
            this.labelSingleLayout.BackColor = System.Drawing.Color.Transparent;
            this.labelSingleLayout.DisableAccessibility = false;
            this.labelSingleLayout.FlatAppearance.BorderSize = 0;
            this.labelSingleLayout.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.labelSingleLayout.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.labelSingleLayout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelSingleLayout.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelSingleLayout.Location = new System.Drawing.Point(20, 0);
            this.labelSingleLayout.MinimumSize = new System.Drawing.Size(147, 29);
            this.labelSingleLayout.Name = "labelSingleLayout";
            this.labelSingleLayout.OriginalImage = null;
            this.labelSingleLayout.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.labelSingleLayout.Size = new System.Drawing.Size(147, 29);
            this.labelSingleLayout.TabIndex = 0;
            this.labelSingleLayout.Text = "Single layout";
            this.labelSingleLayout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelSingleLayout.UseVisualStyleBackColor = false;
            this.labelSingleLayout.Click += new System.EventHandler(this.labelSingleLayout_Click);
            this.labelSingleLayout.MouseLeave += new System.EventHandler(this.labelSingleLayout_MouseLeave);
            this.labelSingleLayout.MouseHover += new System.EventHandler(this.labelSingleLayout_MouseHover);
            // 
            // pictureboxSingleLayout
            // 
            this.pictureboxSingleLayout.Image = Properties.Resources.singleLayout;
            this.pictureboxSingleLayout.Location = new System.Drawing.Point(3, 6);
            this.pictureboxSingleLayout.Name = "pictureboxSingleLayout";
            this.pictureboxSingleLayout.Size = new System.Drawing.Size(17, 17);
            this.pictureboxSingleLayout.TabIndex = 2;
            this.pictureboxSingleLayout.TabStop = false;
            this.pictureboxSingleLayout.Click += new System.EventHandler(this.labelSingleLayout_Click);
            this.pictureboxSingleLayout.MouseLeave += new System.EventHandler(this.labelSingleLayout_MouseLeave);
            this.pictureboxSingleLayout.MouseHover += new System.EventHandler(this.labelSingleLayout_MouseHover);
            // 
            // SingleVideo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pictureboxSingleLayout);
            this.Controls.Add(this.labelSingleLayout);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimumSize = new System.Drawing.Size(150, 29);
            this.Name = "SingleVideo";
            this.Size = new System.Drawing.Size(170, 32);
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxSingleLayout)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Siemens.Windows.Forms.NewButton labelSingleLayout;
        private Siemens.OptiClient.Forms.Picturebox pictureboxSingleLayout;
    }
}
