namespace Siemens.OptiClient.PhoneControls
{
    partial class GroupTeamButton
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbCount = new System.Windows.Forms.Label();
            this.lbName = new Siemens.Windows.Forms.NewButton();
            this.pbCheck = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbCheck)).BeginInit();
            this.SuspendLayout();
            // 
            // lbCount
            // 
            this.lbCount.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbCount.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbCount.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbCount.ForeColor = System.Drawing.Color.Gray;
            this.lbCount.Location = new System.Drawing.Point(135, 2);
            this.lbCount.Margin = new System.Windows.Forms.Padding(0);
            this.lbCount.Name = "lbCount";
            this.lbCount.Size = new System.Drawing.Size(45, 20);
            this.lbCount.TabIndex = 10;
            this.lbCount.Text = "(0)";
            this.lbCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbCount.Click += new System.EventHandler(this.GroupTeamButton_Click);
            this.lbCount.MouseEnter += new System.EventHandler(this.GroupTeamButton_MouseHover);
            this.lbCount.MouseLeave += new System.EventHandler(this.GroupTeamButton_MouseLeave);
            this.lbCount.MouseHover += new System.EventHandler(this.GroupTeamButton_MouseHover);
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
            this.lbName.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbName.ForeColor = System.Drawing.Color.Gray;
            this.lbName.Location = new System.Drawing.Point(0, 0);
            this.lbName.Margin = new System.Windows.Forms.Padding(0);
            this.lbName.Name = "lbName";
            this.lbName.OriginalImage = null;
            this.lbName.Size = new System.Drawing.Size(135, 26);
            this.lbName.TabIndex = 9;
            this.lbName.Text = "name";
            this.lbName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbName.UseVisualStyleBackColor = false;
            this.lbName.Click += new System.EventHandler(this.GroupTeamButton_Click);
            this.lbName.MouseEnter += new System.EventHandler(this.GroupTeamButton_MouseHover);
            this.lbName.MouseLeave += new System.EventHandler(this.GroupTeamButton_MouseLeave);
            this.lbName.MouseHover += new System.EventHandler(this.GroupTeamButton_MouseHover);
            // 
            // pbCheck
            // 
            this.pbCheck.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.pbCheck.BackColor = System.Drawing.Color.Transparent;
            this.pbCheck.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbCheck.Image = global::Siemens.OptiClient.PhoneControls.Properties.Resources.Check;
            this.pbCheck.Location = new System.Drawing.Point(183, 7);
            this.pbCheck.Name = "pbCheck";
            this.pbCheck.Size = new System.Drawing.Size(14, 14);
            this.pbCheck.TabIndex = 8;
            this.pbCheck.TabStop = false;
            this.pbCheck.Visible = false;
            this.pbCheck.Click += new System.EventHandler(this.GroupTeamButton_Click);
            this.pbCheck.MouseEnter += new System.EventHandler(this.GroupTeamButton_MouseHover);
            this.pbCheck.MouseLeave += new System.EventHandler(this.GroupTeamButton_MouseLeave);
            this.pbCheck.MouseHover += new System.EventHandler(this.GroupTeamButton_MouseHover);
            // 
            // GroupTeamButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pbCheck);
            this.Controls.Add(this.lbCount);
            this.Controls.Add(this.lbName);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximumSize = new System.Drawing.Size(400, 26);
            this.Name = "GroupTeamButton";
            this.Size = new System.Drawing.Size(200, 26);
            this.Click += new System.EventHandler(this.GroupTeamButton_Click);
            this.MouseEnter += new System.EventHandler(this.GroupTeamButton_MouseHover);
            this.MouseLeave += new System.EventHandler(this.GroupTeamButton_MouseLeave);
            this.MouseHover += new System.EventHandler(this.GroupTeamButton_MouseHover);
            ((System.ComponentModel.ISupportInitialize)(this.pbCheck)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lbCount;
        private Siemens.Windows.Forms.NewButton lbName;
        private System.Windows.Forms.PictureBox pbCheck;
    }
}
