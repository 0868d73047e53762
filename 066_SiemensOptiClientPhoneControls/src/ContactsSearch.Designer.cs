namespace Siemens.OptiClient.PhoneControls
{
    partial class ContactsSearch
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactsSearch));
            this.SearchResult = new Siemens.OptiClient.Forms.Panel();
            this.SearchClean = new System.Windows.Forms.PictureBox();
            this.SearchText = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.SearchClean)).BeginInit();
            this.SuspendLayout();
            // 
            // SearchResult
            // 
            this.SearchResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchResult.AutoScroll = true;
            this.SearchResult.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.SearchResult.Location = new System.Drawing.Point(1, 30);
            this.SearchResult.Margin = new System.Windows.Forms.Padding(0);
            this.SearchResult.Name = "SearchResult";
            this.SearchResult.Size = new System.Drawing.Size(346, 180);
            this.SearchResult.TabIndex = 1;
            // 
            // SearchClean
            // 
            this.SearchClean.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SearchClean.Image = global::Siemens.OptiClient.PhoneControls.Properties.Resources.Button_Close;
            this.SearchClean.Location = new System.Drawing.Point(330, 6);
            this.SearchClean.Name = "SearchClean";
            this.SearchClean.Size = new System.Drawing.Size(14, 14);
            this.SearchClean.TabIndex = 4;
            this.SearchClean.TabStop = false;
            this.SearchClean.Click += new System.EventHandler(this.SearchClean_Click);
            this.SearchClean.MouseEnter += new System.EventHandler(this.SearchClean_MouseEnter);
            this.SearchClean.MouseLeave += new System.EventHandler(this.SearchClean_MouseLeave);
            this.SearchClean.MouseHover += new System.EventHandler(this.SearchClean_MouseEnter);
            // 
            // SearchText
            // 
            this.SearchText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SearchText.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.SearchText.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SearchText.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SearchText.Location = new System.Drawing.Point(0, 0);
            this.SearchText.Margin = new System.Windows.Forms.Padding(0);
            this.SearchText.MaximumSize = new System.Drawing.Size(263, 25);
            this.SearchText.MinimumSize = new System.Drawing.Size(348, 25);
            this.SearchText.Multiline = true;
            this.SearchText.Name = "SearchText";
            this.SearchText.Size = new System.Drawing.Size(348, 25);
            this.SearchText.TabIndex = 0;
            this.SearchText.Text = "aaaaaaaaaaa";
            this.SearchText.WordWrap = false;
            this.SearchText.TextChanged += new System.EventHandler(this.SearchText_TextChanged);
            this.SearchText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SearchText_KeyDown);
            // 
            // ContactsSearch
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(348, 211);
            this.Controls.Add(this.SearchClean);
            this.Controls.Add(this.SearchText);
            this.Controls.Add(this.SearchResult);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ContactsSearch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Directory Search";
            this.Deactivate += new System.EventHandler(this.SearchForContact_Deactivate);
            this.Load += new System.EventHandler(this.ContactsSearch_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SearchForContact_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.SearchClean)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Siemens.OptiClient.Forms.Panel SearchResult;
        private System.Windows.Forms.PictureBox SearchClean;
        private System.Windows.Forms.TextBox SearchText;
    }
}
