using System;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Windows.Forms
{
	/// <summary>
	/// Helpers for showing texts in controls.
	/// </summary>
	public static class Utils
	{
		/// <summary>
		/// Where CreateEllipsis shortens a text.
		/// </summary>
		public enum EllipsisFormat
		{
			/// <summary>In the middle, as with paths: the start and the end stay.</summary>
			Path
		}

		private const string cEllipsis = "...";

		public static string CreateEllipsis(string sText, Control control, EllipsisFormat format)
		{
			return CreateEllipsis(sText, control, format, 0);
		}

		/// <summary>
		/// Shortens the text so that it fits into the width (0: the width of the control) in the
		/// font of the control.
		/// </summary>
		public static string CreateEllipsis(string sText, Control control, EllipsisFormat format, int iWidth)
		{
			if (string.IsNullOrEmpty(sText) || control == null)
				return sText;
			if (iWidth <= 0)
				iWidth = control.Width;
			Font font = control.Font;
			if (TextRenderer.MeasureText(sText, font).Width <= iWidth)
				return sText;

			// Characters are taken from the middle until start + "..." + end fits.
			int iHead = sText.Length / 2;
			int iTail = sText.Length - iHead;
			string sResult = cEllipsis;
			while (iHead > 0 || iTail > 0)
			{
				if (iHead >= iTail)
					iHead--;
				else
					iTail--;
				sResult = sText.Substring(0, iHead) + cEllipsis + sText.Substring(sText.Length - iTail);
				if (TextRenderer.MeasureText(sResult, font).Width <= iWidth)
					break;
			}
			return sResult;
		}
	}
}
