namespace Siemens.OptiClient.PhoneControls
{
    partial class GroupTeamTabSelection
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnResult = new System.Windows.Forms.Panel();
            this.pictureBoxLeft = new Siemens.Windows.Forms.NewButton();
            this.pictureBoxRight = new Siemens.Windows.Forms.NewButton();
            this.pbVerticalDots = new Siemens.Windows.Forms.NewButton();
            this.tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // pnResult
            // 
            this.pnResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnResult.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnResult.Location = new System.Drawing.Point(48, 0);
            this.pnResult.Margin = new System.Windows.Forms.Padding(0);
            this.pnResult.Name = "pnResult";
            this.pnResult.Size = new System.Drawing.Size(0, 24);
            this.pnResult.TabIndex = 3;
            // 
            // pictureBoxLeft
            // 
            this.pictureBoxLeft.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxLeft.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.Button_Left;
            this.pictureBoxLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBoxLeft.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxLeft.DisableAccessibility = false;
            this.pictureBoxLeft.FlatAppearance.BorderSize = 0;
            this.pictureBoxLeft.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.pictureBoxLeft.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.pictureBoxLeft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pictureBoxLeft.Location = new System.Drawing.Point(24, 0);
            this.pictureBoxLeft.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxLeft.Name = "pictureBoxLeft";
            this.pictureBoxLeft.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxLeft.TabIndex = 1;
            this.pictureBoxLeft.UseVisualStyleBackColor = false;
            this.pictureBoxLeft.Visible = false;
            this.pictureBoxLeft.Click += new System.EventHandler(this.pictureBoxLeft_Click);
            this.pictureBoxLeft.MouseEnter += new System.EventHandler(this.pictureBoxLeft_MouseHover);
            this.pictureBoxLeft.MouseLeave += new System.EventHandler(this.pictureBoxLeft_MouseLeave);
            this.pictureBoxLeft.MouseHover += new System.EventHandler(this.pictureBoxLeft_MouseHover); 
            // 
            // pictureBoxRight
            // 
            this.pictureBoxRight.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxRight.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.Button_Right;
            this.pictureBoxRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBoxRight.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxRight.DisableAccessibility = false;
            this.pictureBoxRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBoxRight.FlatAppearance.BorderSize = 0;
            this.pictureBoxRight.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.pictureBoxRight.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.pictureBoxRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pictureBoxRight.Location = new System.Drawing.Point(24, 0);
            this.pictureBoxRight.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxRight.Name = "pictureBoxRight";
            this.pictureBoxRight.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxRight.TabIndex = 2;
            this.pictureBoxRight.UseVisualStyleBackColor = false;
            this.pictureBoxRight.Visible = false;
            this.pictureBoxRight.Click += new System.EventHandler(this.pictureBoxRight_Click);
            this.pictureBoxRight.MouseEnter += new System.EventHandler(this.pictureBoxRight_MouseHover);
            this.pictureBoxRight.MouseLeave += new System.EventHandler(this.pictureBoxRight_MouseLeave);
            this.pictureBoxRight.MouseHover += new System.EventHandler(this.pictureBoxRight_MouseHover);
            // 
            // pbVerticalDots
            // 
            this.pbVerticalDots.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pbVerticalDots.BackColor = System.Drawing.Color.Transparent;
            this.pbVerticalDots.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources._3DotsVertical;
            this.pbVerticalDots.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pbVerticalDots.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbVerticalDots.DisableAccessibility = false;
            this.pbVerticalDots.FlatAppearance.BorderSize = 0;
            this.pbVerticalDots.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.pbVerticalDots.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.pbVerticalDots.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pbVerticalDots.Location = new System.Drawing.Point(0, 0);
            this.pbVerticalDots.Margin = new System.Windows.Forms.Padding(0);
            this.pbVerticalDots.Name = "pbVerticalDots";
            this.pbVerticalDots.Size = new System.Drawing.Size(24, 24);
            this.pbVerticalDots.TabIndex = 0;
            this.pbVerticalDots.UseVisualStyleBackColor = false;
            this.pbVerticalDots.Click += new System.EventHandler(this.pbVerticalDots_Click);
            this.pbVerticalDots.MouseEnter += new System.EventHandler(this.pbVerticalDots_MouseHover);
            this.pbVerticalDots.MouseLeave += new System.EventHandler(this.pbVerticalDots_MouseLeave);
            this.pbVerticalDots.MouseHover += new System.EventHandler(this.pbVerticalDots_MouseHover);
            // 
            // GroupTeamTabSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.Controls.Add(this.pbVerticalDots);
            this.Controls.Add(this.pictureBoxRight);
            this.Controls.Add(this.pictureBoxLeft);
            this.Controls.Add(this.pnResult);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximumSize = new System.Drawing.Size(0, 24);
            this.MinimumSize = new System.Drawing.Size(48, 24);
            this.Name = "GroupTeamTabSelection";
            this.Size = new System.Drawing.Size(48, 24);
            this.Load += new System.EventHandler(this.GroupTeamTabSelection_Load);
            this.Resize += new System.EventHandler(this.GroupTeamTabSelection_Resize);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel pnResult;
        private Siemens.Windows.Forms.NewButton pictureBoxLeft;
        private Siemens.Windows.Forms.NewButton pictureBoxRight;
        private Siemens.Windows.Forms.NewButton pbVerticalDots;
        private System.Windows.Forms.ToolTip tooltip;
    }
}
