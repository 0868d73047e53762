/*
 * A menu entry that pairs a small icon with a flat text button and asks for a video layout change
 * when clicked. The icon and the text share the same click, hover and leave handlers, so they act
 * as one target. A click first calls VideoChangeLayout on the CommandsUtils instance and then
 * raises MouseClickEvent. Hovering shades the background Gainsboro, and leaving sets it back to
 * white and raises MouseOutOfMenuDialogEvent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Siemens.OptiClient.PhoneControls;

namespace Siemens.OptiClient.Windows.Controls.BarControl
{
    public class FullScreen : UserControl
    {
        private Siemens.Windows.Forms.NewButton labelFullScreen;
        private Siemens.OptiClient.Forms.Picturebox pictureboxFullScreen;

        public event EventHandler MouseOutOfMenuDialogEvent;

        protected virtual void OnMouseOutOfMenuDialogEvent(EventArgs e)
        {
            if (MouseOutOfMenuDialogEvent != null)
                MouseOutOfMenuDialogEvent(this, e);
        }

        public event EventHandler MouseClickEvent;

        protected virtual void OnMouseClickEvent(EventArgs e)
        {
            if (MouseClickEvent != null) MouseClickEvent(this, e);
        }


        private System.ComponentModel.IContainer components = null;

        public FullScreen(String l_sFullScreenText)
        {
            // The child controls only exist after InitializeComponent, so the caller's text must
            // be applied after it, where it replaces the designer's default text.
            InitializeComponent();
            labelFullScreen.Text = l_sFullScreenText;
            Siemens.OptiClient.PhoneControls.Utils.getInstance().EnableAccessibility(this);
        }

        private void labelFullScreen_Click(object sender, EventArgs e)
        {
            CommandsUtils.getInstance().VideoChangeLayout();
            // Raised after the layout call, so subscribers see the event only once the change has
            // been requested.
            OnMouseClickEvent(e);

        }
        private void labelFullScreen_MouseHover(object sender, EventArgs e)
        {
            this.BackColor = System.Drawing.Color.Gainsboro;
        }

        private void labelFullScreen_MouseLeave(object sender, EventArgs e)
        {
            this.BackColor = System.Drawing.Color.White;
            // Fires whenever the pointer leaves the label or the icon, even if it stays inside
            // this control.
            OnMouseOutOfMenuDialogEvent(e);
        }

        private void FullScreen_MouseHover(object sender, EventArgs e)
        {
            this.BackColor = System.Drawing.Color.Gainsboro;
        }

        private void FullScreen_MouseLeave(object sender, EventArgs e)
        {
            this.BackColor = System.Drawing.Color.White;
            OnMouseOutOfMenuDialogEvent(e);
        }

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
            this.labelFullScreen = new Siemens.Windows.Forms.NewButton();
            this.pictureboxFullScreen = new Siemens.OptiClient.Forms.Picturebox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxFullScreen)).BeginInit();
            this.SuspendLayout();
            // 
            // labelFullScreen
            // 
            this.labelFullScreen.AutoSize = true;
            this.labelFullScreen.BackColor = System.Drawing.Color.Transparent;
            this.labelFullScreen.DisableAccessibility = false;
            this.labelFullScreen.FlatAppearance.BorderSize = 0;
            this.labelFullScreen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.labelFullScreen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.labelFullScreen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelFullScreen.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelFullScreen.Location = new System.Drawing.Point(20, 0);
            this.labelFullScreen.MinimumSize = new System.Drawing.Size(147, 29);
            this.labelFullScreen.Name = "labelFullScreen";
            this.labelFullScreen.OriginalImage = null;
            this.labelFullScreen.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.labelFullScreen.Size = new System.Drawing.Size(147, 29);
            this.labelFullScreen.TabIndex = 0;
            this.labelFullScreen.Text = "Full Screen";
            this.labelFullScreen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelFullScreen.UseVisualStyleBackColor = false;
            this.labelFullScreen.Click += new System.EventHandler(this.labelFullScreen_Click);
            this.labelFullScreen.MouseLeave += new System.EventHandler(this.labelFullScreen_MouseLeave);
            this.labelFullScreen.MouseHover += new System.EventHandler(this.labelFullScreen_MouseHover);
            // 
            // pictureboxFullScreen
            // 
            this.pictureboxFullScreen.Image = Siemens.OptiClient.Windows.Properties.Resources.fullScreen;
            this.pictureboxFullScreen.Location = new System.Drawing.Point(3, 6);
            this.pictureboxFullScreen.Name = "pictureboxFullScreen";
            this.pictureboxFullScreen.Size = new System.Drawing.Size(17, 17);
            this.pictureboxFullScreen.TabIndex = 2;
            this.pictureboxFullScreen.TabStop = false;
            this.pictureboxFullScreen.Click += new System.EventHandler(this.labelFullScreen_Click);
            this.pictureboxFullScreen.MouseLeave += new System.EventHandler(this.labelFullScreen_MouseLeave);
            this.pictureboxFullScreen.MouseHover += new System.EventHandler(this.labelFullScreen_MouseHover);
            // 
            // FullScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pictureboxFullScreen);
            this.Controls.Add(this.labelFullScreen);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimumSize = new System.Drawing.Size(150, 29);
            this.Name = "FullScreen";
            this.Size = new System.Drawing.Size(170, 32);
            this.MouseLeave += new System.EventHandler(this.FullScreen_MouseLeave);
            this.MouseHover += new System.EventHandler(this.FullScreen_MouseHover);
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxFullScreen)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }



    }
}
