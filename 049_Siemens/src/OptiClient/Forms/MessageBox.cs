/*
 * Shows application-styled message boxes and cascades several open ones across the screen. Every
 * public overload fills in defaults and forwards to ShowBox, or to CreateBox for the modeless
 * variant. When the window manager asks for plain Windows style, the system MessageBox is used
 * instead. Otherwise CreateBox configures a MessageBoxForm and hooks two static handlers. These
 * handlers share the open-box counter and the last location with CreateBox, keeping the cascade
 * position in step as boxes are shown and closed.
 */
namespace Siemens.OptiClient.Forms
{
	/// <summary>
	/// This class indicates a own implementation of the system MessageBox class.
	/// The Messagebox is shown in the window style of the application, optionally as TopMost,
	/// and further Messageboxes are cascaded from the first one.
	/// </summary>
	/// 
	#region Using
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Siemens.Windows.Forms;
	using Siemens.OptiClient.Runtime;
	#endregion

	#region Siemens.OptiClient.Forms.MessageBox Class
	/// <summary>
	/// This class indicates a own implementation of the system MessageBox class.
	/// The Messagebox is shown in the window style of the application, optionally as TopMost,
	/// and further Messageboxes are cascaded from the first one.
	/// </summary>
	public sealed class MessageBox
	{
		#region Fields
		/// <summary>
		/// Counts boxes created by CreateBox and not yet closed; zero means the next box is
		/// centered rather than cascaded. Only CreateBox increments it and only the Closed handler
		/// decrements it.
		/// </summary>
		internal static int m_iOpenedMessageBox = 0;
		/// <summary>
		/// Position of the most recently shown box, which the next cascaded box is offset from. The
		/// VisibleChanged handler overwrites it, and CreateBox and the Closed handler shift it by
		/// 26 pixels.
		/// </summary>
		private static Point m_ptLastMessageBoxLocation = Point.Empty;
		#endregion

		#region Constructor
		public MessageBox()
		{
		}
		#endregion

		#region Public methods

		public static DialogResult ShowTopMost(string sText, MessageBoxButtons msgBoxButtons, MessageBoxIcon msgBoxIcon, MessageBoxDefaultButton msgBoxDefaultButton)
		{
			// The top-most overloads have no owner and always pass DefaultDesktopOnly and true for
			// bTopMost.
			return ShowBox(null, sText, msgBoxButtons, msgBoxIcon, msgBoxDefaultButton, MessageBoxOptions.DefaultDesktopOnly, null, true);
		}

		public static DialogResult ShowTopMost(string sText)
		{
			return ShowBox(null, sText, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, null, true);
		}

		public static DialogResult Show(IWin32Window owner, string sText, MessageBoxButtons eButtons, MessageBoxIcon eIcon, MessageBoxDefaultButton eDefaultButton)
		{
			return ShowBox(owner, sText, eButtons, eIcon, eDefaultButton, MessageBoxOptions.DefaultDesktopOnly, null, false);
		}

		public static DialogResult Show(IWin32Window owner, string sText, MessageBoxButtons eButtons, MessageBoxIcon eIcon)
		{
			return ShowBox(owner, sText, eButtons, eIcon, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, null, false);
		}

		public static DialogResult Show(IWin32Window owner, string sText, MessageBoxButtons eButtons)
		{
			return ShowBox(owner, sText, eButtons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, null, false);
		}

		public static DialogResult Show(IWin32Window owner, string sText)
		{
			return ShowBox(owner, sText, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, null, false);
		}

		public static DialogResult Show(string sText, MessageBoxButtons eButtons, MessageBoxIcon eIcon, MessageBoxDefaultButton eDefaultButton, MessageBoxOptions eOptions, string sCaption)
		{
			return ShowBox(null, sText, eButtons, eIcon, eDefaultButton, eOptions, sCaption, false);
		}

		public static DialogResult Show(string sText, MessageBoxButtons eButtons, MessageBoxIcon eIcon, MessageBoxDefaultButton eDefaultButton, MessageBoxOptions eOptions)
		{
			return ShowBox(null, sText, eButtons, eIcon, eDefaultButton, eOptions, null, false);
		}

