namespace Siemens.OptiClient.Windows.Controls.BarControl
{
    partial class MultiVideos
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
            this.labelTileBaseLayout = new Siemens.Windows.Forms.NewButton();
            this.pictureboxTileBasedLayout = new Forms.Picturebox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxTileBasedLayout)).BeginInit();
            this.SuspendLayout();
            // 
            // labelTileBaseLayout
            // 
            this.labelTileBaseLayout.AutoSize = true;
            this.labelTileBaseLayout.BackColor = System.Drawing.Color.Transparent;
            this.labelTileBaseLayout.DisableAccessibility = false;
            this.labelTileBaseLayout.FlatAppearance.BorderSize = 0;
            this.labelTileBaseLayout.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.labelTileBaseLayout.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.labelTileBaseLayout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelTileBaseLayout.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelTileBaseLayout.Location = new System.Drawing.Point(20, 0);
            this.labelTileBaseLayout.MinimumSize = new System.Drawing.Size(147, 29);
            this.labelTileBaseLayout.Name = "labelTileBaseLayout";
            this.labelTileBaseLayout.OriginalImage = null;
            this.labelTileBaseLayout.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.labelTileBaseLayout.Size = new System.Drawing.Size(147, 29);
            this.labelTileBaseLayout.TabIndex = 0;
            this.labelTileBaseLayout.Text = "Tile-based layout";
            this.labelTileBaseLayout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelTileBaseLayout.UseVisualStyleBackColor = false;
            this.labelTileBaseLayout.Click += new System.EventHandler(this.labelTileBaseLayout_Click);
            this.labelTileBaseLayout.MouseLeave += new System.EventHandler(this.labelTileBaseLayout_MouseLeave);
            this.labelTileBaseLayout.MouseHover += new System.EventHandler(this.labelTileBaseLayout_MouseHover);
            // 
            // pictureboxTileBasedLayout
            // 
            this.pictureboxTileBasedLayout.Image = Properties.Resources.tileBasedLayout;
            this.pictureboxTileBasedLayout.Location = new System.Drawing.Point(3, 6);
            this.pictureboxTileBasedLayout.Name = "pictureboxTileBasedLayout";
            this.pictureboxTileBasedLayout.Size = new System.Drawing.Size(17, 17);
            this.pictureboxTileBasedLayout.TabIndex = 2;
            this.pictureboxTileBasedLayout.TabStop = false;
            this.pictureboxTileBasedLayout.Click += new System.EventHandler(this.labelTileBaseLayout_Click);
            this.pictureboxTileBasedLayout.MouseLeave += new System.EventHandler(this.labelTileBaseLayout_MouseLeave);
            this.pictureboxTileBasedLayout.MouseHover += new System.EventHandler(this.labelTileBaseLayout_MouseHover);
            // 
            // MultiVideos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pictureboxTileBasedLayout);
            this.Controls.Add(this.labelTileBaseLayout);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimumSize = new System.Drawing.Size(150, 29);
            this.Name = "MultiVideos";
            this.Size = new System.Drawing.Size(170, 33);
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxTileBasedLayout)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
                        
        #endregion

        private Siemens.Windows.Forms.NewButton labelTileBaseLayout;
        private Forms.Picturebox pictureboxTileBasedLayout;
    }
}
