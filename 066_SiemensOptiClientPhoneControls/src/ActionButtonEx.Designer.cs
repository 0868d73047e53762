namespace Siemens.OptiClient.PhoneControls
{
    partial class ActionButtonEx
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
            this.pictureLeft = new System.Windows.Forms.PictureBox();
            this.pictureRight = new System.Windows.Forms.PictureBox();
            this.separator = new System.Windows.Forms.Panel();
            this.ActionName = new Siemens.Windows.Forms.NewButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureRight)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureLeft
            // 
            this.pictureLeft.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.pictureLeft.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.PresenceStateUnavailable_NoBorder;
            this.pictureLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureLeft.Location = new System.Drawing.Point(2, 3);
            this.pictureLeft.Margin = new System.Windows.Forms.Padding(0);
            this.pictureLeft.Name = "pictureLeft";
            this.pictureLeft.Size = new System.Drawing.Size(26, 26);
            this.pictureLeft.TabIndex = 1;
            this.pictureLeft.TabStop = false;
            this.pictureLeft.Click += new System.EventHandler(this.UserButton_Click);
            this.pictureLeft.MouseEnter += new System.EventHandler(this.UserButton_MouseHover);
            this.pictureLeft.MouseLeave += new System.EventHandler(this.UserButton_MouseLeave);
            this.pictureLeft.MouseHover += new System.EventHandler(this.UserButton_MouseHover);
            // 
            // pictureRight
            // 
            this.pictureRight.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.pictureRight.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.checked2;
            this.pictureRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureRight.Location = new System.Drawing.Point(178, 5);
            this.pictureRight.Margin = new System.Windows.Forms.Padding(0);
            this.pictureRight.MinimumSize = new System.Drawing.Size(20, 20);
            this.pictureRight.Name = "pictureRight";
            this.pictureRight.Size = new System.Drawing.Size(20, 20);
            this.pictureRight.TabIndex = 2;
            this.pictureRight.TabStop = false;
            this.pictureRight.Visible = false;
            this.pictureRight.Click += new System.EventHandler(this.UserButton_Click);
            this.pictureRight.MouseEnter += new System.EventHandler(this.UserButton_MouseHover);
            this.pictureRight.MouseLeave += new System.EventHandler(this.UserButton_MouseLeave);
            this.pictureRight.MouseHover += new System.EventHandler(this.UserButton_MouseHover);
            // 
            // separator
            // 
            this.separator.BackColor = System.Drawing.Color.LightGray;
            this.separator.Location = new System.Drawing.Point(4, 0);
            this.separator.Name = "separator";
            this.separator.Size = new System.Drawing.Size(192, 1);
            this.separator.TabIndex = 3;
            // 
            // ActionName
            // 
            this.ActionName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ActionName.AutoSize = true;
            this.ActionName.BackColor = System.Drawing.Color.Transparent;
            this.ActionName.DisableAccessibility = false;
            this.ActionName.FlatAppearance.BorderSize = 0;
            this.ActionName.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.ActionName.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.ActionName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ActionName.Font = new System.Drawing.Font("Segoe UI", 9.25F);
            this.ActionName.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ActionName.Location = new System.Drawing.Point(0, 0);
            this.ActionName.Margin = new System.Windows.Forms.Padding(0);
            this.ActionName.MinimumSize = new System.Drawing.Size(0, 30);
            this.ActionName.Name = "ActionName";
            this.ActionName.OriginalImage = null;
            this.ActionName.Padding = new System.Windows.Forms.Padding(33, 0, 22, 0);
            this.ActionName.Size = new System.Drawing.Size(200, 30);
            this.ActionName.TabIndex = 0;
            this.ActionName.Text = "ActionName";
            this.ActionName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ActionName.UseVisualStyleBackColor = false;
            this.ActionName.Click += new System.EventHandler(this.UserButton_Click);
            this.ActionName.MouseEnter += new System.EventHandler(this.UserButton_MouseHover);
            this.ActionName.MouseLeave += new System.EventHandler(this.UserButton_MouseLeave);
            this.ActionName.MouseHover += new System.EventHandler(this.UserButton_MouseHover);
            // 
            // ActionButtonEx
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pictureRight);
            this.Controls.Add(this.separator);
            this.Controls.Add(this.pictureLeft);
            this.Controls.Add(this.ActionName);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(0, 30);
            this.Name = "ActionButtonEx";
            this.Size = new System.Drawing.Size(200, 30);
            this.Click += new System.EventHandler(this.UserButton_Click);
            this.MouseEnter += new System.EventHandler(this.UserButton_MouseHover);
            this.MouseLeave += new System.EventHandler(this.UserButton_MouseLeave);
            this.MouseHover += new System.EventHandler(this.UserButton_MouseHover);
            ((System.ComponentModel.ISupportInitialize)(this.pictureLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureRight)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Siemens.Windows.Forms.NewButton ActionName;

        private System.Windows.Forms.PictureBox pictureLeft;
        private System.Windows.Forms.PictureBox pictureRight;
        private System.Windows.Forms.Panel separator;
    }
}