		public static DialogResult Show(string sText, MessageBoxButtons eButtons, MessageBoxIcon eIcon, MessageBoxDefaultButton eDefaultButton)
		{
			return ShowBox(null, sText, eButtons, eIcon, eDefaultButton, MessageBoxOptions.DefaultDesktopOnly, null, false);
		}

		public static DialogResult Show(string sText, MessageBoxButtons eButtons, MessageBoxIcon eIcon)
		{
			return ShowBox(null, sText, eButtons, eIcon, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, null, false);
		}

		public static DialogResult Show(string sText, MessageBoxButtons eButtons)
		{
			return ShowBox(null, sText, eButtons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, null, false);
		}

		/// <summary>
		/// This is the only public Show overload that lets the caller choose top-most behaviour.
		/// </summary>
		public static DialogResult Show(string sText, MessageBoxButtons eButtons, bool bTopMost)
		{
			return ShowBox(null, sText, eButtons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, null, bTopMost);
		}

		/// <summary>
		/// Shows the box without waiting for it and returns its form, always in the style of the
		/// application.
		/// </summary>
		public static System.Windows.Forms.Form ShowModalless(IWin32Window owner, string sText, MessageBoxButtons eButtons, MessageBoxIcon eIcon,
									MessageBoxDefaultButton eDefaultButton, MessageBoxOptions eOptions, string sCaption)
		{
			// The form is returned without waiting for a result, so the caller decides when it
			// closes. The open-box counter drops only when the form's Closed event fires.
			MessageBoxForm messageBoxForm = CreateBox(sText, eButtons, eIcon, eDefaultButton, eOptions, sCaption, false);
			messageBoxForm.Show(owner);
			return messageBoxForm;
		}

		public static DialogResult Show(string sText)
		{
			return ShowBox(null, sText, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, null, false);
		}
		#endregion

		#region Private method
		/// <summary>
		/// This and the next private overload forward with bTopMost false and stay within this
		/// class.
		/// </summary>
		private static DialogResult Show(IWin32Window owner, string sText, MessageBoxButtons eButtons, MessageBoxIcon eIcon,
									MessageBoxDefaultButton eDefaultButton, MessageBoxOptions eOptions, string sCaption)
		{
			return ShowBox(owner, sText, eButtons, eIcon, eDefaultButton, eOptions, sCaption, false);
		}

		private static DialogResult Show(IWin32Window owner, string sText, MessageBoxButtons eButtons, MessageBoxIcon eIcon,
									MessageBoxDefaultButton eDefaultButton, MessageBoxOptions eOptions)
		{
			return ShowBox(owner, sText, eButtons, eIcon, eDefaultButton, eOptions, null, false);
		}

		/// <summary>
		/// Supplies the caption when the caller gives none.
		/// </summary>
		private static string GetApplicationName()
		{
			return Siemens.OptiClient.Runtime.Application.GetApplicationName();
		}

		/// <summary>
		/// Shared by every modal overload and returns the button the user chose.
		/// </summary>
		private static DialogResult ShowBox(IWin32Window owner, string sText, MessageBoxButtons eButtons, MessageBoxIcon eIcon,
									MessageBoxDefaultButton eDefaultButton, MessageBoxOptions eOptions, string sCaption, bool bTopMost)
		{
			// Reroute this method to the system MessageBox if the desired window style is set to Windows.
			if (Siemens.Windows.Forms.WindowManager.WindowStyle == Siemens.Windows.Forms.WindowManager.WindowStyles.Windows)
				return System.Windows.Forms.MessageBox.Show(owner, sText, ((sCaption == null) ? Siemens.OptiClient.Forms.MessageBox.GetApplicationName() : sCaption), eButtons, eIcon, eDefaultButton, ((owner == null) ? eOptions : (eOptions & ~MessageBoxOptions.DefaultDesktopOnly)));

			// This path is reached only for non-Windows styles, so only here does bTopMost and the
			// cascade bookkeeping take effect.
			MessageBoxForm messageBoxForm = CreateBox(sText, eButtons, eIcon, eDefaultButton, eOptions, sCaption, bTopMost);
			DialogResult dlgResult;
			if (owner == null)
				dlgResult = messageBoxForm.ShowDialog();
			else
				dlgResult = messageBoxForm.ShowDialog(owner);

			messageBoxForm = null;

			return dlgResult;
		}

