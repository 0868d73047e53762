namespace Siemens.OptiClient.PhoneControls
{
    partial class ManagementGroupTeamButton
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lbCount = new System.Windows.Forms.Label();
            this.lbName = new Siemens.Windows.Forms.NewButton();
            this.pShow = new System.Windows.Forms.PictureBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pShow)).BeginInit();
            this.SuspendLayout();
            // 
            // lbCount
            // 
            this.lbCount.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbCount.BackColor = System.Drawing.Color.Transparent;
            this.lbCount.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbCount.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.lbCount.ForeColor = System.Drawing.Color.Gray;
            this.lbCount.Location = new System.Drawing.Point(248, 0);
            this.lbCount.Margin = new System.Windows.Forms.Padding(0);
            this.lbCount.Name = "lbCount";
            this.lbCount.Size = new System.Drawing.Size(52, 23);
            this.lbCount.TabIndex = 10;
            this.lbCount.Text = "(0)";
            this.lbCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbCount.Click += new System.EventHandler(this.ManagementGroupTeamButton_Click);
            this.lbCount.MouseEnter += new System.EventHandler(this.ManagementGroupTeamButton_MouseHover);
            this.lbCount.MouseLeave += new System.EventHandler(this.ManagementGroupTeamButton_MouseLeave);
            this.lbCount.MouseHover += new System.EventHandler(this.ManagementGroupTeamButton_MouseHover);
            // 
            // lbName
            // 
            this.lbName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lbName.AutoEllipsis = true;
            this.lbName.BackColor = System.Drawing.Color.Transparent;
            this.lbName.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbName.DisableAccessibility = false;
            this.lbName.FlatAppearance.BorderSize = 0;
            this.lbName.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.lbName.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.lbName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbName.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.lbName.ForeColor = System.Drawing.Color.Gray;
            this.lbName.Location = new System.Drawing.Point(27, 0);
            this.lbName.Margin = new System.Windows.Forms.Padding(0);
            this.lbName.Name = "lbName";
            this.lbName.OriginalImage = null;
            this.lbName.Size = new System.Drawing.Size(221, 26);
            this.lbName.TabIndex = 9;
            this.lbName.Text = "name";
            this.lbName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbName.UseVisualStyleBackColor = false;
            this.lbName.Click += new System.EventHandler(this.ManagementGroupTeamButton_Click);
            this.lbName.MouseEnter += new System.EventHandler(this.ManagementGroupTeamButton_MouseHover);
            this.lbName.MouseLeave += new System.EventHandler(this.ManagementGroupTeamButton_MouseLeave);
            this.lbName.MouseHover += new System.EventHandler(this.ManagementGroupTeamButton_MouseHover);
            // 
            // pShow
            // 
            this.pShow.BackColor = System.Drawing.Color.Transparent;
            this.pShow.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.groupTeamShow;
            this.pShow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pShow.Location = new System.Drawing.Point(4, 3);
            this.pShow.Name = "pShow";
            this.pShow.Size = new System.Drawing.Size(20, 20);
            this.pShow.TabIndex = 11;
            this.pShow.TabStop = false;
            this.pShow.Click += new System.EventHandler(this.pShow_Click);
            this.pShow.MouseEnter += new System.EventHandler(this.ManagementGroupTeamButton_MouseHover);
            this.pShow.MouseLeave += new System.EventHandler(this.ManagementGroupTeamButton_MouseLeave);
            this.pShow.MouseHover += new System.EventHandler(this.ManagementGroupTeamButton_MouseHover);
            // 
            // ManagementGroupTeamButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lbCount);
            this.Controls.Add(this.pShow);
            this.Controls.Add(this.lbName);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximumSize = new System.Drawing.Size(800, 26);
            this.Name = "ManagementGroupTeamButton";
            this.Size = new System.Drawing.Size(300, 26);
            this.Click += new System.EventHandler(this.ManagementGroupTeamButton_Click);
            this.MouseEnter += new System.EventHandler(this.ManagementGroupTeamButton_MouseHover);
            this.MouseLeave += new System.EventHandler(this.ManagementGroupTeamButton_MouseLeave);
            this.MouseHover += new System.EventHandler(this.ManagementGroupTeamButton_MouseHover);
            ((System.ComponentModel.ISupportInitialize)(this.pShow)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label lbCount;
        private Windows.Forms.NewButton lbName;
        private System.Windows.Forms.PictureBox pShow;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
