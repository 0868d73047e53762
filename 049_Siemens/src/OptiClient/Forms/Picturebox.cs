using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.OptiClient.Forms
{
	/// <summary>
	/// Picturebox that shows one colour of its image as transparent.
	/// </summary>
	public class Picturebox : Siemens.Windows.Forms.Picturebox
	{
		private Color m_colorTransparent = Color.Empty;
		private Image m_imageTransparent;

		/// <summary>
		/// The colour of the image shown transparent; Empty shows the image as it is.
		/// </summary>
		public Color TransparentColor
		{
			get { return m_colorTransparent; }
			set
			{
				m_colorTransparent = value;
				m_imageTransparent = null;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			// An image set since the last paint is replaced by a copy with the colour made
			// transparent.
			if (!m_colorTransparent.IsEmpty && Image != null && Image != m_imageTransparent)
			{
				Bitmap bitmap = new Bitmap(Image);
				bitmap.MakeTransparent(m_colorTransparent);
				m_imageTransparent = bitmap;
				Image = bitmap;
			}
			base.OnPaint(pe);
		}
	}
}
