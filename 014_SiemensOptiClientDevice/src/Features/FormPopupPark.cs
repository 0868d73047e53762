/*
 * A borderless form, kept out of the taskbar, that lists parked calls as up to ten
 * ParkMenuButtons, one fixed slot per call number. AddCall and RemoveCall fill or empty the slot
 * at call.Nr, and ResizeForm then recounts the occupied slots and sets the form's height from
 * them. When MustShow is set, AddCall shows the form either directly or, if MustPopup is also set,
 * inside a ShowPopupWindow anchored at the owner control. Clicking a button or the popup hiding
 * itself clears the show flags and hides the form. The ten buttons are static, so every instance
 * of this form shares them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Siemens.Diagnostics;
using Siemens.OptiClient.Device.Params;
using Siemens.OptiClient.DeviceService;
using Siemens.OptiClient.DeviceService.Parking;
using Siemens.OptiClient.Runtime;
using Siemens.Runtime;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Forms;
using Siemens.Windows.Forms;
using Form = System.Windows.Forms.Form;

namespace Siemens.OptiClient.Device.Features
{
	/// <summary>
	/// Summary description for FormPopupPark.
	/// </summary>
	internal class FormPopupPark : Siemens.Windows.Forms.Form {
        /// <summary>
        /// Being static, these ten buttons belong to the class rather than to one form, so every
        /// FormPopupPark adds the same objects to its list.
        /// </summary>
        private static ParkMenuButton m_button0 = new ParkMenuButton();
        private static ParkMenuButton m_button1 = new ParkMenuButton();
        private static ParkMenuButton m_button2 = new ParkMenuButton();
        private static ParkMenuButton m_button3 = new ParkMenuButton();
        private static ParkMenuButton m_button4 = new ParkMenuButton();
        private static ParkMenuButton m_button5 = new ParkMenuButton();
        private static ParkMenuButton m_button6 = new ParkMenuButton();
        private static ParkMenuButton m_button7 = new ParkMenuButton();
        private static ParkMenuButton m_button8 = new ParkMenuButton();
        private static ParkMenuButton m_button9 = new ParkMenuButton();

        private Controllist m_controllistParkButtons = new Controllist();
        /// <summary>
        /// The slot index equals Call.Nr, so a call number outside 0 to 9 makes AddCall or
        /// RemoveCall throw IndexOutOfRangeException.
        /// </summary>
        private ParkMenuButton[] m_arrParkMenuButton = new ParkMenuButton[] { m_button0, m_button1, m_button2, m_button3, m_button4, m_button5, m_button6, m_button7, m_button8, m_button9 };

        private ShowPopupWindow m_popupwindow;
        private Control m_controlOwner;
        private Form m_formParent;
        /// <summary>
        /// Number of slots holding a call; ResizeForm recomputes it and Clear resets it, and Count
        /// exposes it.
        /// </summary>
        private int m_iCount;

        /// <summary>
        /// Gates showing in AddCall; it is cleared by a button click or by the popup hiding.
        /// </summary>
        private bool m_bMustShow = false;
        /// <summary>
        /// Chooses the anchored popup window over a plain Show when AddCall shows the form.
        /// </summary>
        private bool m_bMustPopup = false;

        public FormPopupPark(Control owner, Form formParent) {
            m_formParent = formParent;
            m_controlOwner = owner;
            InitializeComponent();
            ResizeForm();
        }

        /// <summary>
        /// The height is the sum of the occupied slots' heights plus a 4-pixel margin; for example,
        /// two buttons 24 pixels high give 52. With no calls the height stays 0 and the form hides.
        /// The width is always 100.
        /// </summary>
        private void ResizeForm() {
            int n = 0;
            m_iCount = 0;
            foreach (ParkMenuButton parkMenuButton in m_arrParkMenuButton) {
                // Occupancy is judged by Call alone, not by Visible.
                if (parkMenuButton.Call != null) {
                    n += parkMenuButton.Height;
                    m_iCount++;
                }
            }
            if (n > 0) {
                n = n + 4;
            } else {
                this.Hide();
            }
            this.ClientSize = new System.Drawing.Size(100, n);
        }

		/// <summary>
		/// All ten buttons start hidden; AddCall makes a slot visible when it receives a call.
		/// </summary>
		private void InitializeComponent() {
            this.ClientSize = new System.Drawing.Size(100, 28);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "formPopupPark";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Load += new EventHandler(FormPopupPark_Load);
            
            m_controllistParkButtons.AutoScroll = false;
            m_controllistParkButtons.Dock = DockStyle.Fill;
            m_controllistParkButtons.ItemSelectable = false;
            m_controllistParkButtons.ItemMoveable = false;
            m_controllistParkButtons.BackgroundType = ControlListBackgroundTypes.Transparent;
            this.Controls.Add(m_controllistParkButtons);
                
            m_button0.Visible = false;
            m_button1.Visible = false;
            m_button2.Visible = false;
            m_button3.Visible = false;
            m_button4.Visible = false;
            m_button5.Visible = false;
            m_button6.Visible = false;
            m_button7.Visible = false;
            m_button8.Visible = false;
            m_button9.Visible = false;

            m_button0.Click += new EventHandler(m_button_Click);
            m_button1.Click += new EventHandler(m_button_Click);
            m_button2.Click += new EventHandler(m_button_Click);
            m_button3.Click += new EventHandler(m_button_Click);
            m_button4.Click += new EventHandler(m_button_Click);
            m_button5.Click += new EventHandler(m_button_Click);
            m_button6.Click += new EventHandler(m_button_Click);
            m_button7.Click += new EventHandler(m_button_Click);
            m_button8.Click += new EventHandler(m_button_Click);
            m_button9.Click += new EventHandler(m_button_Click);

			m_controllistParkButtons.AddItem(m_button0);
			m_controllistParkButtons.AddItem(m_button1);
			m_controllistParkButtons.AddItem(m_button2);
			m_controllistParkButtons.AddItem(m_button3);
			m_controllistParkButtons.AddItem(m_button4);
			m_controllistParkButtons.AddItem(m_button5);
			m_controllistParkButtons.AddItem(m_button6);
			m_controllistParkButtons.AddItem(m_button7);
			m_controllistParkButtons.AddItem(m_button8);
			m_controllistParkButtons.AddItem(m_button9);
		}

        private void FormPopupPark_Load(object sender, EventArgs e) {
            // Recomputed on load because slots may have been filled between construction and the
            // first showing.
            ResizeForm();
        }

        private void m_button_Click(object sender, EventArgs e) {
            // Clearing MustShow stops later AddCall calls from showing the form again until a
            // caller sets the flag anew.
            m_bMustShow = false;
            this.Hide();
        }

		public void AddCall(Call call) {
			m_arrParkMenuButton[call.Nr].Call = call;
			m_arrParkMenuButton[call.Nr].Visible = true;
            ResizeForm();
            if (m_bMustShow) {
                if (m_bMustPopup) {
                    // The popup window is created lazily, once, and only if a parent form was
                    // given; it hides when the application or the window deactivates.
                    if (m_popupwindow == null && m_formParent != null) {
                        m_popupwindow = new ShowPopupWindow(m_formParent);
                        m_popupwindow.HideOption = ShowPopupWindow.HideOptions.Application | ShowPopupWindow.HideOptions.Deactivate;
                        m_popupwindow.WindowHide += new ShowPopupWindow.WindowHideHandler(m_popupwindow_WindowHide);
                    }
                    // Skips the call when the popup is already shown, so repeated AddCall calls do
                    // not reopen it. The popup is anchored at the owner's screen origin.
                    if (m_popupwindow != null && m_popupwindow.IsShown == false) {
                        m_popupwindow.Show(m_controlOwner, m_controlOwner.PointToScreen(new Point(0, 0)), this, PointToScreen(new Point(0, 0)));
                    }
                } else {
                    this.Show();
                }
            }
		}

        private void m_popupwindow_WindowHide(Form window) {
            if (Siemens.Diagnostics.Trace.Active == true) {
                T.W("m_popupwindowMenu_WindowHide formPopupPark");
            }
            // The popup closed on its own, so both flags are reset and the next AddCall will not
            // show the form until a caller asks again.
            MustShow = false;
            MustPopup = false;
            this.Hide();
        }

        public void RemoveCall(Call call) {
            m_arrParkMenuButton[call.Nr].Call = null;
            m_arrParkMenuButton[call.Nr].Visible = false;
            // If this emptied the last slot, ResizeForm hides the form.
            ResizeForm(); 
        }

        /// <summary>
        /// Empties every slot and hides the form, but leaves MustShow and MustPopup unchanged.
        /// </summary>
        public void Clear() {
            foreach (ParkMenuButton parkMenuButton in m_arrParkMenuButton) {
                parkMenuButton.Visible = false;
                parkMenuButton.Call = null;
            }
            m_iCount = 0;
            this.ClientSize = new System.Drawing.Size(100, 0);
            this.Hide();
        }

        public bool MustShow {
            get {
                return m_bMustShow;
            }
            set {
                m_bMustShow = value;
            }
        }

        public bool MustPopup {
            get {
                return m_bMustPopup;
            }
            set {
                m_bMustPopup = value;
            }
        }

        public int Count {
            get { 
                return m_iCount;
            }
        }
	}
}
