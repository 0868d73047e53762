/*
 * Shows a fixed-size About dialog whose labels are filled from attributes of the executing
 * assembly. The constructor first calls InitializeComponent to create and place the controls, then
 * overwrites their placeholder texts. The property getters read the matching assembly attribute on
 * every call. When the attribute is absent they return an empty string, or, for the title, the
 * assembly's file name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace OCDIAG.Forms
{
    class AboutBox : Form
    {
        private Label labelProductName;
        private Label labelVersion;
        private Label labelCopyright;
        private Label labelCompany;
        private TextBox textBox;
        private Label labelRemark;
        /// <summary>
        /// Dispose frees this container only when it has been set.
        /// </summary>
        private IContainer components = null;

        public AboutBox()
        {
            InitializeComponent();
            // Has to follow InitializeComponent, which creates the labels and sets the caption
            // "AboutBox1" that this line replaces.
            this.Text = "About";
            labelProductName.Text = "OpenScape Client Diagnosis";
            labelVersion.Text = String.Format("Version {0}", AssemblyVersion);
            labelCopyright.Text = AssemblyCopyright;
            labelCompany.Text = AssemblyCompany;
            textBox.Text = "ATTENTION: This software is protected by copyright acts and regulations of international contracts. Unauthorized duplication or unauthorized distribution of this software or a part of it is punishable. This is pursued criminal as well as civil and can entail heavy punishments and claims for indemnification.                                                                                               Example Vendor Ltd.";
            // The remark label is AutoSize with zero width, so an empty text leaves it invisible.
            labelRemark.Text = "";
        }

        #region Assemblyattribu accessors

        public string AssemblyTitle
        {
            get
            {
                // Passing false skips inherited attributes; only attributes declared on this
                // assembly count.
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                if (attributes.Length > 0)
                {
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    // An empty title counts as missing and falls through to the file-name
                    // fallback.
                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }
                // CodeBase is a file URI, and GetFileNameWithoutExtension keeps the text after the
                // last slash without the extension, so ".../Tool.exe" gives "Tool".
                return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        public string AssemblyVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        public string AssemblyDescription
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                // An absent attribute yields an empty string, so the matching label shows blank
                // rather than failing.
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

        public string AssemblyProduct
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        public string AssemblyCopyright
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        public string AssemblyCompany
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }
        #endregion

        private void tableLayoutPanel_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Disposes the component container first, then lets Form release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays the labels out in one column at x=25. The text box is disabled, so its notice can
        /// be read but not edited. The dialog has a fixed border, is centred on its parent and
        /// stays out of the taskbar.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelProductName = new Label();
            this.labelVersion = new Label();
            this.labelCopyright = new Label();
            this.labelCompany = new Label();
            this.textBox = new TextBox();
            this.labelRemark = new Label();
            this.SuspendLayout();
            // 
            // labelProductName
            // 
            this.labelProductName.AutoSize = true;
            this.labelProductName.Location = new Point(25, 21);
            this.labelProductName.Name = "labelProductName";
            this.labelProductName.Size = new Size(72, 13);
            this.labelProductName.TabIndex = 0;
            this.labelProductName.Text = "ProductName";
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.Location = new Point(25, 54);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new Size(42, 13);
            this.labelVersion.TabIndex = 1;
            this.labelVersion.Text = "Version";
            // 
            // labelCopyright
            // 
            this.labelCopyright.AutoSize = true;
            this.labelCopyright.Location = new Point(25, 89);
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.Size = new Size(51, 13);
            this.labelCopyright.TabIndex = 2;
            this.labelCopyright.Text = "Copyright";
            // 
            // labelCompany
            // 
            this.labelCompany.AutoSize = true;
            this.labelCompany.Location = new Point(25, 128);
            this.labelCompany.Name = "labelCompany";
            this.labelCompany.Size = new Size(51, 13);
            this.labelCompany.TabIndex = 3;
            this.labelCompany.Text = "Company";
            // 
            // textBox
            // 
            this.textBox.Enabled = false;
            this.textBox.Location = new Point(28, 185);
            this.textBox.Multiline = true;
            this.textBox.Name = "textBox";
            this.textBox.ScrollBars = ScrollBars.Vertical;
            this.textBox.Size = new Size(375, 148);
            this.textBox.TabIndex = 5;
            // 
            // labelRemark
            // 
            this.labelRemark.AutoSize = true;
            this.labelRemark.Location = new Point(25, 357);
            this.labelRemark.Name = "labelRemark";
            this.labelRemark.Size = new Size(0, 13);
            this.labelRemark.TabIndex = 6;
            // 
            // AboutBox
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(431, 383);
            this.Controls.Add(this.labelRemark);
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.labelCompany);
            this.Controls.Add(this.labelCopyright);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelProductName);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.Padding = new Padding(9);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "AboutBox1";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
