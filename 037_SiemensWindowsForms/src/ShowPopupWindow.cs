using System;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Windows.Forms
{
	/// <summary>
	/// Where a popup opens relative to the control it belongs to.
	/// </summary>
	public enum PopupFormStartPositon
	{
		Left,
		Below,
		Above,
		CenterParent,
		STARTAT_BUTTON_ABOVE_LEFTALIGN,
		STARTAT_BUTTON_ABOVE = Above
	}

	/// <summary>
	/// A form shown as a popup.
	/// </summary>
	public class PopupWindow : Form
	{
	}

	/// <summary>
	/// Shows a form as a popup of a control and hides it again on the events HideOption names:
	/// the Escape key, a mouse press or release outside the popup and its control, the popup
	/// losing the focus to its owner window or another application, or the application losing it.
	/// WindowHide tells when it is hidden, also when the popup hid itself.
	/// </summary>
	public class ShowPopupWindow : IMessageFilter
	{
		/// <summary>
		/// The events that hide the popup; names that mean the same event share one value.
		/// </summary>
		[Flags]
		public enum HideOptions
		{
			None = 0,
			/// <summary>The Escape key.</summary>
			KeyEscape = 1,
			KEYDOWN = KeyEscape,
			/// <summary>A mouse button pressed outside the popup and its control.</summary>
			MouseClick = 2,
			MOUSECLICK = MouseClick,
			MOUSECLICK_OUTSIDE = MouseClick,
			ClickOutside = MouseClick,
			HideOnMouseDownOutisde = MouseClick,
			OnMouseDown = MouseClick,
			HandleClick = MouseClick,
			PressSameKey = MouseClick,
			Forced = MouseClick,
			/// <summary>A mouse button released outside the popup and its control.</summary>
			ReleaseSameKey = 4,
			/// <summary>The popup loses the focus to its owner window or another application.</summary>
			Deactivate = 8,
			OnFocusLost = Deactivate,
			HandleActivated = Deactivate,
			Auto = Deactivate,
			/// <summary>The application loses the focus.</summary>
			Application = 16,
			HideOnApplicationDeactivated = Application,
			Standard = KeyEscape | MouseClick | Deactivate
		}

		public delegate void WindowHideHandler(System.Windows.Forms.Form window);

		/// <summary>
		/// Raised when the popup has been hidden.
		/// </summary>
		public event WindowHideHandler WindowHide;

		private const int WM_KEYDOWN = 0x100;

		private System.Windows.Forms.Form m_formOwner;
		private System.Windows.Forms.Form m_formPopup;
		private Rectangle m_rectOwner;
		private HideOptions m_eHideOption = HideOptions.Standard;
		private bool m_bShown;

		/// <summary>
		/// formOwner is the window the popups belong to.
		/// </summary>
		public ShowPopupWindow(System.Windows.Forms.Form formOwner)
		{
			m_formOwner = formOwner;
		}

		public HideOptions HideOption
		{
			get { return m_eHideOption; }
			set { m_eHideOption = value; }
		}

		public bool IsShown
		{
			get { return m_bShown; }
		}

		/// <summary>
		/// Shows the popup at location (screen). A click on the owner control (at ownerLocation,
		/// screen) is left to the control, which usually hides the popup itself.
		/// </summary>
		public void Show(Control owner, Point ownerLocation, System.Windows.Forms.Form popup, Point location)
		{
			m_rectOwner = new Rectangle(ownerLocation, owner.Size);
			if (m_bShown && popup == m_formPopup)
			{
				popup.Location = location;
				return;
			}
			Hide();

			m_formPopup = popup;
			popup.StartPosition = FormStartPosition.Manual;
			popup.Location = location;
			if (popup.Owner == null && m_formOwner != null && m_formOwner != popup)
				popup.Owner = m_formOwner;

			popup.Deactivate += new EventHandler(Form_Deactivate);
			popup.VisibleChanged += new EventHandler(Popup_VisibleChanged);
			if (m_formOwner != null)
				m_formOwner.Deactivate += new EventHandler(Form_Deactivate);
			System.Windows.Forms.Application.AddMessageFilter(this);
			m_bShown = true;

			popup.Show();
			popup.Activate();
		}

		/// <summary>
		/// Hides the popup and raises WindowHide.
		/// </summary>
		public void Hide()
		{
			if (!m_bShown)
				return;
			m_bShown = false;

			System.Windows.Forms.Application.RemoveMessageFilter(this);
			m_formPopup.Deactivate -= new EventHandler(Form_Deactivate);
			m_formPopup.VisibleChanged -= new EventHandler(Popup_VisibleChanged);
			if (m_formOwner != null)
				m_formOwner.Deactivate -= new EventHandler(Form_Deactivate);
			if (m_formPopup.Visible)
				m_formPopup.Hide();

			if (WindowHide != null)
				WindowHide(m_formPopup);
		}

		/// <summary>
		/// Watches the keys and mouse buttons of the application while the popup is shown; lets
		/// every message pass.
		/// </summary>
		public bool PreFilterMessage(ref Message m)
		{
			HideOptions eEvent;
			switch (m.Msg)
			{
				case WM_KEYDOWN:
					if (((Keys)(int)m.WParam & Keys.KeyCode) == Keys.Escape)
						eEvent = HideOptions.KeyEscape;
					else
						return false;
					break;
				// WM_(NC)LBUTTONDOWN, WM_(NC)RBUTTONDOWN, WM_(NC)MBUTTONDOWN
				case 0x201: case 0x204: case 0x207: case 0xA1: case 0xA4: case 0xA7:
					eEvent = HideOptions.MouseClick;
					break;
				// WM_(NC)LBUTTONUP, WM_(NC)RBUTTONUP, WM_(NC)MBUTTONUP
				case 0x202: case 0x205: case 0x208: case 0xA2: case 0xA5: case 0xA8:
					eEvent = HideOptions.ReleaseSameKey;
					break;
				default:
					return false;
			}
			if ((m_eHideOption & eEvent) == 0)
				return false;
			if (eEvent != HideOptions.KeyEscape)
			{
				Point point = Control.MousePosition;
				if (m_formPopup.Bounds.Contains(point) || m_rectOwner.Contains(point))
					return false;
			}
			Hide();
			return false;
		}

		/// <summary>
		/// The popup loses the focus to the window it belongs to or to another application; a
		/// window of this application shown beside the popup (a list opened from a menu) leaves
		/// it open.
		/// </summary>
		private void Form_Deactivate(object sender, EventArgs e)
		{
			bool bPopup = sender == m_formPopup && (m_eHideOption & HideOptions.Deactivate) != 0;
			if ((bPopup || (m_eHideOption & HideOptions.Application) != 0) && m_formPopup.IsHandleCreated)
			{
				// The window activated instead is known only after the deactivation.
				m_formPopup.BeginInvoke(new MethodInvoker(delegate
				{
					System.Windows.Forms.Form formActive = System.Windows.Forms.Form.ActiveForm;
					if (formActive == null || (bPopup && formActive == m_formOwner))
						Hide();
				}));
			}
		}

		private void Popup_VisibleChanged(object sender, EventArgs e)
		{
			if (!m_formPopup.Visible)
				Hide();
		}
	}
}
