/*
 * An 18x18 icon button for a video toolbar whose picture is chosen by a type key and whose tooltip
 * shows the given name. The constructor stores the key, builds the picture box, swaps its image by
 * key, then attaches the tooltip and enables accessibility. Clicks on the picture raise
 * MouseClickEvent, and leaving the picture raises MouseOutOfMenuDialogEvent, so the parent decides
 * how to react to both.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Siemens.OptiClient.PhoneControls;

namespace Siemens.OptiClient.Windows.Controls.BarControl
{
    public class NewButton : UserControl
    {
        private string m_Type;
        private ToolTip toolTip;
        private Siemens.OptiClient.Forms.Picturebox pictureboxImage;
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

        public NewButton(string type, string name)
        {
            // Kept for ButtonType; changing ButtonType later does not swap the image.
            m_Type = type;
            InitializeComponent();
            // Matching is exact and case-sensitive, so "singleLayout" needs its capital L, and an
            // unknown key keeps the designer's default video info image.
            switch (type)
            {
                case "camerapreview":
                    pictureboxImage.Image = Siemens.OptiClient.Windows.Properties.Resources.refresh_VideoService_Preview;
                    break;
                case "fullscreen":
                    pictureboxImage.Image = Siemens.OptiClient.Windows.Properties.Resources.fullScreen;
                    break;
                case "singleLayout":
                    pictureboxImage.Image = Siemens.OptiClient.Windows.Properties.Resources.singleLayoutWhite;
                    break;
                case "activespeakerlayout":
                    pictureboxImage.Image = Siemens.OptiClient.Windows.Properties.Resources.activeSpeakerLayoutWhite;
                    break;
                case "tilebasedlayout":
                    pictureboxImage.Image = Siemens.OptiClient.Windows.Properties.Resources.tileBasedLayoutWhite;
                    break;
                case "conferenceinfo":
                    pictureboxImage.Image = Siemens.OptiClient.Windows.Properties.Resources.videoInfoWhite;
                    break;
                case "videorecording":
                    pictureboxImage.Image = Siemens.OptiClient.Windows.Properties.Resources.recordingWhite;
                    break;
            }
            SetTooltip(name);
            Siemens.OptiClient.PhoneControls.Utils.getInstance().EnableAccessibility(this);
        }


        /// <summary>
        /// The tooltip is attached to the picture box, which fills the whole fixed-size control, so
        /// hovering anywhere on the button shows it.
        /// </summary>
        private void SetTooltip(string name)
        {
            toolTip = new ToolTip();
            toolTip.ShowAlways = true;
            toolTip.BackColor = System.Drawing.Color.White;
            toolTip.ForeColor = System.Drawing.Color.DarkGray;
            toolTip.IsBalloon = true;
            toolTip.ShowAlways = true;

            // Setting AutomaticDelay to 500 already derives AutoPopDelay 5000, InitialDelay 500
            // and ReshowDelay 100, so the next three lines assign those same values.
            toolTip.AutomaticDelay = 500;
            toolTip.AutoPopDelay = 5000;
            toolTip.InitialDelay = 500;
            toolTip.ReshowDelay = 100;


            toolTip.SetToolTip(pictureboxImage, name);
        }
        private void pictureboxImage_Click(object sender, EventArgs e)
        {
            // Only picture clicks raise the event; the control has no click handler of its own,
            // but the picture covers its full 18x18 area.
            OnMouseClickEvent(e);

        }
        private void pictureboxImage_MouseHover(object sender, EventArgs e)
        {
            this.BackColor = System.Drawing.Color.Gainsboro;
        }

        private void pictureboxImage_MouseLeave(object sender, EventArgs e)
        {
            OnMouseOutOfMenuDialogEvent(e);
        }
        /// <summary>
        /// Returns or replaces the stored type key without touching the image.
        /// </summary>
        public string ButtonType
        {
            get { return m_Type; }
            set { m_Type = value; }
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
            this.pictureboxImage = new Siemens.OptiClient.Forms.Picturebox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxImage)).BeginInit();
            this.SuspendLayout();
            this.pictureboxImage.Image = Siemens.OptiClient.Windows.Properties.Resources.videoInfoWhite;
            this.pictureboxImage.Location = new System.Drawing.Point(0, 0);
            this.pictureboxImage.Margin = new System.Windows.Forms.Padding(0);
            this.pictureboxImage.Name = "pictureboxImage";
            this.pictureboxImage.Size = new System.Drawing.Size(18, 18);
            this.pictureboxImage.TabIndex = 2;
            this.pictureboxImage.TabStop = false;
            this.pictureboxImage.ToolTipText = "Video Preview";
            this.pictureboxImage.TransparentColor = System.Drawing.Color.WhiteSmoke;
            this.pictureboxImage.Click += new System.EventHandler(this.pictureboxImage_Click);
            this.pictureboxImage.MouseLeave += new System.EventHandler(this.pictureboxImage_MouseLeave);
            // 
            // NewButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pictureboxImage);
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximumSize = new System.Drawing.Size(18, 18);
            this.MinimumSize = new System.Drawing.Size(18, 18);
            this.Name = "NewButton";
            this.Size = new System.Drawing.Size(18, 18);
            ((System.ComponentModel.ISupportInitialize)(this.pictureboxImage)).EndInit();
            this.ResumeLayout(false);

        }

    }
}
