/*
 * Provides a borderless form, kept out of the taskbar and placed manually, for notifications. It
 * fades in after being shown if its Opacity is below 1, stepping the opacity up on a timer until
 * it is opaque. When BorderColor is not Empty, it also draws a solid frame in that colour. The
 * form owns the fade timer and disposes it with itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.OptiClient.Forms
{
	/// <summary>
	/// The corner of the screen a notification dialog floats in at.
	/// </summary>
	public enum ToastFloatingDirectionOfNotificationDialog
	{
		BottomRightConer
	}

	/// <summary>
	/// Borderless dialog for notifications. A dialog shown transparent fades in; BorderColor, when
	/// not Empty, frames it.
	/// </summary>
	public class NotificationDialog : Siemens.Windows.Forms.Form
	{
		private Color m_colorBorder = Color.Empty;
		private ToastFloatingDirectionOfNotificationDialog m_eFloattingDirection = ToastFloatingDirectionOfNotificationDialog.BottomRightConer;
		private Timer m_timerFadeIn = new Timer();

		public NotificationDialog()
		{
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			// With 15 ms per tick and +0.25 per tick, a form starting at opacity 0 becomes opaque
			// after four ticks, about 60 ms.
			m_timerFadeIn.Interval = 15;
			m_timerFadeIn.Tick += new EventHandler(timerFadeIn_Tick);
		}

		public Color BorderColor
		{
			get { return m_colorBorder; }
			set
			{
				m_colorBorder = value;
				// Repaints so that the frame appears, changes or disappears at once.
				Invalidate();
			}
		}

		public ToastFloatingDirectionOfNotificationDialog FloattingDirection
		{
			get { return m_eFloattingDirection; }
			set { m_eFloattingDirection = value; }
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Only a form made transparent before it is shown fades in; a fully opaque form never
			// starts the timer.
			if (Opacity < 1)
				m_timerFadeIn.Start();
		}

		private void timerFadeIn_Tick(object sender, EventArgs e)
		{
			// Clamped to 1 so that the last step cannot overshoot; the timer stops as soon as full
			// opacity is reached.
			Opacity = Math.Min(1, Opacity + 0.25);
			if (Opacity >= 1)
				m_timerFadeIn.Stop();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!m_colorBorder.IsEmpty)
				ControlPaint.DrawBorder(e.Graphics, ClientRectangle, m_colorBorder, ButtonBorderStyle.Solid);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				m_timerFadeIn.Dispose();
			base.Dispose(disposing);
		}
	}
}
