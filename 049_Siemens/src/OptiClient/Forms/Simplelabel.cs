using System;
using System.Windows.Forms;

namespace Siemens.OptiClient.Forms
{
	/// <summary>
	/// Label with the compression of Siemens.Windows.Forms.Label that keeps the colours it is
	/// given, unlike Label, which follows the colour scheme.
	/// </summary>
	public class Simplelabel : Siemens.Windows.Forms.Label
	{
		/// <summary>
		/// A label lower than a line of its font shows the line cut off at its bottom, as on
		/// Windows; Mono's Label draws no line that does not fit whole.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (Font.Height <= ClientSize.Height)
				base.OnPaint(e);
			else
				TextRenderer.DrawText(e.Graphics, base.Text, Font, ClientRectangle, ForeColor, TextFormatFlags.SingleLine);
		}
	}
}
