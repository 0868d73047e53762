/*
 * A transparent, non-selectable panel wrapping one borderless button that stands for a parked
 * Call. The panel's text follows the call's text and is forwarded to the button. A click invokes
 * the call and then raises this class's own Click event, which FormPopupPark uses to hide itself.
 * The Call property lets one instance be reused as a slot for different calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Siemens.OptiClient.DeviceService.Parking;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.DeviceService;
using Siemens.OptiClient.Runtime;
using Siemens.Diagnostics;
using Siemens.Runtime;


namespace Siemens.OptiClient.Device.Features
{
	/// <summary>
	/// Summary description for ParkMenuButton.
	/// </summary>
	[LngTextAttribute(false)]
	internal class ParkMenuButton : Siemens.OptiClient.Forms.Panel {
		private Call m_call;
		private Siemens.OptiClient.Forms.Button buttonMenuButton;

		/// <summary>
		/// Because it is declared here, this event hides the inherited Control.Click for code typed
		/// as ParkMenuButton; buttonMenuButton_Click raises it after invoking the call.
		/// </summary>
		public event EventHandler Click;

		public ParkMenuButton() : this(null) { }

		public ParkMenuButton(Call call) {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            SetStyle(ControlStyles.SupportsTransparentBackColor, true); 
            // Neither the panel nor its button takes focus, since TabStop is off as well.
            SetStyle(ControlStyles.Selectable, false); 
            
            this.BackColor = Color.Transparent; 

			m_call = call;
			if (m_call != null) {
				Call_Changed(m_call, new EventArgs());
			}
		}

		private void InitializeComponent() {
			this.buttonMenuButton = new Siemens.OptiClient.Forms.Button();
			// 
			// buttonMenuButton
			// 
			this.buttonMenuButton.Dock = DockStyle.Fill;
            this.buttonMenuButton.TabStop = false; 
            this.buttonMenuButton.BackgroundType = ButtonBackgroundTypes.NoBorder;
            this.buttonMenuButton.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonMenuButton.TextAlign = ContentAlignment.MiddleLeft;
			this.buttonMenuButton.Click += new EventHandler(buttonMenuButton_Click);
            this.buttonMenuButton.MouseUp += new MouseEventHandler(buttonMenuButton_MouseUp);
            this.buttonMenuButton.MouseDown += new MouseEventHandler(buttonMenuButton_MouseDown);
            this.Size = this.buttonMenuButton.Size;
            this.TextChanged += new EventHandler(ParkMenuButton_TextChanged);
			// 
			// ParkMenuButton
			// 
            this.Controls.Add(this.buttonMenuButton);
		}

		/// <summary>
		/// The handlers on the inner button and on TextChanged are detached before the base class
		/// disposes the controls.
		/// </summary>
		protected override void Dispose(bool disposing) {
            this.buttonMenuButton.Click -= new EventHandler(buttonMenuButton_Click);
            this.buttonMenuButton.MouseUp -= new MouseEventHandler(buttonMenuButton_MouseUp);
            this.buttonMenuButton.MouseDown -= new MouseEventHandler(buttonMenuButton_MouseDown);
            this.TextChanged -= new EventHandler(ParkMenuButton_TextChanged);
			base.Dispose(disposing);
		}

		public Call Call {
			get { 
				return m_call;
			}
			set {
				// Assigning null clears the call but leaves the displayed text from the previous
				// call.
				m_call = value;
				if (m_call != null) {
					Call_Changed(m_call, new EventArgs());
				}
			}
		}

		private void buttonMenuButton_Click(object sender, EventArgs e) {
			if (Siemens.Diagnostics.Trace.Active == true) {
				T.W("buttonMenuButton_Click");
			}
            // The call is invoked before Click is raised, so listeners that hide the form do so
            // after the call has been acted on.
            m_call.Invoke();

            if (Click != null) {
                Click(this, e);
            }
            base.OnClick(e);
		}

		private void Call_Changed(object sender, EventArgs e) {
			// Marshals to the UI thread before the panel's Text is set.
			if (InvokeRequired == true) {
				BeginInvoke(new EventHandler(this.Call_Changed), new object[] { sender, e });
				return;
			}
			this.Text = m_call.Text;
		}

        private void buttonMenuButton_MouseUp(object sender, MouseEventArgs e) {
            if (Siemens.Diagnostics.Trace.Active == true) {
                T.W("buttonMenuButton_MouseUp");
            }
            base.OnMouseUp(e);
        }

        private void buttonMenuButton_MouseDown(object sender, MouseEventArgs e) {
            if (Siemens.Diagnostics.Trace.Active == true) {
                T.W("buttonMenuButton_MouseDown");
            }
            base.OnMouseDown(e);
        }

        private void ParkMenuButton_TextChanged(object sender, EventArgs e) { 
            // This forwarding is how the call's text, set on the panel, reaches the visible
            // button.
            buttonMenuButton.Text = this.Text;
        }
    }
}
