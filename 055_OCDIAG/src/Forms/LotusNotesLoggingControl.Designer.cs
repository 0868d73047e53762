namespace OCDIAG.Forms
{
  partial class LotusNotesLoggingControl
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
      this.LNSettingsGroupBox = new System.Windows.Forms.GroupBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.LNLabelLogLevel = new System.Windows.Forms.Label();
      this.LNComboBoxLogLevel = new System.Windows.Forms.ComboBox();
      this.LNTextBoxLogConfPath = new System.Windows.Forms.MaskedTextBox();
      this.LNLabelLogConf = new System.Windows.Forms.Label();
      this.LNSettingsGroupBox.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // LNSettingsGroupBox
      // 
      this.LNSettingsGroupBox.Controls.Add(this.groupBox1);
      this.LNSettingsGroupBox.Controls.Add(this.LNTextBoxLogConfPath);
      this.LNSettingsGroupBox.Controls.Add(this.LNLabelLogConf);
      this.LNSettingsGroupBox.Location = new System.Drawing.Point(3, 3);
      this.LNSettingsGroupBox.Name = "LNSettingsGroupBox";
      this.LNSettingsGroupBox.Size = new System.Drawing.Size(568, 150);
      this.LNSettingsGroupBox.TabIndex = 0;
      this.LNSettingsGroupBox.TabStop = false;
      this.LNSettingsGroupBox.Text = "Trace settings";
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.LNLabelLogLevel);
      this.groupBox1.Controls.Add(this.LNComboBoxLogLevel);
      this.groupBox1.Location = new System.Drawing.Point(12, 70);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(547, 61);
      this.groupBox1.TabIndex = 8;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Content";
      // 
      // LNLabelLogLevel
      // 
      this.LNLabelLogLevel.AutoSize = true;
      this.LNLabelLogLevel.Location = new System.Drawing.Point(177, 25);
      this.LNLabelLogLevel.Name = "LNLabelLogLevel";
      this.LNLabelLogLevel.Size = new System.Drawing.Size(50, 13);
      this.LNLabelLogLevel.TabIndex = 6;
      this.LNLabelLogLevel.Text = "Log level";
      // 
      // LNComboBoxLogLevel
      // 
      this.LNComboBoxLogLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.LNComboBoxLogLevel.FormattingEnabled = true;
      this.LNComboBoxLogLevel.Items.AddRange(new object[] {
            "INFO",
            "DEBUG"});
      this.LNComboBoxLogLevel.Location = new System.Drawing.Point(10, 22);
      this.LNComboBoxLogLevel.Name = "LNComboBoxLogLevel";
      this.LNComboBoxLogLevel.Size = new System.Drawing.Size(152, 21);
      this.LNComboBoxLogLevel.TabIndex = 5;
      this.LNComboBoxLogLevel.SelectedIndexChanged += new System.EventHandler(this.LNComboBoxLogLevel_SelectedIndexChanged);
      // 
      // LNTextBoxLogConfPath
      // 
      this.LNTextBoxLogConfPath.AllowPromptAsInput = false;
      this.LNTextBoxLogConfPath.BackColor = System.Drawing.SystemColors.Control;
      this.LNTextBoxLogConfPath.Location = new System.Drawing.Point(12, 28);
      this.LNTextBoxLogConfPath.Name = "LNTextBoxLogConfPath";
      this.LNTextBoxLogConfPath.ReadOnly = true;
      this.LNTextBoxLogConfPath.Size = new System.Drawing.Size(446, 20);
      this.LNTextBoxLogConfPath.TabIndex = 2;
      // 
      // LNLabelLogConf
      // 
      this.LNLabelLogConf.AutoSize = true;
      this.LNLabelLogConf.Location = new System.Drawing.Point(466, 32);
      this.LNLabelLogConf.Name = "LNLabelLogConf";
      this.LNLabelLogConf.Size = new System.Drawing.Size(93, 13);
      this.LNLabelLogConf.TabIndex = 1;
      this.LNLabelLogConf.Text = "Configuration path";
      // 
      // LotusNotesLoggingControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.LNSettingsGroupBox);
      this.Name = "LotusNotesLoggingControl";
      this.Size = new System.Drawing.Size(583, 170);
      this.LNSettingsGroupBox.ResumeLayout(false);
      this.LNSettingsGroupBox.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.GroupBox LNSettingsGroupBox;
    private System.Windows.Forms.Label LNLabelLogLevel;
    private System.Windows.Forms.ComboBox LNComboBoxLogLevel;
    private System.Windows.Forms.MaskedTextBox LNTextBoxLogConfPath;
    private System.Windows.Forms.Label LNLabelLogConf;
    private System.Windows.Forms.GroupBox groupBox1;
  }
}
