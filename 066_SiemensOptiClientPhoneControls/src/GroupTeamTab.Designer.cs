using System.Drawing;
using System.Windows.Forms;
using Siemens.Windows.Forms;

namespace Siemens.OptiClient.PhoneControls
{
    partial class GroupTeamTab
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.groupTeamName = new Siemens.Windows.Forms.NewButton();
			this.hamburger = new System.Windows.Forms.PictureBox();
			this.add2Board = new System.Windows.Forms.PictureBox();
			this.makeCall = new System.Windows.Forms.PictureBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.hamburger)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.add2Board)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.makeCall)).BeginInit();
			this.SuspendLayout();
			// 
			// groupTeamName
			// 
			this.groupTeamName.BackColor = System.Drawing.Color.White;
			this.groupTeamName.Cursor = System.Windows.Forms.Cursors.Hand;
			this.groupTeamName.DisableAccessibility = false;
			this.groupTeamName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupTeamName.FlatAppearance.BorderSize = 0;
			this.groupTeamName.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gainsboro;
			this.groupTeamName.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gainsboro;
			this.groupTeamName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupTeamName.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupTeamName.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.groupTeamName.Location = new System.Drawing.Point(0, 0);
			this.groupTeamName.Margin = new System.Windows.Forms.Padding(0);
			this.groupTeamName.MaximumSize = new System.Drawing.Size(0, 23);
			this.groupTeamName.MinimumSize = new System.Drawing.Size(0, 23);
			this.groupTeamName.Name = "groupTeamName";
			this.groupTeamName.OriginalImage = null;
			this.groupTeamName.Padding = new System.Windows.Forms.Padding(12, 0, 12, 0);
			this.groupTeamName.Size = new System.Drawing.Size(220, 23);
			this.groupTeamName.TabIndex = 0;
			this.groupTeamName.Text = "Name";
			this.groupTeamName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.groupTeamName.UseCompatibleTextRendering = true;
			this.groupTeamName.UseVisualStyleBackColor = true;
			this.groupTeamName.Click += new System.EventHandler(this.groupTeamName_Click);
			this.groupTeamName.MouseEnter += new System.EventHandler(this.GroupTeamTab_MouseHover);
			this.groupTeamName.MouseLeave += new System.EventHandler(this.GroupTeamTab_MouseLeave);
			this.groupTeamName.MouseHover += new System.EventHandler(this.GroupTeamTab_MouseHover);
			// 
			// hamburger
			// 
			this.hamburger.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.hamburger.BackColor = System.Drawing.Color.Transparent;
			this.hamburger.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.Hamburger;
			this.hamburger.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.hamburger.Cursor = System.Windows.Forms.Cursors.Hand;
			this.hamburger.Location = new System.Drawing.Point(181, 1);
			this.hamburger.Margin = new System.Windows.Forms.Padding(0);
			this.hamburger.Name = "hamburger";
			this.hamburger.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
			this.hamburger.Size = new System.Drawing.Size(19, 19);
			this.hamburger.TabIndex = 7;
			this.hamburger.TabStop = false;
			this.hamburger.Click += new System.EventHandler(this.hamburger_Click);
			this.hamburger.MouseEnter += new System.EventHandler(this.GroupTeamTab_MouseHover);
			this.hamburger.MouseLeave += new System.EventHandler(this.GroupTeamTab_MouseLeave);
			this.hamburger.MouseHover += new System.EventHandler(this.GroupTeamTab_MouseHover);
			// 
			// add2Board
			// 
			this.add2Board.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.add2Board.BackColor = System.Drawing.Color.Transparent;
			this.add2Board.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.add2Board;
			this.add2Board.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.add2Board.Cursor = System.Windows.Forms.Cursors.Hand;
			this.add2Board.Location = new System.Drawing.Point(200, 1);
			this.add2Board.Margin = new System.Windows.Forms.Padding(0);
			this.add2Board.Name = "add2Board";
			this.add2Board.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
			this.add2Board.Size = new System.Drawing.Size(19, 19);
			this.add2Board.TabIndex = 8;
			this.add2Board.TabStop = false;
			this.add2Board.Click += new System.EventHandler(this.add2Board_Click);
			this.add2Board.MouseEnter += new System.EventHandler(this.GroupTeamTab_MouseHover);
			this.add2Board.MouseLeave += new System.EventHandler(this.GroupTeamTab_MouseLeave);
			this.add2Board.MouseHover += new System.EventHandler(this.GroupTeamTab_MouseHover);
			// 
			// makeCall
			// 
			this.makeCall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.makeCall.BackColor = System.Drawing.Color.Transparent;
			this.makeCall.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.makeCall;
			this.makeCall.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.makeCall.Cursor = System.Windows.Forms.Cursors.Hand;
			this.makeCall.Location = new System.Drawing.Point(162, 1);
			this.makeCall.Margin = new System.Windows.Forms.Padding(0);
			this.makeCall.Name = "makeCall";
			this.makeCall.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
			this.makeCall.Size = new System.Drawing.Size(19, 19);
			this.makeCall.TabIndex = 9;
			this.makeCall.TabStop = false;
			this.makeCall.Click += new System.EventHandler(this.makeCall_Click);
			this.makeCall.MouseEnter += new System.EventHandler(this.GroupTeamTab_MouseHover);
			this.makeCall.MouseLeave += new System.EventHandler(this.GroupTeamTab_MouseLeave);
			this.makeCall.MouseHover += new System.EventHandler(this.GroupTeamTab_MouseHover);
			// 
			// GroupTeamTab
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.makeCall);
			this.Controls.Add(this.add2Board);
			this.Controls.Add(this.hamburger);
			this.Controls.Add(this.groupTeamName);
			this.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "GroupTeamTab";
			this.Size = new System.Drawing.Size(220, 24);
			this.Resize += new System.EventHandler(this.GroupTeamTab_Resize);
			((System.ComponentModel.ISupportInitialize)(this.hamburger)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.add2Board)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.makeCall)).EndInit();
			this.ResumeLayout(false);
		}

        private NewButton groupTeamName;
        private PictureBox hamburger;
        private PictureBox add2Board;
        private PictureBox makeCall;
        private ToolTip toolTip;
    }
}
