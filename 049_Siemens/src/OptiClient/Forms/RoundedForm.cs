using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Siemens.OptiClient.Forms
{
	/// <summary>
	/// Form clipped to a rectangle with rounded corners, as used for popup menus.
	/// </summary>
	public class RoundedForm : Siemens.Windows.Forms.Form
	{
		private int m_iRoundedValue;

		/// <summary>
		/// The size of the corner arcs (twice the radius); 0 keeps the corners square.
		/// </summary>
		[DefaultValue(0)]
		public int RoundedValue
		{
			get { return m_iRoundedValue; }
			set
			{
				m_iRoundedValue = value;
				UpdateRegion();
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			UpdateRegion();
		}

		private void UpdateRegion()
		{
			if (m_iRoundedValue <= 0 || Width <= m_iRoundedValue || Height <= m_iRoundedValue)
			{
				Region = null;
				return;
			}
			int d = m_iRoundedValue;
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddArc(0, 0, d, d, 180, 90);
				path.AddArc(Width - d, 0, d, d, 270, 90);
				path.AddArc(Width - d, Height - d, d, d, 0, 90);
				path.AddArc(0, Height - d, d, d, 90, 90);
				path.CloseFigure();
				Region = new Region(path);
			}
		}
	}
}
