// Stand-in for the machine's camera devices and the video engine's picture output (a Linux machine
// here has no camera and no video engine). It lists the cameras named in the environment variable
// CAMERA_DEVICES (names separated by ';'; one camera "Camera" when it is unset) and draws the
// picture of a source (a camera or the far end of a call) into the window it is given: a moving
// test pattern with the source's name and the time, about ten frames a second.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Camera
{
	/// <summary>
	/// The cameras of the machine.
	/// </summary>
	public static class CameraDevices
	{
		public static string[] Names
		{
			get
			{
				string sDevices = Environment.GetEnvironmentVariable("CAMERA_DEVICES");
				if (sDevices == null)
					return new string[] { "Camera" };
				return sDevices.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			}
		}
	}

	/// <summary>
	/// Draws the picture of one source into one window at a time.
	/// </summary>
	public class VideoRenderer
	{
		private readonly string m_sSource;
		private readonly DateTime m_dtStart = DateTime.UtcNow;
		private Control m_control;
		private System.Threading.Timer m_timer;

		public VideoRenderer(string sSource)
		{
			m_sSource = sSource;
		}

		/// <summary>
		/// Draws the picture mirrored, as a preview of the own camera is shown.
		/// </summary>
		public bool Mirrored { get; set; }

		/// <summary>
		/// Starts drawing into the window (a control's handle); IntPtr.Zero stops.
		/// </summary>
		public void Show(IntPtr hWnd)
		{
			Hide();
			Control control = hWnd == IntPtr.Zero ? null : Control.FromHandle(hWnd);
			if (control == null)
				return;
			m_control = control;
			m_control.Paint += Control_Paint;
			m_timer = new System.Threading.Timer(Timer_Tick, control, 0, 100);
		}

		public void Hide()
		{
			if (m_control == null)
				return;
			m_timer.Dispose();
			m_control.Paint -= Control_Paint;
			if (!m_control.IsDisposed)
				m_control.Invalidate();
			m_control = null;
		}

		private void Timer_Tick(object state)
		{
			Control control = (Control)state;
			try
			{
				if (control.IsHandleCreated && !control.IsDisposed)
					control.BeginInvoke(new MethodInvoker(control.Invalidate));
			}
			catch (InvalidOperationException)
			{
				// The window went away between the check and the call.
			}
		}

		private void Control_Paint(object sender, PaintEventArgs e)
		{
			Control control = (Control)sender;
			Rectangle rect = control.ClientRectangle;
			if (rect.Width <= 0 || rect.Height <= 0)
				return;
			double dSeconds = (DateTime.UtcNow - m_dtStart).TotalSeconds;
			Graphics g = e.Graphics;
			if (Mirrored)
			{
				g.TranslateTransform(rect.Width, 0);
				g.ScaleTransform(-1, 1);
			}
			g.FillRectangle(Brushes.SteelBlue, rect);
			int iBar = rect.Width / 8;
			int x = (int)(dSeconds * rect.Width / 4) % (rect.Width + iBar) - iBar;
			g.FillRectangle(Brushes.White, x, 0, iBar, rect.Height);
			string sText = m_sSource + "\n" + DateTime.Now.ToString("HH:mm:ss.f");
			g.DrawString(sText, control.Font, Brushes.Black, 8, 8);
		}
	}
}
