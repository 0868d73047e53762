namespace OCDIAG.Forms {
    partial class ApplicationChooser {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.checkBox_ODC = new System.Windows.Forms.CheckBox();
            this.checkBox_OLK = new System.Windows.Forms.CheckBox();
            this.ComponentChooserHint = new System.Windows.Forms.Label();
            this.ComponentChooserGroupBox = new System.Windows.Forms.GroupBox();
            this.checkBox_Extensions = new System.Windows.Forms.CheckBox();
            this.checkBox_Proxy = new System.Windows.Forms.CheckBox();
            this.checkBox_MOC = new System.Windows.Forms.CheckBox();
            this.checkBox_LYNC = new System.Windows.Forms.CheckBox();
            this.checkBox_Executor = new System.Windows.Forms.CheckBox();
            this.checkBox_VSTO = new System.Windows.Forms.CheckBox();
            this.checkBox_Notes = new System.Windows.Forms.CheckBox();
            this.ComponentChooserButtonCancel = new System.Windows.Forms.Button();
            this.ComponentChooserButtonOK = new System.Windows.Forms.Button();
            this.ComponentChooserGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBox_ODC
            // 
            this.checkBox_ODC.AutoSize = true;
            this.checkBox_ODC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox_ODC.Location = new System.Drawing.Point(18, 37);
            this.checkBox_ODC.Name = "checkBox_ODC";
            this.checkBox_ODC.Size = new System.Drawing.Size(49, 17);
            this.checkBox_ODC.TabIndex = 0;
            this.checkBox_ODC.Text = "ODC";
            this.checkBox_ODC.UseVisualStyleBackColor = true;
            this.checkBox_ODC.CheckedChanged += new System.EventHandler(this.checkBox_ODC_CheckedChanged);
            // 
            // checkBox_OLK
            // 
            this.checkBox_OLK.AutoSize = true;
            this.checkBox_OLK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox_OLK.Location = new System.Drawing.Point(18, 67);
            this.checkBox_OLK.Name = "checkBox_OLK";
            this.checkBox_OLK.Size = new System.Drawing.Size(63, 17);
            this.checkBox_OLK.TabIndex = 1;
            this.checkBox_OLK.Text = "Outlook";
            this.checkBox_OLK.UseVisualStyleBackColor = true;
            this.checkBox_OLK.CheckedChanged += new System.EventHandler(this.checkBox_OLK_CheckedChanged);
            // 
            // ComponentChooserHint
            // 
            this.ComponentChooserHint.AutoSize = true;
            this.ComponentChooserHint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ComponentChooserHint.Location = new System.Drawing.Point(12, 9);
            this.ComponentChooserHint.Name = "ComponentChooserHint";
            this.ComponentChooserHint.Size = new System.Drawing.Size(35, 13);
            this.ComponentChooserHint.TabIndex = 2;
            this.ComponentChooserHint.Text = "Hint...";
            // 
            // ComponentChooserGroupBox
            // 
            this.ComponentChooserGroupBox.Controls.Add(this.checkBox_Extensions);
            this.ComponentChooserGroupBox.Controls.Add(this.checkBox_Proxy);
            this.ComponentChooserGroupBox.Controls.Add(this.checkBox_MOC);
            this.ComponentChooserGroupBox.Controls.Add(this.checkBox_LYNC);
            this.ComponentChooserGroupBox.Controls.Add(this.checkBox_Executor);
            this.ComponentChooserGroupBox.Controls.Add(this.checkBox_VSTO);
            this.ComponentChooserGroupBox.Controls.Add(this.checkBox_Notes);
            this.ComponentChooserGroupBox.Controls.Add(this.checkBox_OLK);
            this.ComponentChooserGroupBox.Controls.Add(this.checkBox_ODC);
            this.ComponentChooserGroupBox.Location = new System.Drawing.Point(12, 71);
            this.ComponentChooserGroupBox.Name = "ComponentChooserGroupBox";
            this.ComponentChooserGroupBox.Size = new System.Drawing.Size(259, 308);
            this.ComponentChooserGroupBox.TabIndex = 3;
            this.ComponentChooserGroupBox.TabStop = false;
            this.ComponentChooserGroupBox.Text = "Applications";
            // 
            // checkBox_Extensions
            // 
            this.checkBox_Extensions.AutoSize = true;
            this.checkBox_Extensions.Location = new System.Drawing.Point(17, 277);
            this.checkBox_Extensions.Name = "checkBox_Extensions";
            this.checkBox_Extensions.Size = new System.Drawing.Size(137, 17);
            this.checkBox_Extensions.TabIndex = 8;
            this.checkBox_Extensions.Text = "OpenScape Extensions";
            this.checkBox_Extensions.UseVisualStyleBackColor = true;
            this.checkBox_Extensions.CheckedChanged += new System.EventHandler(this.checkBox_Extensions_CheckedChanged);
            // 
            // checkBox_Proxy
            // 
            this.checkBox_Proxy.AutoSize = true;
            this.checkBox_Proxy.Location = new System.Drawing.Point(18, 217);
            this.checkBox_Proxy.Name = "checkBox_Proxy";
            this.checkBox_Proxy.Size = new System.Drawing.Size(52, 17);
            this.checkBox_Proxy.TabIndex = 7;
            this.checkBox_Proxy.Text = "Proxy";
            this.checkBox_Proxy.UseVisualStyleBackColor = true;
            this.checkBox_Proxy.CheckedChanged += new System.EventHandler(this.checkBox_Proxy_CheckedChanged);
            // 
            // checkBox_MOC
            // 
            this.checkBox_MOC.AutoSize = true;
            this.checkBox_MOC.Location = new System.Drawing.Point(18, 187);
            this.checkBox_MOC.Name = "checkBox_MOC";
            this.checkBox_MOC.Size = new System.Drawing.Size(50, 17);
            this.checkBox_MOC.TabIndex = 6;
            this.checkBox_MOC.Text = "MOC";
            this.checkBox_MOC.UseVisualStyleBackColor = true;
            this.checkBox_MOC.CheckedChanged += new System.EventHandler(this.checkBox_MOC_CheckedChanged);
            // 
            // checkBox_LYNC
            // 
            this.checkBox_LYNC.AutoSize = true;
            this.checkBox_LYNC.Location = new System.Drawing.Point(18, 157);
            this.checkBox_LYNC.Name = "checkBox_LYNC";
            this.checkBox_LYNC.Size = new System.Drawing.Size(54, 17);
            this.checkBox_LYNC.TabIndex = 6;
            this.checkBox_LYNC.Text = "LYNC";
            this.checkBox_LYNC.UseVisualStyleBackColor = true;
            this.checkBox_LYNC.CheckedChanged += new System.EventHandler(this.checkBox_LYNC_CheckedChanged);
            // 
            // checkBox_Executor
            // 
            this.checkBox_Executor.AutoSize = true;
            this.checkBox_Executor.Location = new System.Drawing.Point(18, 127);
            this.checkBox_Executor.Name = "checkBox_Executor";
            this.checkBox_Executor.Size = new System.Drawing.Size(68, 17);
            this.checkBox_Executor.TabIndex = 5;
            this.checkBox_Executor.Text = "Executor";
            this.checkBox_Executor.UseVisualStyleBackColor = true;
            this.checkBox_Executor.CheckedChanged += new System.EventHandler(this.checkBox_Executor_CheckedChanged);
            // 
            // checkBox_VSTO
            // 
            this.checkBox_VSTO.AutoSize = true;
            this.checkBox_VSTO.Location = new System.Drawing.Point(18, 247);
            this.checkBox_VSTO.Name = "checkBox_VSTO";
            this.checkBox_VSTO.Size = new System.Drawing.Size(116, 17);
            this.checkBox_VSTO.TabIndex = 4;
            this.checkBox_VSTO.Text = "Visual Studio Tools";
            this.checkBox_VSTO.UseVisualStyleBackColor = true;
            this.checkBox_VSTO.CheckedChanged += new System.EventHandler(this.checkBox_VSTO_CheckedChanged);
            // 
            // checkBox_Notes
            // 
            this.checkBox_Notes.AutoSize = true;
            this.checkBox_Notes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox_Notes.Location = new System.Drawing.Point(18, 97);
            this.checkBox_Notes.Name = "checkBox_Notes";
            this.checkBox_Notes.Size = new System.Drawing.Size(115, 17);
            this.checkBox_Notes.TabIndex = 3;
            this.checkBox_Notes.Text = "Lotus Notes Plugin";
            this.checkBox_Notes.UseVisualStyleBackColor = true;
            this.checkBox_Notes.CheckedChanged += new System.EventHandler(this.checkBox_Notes_CheckedChanged);
            // 
            // ComponentChooserButtonCancel
            // 
            this.ComponentChooserButtonCancel.Location = new System.Drawing.Point(205, 385);
            this.ComponentChooserButtonCancel.Name = "ComponentChooserButtonCancel";
            this.ComponentChooserButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ComponentChooserButtonCancel.TabIndex = 4;
            this.ComponentChooserButtonCancel.Text = "Cancel";
            this.ComponentChooserButtonCancel.UseVisualStyleBackColor = true;
            this.ComponentChooserButtonCancel.Click += new System.EventHandler(this.button_cancel_Click);
            // 
            // ComponentChooserButtonOK
            // 
            this.ComponentChooserButtonOK.Location = new System.Drawing.Point(113, 385);
            this.ComponentChooserButtonOK.Name = "ComponentChooserButtonOK";
            this.ComponentChooserButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ComponentChooserButtonOK.TabIndex = 5;
            this.ComponentChooserButtonOK.Text = "OK";
            this.ComponentChooserButtonOK.UseVisualStyleBackColor = true;
            this.ComponentChooserButtonOK.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // ApplicationChooser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 425);
            this.Controls.Add(this.ComponentChooserButtonOK);
            this.Controls.Add(this.ComponentChooserButtonCancel);
            this.Controls.Add(this.ComponentChooserHint);
            this.Controls.Add(this.ComponentChooserGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ApplicationChooser";
            this.Text = "Application Chooser";
            this.ComponentChooserGroupBox.ResumeLayout(false);
            this.ComponentChooserGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkBox_ODC;
        private System.Windows.Forms.CheckBox checkBox_OLK;
        private System.Windows.Forms.Label ComponentChooserHint;
        private System.Windows.Forms.GroupBox ComponentChooserGroupBox;
        private System.Windows.Forms.Button ComponentChooserButtonCancel;
        private System.Windows.Forms.Button ComponentChooserButtonOK;
        private System.Windows.Forms.CheckBox checkBox_Notes;
        private System.Windows.Forms.CheckBox checkBox_VSTO;
        private System.Windows.Forms.CheckBox checkBox_Executor;
        private System.Windows.Forms.CheckBox checkBox_MOC;
        private System.Windows.Forms.CheckBox checkBox_LYNC;
        private System.Windows.Forms.CheckBox checkBox_Proxy;
        private System.Windows.Forms.CheckBox checkBox_Extensions;
    }
}
