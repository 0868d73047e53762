namespace OCDIAG.Forms
{
    partial class BSTRC20_Control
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
            this.groupBox_BSTRC20 = new System.Windows.Forms.GroupBox();
            this.checkBox_EvroVikTrace = new System.Windows.Forms.CheckBox();
            this.checkBox_SCITrace = new System.Windows.Forms.CheckBox();
            this.checkBox_CitrixICAChannel = new System.Windows.Forms.CheckBox();
            this.checkBox_DlcTransformTraceVerbose = new System.Windows.Forms.CheckBox();
            this.checkBox_DlcTraceXmlContent = new System.Windows.Forms.CheckBox();
            this.checkBox_DlcTraceVerbose = new System.Windows.Forms.CheckBox();
            this.checkBox_MSITrace = new System.Windows.Forms.CheckBox();
            this.checkBox_WriteToFile = new System.Windows.Forms.CheckBox();
            this.textBox_PathFile = new System.Windows.Forms.TextBox();
            this.label_DeleteXDaysOldFiles = new System.Windows.Forms.Label();
            this.label_Path = new System.Windows.Forms.Label();
            this.numericUpDown_DeleteXDaysOldFiles = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_CountOfLogFiles = new System.Windows.Forms.NumericUpDown();
            this.label_MaxFileSize = new System.Windows.Forms.Label();
            this.label_CountOfLogFiles = new System.Windows.Forms.Label();
            this.numericUpDown_MaxFileSize = new System.Windows.Forms.NumericUpDown();
            this.groupBox_BSTRC20.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_DeleteXDaysOldFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CountOfLogFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MaxFileSize)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox_BSTRC20
            // 
            this.groupBox_BSTRC20.Controls.Add(this.checkBox_EvroVikTrace);
            this.groupBox_BSTRC20.Controls.Add(this.checkBox_SCITrace);
            this.groupBox_BSTRC20.Controls.Add(this.checkBox_CitrixICAChannel);
            this.groupBox_BSTRC20.Controls.Add(this.checkBox_DlcTransformTraceVerbose);
            this.groupBox_BSTRC20.Controls.Add(this.checkBox_DlcTraceXmlContent);
            this.groupBox_BSTRC20.Controls.Add(this.checkBox_DlcTraceVerbose);
            this.groupBox_BSTRC20.Controls.Add(this.checkBox_MSITrace);
            this.groupBox_BSTRC20.Controls.Add(this.checkBox_WriteToFile);
            this.groupBox_BSTRC20.Controls.Add(this.textBox_PathFile);
            this.groupBox_BSTRC20.Controls.Add(this.label_DeleteXDaysOldFiles);
            this.groupBox_BSTRC20.Controls.Add(this.label_Path);
            this.groupBox_BSTRC20.Controls.Add(this.numericUpDown_DeleteXDaysOldFiles);
            this.groupBox_BSTRC20.Controls.Add(this.numericUpDown_CountOfLogFiles);
            this.groupBox_BSTRC20.Controls.Add(this.label_MaxFileSize);
            this.groupBox_BSTRC20.Controls.Add(this.label_CountOfLogFiles);
            this.groupBox_BSTRC20.Controls.Add(this.numericUpDown_MaxFileSize);
            this.groupBox_BSTRC20.Location = new System.Drawing.Point(3, 3);
            this.groupBox_BSTRC20.Name = "groupBox_BSTRC20";
            this.groupBox_BSTRC20.Size = new System.Drawing.Size(561, 172);
            this.groupBox_BSTRC20.TabIndex = 9;
            this.groupBox_BSTRC20.TabStop = false;
            this.groupBox_BSTRC20.Text = "Trace settings";
            // 
            // checkBox_EvroVikTrace
            // 
            this.checkBox_EvroVikTrace.AutoSize = true;
            this.checkBox_EvroVikTrace.Location = new System.Drawing.Point(180, 58);
            this.checkBox_EvroVikTrace.Name = "checkBox_EvroVikTrace";
            this.checkBox_EvroVikTrace.Size = new System.Drawing.Size(97, 17);
            this.checkBox_EvroVikTrace.TabIndex = 15;
            this.checkBox_EvroVikTrace.Text = "EvroVik Trace";
            this.checkBox_EvroVikTrace.UseVisualStyleBackColor = true;
            this.checkBox_EvroVikTrace.CheckedChanged += new System.EventHandler(this.checkBox_EvroVikTrace_CheckedChanged);
            // 
            // checkBox_SCITrace
            // 
            this.checkBox_SCITrace.AutoSize = true;
            this.checkBox_SCITrace.Location = new System.Drawing.Point(15, 58);
            this.checkBox_SCITrace.Name = "checkBox_SCITrace";
            this.checkBox_SCITrace.Size = new System.Drawing.Size(74, 17);
            this.checkBox_SCITrace.TabIndex = 14;
            this.checkBox_SCITrace.Text = "SCI Trace";
            this.checkBox_SCITrace.UseVisualStyleBackColor = true;
            this.checkBox_SCITrace.CheckedChanged += new System.EventHandler(this.checkBox_SCITrace_CheckedChanged);
            // 
            // checkBox_CitrixICAChannel
            // 
            this.checkBox_CitrixICAChannel.AutoSize = true;
            this.checkBox_CitrixICAChannel.Location = new System.Drawing.Point(360, 19);
            this.checkBox_CitrixICAChannel.Name = "checkBox_CitrixICAChannel";
            this.checkBox_CitrixICAChannel.Size = new System.Drawing.Size(110, 17);
            this.checkBox_CitrixICAChannel.TabIndex = 13;
            this.checkBox_CitrixICAChannel.Text = "Citrix ICA Channel";
            this.checkBox_CitrixICAChannel.UseVisualStyleBackColor = true;
            this.checkBox_CitrixICAChannel.CheckedChanged += new System.EventHandler(this.CitrixICAChannel_CheckedChanged);
            // 
            // checkBox_DlcTransformTraceVerbose
            // 
            this.checkBox_DlcTransformTraceVerbose.AutoSize = true;
            this.checkBox_DlcTransformTraceVerbose.Location = new System.Drawing.Point(360, 38);
            this.checkBox_DlcTransformTraceVerbose.Name = "checkBox_DlcTransformTraceVerbose";
            this.checkBox_DlcTransformTraceVerbose.Size = new System.Drawing.Size(170, 17);
            this.checkBox_DlcTransformTraceVerbose.TabIndex = 12;
            this.checkBox_DlcTransformTraceVerbose.Text = "DLC Transform Trace Verbose";
            this.checkBox_DlcTransformTraceVerbose.UseVisualStyleBackColor = true;
            this.checkBox_DlcTransformTraceVerbose.CheckedChanged += new System.EventHandler(this.checkBox_DlcTransformTraceVerbose_CheckedChanged);
            // 
            // checkBox_DlcTraceXmlContent
            // 
            this.checkBox_DlcTraceXmlContent.AutoSize = true;
            this.checkBox_DlcTraceXmlContent.Location = new System.Drawing.Point(180, 38);
            this.checkBox_DlcTraceXmlContent.Name = "checkBox_DlcTraceXmlContent";
            this.checkBox_DlcTraceXmlContent.Size = new System.Drawing.Size(143, 17);
            this.checkBox_DlcTraceXmlContent.TabIndex = 11;
            this.checkBox_DlcTraceXmlContent.Text = "DLC Trace XML Content";
            this.checkBox_DlcTraceXmlContent.UseVisualStyleBackColor = true;
            this.checkBox_DlcTraceXmlContent.CheckedChanged += new System.EventHandler(this.checkBox_DlcTraceXmlContent_CheckedChanged);
            // 
            // checkBox_DlcTraceVerbose
            // 
            this.checkBox_DlcTraceVerbose.AutoSize = true;
            this.checkBox_DlcTraceVerbose.Location = new System.Drawing.Point(15, 38);
            this.checkBox_DlcTraceVerbose.Name = "checkBox_DlcTraceVerbose";
            this.checkBox_DlcTraceVerbose.Size = new System.Drawing.Size(120, 17);
            this.checkBox_DlcTraceVerbose.TabIndex = 10;
            this.checkBox_DlcTraceVerbose.Text = "DLC Trace Verbose";
            this.checkBox_DlcTraceVerbose.UseVisualStyleBackColor = true;
            this.checkBox_DlcTraceVerbose.CheckedChanged += new System.EventHandler(this.checkBox_DlcTraceVerbose_CheckedChanged);
            // 
            // checkBox_MSITrace
            // 
            this.checkBox_MSITrace.AutoSize = true;
            this.checkBox_MSITrace.Location = new System.Drawing.Point(180, 19);
            this.checkBox_MSITrace.Name = "checkBox_MSITrace";
            this.checkBox_MSITrace.Size = new System.Drawing.Size(102, 17);
            this.checkBox_MSITrace.TabIndex = 9;
            this.checkBox_MSITrace.Text = "MSI Trace (SIP)";
            this.checkBox_MSITrace.UseVisualStyleBackColor = true;
            this.checkBox_MSITrace.CheckedChanged += new System.EventHandler(this.checkBox_MSITrace_CheckedChanged);
            // 
            // checkBox_WriteToFile
            // 
            this.checkBox_WriteToFile.AutoSize = true;
            this.checkBox_WriteToFile.BackColor = System.Drawing.SystemColors.Control;
            this.checkBox_WriteToFile.ForeColor = System.Drawing.Color.Red;
            this.checkBox_WriteToFile.Location = new System.Drawing.Point(15, 19);
            this.checkBox_WriteToFile.Name = "checkBox_WriteToFile";
            this.checkBox_WriteToFile.Size = new System.Drawing.Size(79, 17);
            this.checkBox_WriteToFile.TabIndex = 0;
            this.checkBox_WriteToFile.Text = "Write to file";
            this.checkBox_WriteToFile.UseVisualStyleBackColor = false;
            this.checkBox_WriteToFile.CheckedChanged += new System.EventHandler(this.checkBox_WriteToFile_CheckedChanged);
            // 
            // textBox_PathFile
            // 
            this.textBox_PathFile.Enabled = false;
            this.textBox_PathFile.Location = new System.Drawing.Point(15, 84);
            this.textBox_PathFile.Name = "textBox_PathFile";
            this.textBox_PathFile.ReadOnly = true;
            this.textBox_PathFile.Size = new System.Drawing.Size(425, 20);
            this.textBox_PathFile.TabIndex = 1;
            this.textBox_PathFile.DoubleClick += new System.EventHandler(this.textBox_PathFile_DoubleClick);
            // 
            // label_DeleteXDaysOldFiles
            // 
            this.label_DeleteXDaysOldFiles.AutoSize = true;
            this.label_DeleteXDaysOldFiles.Location = new System.Drawing.Point(141, 147);
            this.label_DeleteXDaysOldFiles.Name = "label_DeleteXDaysOldFiles";
            this.label_DeleteXDaysOldFiles.Size = new System.Drawing.Size(135, 13);
            this.label_DeleteXDaysOldFiles.TabIndex = 8;
            this.label_DeleteXDaysOldFiles.Text = "Delete log files after # days";
            // 
            // label_Path
            // 
            this.label_Path.AutoSize = true;
            this.label_Path.Location = new System.Drawing.Point(446, 87);
            this.label_Path.Name = "label_Path";
            this.label_Path.Size = new System.Drawing.Size(76, 13);
            this.label_Path.TabIndex = 2;
            this.label_Path.Text = "Path of logfiles";
            // 
            // numericUpDown_DeleteXDaysOldFiles
            // 
            this.numericUpDown_DeleteXDaysOldFiles.Location = new System.Drawing.Point(15, 145);
            this.numericUpDown_DeleteXDaysOldFiles.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_DeleteXDaysOldFiles.Name = "numericUpDown_DeleteXDaysOldFiles";
            this.numericUpDown_DeleteXDaysOldFiles.Size = new System.Drawing.Size(120, 20);
            this.numericUpDown_DeleteXDaysOldFiles.TabIndex = 7;
            this.numericUpDown_DeleteXDaysOldFiles.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_DeleteXDaysOldFiles.ValueChanged += new System.EventHandler(this.numericUpDown_DeleteXDaysOldFiles_ValueChanged);
            // 
            // numericUpDown_CountOfLogFiles
            // 
            this.numericUpDown_CountOfLogFiles.Location = new System.Drawing.Point(15, 115);
            this.numericUpDown_CountOfLogFiles.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_CountOfLogFiles.Name = "numericUpDown_CountOfLogFiles";
            this.numericUpDown_CountOfLogFiles.Size = new System.Drawing.Size(120, 20);
            this.numericUpDown_CountOfLogFiles.TabIndex = 3;
            this.numericUpDown_CountOfLogFiles.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_CountOfLogFiles.ValueChanged += new System.EventHandler(this.numericUpDown_CountOfLogFiles_ValueChanged);
            // 
            // label_MaxFileSize
            // 
            this.label_MaxFileSize.AutoSize = true;
            this.label_MaxFileSize.Location = new System.Drawing.Point(446, 117);
            this.label_MaxFileSize.Name = "label_MaxFileSize";
            this.label_MaxFileSize.Size = new System.Drawing.Size(82, 13);
            this.label_MaxFileSize.TabIndex = 6;
            this.label_MaxFileSize.Text = "Maximal file size";
            // 
            // label_CountOfLogFiles
            // 
            this.label_CountOfLogFiles.AutoSize = true;
            this.label_CountOfLogFiles.Location = new System.Drawing.Point(141, 117);
            this.label_CountOfLogFiles.Name = "label_CountOfLogFiles";
            this.label_CountOfLogFiles.Size = new System.Drawing.Size(93, 13);
            this.label_CountOfLogFiles.TabIndex = 4;
            this.label_CountOfLogFiles.Text = "Amount of log files";
            // 
            // numericUpDown_MaxFileSize
            // 
            this.numericUpDown_MaxFileSize.Increment = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericUpDown_MaxFileSize.Location = new System.Drawing.Point(320, 115);
            this.numericUpDown_MaxFileSize.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.numericUpDown_MaxFileSize.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericUpDown_MaxFileSize.Name = "numericUpDown_MaxFileSize";
            this.numericUpDown_MaxFileSize.Size = new System.Drawing.Size(120, 20);
            this.numericUpDown_MaxFileSize.TabIndex = 5;
            this.numericUpDown_MaxFileSize.Value = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericUpDown_MaxFileSize.ValueChanged += new System.EventHandler(this.numericUpDown_MaxFileSize_ValueChanged);
            // 
            // BSTRC20_Control
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox_BSTRC20);
            this.Name = "BSTRC20_Control";
            this.Size = new System.Drawing.Size(569, 185);
            this.groupBox_BSTRC20.ResumeLayout(false);
            this.groupBox_BSTRC20.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_DeleteXDaysOldFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CountOfLogFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MaxFileSize)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.CheckBox trace_on_off;
        private System.Windows.Forms.GroupBox groupBox_BSTRC20;
        private System.Windows.Forms.TextBox textBox_PathFile;
        private System.Windows.Forms.Label label_DeleteXDaysOldFiles;
        private System.Windows.Forms.Label label_Path;
        private System.Windows.Forms.NumericUpDown numericUpDown_DeleteXDaysOldFiles;
        private System.Windows.Forms.NumericUpDown numericUpDown_CountOfLogFiles;
        private System.Windows.Forms.Label label_MaxFileSize;
        private System.Windows.Forms.Label label_CountOfLogFiles;
        private System.Windows.Forms.NumericUpDown numericUpDown_MaxFileSize;
        public System.Windows.Forms.CheckBox checkBox_WriteToFile;
        private System.Windows.Forms.CheckBox checkBox_MSITrace;
        private System.Windows.Forms.CheckBox checkBox_DlcTransformTraceVerbose;
        private System.Windows.Forms.CheckBox checkBox_DlcTraceXmlContent;
        private System.Windows.Forms.CheckBox checkBox_DlcTraceVerbose;
        private System.Windows.Forms.CheckBox checkBox_CitrixICAChannel;
        private System.Windows.Forms.CheckBox checkBox_EvroVikTrace;
        private System.Windows.Forms.CheckBox checkBox_SCITrace;


    }
}