		private static MessageBoxForm CreateBox(string sText, MessageBoxButtons eButtons, MessageBoxIcon eIcon,
									MessageBoxDefaultButton eDefaultButton, MessageBoxOptions eOptions, string sCaption, bool bTopMost)
		{
			MessageBoxForm messageBoxForm = new MessageBoxForm();

				// Cascading: the first open box is centered. Each further box goes 26 pixels right
				// and down from the last one, so a last location of (100, 80) places the next box
				// at (126, 106).
				if (m_iOpenedMessageBox == 0)
					messageBoxForm.StartPosition = FormStartPosition.CenterScreen;
				else
				{
					messageBoxForm.StartPosition = FormStartPosition.Manual;
					m_ptLastMessageBoxLocation.Offset(26, 26);
					messageBoxForm.Location = m_ptLastMessageBoxLocation;
				}
				// Both handlers are static and keep the shared fields current, which the next call
				// to CreateBox depends on.
				messageBoxForm.Closed += new EventHandler(messageBoxForm_Closed);
				messageBoxForm.VisibleChanged += new EventHandler(messageBoxForm_VisibleChanged);
				// The counter rises as soon as the form is built, before it is shown.
				m_iOpenedMessageBox++;
			messageBoxForm.TopMost = bTopMost;

			messageBoxForm.Buttons = eButtons;
			messageBoxForm.MessageBoxIcon = eIcon;
			messageBoxForm.DefaultButton = eDefaultButton;
			messageBoxForm.Options = eOptions;

			// This check also treats an empty caption as missing, while the Windows-style path in
			// ShowBox falls back to the application name only for null.
			if (string.IsNullOrEmpty(sCaption))
				messageBoxForm.Caption = Forms.MessageBox.GetApplicationName();
			else
				messageBoxForm.Caption = sCaption;

			messageBoxForm.Text = sText;
			return messageBoxForm;
		}

		/// <summary>
		/// Runs once the form's real position is known and records it as the base for the next
		/// cascaded box.
		/// </summary>
		private static void messageBoxForm_VisibleChanged(object sender, EventArgs e)
		{
			Control ctrlMessageBoxForm = sender as Control;
			if (ctrlMessageBoxForm == null)
				return;
			if (ctrlMessageBoxForm.Visible)
			{
				// If the bottom-right corner still lies inside the screen's working area, the
				// box's actual top-left becomes the cascade base.
				Rectangle rcWorkingArea = Screen.GetWorkingArea(ctrlMessageBoxForm);
				if (rcWorkingArea.Contains(new Point(ctrlMessageBoxForm.Right, ctrlMessageBoxForm.Bottom)))
				{
					m_ptLastMessageBoxLocation.X = ctrlMessageBoxForm.Left;
					m_ptLastMessageBoxLocation.Y = ctrlMessageBoxForm.Top;
					return;
				}

				// If the box runs past the working area, the base resets to the working area's
				// top-left. The next box then starts again at that corner plus 26, 26.
				m_ptLastMessageBoxLocation = rcWorkingArea.Location;
			}
		}

		/// <summary>
		/// Reverses the 26-pixel step taken in CreateBox, so a following box appears where the
		/// closed one was, and frees one slot in the counter. When the counter reaches zero, the
		/// next box is centered again.
		/// </summary>
		private static void messageBoxForm_Closed(object sender, EventArgs e)
		{
			m_ptLastMessageBoxLocation.Offset(-26, -26);
			m_iOpenedMessageBox--;
		}
		#endregion
	}
	#endregion
}
