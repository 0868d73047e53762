using System.Windows.Forms;
using System.Drawing;

namespace OCDIAG.Forms
{
    /// <summary>
    /// Helper control displaying a caption label next to a borderless text box
    /// </summary>
    public class Label_with_Text_Control : UserControl
    {
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.TextBox textBox;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public Label_with_Text_Control()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Method to set text of the label
        /// </summary>
        /// <param name="label">string value to be displyed in the label</param>
        public void setLabel(string label)
        {
            this.label.Text = label;
        }

        /// <summary>
        /// Method to set text of the textbox
        /// </summary>
        /// <param name="txt">string value to be displyed in the textbox</param>
        /// 
        public void setText(string txt)
        {
            // Null or empty values are shown as "unknown" in red. The red colour stays for later
            // values until setTextColor is called.
            if (string.IsNullOrEmpty(txt))
            {
                txt = "unknown";
                textBox.ForeColor = Color.Red;
            }
            textBox.Text = txt;
        }

        /// <summary>
        /// Method to set color of the textbox
        /// </summary>
        /// <param name="c">color to be set</param>
        /// 
        public void setTextColor(Color c) { textBox.ForeColor = c;}
 
        /// <summary>
        /// Method to set width of the textbox
        /// </summary>
        /// <param name="x">the width by which it should increase</param>
        ///
        public void increaseWidth(int x)
        {
            // The text box moves 20 right and grows by x + 20, while the control grows by x.
            // Example: x = 100 puts the box at X 131 with width 571, and the control becomes 665
            // wide.
            textBox.Location = new System.Drawing.Point(textBox.Location.X + 20, textBox.Location.Y);
            this.Size = new System.Drawing.Size(this.Size.Width + x, this.Size.Height);
            textBox.Size = new System.Drawing.Size(textBox.Size.Width + x+20, textBox.Size.Height);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout: label at (4, 4), borderless text box at X 111 with width 451, control 565 × 24.
        /// </summary>
        private void InitializeComponent()
        {
            this.label = new System.Windows.Forms.Label();
            this.textBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point(4, 4);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(35, 13);
            this.label.TabIndex = 0;
            this.label.Text = "label :";
            // 
            // textBox
            // 
            this.textBox.BackColor = System.Drawing.SystemColors.Menu;
            this.textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.textBox.Location = new System.Drawing.Point(111, 4);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(451, 13);
            this.textBox.TabIndex = 1;
            // 
            // Label_with_Text_Control
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.label);
            this.Name = "Label_with_Text_Control";
            this.Size = new System.Drawing.Size(565, 24);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
