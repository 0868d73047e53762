namespace OCDIAG.Forms
{
  partial class Overview_LN_Control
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

    private void InitializeComponent()
    {
      this.LN_OverviewGroupBox = new System.Windows.Forms.GroupBox();
      this.LNOverviewMultiUser = new Label_with_Text_Control();
      this.LNOverviewPluginVersion = new Label_with_Text_Control();
      this.LNOverviewDataPath = new Label_with_Text_Control();
      this.LNOverviewInstallPath = new Label_with_Text_Control();
      this.LNOverviewVersion = new Label_with_Text_Control();
      this.LNOverviewInstall = new Label_with_Text_Control();
      this.LN_OverviewGroupBox.SuspendLayout();
      this.SuspendLayout();
      // 
      // LN_OverviewGroupBox
      // 
      this.LN_OverviewGroupBox.Controls.Add(this.LNOverviewMultiUser);
      this.LN_OverviewGroupBox.Controls.Add(this.LNOverviewPluginVersion);
      this.LN_OverviewGroupBox.Controls.Add(this.LNOverviewDataPath);
      this.LN_OverviewGroupBox.Controls.Add(this.LNOverviewInstallPath);
      this.LN_OverviewGroupBox.Controls.Add(this.LNOverviewVersion);
      this.LN_OverviewGroupBox.Controls.Add(this.LNOverviewInstall);
      this.LN_OverviewGroupBox.Location = new System.Drawing.Point(4, 4);
      this.LN_OverviewGroupBox.Name = "LN_OverviewGroupBox";
      this.LN_OverviewGroupBox.Size = new System.Drawing.Size(585, 152);
      this.LN_OverviewGroupBox.TabIndex = 0;
      this.LN_OverviewGroupBox.TabStop = false;
      this.LN_OverviewGroupBox.Text = "Lotus Notes";
      // 
      // LNOverviewMultiUser
      // 
      this.LNOverviewMultiUser.Location = new System.Drawing.Point(15, 49);
      this.LNOverviewMultiUser.Name = "LNOverviewMultiUser";
      this.LNOverviewMultiUser.Size = new System.Drawing.Size(214, 24);
      this.LNOverviewMultiUser.TabIndex = 9;
      // 
      // LNOverviewPluginVersion
      // 
      this.LNOverviewPluginVersion.Location = new System.Drawing.Point(270, 49);
      this.LNOverviewPluginVersion.Name = "LNOverviewPluginVersion";
      this.LNOverviewPluginVersion.Size = new System.Drawing.Size(236, 24);
      this.LNOverviewPluginVersion.TabIndex = 6;
      // 
      // LNOverviewDataPath
      // 
      this.LNOverviewDataPath.Location = new System.Drawing.Point(15, 109);
      this.LNOverviewDataPath.Name = "LNOverviewDataPath";
      this.LNOverviewDataPath.Size = new System.Drawing.Size(564, 24);
      this.LNOverviewDataPath.TabIndex = 8;
      // 
      // LNOverviewInstallPath
      // 
      this.LNOverviewInstallPath.Location = new System.Drawing.Point(15, 79);
      this.LNOverviewInstallPath.Name = "LNOverviewInstallPath";
      this.LNOverviewInstallPath.Size = new System.Drawing.Size(564, 24);
      this.LNOverviewInstallPath.TabIndex = 7;
      // 
      // LNOverviewVersion
      // 
      this.LNOverviewVersion.Location = new System.Drawing.Point(270, 19);
      this.LNOverviewVersion.Name = "LNOverviewVersion";
      this.LNOverviewVersion.Size = new System.Drawing.Size(236, 24);
      this.LNOverviewVersion.TabIndex = 5;
      // 
      // LNOverviewInstall
      // 
      this.LNOverviewInstall.Location = new System.Drawing.Point(15, 19);
      this.LNOverviewInstall.Name = "LNOverviewInstall";
      this.LNOverviewInstall.Size = new System.Drawing.Size(180, 24);
      this.LNOverviewInstall.TabIndex = 4;
      // 
      // Overview_LN_Control
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.LN_OverviewGroupBox);
      this.Name = "Overview_LN_Control";
      this.Size = new System.Drawing.Size(607, 168);
      this.LN_OverviewGroupBox.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.GroupBox LN_OverviewGroupBox;
    private Label_with_Text_Control LNOverviewInstall;
    private Label_with_Text_Control LNOverviewInstallPath;
    private Label_with_Text_Control LNOverviewPluginVersion;
    private Label_with_Text_Control LNOverviewVersion;
    private Label_with_Text_Control LNOverviewMultiUser;
    private Label_with_Text_Control LNOverviewDataPath;
  }
}
