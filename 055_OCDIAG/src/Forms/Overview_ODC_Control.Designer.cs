namespace OCDIAG.Forms
{
  partial class Overview_ODC_Control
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
      this.groupBox_ODC = new System.Windows.Forms.GroupBox();
      this.sharedService_ctrl = new Label_with_Text_Control();
      this.ProductLanguage_ctrl = new Label_with_Text_Control();
      this.InfoEdition_ctrl = new Label_with_Text_Control();
      this.InstallTime_ctrl = new Label_with_Text_Control();
      this.InfoVersion_ctrl = new Label_with_Text_Control();
      this.groupBox_ODC.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox_ODC
      // 
      this.groupBox_ODC.Controls.Add(this.sharedService_ctrl);
      this.groupBox_ODC.Controls.Add(this.ProductLanguage_ctrl);
      this.groupBox_ODC.Controls.Add(this.InfoEdition_ctrl);
      this.groupBox_ODC.Controls.Add(this.InstallTime_ctrl);
      this.groupBox_ODC.Controls.Add(this.InfoVersion_ctrl);
      this.groupBox_ODC.Location = new System.Drawing.Point(8, 4);
      this.groupBox_ODC.Name = "groupBox_ODC";
      this.groupBox_ODC.Size = new System.Drawing.Size(585, 152);
      this.groupBox_ODC.TabIndex = 0;
      this.groupBox_ODC.TabStop = false;
      this.groupBox_ODC.Text = "OpenScape Desktop Client";
      // 
      // sharedService_ctrl
      // 
      this.sharedService_ctrl.Location = new System.Drawing.Point(313, 29);
      this.sharedService_ctrl.Name = "sharedService_Ctrl";
      this.sharedService_ctrl.Size = new System.Drawing.Size(266, 24);
      this.sharedService_ctrl.TabIndex = 12;
      this.sharedService_ctrl.Load += new System.EventHandler(this.sharedService_Ctrl_Load);
      // 
      // ProductLanguage_ctrl
      // 
      this.ProductLanguage_ctrl.Location = new System.Drawing.Point(17, 119);
      this.ProductLanguage_ctrl.Name = "ProductLanguage_ctrl";
      this.ProductLanguage_ctrl.Size = new System.Drawing.Size(303, 24);
      this.ProductLanguage_ctrl.TabIndex = 11;
      // 
      // InfoEdition_ctrl
      // 
      this.InfoEdition_ctrl.Location = new System.Drawing.Point(17, 89);
      this.InfoEdition_ctrl.Name = "InfoEdition_ctrl";
      this.InfoEdition_ctrl.Size = new System.Drawing.Size(303, 24);
      this.InfoEdition_ctrl.TabIndex = 10;
      // 
      // InstallTime_ctrl
      // 
      this.InstallTime_ctrl.Location = new System.Drawing.Point(17, 59);
      this.InstallTime_ctrl.Name = "InstallTime_ctrl";
      this.InstallTime_ctrl.Size = new System.Drawing.Size(303, 24);
      this.InstallTime_ctrl.TabIndex = 9;
      // 
      // InfoVersion_ctrl
      // 
      this.InfoVersion_ctrl.Location = new System.Drawing.Point(17, 29);
      this.InfoVersion_ctrl.Name = "InfoVersion_ctrl";
      this.InfoVersion_ctrl.Size = new System.Drawing.Size(303, 24);
      this.InfoVersion_ctrl.TabIndex = 8;
      // 
      // Overview_ODC_Control
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.groupBox_ODC);
      this.Name = "ODC_Overview_Control";
      this.Size = new System.Drawing.Size(607, 168);
      this.groupBox_ODC.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.GroupBox groupBox_ODC;
    private Label_with_Text_Control InfoVersion_ctrl;
    private Label_with_Text_Control InstallTime_ctrl;
    private Label_with_Text_Control InfoEdition_ctrl;
    private Label_with_Text_Control ProductLanguage_ctrl;
    private Label_with_Text_Control sharedService_ctrl;
  }
}
