/*
 * Wraps a windowed plug-in control in a top-level window of its own. The constructor docks the
 * control to fill the form and sizes the form from the control. For a FreeControl it also copies
 * the position, border, window state and transparency, and subscribes to the control's change
 * events so the window keeps following it. Closing takes one of two paths. CloseHost, used after
 * the control has left its collection, sets m_bClosing first. A user's close instead removes the
 * control from its collection. Both paths unhook every handler and take the control off the form
 * without disposing it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Siemens.OptiClient.Plugins.Controls;

namespace Siemens.OptiClient
{
	/// <summary>
	/// The window of a free control, or of a box control that is not docked. Closing it takes
	/// the control out of its plug-in's collection.
	/// </summary>
	internal class HostForm : Form
	{
		private WindowedPluginControl m_control;
		private PluginControlCollection m_collection;
		/// <summary>
		/// Set once a close has begun. It makes a second CloseHost call do nothing, and it tells
		/// OnFormClosing that the close was not the user's.
		/// </summary>
		private bool m_bClosing;

		public HostForm(WindowedPluginControl control, PluginControlCollection collection)
		{
			m_control = control;
			m_collection = collection;
			Text = control.Text;
			ShowInTaskbar = false;
			// An empty StartupSize (0 by 0) falls back to the control's current size.
			ClientSize = control.StartupSize.IsEmpty ? control.Size : control.StartupSize;
			control.Dock = DockStyle.Fill;
			Controls.Add(control);
			control.BringWindowToFrontRequest += new EventHandler(Control_BringWindowToFrontRequest);

			FreeControl free = control as FreeControl;
			// A plain box control gets no position, style or state syncing, and keeps the form's
			// default start position.
			if (free == null)
				return;
			// Manual is needed for the Location below to be used instead of the placement Windows
			// would choose.
			StartPosition = FormStartPosition.Manual;
			Location = free.ScreenLocation;
			// Calling the change handler directly sets the initial border from the control's
			// current style.
			FreeControl_BorderStyleChanged(free, EventArgs.Empty);
			WindowState = free.WindowState;
			// Color.Empty means the control has no transparency key, so the form's own key is left
			// unchanged.
			if (free.TransparencyKey != Color.Empty)
				TransparencyKey = free.TransparencyKey;
			free.ScreenLocationChanging += new LocationChangingEventHandler(FreeControl_ScreenLocationChanging);
			free.RegionChanged += new EventHandler(FreeControl_RegionChanged);
			free.TextChanged += new EventHandler(FreeControl_TextChanged);
			free.BorderStyleChanged += new EventHandler(FreeControl_BorderStyleChanged);
			free.WindowStateChanged += new EventHandler(FreeControl_WindowStateChanged);
		}

		/// <summary>
		/// Closes the window after its control left the collection; the control is not disposed.
		/// </summary>
		public void CloseHost()
		{
			// A repeated call, or a call that comes while a close is already under way, returns
			// here.
			if (m_bClosing)
				return;
			m_bClosing = true;
			Close();
		}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			// Activation of the window is passed on to the control as gaining focus.
			m_control.OnFormGotFocus(e);
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			// Deactivation of the window is passed on to the control as losing focus.
			m_control.OnFormLostFocus(e);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			// Another handler cancelled the close, so the window stays open with its subscriptions
			// intact.
			if (e.Cancel)
				return;
			// A click on the window's close button gives true. A close that follows CloseHost
			// finds m_bClosing already set and gives false, as does a close for any other reason,
			// such as application exit.
			bool bByUser = !m_bClosing && e.CloseReason == CloseReason.UserClosing;
			m_bClosing = true;
			m_control.BringWindowToFrontRequest -= new EventHandler(Control_BringWindowToFrontRequest);
			FreeControl free = m_control as FreeControl;
			if (free != null)
			{
				free.ScreenLocationChanging -= new LocationChangingEventHandler(FreeControl_ScreenLocationChanging);
				free.RegionChanged -= new EventHandler(FreeControl_RegionChanged);
				free.TextChanged -= new EventHandler(FreeControl_TextChanged);
				free.BorderStyleChanged -= new EventHandler(FreeControl_BorderStyleChanged);
				free.WindowStateChanged -= new EventHandler(FreeControl_WindowStateChanged);
			}
			// The control stays with its plug-in; only the user's closing removes it there.
			Controls.Remove(m_control);
			if (bByUser)
				m_collection.Remove(m_control, PluginControlReason.ApplicationRuntime);
		}

		private void Control_BringWindowToFrontRequest(object sender, EventArgs e)
		{
			Siemens.Windows.Forms.WindowManager.BringFormToFront(this);
		}

		private void FreeControl_ScreenLocationChanging(object sender, ref Point location)
		{
			// The location is passed by reference. The window moves to the position the control
			// reports.
			Location = location;
		}

		private void FreeControl_RegionChanged(object sender, EventArgs e)
		{
			// The window takes the control's region, so a shaped control gives a shaped window.
			Region = ((FreeControl)sender).Region;
		}

		private void FreeControl_TextChanged(object sender, EventArgs e)
		{
			Text = ((FreeControl)sender).Text;
		}

		private void FreeControl_WindowStateChanged(object sender, EventArgs e)
		{
			WindowState = ((FreeControl)sender).WindowState;
		}

		private void FreeControl_BorderStyleChanged(object sender, EventArgs e)
		{
			switch (((FreeControl)sender).BorderStyle)
			{
				case FreeControlBorderStyle.None:
					// The form gets no border and no caption.
					FormBorderStyle = FormBorderStyle.None;
					break;
				case FreeControlBorderStyle.FixedWindow:
				// FixedWindow and Single both map to a fixed single-line border.
				case FreeControlBorderStyle.Single:
					FormBorderStyle = FormBorderStyle.FixedSingle;
					break;
				case FreeControlBorderStyle.FixedDialog:
					FormBorderStyle = FormBorderStyle.FixedDialog;
					break;
				case FreeControlBorderStyle.ThreeD:
					FormBorderStyle = FormBorderStyle.Fixed3D;
					break;
				default:
					// Any other border style, including values not listed above, gives a resizable
					// window.
					FormBorderStyle = FormBorderStyle.Sizable;
					break;
			}
		}
	}
}
