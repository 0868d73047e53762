using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Siemens.Runtime;

namespace Siemens.Windows.Forms
{
	/// <summary>
	/// Label
	/// </summary>
	[LngText()]
	public class Label : System.Windows.Forms.Label
	{
		private CompressTypes m_eCompressType;

		/// <summary>
		/// Store the original text for recalculation
		/// </summary>
		string sOriginalText = "";

		/// <summary>
		/// Preventing Endless-Loop
		/// </summary>
		bool m_bLock = false;

		/// <summary>
		/// Create a new Label
		/// </summary>
		public Label()
		{
			this.TextAlign = ContentAlignment.MiddleLeft;
			this.TextChanged += new EventHandler(Label_TextChanged);
		}

		/// <summary>
		/// Handles text set through the base Label (for example by the designer or by base code)
		/// and routes it back through the compressing Text setter. m_bLock stops the recursion,
		/// because the setter assigns base.Text and that raises TextChanged again.
		/// </summary>
		private void Label_TextChanged(object sender, System.EventArgs e)
		{
			if(!m_bLock)
			{
				m_bLock = true;
				this.Text = base.Text;
				m_bLock = false;
			}
		}

		/// <summary>
		/// Recalculate the Text on a size change
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnSizeChanged(EventArgs e)
		{		
			// Re-applies the current compression to the stored original text, since the fitting
			// result depends on the new width.
			this.Text = this.Text;
			
			base.OnSizeChanged (e);
		}

		/// <summary>
		/// Allow to Change the TextAlign
		/// </summary>
		[DefaultValue(ContentAlignment.MiddleLeft)]
		public override ContentAlignment TextAlign
		{
			get
			{
				return base.TextAlign;
			}
			set
			{
				base.TextAlign = value;
			}
		}

		/// <summary>
		/// Replaces Label.Text with additional Compression
		/// </summary>
		public new string Text
		{
			get
			{
				// Returns the uncompressed text, not what is displayed. base.Text holds the
				// shortened form.
				return this.sOriginalText;
			}
			set
			{
				// The original is stored before compressing, so later size or CompressType changes
				// can recompute from the full text.
				sOriginalText = value;

				switch (m_eCompressType )
				{
					case CompressTypes.None:
						// m_bLock is set around every base.Text assignment so Label_TextChanged
						// does not feed the shortened text back in as the new original.
						m_bLock = true;
						base.Text =  value;
						m_bLock = false;
						break;
					case CompressTypes.Cut:
						m_bLock = true;
						base.Text = CutText(value);
						m_bLock = false;
						break;
					case CompressTypes.CutDots:
						m_bLock = true;
						base.Text = CutDotsText(value);
						m_bLock = false;
						break;
					case  CompressTypes.Compress:
						Graphics g = CreateGraphics();

						m_bLock = true;
						// Starts with the full length as the letter count per end. CompressText
						// then shrinks it until the text fits.
						base.Text = CompressText(g,value.Length);
						m_bLock = false;
						g.Dispose();

						break;
				}

			}
		}

		/// <summary>
		/// The Type of Compression
		/// </summary>
		[
		Browsable(true), 
		Description("Gibt die Art der Darstellung des Textes, in Beziehung auf die Große des Labels an. z.B. Hall... (CutDots)"), 
		DefaultValue(CompressTypes.None)		
		] 
		public CompressTypes CompressType
		{
			get
			{
				return m_eCompressType;
			}
			set
			{
				m_eCompressType = value;

				// Reapplies the chosen mode at once to the stored original text.
				switch (m_eCompressType )
				{
					case CompressTypes.None:
						m_bLock = true;
						base.Text =  sOriginalText;
						m_bLock = false;
						break;
					case CompressTypes.Cut:
						m_bLock = true;
						base.Text = CutText(sOriginalText);
						m_bLock = false;
						break;
					case CompressTypes.CutDots:
						m_bLock = true;
						base.Text = CutDotsText(sOriginalText);
						m_bLock = false;
						break;
					case  CompressTypes.Compress:
						Graphics g = CreateGraphics();

						m_bLock = true;
						base.Text = CompressText(g,sOriginalText.Length);
						m_bLock = false;
						g.Dispose();

						break;
				}
			}
		}

		/// <summary>
		/// Cut the Text so that it fits into the width of the label
		/// </summary>
		/// <param name="sText">Text to cut</param>
		/// <returns>The shortened text</returns>
		string CutText(string sText)
		{

			Graphics g = CreateGraphics();

			float fTextWidth;
		
			fTextWidth = g.MeasureString(sText,this.Font).Width;

			// Shrinks the text proportionally and measures again until it fits. Example: a text
			// measuring 200 in a 100-wide label keeps half its characters, and the loop repeats
			// while the result is still too wide.
			while (fTextWidth  > this.Size.Width)
			{
				float fRel = this.Size.Width / fTextWidth;

				sText = sText.Substring(0,(int)(sText.Length*fRel)  );

				fTextWidth = g.MeasureString(sText,this.Font).Width;
			}

			g.Dispose();

			return sText;
		}

		/// <summary>
		/// Cut the Text and remove the last chars,
		/// so it gets smaller and adds "..."
		/// </summary>
		/// <param name="sText">Text to cut</param>
		/// <returns>The cutted text with "..."</returns>
		string CutDotsText(string sText)
		{
			if (sText == null || sText.Length <1)
			{
				return sText;
			}
			Graphics g = CreateGraphics();

			float fTextWidth;

			fTextWidth = g.MeasureString(sText,this.Font).Width;

			if (fTextWidth  > this.Size.Width)
			{

				// The Length check ends the loop when nothing is left. The measurement includes
				// the "..." so the final string with dots fits.
				while (fTextWidth  > this.Size.Width && sText.Length > 0)
				{
					float fRel = this.Size.Width / fTextWidth;

					sText = sText.Substring(0,(int)(sText.Length*fRel));

					fTextWidth = g.MeasureString(sText + "...",this.Font).Width;
				}

				g.Dispose();

				// The dots are appended even when every character was removed.
				return sText + "...";
			}
			else
			{
				g.Dispose();

				return sText;
			}

		}

		/// <summary>
		/// Compress the Text
		/// </summary>
		/// <param name="g">Graphics</param>
		/// <param name="LetterCount">Displayed Letters at the ends</param>
		/// <returns>The compressed Text</returns>
		string CompressText(Graphics g,int LetterCount)
		{
			//compress
			string s = "";
			// Keeps LetterCount characters from each end with " ... " between them. Example:
			// "ABCDEFGHIJ" with 3 gives "ABC ... HIJ". When LetterCount equals the full length,
			// the text is used unchanged.
			if (LetterCount  == sOriginalText.Length)
			{
				s = sOriginalText;
			}
			else
			{
				s = sOriginalText.Substring(0,LetterCount) + " ... " + this.sOriginalText.Substring(this.sOriginalText.Length - LetterCount,LetterCount);
			}

			float fTextWidth;
			fTextWidth = g.MeasureString(s,this.Font).Width;
			if (fTextWidth  > this.Size.Width)
			{
				float fRel = this.Size.Width / fTextWidth;

				// The estimate is halved because LetterCount applies to both ends of the string.
				int iNewLetterCount = (int)(s.Length*fRel/2);
				// Forces the count to strictly decrease, so the recursion always ends.
				if (iNewLetterCount >= LetterCount)
				{
					iNewLetterCount = LetterCount -1;
				}

				// At -1 the recursion stops and the last, still too wide, string is returned.
				if (iNewLetterCount >= 0)
				{
					s = CompressText(g,iNewLetterCount );
				}

			}

			return s;
		}
	}
}
