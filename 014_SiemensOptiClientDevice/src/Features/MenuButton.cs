/*
 * A panel wrapping one borderless button that stands for a Command. It mirrors the command's
 * enabled, checked, text and tooltip state, runs the command on click after prompting for each of
 * its parameters, and lets it be dragged out as XML. A drag starts either from the inner button's
 * DragStart event or from the panel itself, once the left mouse button has moved at least the
 * system drag distance from where it was pressed. Mouse up and down on the inner button are
 * re-raised as the panel's own events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Siemens.OptiClient.Base.Interoperation;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.DeviceService;
using Siemens.OptiClient.DeviceService.Parking;
using Siemens.OptiClient.Runtime;
using Siemens.Diagnostics;
using Siemens.Runtime;


namespace Siemens.OptiClient.Device.Features
{
	/// <summary>
	/// Summary description for MenuButton.
	/// </summary>
	[LngTextAttribute(false)]
	internal class MenuButton : Siemens.OptiClient.Forms.Panel {
		private Siemens.OptiClient.Common.Commands.Command m_feature;
		private Siemens.OptiClient.Forms.Button buttonMenuButton;

        /// <summary>
        /// Where the left button went down on the panel; it is the origin for the drag threshold
        /// and is Point.Empty until the first press.
        /// </summary>
        private Point m_MouseLeftDownPos = Point.Empty;
        /// <summary>
        /// The system drag distance is read once, when the button is constructed.
        /// </summary>
        private Size m_DragSize = SystemInformation.DragSize;

		public MenuButton(Siemens.OptiClient.Common.Commands.Command feature) {
			this.buttonMenuButton = new Siemens.OptiClient.Forms.Button();
			this.buttonMenuButton.Dock = DockStyle.Fill;
            this.buttonMenuButton.BackgroundType = ButtonBackgroundTypes.NoBorder;
            this.buttonMenuButton.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonMenuButton.TextAlign = ContentAlignment.MiddleLeft;
			this.buttonMenuButton.Click += new EventHandler(MenuButton_Click);
            this.buttonMenuButton.DragStart += new EventHandler(buttonMenuButton_DragStart);
            this.buttonMenuButton.MouseUp += new MouseEventHandler(buttonMenuButton_MouseUp);
            this.buttonMenuButton.MouseDown += new MouseEventHandler(buttonMenuButton_MouseDown);
            // The panel takes the inner button's initial size, since the button fills it by
            // docking.
            this.Size = this.buttonMenuButton.Size;
            this.MouseDown += new MouseEventHandler(MenuButton_MouseDown);
            this.MouseMove += new MouseEventHandler(MenuButton_MouseMove);

            m_feature = feature;
            m_feature.CheckedChanged += new EventHandler(Feature_Changed);
            m_feature.EnabledChanged += new EventHandler(Feature_Changed);
            m_feature.TextChanged += new EventHandler(Feature_Changed);
            m_feature.TooltipTextChanged += new EventHandler(Feature_Changed);

            this.Controls.Add(this.buttonMenuButton);
            
            // Any failure loading the image is swallowed, leaving the button without an image.
            try {
                buttonMenuButton.BackImage = OptiClientSchema.LoadImage(m_feature.Id); 
            } catch {}
            // Syncs the button with the command's current state once, before any change events
            // arrive.
            Feature_Changed(m_feature, new EventArgs());
		}

        public Siemens.OptiClient.Common.Commands.Command Feature {
            get { 
                return m_feature;
            }
        }

        private void MenuButton_Click(object sender, EventArgs e) {
            // Params
            string szValue;
            // Each prompt starts from an empty value. Cancelling any prompt ends the click without
            // invoking the command, but parameters already answered keep their new values.
            foreach (CommandParam commandParam in m_feature.Params) {
                szValue = "";
                if (Inputbox.Show(this, m_feature.Text, commandParam.Text, ref szValue, commandParam.MinLength, commandParam.MaxLength, commandParam.CharacterCasing, commandParam.CharacterRestriction, commandParam.CharacterRestrictionsAlsoAllowed, commandParam.CharacterRestrictionsAlsoRestricted, '\0') == DialogResult.OK) {
                    commandParam.Value = szValue;
                } else {
                    return;
                }
            }

            m_feature.Invoke();
            // This is a direct call to Panel.OnClick, so it bypasses this class's override and its
            // Enabled check.
            base.OnClick(e);
        }

		private void Feature_Changed(object sender, EventArgs e) {
			// Command events may arrive on another thread, so the update is re-posted to the UI
			// thread with BeginInvoke.
			if (InvokeRequired == true) {
				BeginInvoke(new EventHandler(this.Feature_Changed), new object[] { sender, e });
				return;
			}
			buttonMenuButton.Enabled = m_feature.Enabled;
			buttonMenuButton.Checked = m_feature.Checked;
			buttonMenuButton.Text = m_feature.Text;
            buttonMenuButton.ToolTipText = m_feature.TooltipText;
            this.ToolTipText = m_feature.TooltipText;
		}

        private void buttonMenuButton_MouseUp(object sender, MouseEventArgs e) {
            base.OnMouseUp(e);
        }

        private void buttonMenuButton_MouseDown(object sender, MouseEventArgs e) {
            base.OnMouseDown(e);
        }

        protected override void OnClick(EventArgs e) {
            // Click is raised only while the inner button is enabled, which mirrors the command's
            // Enabled state.
            if (buttonMenuButton.Enabled == true) {
                base.OnClick(e);
            }
        } 

        private void buttonMenuButton_DragStart(object sender, EventArgs e) {
            // The payload holds this one command, tagged as coming from a button, and is passed to
            // DoDragDrop as an XML string.
            Encoder encoder = new Encoder(SourceTypes.Button);
            encoder.Add(m_feature);

            DoDragDrop(encoder.ToXml(), DragDropEffects.All);
        }

        private void MenuButton_MouseDown(object sender, MouseEventArgs e) {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                m_MouseLeftDownPos = new Point(e.X, e.Y);
            }
        }

        private void MenuButton_MouseMove(object sender, MouseEventArgs e) {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left) {
                // For example, with a drag size of 4 by 4, a press at (10,10) and a move to
                // (11,14) give a difference of (1,4), and the height test starts the drag.
                Size theDiff = new Size(Math.Abs(e.X - m_MouseLeftDownPos.X), Math.Abs(e.Y - m_MouseLeftDownPos.Y));
                // Reaching the threshold on either axis is enough, and equality counts.
                if (m_DragSize.Width <= theDiff.Width || m_DragSize.Height <= theDiff.Height) {
                    buttonMenuButton_DragStart(this, new EventArgs());
                }
            }
        }
    }
}
