/*
 * A borderless, transparent WinForms control that draws a small symbol (close cross, arrows, dock
 * frames, media-style record buttons and others) in the colour schema's symbol colour, or shows a
 * schema image instead when the style asks for it. The symbol, size, alignment and style
 * properties feed OnResize, which fixes the control's size, and OnPaint, which places a square of
 * the symbol size through GetSymbolClipBounds and draws into it. Mouse overrides keep pressed and
 * hover flags that shift the symbol and, in the RichClient style, drive a glass background. A
 * right-button press suppresses the following Click, and PerformClick follows the same rule.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using static Siemens.Windows.Forms.WindowManager;

namespace Siemens.OptiClient.Forms
{
	/// <summary>
	/// Control that paints one symbol chosen from SymbolButtonImage; its pixel size is the numeric
	/// value of the SymbolButtonSize enum, and the inherited colour, text and image properties are
	/// locked down by the overrides below.
	/// </summary>
	[Siemens.Runtime.LngText] 
	public class SymbolButton : System.Windows.Forms.Control
	{
		/// <summary>
		/// Its integer value is used directly as the width and height in pixels of the symbol
		/// square and of the bitmaps drawn for some symbols.
		/// </summary>
		private SymbolButtonSize		m_eSymbolButtonSize	= SymbolButtonSize.Large;
		private SymbolButtonImage		m_eSymbolImage		= SymbolButtonImage.Close;
		private ContentAlignment		m_SymbolAlignment	= ContentAlignment.MiddleCenter;
		/// <summary>
		/// Set from the schema at construction and whenever the schema raises Changed; every brush
		/// in the paint code is built from it.
		/// </summary>
		private System.Drawing.Color	m_colorToPaint		= OptiClientSchema.SymbolForecolor;
		private string					m_sToolTipText		= "";
		/// <summary>
		/// True between a mouse press and release; it moves the symbol down 1 pixel and dims the
		/// RichClient background.
		/// </summary>
		private bool					m_bMouseDown;
		private bool					m_bMouseOver;
		/// <summary>
		/// Cleared by a right-button press so that the Click which follows it is not raised.
		/// </summary>
		private bool					m_bFireClick		= true;
		public event EventHandler		ToolTipTextChanged;
		private	ToolBarStyles			m_eSymbolButtonStyle= ToolBarStyles.Classic;

		#region Overridden Properties
		/// <summary>
		/// Overwritten to hide the standard Behavior
		/// </summary>
		[DefaultValue(typeof(Color), "Transparent")] 		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)] 		
		public override Color BackColor
		{
			get
			{	return base.BackColor; }
			// Any value is ignored and Transparent is stored, so the parent always shows through
			// around the symbol.
			set
			{ 	base.BackColor = Color.Transparent; }
		}

		/// <summary>
		/// Overwritten to hide the standard Behavior
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)] 		
		public override Color ForeColor
		{
			get
			{	return base.ForeColor; }
			// Empty setter: the symbol colour comes only from m_colorToPaint, never from
			// ForeColor.
			set
			{ }
		}

		/// <summary>
		/// Overwritten to hide the standard Behavior
		/// </summary>
		[DefaultValue(null)] 
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)] 		
		public override Image BackgroundImage
		{
			get
			{	return base.BackgroundImage; }
			// Empty setter: the image is set only by ChangeBackgroundImage through
			// base.BackgroundImage, so the designer cannot replace the schema image.
			set
			{ }
		}

		/// <summary>
		/// This property overwrites the standard Text Property
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)] 		
		[Browsable(false)]
		[DefaultValue("")]
		public override string Text
		{
			get
			{	return base.Text; }
			set
			{
				// Always stores an empty string, whatever is assigned, because no text is ever
				// painted.
				base.Text = ""; 
			}
		}

		#endregion
		#region Public Properties
		/// <summary>
		/// To set the Size
		/// </summary>
		[DefaultValue(typeof(SymbolButtonSize), "Large")]
		public SymbolButtonSize SymbolSize
		{
			get
			{
				return m_eSymbolButtonSize; 
			}
			set
			{
				m_eSymbolButtonSize = value;
				// Runs the resize logic so the control's Size follows the new symbol size (when
				// AutoSize is on or in the RichClient style) and the control repaints.
				OnResize(new System.EventArgs());
			}
		}

		/// <summary>
		/// To set the alignment within the control  
		/// </summary>
		[DefaultValue(ContentAlignment.MiddleCenter)]
		public ContentAlignment SymbolAlignment
		{
			get
			{ 
				return m_SymbolAlignment; 
			}
			set	
			{ 
				m_SymbolAlignment = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Sets the display style of the symbol button
		/// </summary>
		[DefaultValue(typeof(ToolBarStyles), "Classic")]
		public ToolBarStyles Style
		{
			get
			{
				return m_eSymbolButtonStyle; 
			}
			set
			{
				m_eSymbolButtonStyle = value;
				// Resizes first and then swaps the background image; for DesignAfairs the swap
				// also sets SymbolSize, which resizes a second time with the new image in place.
				OnSymbolButtonStyleChanged();
				Invalidate();
			}
		}

		private void OnSymbolButtonStyleChanged()
		{
			OnResize(new System.EventArgs());
			ChangeBackgroundImage(SymbolImage);
		}

		/// <summary>
		/// To set the Symbol to display
		/// </summary>
		[DefaultValue(typeof(SymbolButtonImage), "Close")]
		public SymbolButtonImage SymbolImage
		{
			get
			{
				return m_eSymbolImage; 
			}
			set
			{
				// Assigning the same symbol again does nothing, so no resize or repaint happens.
				if (m_eSymbolImage != value)
				{
					m_eSymbolImage = value;
					ChangeBackgroundImage(m_eSymbolImage);
					// Assigning the property to itself reruns OnResize, because a new schema image
					// can be wider than the symbol square and AutoSize must take its width.
					SymbolSize = SymbolSize;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// In DesignAfairs style the symbol is replaced by a schema image looked up by
		/// "SymbolButton." plus the enum name, and the size is forced to ExtraLarge; every other
		/// style clears the image so OnPaint draws the vector symbol.
		/// </summary>
		private void ChangeBackgroundImage(SymbolButtonImage symbolImage)
		{
			switch(Style)
			{
				case ToolBarStyles.DesignAfairs:
					base.BackgroundImage = OptiClientSchema.GetImage("SymbolButton." + symbolImage.ToString());
					SymbolSize = Siemens.OptiClient.Forms.SymbolButtonSize.ExtraLarge;
					break;
				default:
					base.BackgroundImage = null;
					break;
			}
		}

		/// <summary>
		/// Text for the apearing ToolTip
		/// </summary>
		[Description("Sets or gets the Text for a ToolTip")]
		[DefaultValue("")]
		public string ToolTipText
		{
			get
			{ 
				return m_sToolTipText; 
			}
			set	
			{ 
				// The event is raised on every assignment, even when the text is unchanged.
				m_sToolTipText = value;
				if (ToolTipTextChanged != null)
				{
					ToolTipTextChanged(this, new System.EventArgs());
				}
			}
		}

		#endregion
		#region Methodenimplementierung
		#region ,Create, Dispose, Finalize

		public SymbolButton()
		{
			//Signup for changes of Colorsheme
			OptiClientSchema.Changed += new OptiClientSchemaEventHandler(ColorScheme_Changed);
			
			// FixedWidth and FixedHeight keep automatic scaling from changing the size OnResize
			// sets.
			SetStyle(System.Windows.Forms.ControlStyles.FixedWidth, true);
			SetStyle(System.Windows.Forms.ControlStyles.FixedHeight, true);
			SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
			// Standard double-click handling is turned off for the control.
			SetStyle(System.Windows.Forms.ControlStyles.StandardDoubleClick, false);
			
			// Tabstop off
			TabStop = false;

			// Applies the default size through the property so OnResize sets the initial Size.
			SymbolSize = m_eSymbolButtonSize;
			this.BackColor = Color.Transparent;
		}
	
		protected override void Dispose( bool disposing )
		{	
			if (disposing)
			{
				//Unsubscribe of the Changed event
				OptiClientSchema.Changed -= new OptiClientSchemaEventHandler(ColorScheme_Changed);
			}
			base.Dispose( disposing );
		}

		#endregion
		#region Events Consuming
		protected virtual void ColorScheme_Changed(System.EventArgs e) 
		{
			// Only the stored colour changes; no Invalidate is called, so the new colour shows at
			// the next repaint.
			m_colorToPaint = OptiClientSchema.SymbolForecolor; 
		}

		#endregion
		#region Others

		/// <summary>
		/// Returns a square of the symbol size placed in the client area by SymbolAlignment.
		/// Width/2 and Height/2 are integer divisions and the symbol half is a float: with Width 41
		/// and a size value of 16, MiddleCenter gives X = 20 - 8 = 12. When the control is smaller
		/// than the symbol the centred and far-edge positions come out negative.
		/// </summary>
		private RectangleF GetSymbolClipBounds()
		{
			float	fX = 0;
			float	fY = 0;
			float	fW = (int)m_eSymbolButtonSize;
			float	fH = (int)m_eSymbolButtonSize;

			switch (m_SymbolAlignment)
			{
				case ContentAlignment.TopLeft:
					fY = 0;				fX = 0;
					break;
				case ContentAlignment.TopCenter:
					fY = 0;				fX = Width / 2 - fW / 2;
					break;
				case ContentAlignment.TopRight:
					fY = 0;				fX = Width - fW;
					break;
				case ContentAlignment.BottomLeft:
					fY = Height - fH;	fX = 0;
					break;
				case ContentAlignment.BottomCenter:
					fY = Height - fH;	fX = Width / 2 - fW / 2;
					break;
				case ContentAlignment.BottomRight:
					fY = Height - fH;	fX = Width - fW;
					break;
				case ContentAlignment.MiddleLeft:
					fY = Height/2 - fH / 2;	fX = 0;
					break;
				case ContentAlignment.MiddleCenter:
					fY = Height/2 - fH / 2;	fX = Width / 2 - fW / 2;
					break;
				case ContentAlignment.MiddleRight:
					fY = Height/2 - fH / 2;	fX = Width - fW;
					break;
			}
			return new RectangleF(fX, fY, fW, fH);
		}

		protected override void OnResize(EventArgs e)
		{
			// RichClient always uses a 20 by 20 control, matching the 0..19 outline in
			// DrawBackground; the other styles change size only when AutoSize is on.
			switch(Style)
			{
				case ToolBarStyles.RichClient:
					Size = new Size(20,20);
					break;
				default:
					if(AutoSize == true)
					{
						// A schema image wider than the symbol widens the control to the image
						// width while the height stays at the symbol size; otherwise the control
						// becomes a square of the symbol size.
						if(BackgroundImage != null && BackgroundImage.Width > (int)m_eSymbolButtonSize)
						{
							Width = BackgroundImage.Width;
							Height = (int)m_eSymbolButtonSize;
						}
						else
						{
							SymbolButtonSize size = m_eSymbolButtonSize;
							int dim = (int)size;
							Height = (int)size;
							Width = dim;
						}
					}
					break;
			}

			// Invalidate is needed because alignment offsets depend on Width and Height and the
			// symbol must be repositioned.
			base.OnResize(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// A schema image replaces the symbol completely: the base class paints the image and
			// no symbol or glass background is drawn.
			if(BackgroundImage != null)
			{
				base.OnPaint(e);
				return;
			}

			if(Style == ToolBarStyles.RichClient)
			{
				DrawBackground(e);
			}

			// We paint the pen on this variables
			RectangleF		rcSymbol;
			// Computed after the background so the pressed 1-pixel offset applies to the symbol
			// only.
			rcSymbol = GetSymbolClipBounds();
			if (m_bMouseDown)
				rcSymbol.Offset(0, 1);

			// Here we initalize the variables which are used in the paint procedure.
			// The coordinates are stored relatively to a rectangle of (0,0,19,19)
			float			fXZoom=1;
			
			// Scale used only by Question, RecPlay and RecStop, whose fixed coordinates are laid
			// out for the Large grid; sizes without a case here, such as ExtraLarge, keep 1.
			switch (m_eSymbolButtonSize)
			{
				case Forms.SymbolButtonSize.Small:
					fXZoom = 0.5F;
					break;
				case Forms.SymbolButtonSize.Medium:
					fXZoom = 0.75F;
					break;
				case Forms.SymbolButtonSize.Large:
					fXZoom = 1F;
					break;
			}

			// Nine anchor points inset by 1 pixel on the left and top and ending 1 pixel before
			// the right and bottom edges. For rcSymbol (12, 4, 16, 16): TopLeft is (13, 5),
			// TopRight is (27, 5), MiddleMiddle is (20, 12), BottomRight is (27, 19).
			Point		TopLeft_a			= new Point((int)rcSymbol.Left + 1,	(int)rcSymbol.Top + 1);
			Point		TopMiddle_a			= new Point((int)rcSymbol.Left + (int)rcSymbol.Width / 2, (int)rcSymbol.Top + 1);
			Point		TopRight_a			= new Point((int)rcSymbol.Left + (int)rcSymbol.Width - 1, (int) rcSymbol.Top + 1);
			Point		MiddleLeft_a		= new Point((int)rcSymbol.Left + 1,	(int)rcSymbol.Top + (int)rcSymbol.Height / 2);
			Point		MiddleMiddle_a		= new Point((int)rcSymbol.Left + (int)rcSymbol.Width / 2, (int)rcSymbol.Top + (int)rcSymbol.Height / 2);
			Point		MiddleRight_a		= new Point((int)rcSymbol.Left + (int)rcSymbol.Width - 1, (int) rcSymbol.Top + (int)rcSymbol.Height / 2);
			Point		BottomLeft_a		= new Point((int)rcSymbol.Left + 1,	(int)rcSymbol.Top + (int)rcSymbol.Height - 1);
			Point		BottomMiddle_a		= new Point((int)rcSymbol.Left + (int)rcSymbol.Width / 2, (int)rcSymbol.Top + (int)rcSymbol.Height - 1);
			Point		BottomRight_a		= new Point((int)rcSymbol.Left + (int)rcSymbol.Width - 1, (int) rcSymbol.Top + (int)rcSymbol.Height - 1);

			using (SolidBrush brushColor = new SolidBrush(m_colorToPaint))
			{
				switch (m_eSymbolImage)
				{
					case SymbolButtonImage.Sizer:
						// Three vertical 1-pixel lines, 2 pixels apart, down the left side of the
						// square.
						using (Pen myPen = new Pen(brushColor, 1F))
						{
							// Aussen Links
							e.Graphics.DrawLine(myPen, TopLeft_a.X, 	TopLeft_a.Y,		BottomLeft_a.X, 	BottomLeft_a.Y);
							e.Graphics.DrawLine(myPen, TopLeft_a.X + 2, TopLeft_a.Y,		BottomLeft_a.X + 2, BottomLeft_a.Y);
							e.Graphics.DrawLine(myPen, TopLeft_a.X + 4, TopLeft_a.Y,		BottomLeft_a.X + 4, BottomLeft_a.Y);
						}
						break;
					case SymbolButtonImage.ArrowBotton:
						Point[] pointsBottomArrow = new Point[3] {MiddleLeft_a, MiddleRight_a, BottomMiddle_a};
						// Triangle from the left and right midpoints to the bottom middle, filling
						// the lower half as a downward arrow.
						e.Graphics.FillPolygon(brushColor, pointsBottomArrow);
						break;
					case SymbolButtonImage.ArrowLeft:
						// The tip sits at the centre and the base on the right edge, so this arrow
						// points left and uses only the right half.
						Point[] pointsLeftArrow = new Point[3] {MiddleMiddle_a, TopRight_a, BottomRight_a};
						e.Graphics.FillPolygon(brushColor, pointsLeftArrow);
						break;
					case SymbolButtonImage.ArrowRight:
						// Tip on the right edge, base down the vertical centre line, so this arrow
						// occupies the right half.
						Point[] pointsRightArrow = new Point[3] {TopMiddle_a, MiddleRight_a, BottomMiddle_a};
						e.Graphics.FillPolygon(brushColor, pointsRightArrow);
						break;
					case SymbolButtonImage.ArrowTop:
						// Base along the bottom, tip at the centre: an upward arrow in the lower
						// half.
						Point[] pointsUpArrow = new Point[3] {BottomLeft_a, BottomRight_a, MiddleMiddle_a};
						e.Graphics.FillPolygon(brushColor, pointsUpArrow);
						break;
					case SymbolButtonImage.Close:
						using (Pen myPen = new Pen(brushColor, 2F))
						{
							// Two 2-pixel diagonals form the cross; the 1-by-1 fills square off
							// the pixels at its top ends.
							e.Graphics.DrawLine(myPen, TopLeft_a, BottomRight_a);
							e.Graphics.DrawLine(myPen, TopRight_a, BottomLeft_a);
							e.Graphics.FillRectangle(brushColor,TopRight_a.X, TopRight_a.Y, 1, 1);
							e.Graphics.FillRectangle(brushColor,TopLeft_a.X, TopLeft_a.Y, 1, 1);
						}
						break;
					case SymbolButtonImage.Hand:
						using (Pen myPen = new Pen(brushColor, 1F))
						{
							// The hand is drawn into a bitmap of the symbol size plus 2 with fixed
							// pixel coordinates per size, then copied unscaled to the square's
							// top-left; sizes with no case below leave the bitmap empty.
							using (Bitmap bmp = new Bitmap((int)m_eSymbolButtonSize+2, (int)m_eSymbolButtonSize+2))
							{
								using (Graphics gr = Graphics.FromImage(bmp))
								{
							
									switch (m_eSymbolButtonSize)
									{
										case Forms.SymbolButtonSize.Medium:
											gr.FillRectangle(brushColor,4,7, 6, 5);
											gr.FillRectangle(brushColor,10,3, 1, 8);
											gr.FillRectangle(brushColor,8,1, 1, 6);
											gr.FillRectangle(brushColor,6,0, 1, 7);
											gr.FillRectangle(brushColor,4,1, 1, 6);

											gr.DrawLine(myPen, 1,7,4,10);
											gr.DrawLine(myPen, 1,6,5,10);
											gr.DrawLine(myPen, 2,9,4,11);
											break;
										case Forms.SymbolButtonSize.Small:
											gr.DrawLine(myPen, 3,0,4,0);
											gr.FillRectangle(brushColor,2,1,4,6);
											gr.DrawLine(myPen, 6,2,6,5);
											gr.DrawLine(myPen, 0,3,1,4);
											gr.DrawLine(myPen, 0,4,1,5);
											break;
										case Forms.SymbolButtonSize.Large:
											gr.FillRectangle(brushColor,6,9, 6, 5);
											gr.FillRectangle(brushColor,12,5, 1, 8);
											gr.FillRectangle(brushColor,10,3, 1, 6);
											gr.FillRectangle(brushColor,8,2, 1, 7);
											gr.FillRectangle(brushColor,6,3, 1, 6);

											gr.DrawLine(myPen, 3,9,6,12);
											gr.DrawLine(myPen, 3,8,7,12);
											gr.DrawLine(myPen, 4,11,6,13);
											break;
									}
								}
								e.Graphics.DrawImage(bmp, rcSymbol.Left, rcSymbol.Top, bmp.Width, bmp.Height);
							}
						}
						break;

					case SymbolButtonImage.DockedTop:
						using (Pen myMarginPen = new Pen(brushColor, 1F))
						{
							using (Pen myBoldPen = new Pen(brushColor, 3F))
							{
								e.Graphics.DrawLine(myBoldPen, TopLeft_a, TopRight_a);
								// Width-1 and Height-1 keep the 1-pixel frame inside the square;
								// the 3-pixel line over the top edge marks the docked side.
								e.Graphics.DrawRectangle(myMarginPen, rcSymbol.Left, rcSymbol.Top, (float)(rcSymbol.Width-1), (float)(rcSymbol.Height-1)); 
							}
						}
						break;
					
					case SymbolButtonImage.DockedBottom:
						using (Pen myMarginPen = new Pen(brushColor, 1F))
						{
							using (Pen myBoldPen = new Pen(brushColor, 3F))
							{
								// Drawn 1 pixel above the bottom anchor so the centred 3-pixel pen
								// stays mostly inside the frame.
								e.Graphics.DrawLine(myBoldPen, BottomLeft_a.X, BottomLeft_a.Y - 1 , BottomRight_a.X, BottomRight_a.Y - 1);
								e.Graphics.DrawRectangle(myMarginPen, rcSymbol.Left, rcSymbol.Top, (float)(rcSymbol.Width-1), (float)(rcSymbol.Height-1));
							}
						}
						break;

					case SymbolButtonImage.DockedLeft:
						using (Pen myMarginPen = new Pen(brushColor, 1F))
						{
							using (Pen myBoldPen = new Pen(brushColor, 3F))
							{
								e.Graphics.DrawLine(myBoldPen, TopLeft_a, BottomLeft_a);
								e.Graphics.DrawRectangle(myMarginPen, rcSymbol.Left, rcSymbol.Top, (float)(rcSymbol.Width-1), (float)(rcSymbol.Height-1));
							}
						}
						break;
					
					case SymbolButtonImage.DockedRight:
						using (Pen myMarginPen = new Pen(brushColor, 1F))
						{
							using (Pen myBoldPen = new Pen(brushColor, 3F))
							{
								// Moved 1 pixel left of the right anchor for the same reason as
								// the bottom variant.
								e.Graphics.DrawLine(myBoldPen, TopRight_a.X - 1 , TopRight_a.Y, BottomRight_a.X - 1, BottomRight_a.Y);
								e.Graphics.DrawRectangle(myMarginPen, rcSymbol.Left, rcSymbol.Top, (float)(rcSymbol.Width-1), (float)(rcSymbol.Height-1));
							}
						}
						break;
				
					case SymbolButtonImage.DockedNone:
						using (Pen myMarginPen = new Pen(brushColor, 1F))
						{
							using (Pen myBoldPen = new Pen(brushColor, 3F))
							{
								// A bold horizontal bar through the middle, 1 pixel shorter at
								// each end, means no side is docked.
								e.Graphics.DrawLine(myBoldPen, MiddleLeft_a.X + 1, MiddleLeft_a.Y, MiddleRight_a.X - 1, MiddleRight_a.Y);
								e.Graphics.DrawRectangle(myMarginPen, rcSymbol.Left, rcSymbol.Top, (float)(rcSymbol.Width-1), (float)(rcSymbol.Height-1));
							}
						}
						break;

					case SymbolButtonImage.HideToInfoRegion:
						using (Pen myMarginPen = new Pen(brushColor, 1F))
						{
							// The filled quadrant's size is computed from the rectangle's right
							// and bottom edges minus the centre point, so it fits wherever the
							// symbol rectangle is placed.
							e.Graphics.FillRectangle(brushColor, MiddleMiddle_a.X, MiddleMiddle_a.Y, rcSymbol.Right - MiddleMiddle_a.X, rcSymbol.Bottom - MiddleMiddle_a.Y);
							e.Graphics.DrawRectangle(myMarginPen, rcSymbol.Left, rcSymbol.Top, (float)(rcSymbol.Width-1), (float)(rcSymbol.Height-1));
						}
						break;

					case SymbolButtonImage.MinimizeAll:
						// One third of the top line's length. With TopLeft.X 13 and TopRight.X 27
						// it is 14 / 3 = 4, giving short bars from 23 to 27 and from 18 to 22, 3
						// pixels below the top line.
						int iDistance = (TopRight_a.X - TopLeft_a.X)/3;

						using (Pen myBoldPen = new Pen(brushColor, 2F))
						{
							e.Graphics.DrawLine(myBoldPen, TopLeft_a, TopRight_a);
							e.Graphics.DrawLine(myBoldPen, TopRight_a.X - iDistance, TopRight_a.Y + 3, TopRight_a.X, TopRight_a.Y + 3);
							e.Graphics.DrawLine(myBoldPen, TopRight_a.X - 2*iDistance - 1, TopRight_a.Y + 3, TopRight_a.X -iDistance - 1, TopRight_a.Y + 3);
						}
						break;
				
					case SymbolButtonImage.Maximize:
						using (Pen myMarginPen = new Pen(brushColor, 1F))
						{
							using (Pen myBoldPen = new Pen(brushColor, 3F))
							{
								e.Graphics.DrawLine(myBoldPen, TopLeft_a, TopRight_a);
								// Draws the same frame with a bold top edge as DockedTop.
								e.Graphics.DrawRectangle(myMarginPen, rcSymbol.Left, rcSymbol.Top, (float)(rcSymbol.Width-1), (float)(rcSymbol.Height-1));
							}
						}
						break;
					
					case SymbolButtonImage.Minimize:
						using (Pen myBoldPen = new Pen(brushColor, 2F))
							e.Graphics.DrawLine(myBoldPen, BottomLeft_a.X, BottomLeft_a.Y - 1 , BottomRight_a.X, BottomRight_a.Y - 1);
						break;
						
					case SymbolButtonImage.Question:
						// Outline of the question mark on the Large grid; the dot is a separate
						// rectangle below it.
						Point[] pointsQuestionMark = new Point[] 
						{
							new Point(3, 3),
							new Point(5, 1),
							new Point(11, 1),
							new Point(13, 3),
							new Point(13, 5),
							new Point(9, 9),
							new Point(9, 11),
							new Point(6, 11),
							new Point(6, 8),
							new Point(10, 4),
							new Point(9, 3),
							new Point(7, 3),
							new Point(5, 5),
							new Point(3, 5),
						};

						using (Bitmap bmp = new Bitmap((int)m_eSymbolButtonSize + 2, (int)m_eSymbolButtonSize + 2))
						{
							using (Graphics gr = Graphics.FromImage(bmp))
							{
								GraphicsPath polygon = new GraphicsPath();
								polygon.AddPolygon(pointsQuestionMark);
								// The scale is set before filling, so both the path and the dot
								// shrink: at Small (0.5) the point (13, 5) lands at (6.5, 2.5).
								gr.ScaleTransform(fXZoom, fXZoom);
								gr.FillPath(brushColor, polygon);
								gr.FillRectangle(brushColor, 6,13,3,2);
							}
							e.Graphics.DrawImage(bmp, rcSymbol.Left, rcSymbol.Top, bmp.Width, bmp.Height);
						}
						break;
					case SymbolButtonImage.RecFirst:
						// RecFirst and RecLast share DrawRecLast; true mirrors it to point left
						// with the bar on the left.
						DrawRecLast(e.Graphics, m_eSymbolButtonSize, rcSymbol, true);
						break;
					case SymbolButtonImage.RecLast:
						DrawRecLast(e.Graphics, m_eSymbolButtonSize, rcSymbol, false);
						break;
					case SymbolButtonImage.RecFwPrev:
						// The true flag turns the double triangle around to point left.
						DrawRecFw(e.Graphics, m_eSymbolButtonSize, rcSymbol, true);
						break;
					case SymbolButtonImage.RecFwNext:
						DrawRecFw(e.Graphics, m_eSymbolButtonSize, rcSymbol, false);
						break;
					case SymbolButtonImage.RecPause:
						DrawRecPause(e.Graphics, m_eSymbolButtonSize, rcSymbol);
						break;
					case SymbolButtonImage.RecPlay:
						using (Bitmap bmp = new Bitmap((int)m_eSymbolButtonSize + 2, (int)m_eSymbolButtonSize + 2))
						{
							using (Graphics gr = Graphics.FromImage(bmp))
							{
								Point[] pointsPlay = new Point[3] 
									{
										new Point(4,1),
										new Point(4,15),
										new Point(11,8),
									};

								// Scaled like the question mark; at Medium the tip (11, 8) lands
								// at (8.25, 6).
								gr.ScaleTransform(fXZoom, fXZoom);
								gr.FillPolygon(brushColor, pointsPlay);
							}
							e.Graphics.DrawImage(bmp, rcSymbol.Left, rcSymbol.Top, bmp.Width, bmp.Height);
						}
						break;
					case SymbolButtonImage.RecRecord:
						DrawRecRecord(e.Graphics, m_eSymbolButtonSize, rcSymbol);
						break;
					case SymbolButtonImage.RecStop:
						using (Bitmap bmp = new Bitmap((int)m_eSymbolButtonSize + 2, (int)m_eSymbolButtonSize + 2))
						{
							using (Graphics gr = Graphics.FromImage(bmp))
							{
								gr.ScaleTransform(fXZoom, fXZoom);
								// A 10-by-10 square at (3, 3) on the Large grid, scaled to the
								// current size before filling.
								gr.FillRectangle(brushColor, 3,3,10,10);
							}
							e.Graphics.DrawImage(bmp, rcSymbol.Left, rcSymbol.Top, bmp.Width, bmp.Height);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Glass look for the RichClient style, drawn in the fixed 0..19 coordinates of its 20 by
		/// 20 control and not at the symbol position.
		/// </summary>
		void DrawBackground(PaintEventArgs e)
		{
			int			iFillAlpha	= 100;
			int			iMarginAlpha= 150;

			if (m_bMouseDown)
			{
				// Pressing lowers both alphas by 50, so the pressed fill is 50 and the outline
				// 100, making the button look sunken.
				iFillAlpha		-= 50;
				iMarginAlpha	-= 50;
			}

			if (m_bMouseOver)
			{
				SolidBrush  GlassBrush	= new SolidBrush(Color.FromArgb(iFillAlpha, Color.WhiteSmoke));
				// Eight points of a square with cut corners; the closed cardinal curve through
				// them gives a rounded outline, filled with semi-transparent WhiteSmoke.
				Point[] uprightPoints	= new Point[] {new Point(3, 0), new Point(16, 0), new Point(19, 3), new Point(19, 16), new Point(16, 19), new Point(3, 19), new Point(0, 16), new Point(0, 3)};
				e.Graphics.DrawClosedCurve(new Pen(Color.FromArgb(iMarginAlpha, Color.WhiteSmoke)), uprightPoints);
				e.Graphics.FillClosedCurve(GlassBrush, uprightPoints);
			}

			if (m_bMouseDown)
			{
				Point[] downUprightPoints	= new Point[] {new Point(3, 0), new Point(16, 0), new Point(19, 3), new Point(19, 16)};
				// A dark curve along the top and right edges with alpha 100 - 50 = 50, drawn
				// whenever the button is pressed, hovered or not.
				e.Graphics.DrawCurve(new Pen(Color.FromArgb(iMarginAlpha-50, Color.Black)), downUprightPoints);
			}
		}


		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Right-button presses disable the next Click; any other button re-enables it.
			if (e.Button == MouseButtons.Right)
				m_bFireClick = false;
			else
				m_bFireClick = true;

			base.OnMouseDown(e);
			// Set after the base call, so MouseDown handlers still see the button as not pressed.
			m_bMouseDown = true;
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			m_bMouseDown = false;
			base.OnMouseUp(e);
			Invalidate();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			m_bMouseOver = true;
			base.OnMouseEnter(e);
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			m_bMouseOver = false;
			base.OnMouseLeave(e);
			Invalidate();
		}

		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseMove(e);
			
			// Repaints on every mouse move.
			Invalidate();
		}

		protected override void OnClick(EventArgs e)
		{
			// When the last press used the right button, the Click event is swallowed.
			if (m_bFireClick == true)
				base.OnClick(e);
		}

		/// <summary>
		/// Soll der Click-Event meines Buttons aufrufen ohne tatächlich eine Buttonklick durchgeführt wurde.
		/// Wird beim Minimumieren eines Popups verwendet, damit nach einem erneuten Aufruf des Popups dessen 
		/// erstes Control den Need-Focus erhält.
		/// </summary>
		public void PerformClick()
		{
			// Goes through OnClick, so it is suppressed too while the last press was a
			// right-button one.
			OnClick(new EventArgs());
		}

		/// <summary>
		/// Two vertical bars with fixed offsets from the square's top-left for each of Small,
		/// Medium and Large; other sizes draw nothing. Each helper makes its own brush from
		/// m_colorToPaint.
		/// </summary>
		private void DrawRecPause(Graphics g, SymbolButtonSize eSymbolButtonSize, RectangleF rc)
		{
			using (SolidBrush brushColor = new SolidBrush(m_colorToPaint))
			{
				switch (eSymbolButtonSize)
				{
					case Forms.SymbolButtonSize.Medium:
						g.FillRectangle(brushColor, rc.Left + 3, rc.Top + 3, 2, 8);
						g.FillRectangle(brushColor, rc.Left + 7, rc.Top + 3, 2, 8);
						break;
					case Forms.SymbolButtonSize.Small:
						g.FillRectangle(brushColor, rc.Left + 2, rc.Top + 2, 1, 6);
						g.FillRectangle(brushColor, rc.Left + 5, rc.Top + 2, 1, 6);
						break;
					case Forms.SymbolButtonSize.Large:
						g.FillRectangle(brushColor, rc.Left + 4, rc.Top + 4, 3, 10);
						g.FillRectangle(brushColor, rc.Left + 9, rc.Top + 4, 3, 10);
						break;
				}
			}
		}

		/// <summary>
		/// A filled square with 1-pixel-deep rectangles on each side, giving a rounded dot; at
		/// Large the core is 7 by 7 at offset (4, 4) with 3-pixel caps at top, bottom, left and
		/// right.
		/// </summary>
		private void DrawRecRecord(Graphics g, SymbolButtonSize eSymbolButtonSize, RectangleF rc)
		{
			using (SolidBrush brushColor = new SolidBrush(m_colorToPaint))
			{
				switch (eSymbolButtonSize)
				{
					case Forms.SymbolButtonSize.Medium:
						g.FillRectangle(brushColor, rc.Left + 3, rc.Top + 3, 5, 5);
						g.FillRectangle(brushColor, rc.Left + 4, rc.Top + 2, 3, 1);
						g.FillRectangle(brushColor, rc.Left + 4, rc.Top + 8, 3, 1);
						g.FillRectangle(brushColor, rc.Left + 2, rc.Top + 4, 1, 3);
						g.FillRectangle(brushColor, rc.Left + 8, rc.Top + 4, 1, 3);
						break;
					case Forms.SymbolButtonSize.Small:
						g.FillRectangle(brushColor, rc.Left + 2, rc.Top + 2, 3, 3);
						g.FillRectangle(brushColor, rc.Left + 3, rc.Top + 1, 1, 1);
						g.FillRectangle(brushColor, rc.Left + 3, rc.Top + 5, 1, 1);
						g.FillRectangle(brushColor, rc.Left + 1, rc.Top + 3, 1, 1);
						g.FillRectangle(brushColor, rc.Left + 5, rc.Top + 3, 1, 1);
						break;
					case Forms.SymbolButtonSize.Large:
						g.FillRectangle(brushColor, rc.Left + 4, rc.Top + 4, 7, 7);
						g.FillRectangle(brushColor, rc.Left + 6, rc.Top + 3, 3, 1);
						g.FillRectangle(brushColor, rc.Left + 6, rc.Top + 11, 3, 1);
						g.FillRectangle(brushColor, rc.Left + 3, rc.Top + 6, 1, 3);
						g.FillRectangle(brushColor, rc.Left + 11, rc.Top + 6, 1, 3);
						break;
				}
			}
		}

		/// <summary>
		/// Two triangles that overlap to form a double arrow. At Large, not inverted, they cover x
		/// offsets 3..10 and 8..15, overlapping in 8..10; inverted places the tips at 3 and 8 so
		/// the arrow points left.
		/// </summary>
		private void DrawRecFw(Graphics g, SymbolButtonSize eSymbolButtonSize, RectangleF rc, Boolean bInverted)
		{
			using (SolidBrush brushColor = new SolidBrush(m_colorToPaint))
			{
				switch (eSymbolButtonSize)
				{
					case Forms.SymbolButtonSize.Medium:
						if (bInverted)
						{
							Point[] pointBack = new Point[3] 
							{
								new Point((int)rc.Left + 7,	(int)rc.Top),
								new Point((int)rc.Left + 7,	(int)rc.Top + 10),
								new Point((int)rc.Left + 2, (int)rc.Top + 5),
							};
							Point[] pointFw = new Point[3] 
							{
								new Point((int)rc.Left + 11, (int)rc.Top),
								new Point((int)rc.Left + 11, (int)rc.Top + 10),
								new Point((int)rc.Left + 6,	(int)rc.Top + 5),
							};

							g.FillPolygon(brushColor, pointBack);
							g.FillPolygon(brushColor, pointFw);
						}
						else
						{
							Point[] pointBack = new Point[3] 
							{
								new Point((int)rc.Left + 2,	(int)rc.Top),
								new Point((int)rc.Left + 2,	(int)rc.Top + 10),
								new Point((int)rc.Left + 7, (int)rc.Top + 5),
							};
							Point[] pointFw = new Point[3] 
							{
								new Point((int)rc.Left + 6, (int)rc.Top),
								new Point((int)rc.Left + 6, (int)rc.Top + 10),
								new Point((int)rc.Left + 11, (int)rc.Top + 5),
							};

							g.FillPolygon(brushColor, pointBack);
							g.FillPolygon(brushColor, pointFw);
						}
						break;
					case Forms.SymbolButtonSize.Small:
						if (bInverted)
						{
							Point[] pointBack = new Point[3] 
							{
								new Point((int)rc.Left + 4,	(int)rc.Top + 1),
								new Point((int)rc.Left + 4,	(int)rc.Top + 7),
								new Point((int)rc.Left + 1,	(int)rc.Top + 4),
							};
							Point[] pointFw = new Point[3] 
							{
								new Point((int)rc.Left + 7,	(int)rc.Top + 1),
								new Point((int)rc.Left + 7,	(int)rc.Top + 7),
								new Point((int)rc.Left + 4,	(int)rc.Top + 4),
							};

							g.FillPolygon(brushColor, pointBack);
							g.FillPolygon(brushColor, pointFw);
						}
						else
						{
							Point[] pointBack = new Point[3] 
							{
								new Point((int)rc.Left + 1,	(int)rc.Top + 1),
								new Point((int)rc.Left + 1,	(int)rc.Top + 7),
								new Point((int)rc.Left + 4,	(int)rc.Top + 4),
							};
							Point[] pointFw = new Point[3] 
							{
								new Point((int)rc.Left + 4,	(int)rc.Top + 1),
								new Point((int)rc.Left + 4,	(int)rc.Top + 7),
								new Point((int)rc.Left + 7,	(int)rc.Top + 4),
							};

							g.FillPolygon(brushColor, pointBack);
							g.FillPolygon(brushColor, pointFw);
						}
						break;
					case Forms.SymbolButtonSize.Large:
						if (bInverted)
						{
							Point[] pointBack = new Point[3] 
							{
								new Point((int)rc.Left + 10, (int)rc.Top + 1),
								new Point((int)rc.Left + 10, (int)rc.Top + 15),
								new Point((int)rc.Left + 3,	(int)rc.Top + 8),
							};
							Point[] pointFw = new Point[3] 
							{
								new Point((int)rc.Left + 15, (int)rc.Top + 1),
								new Point((int)rc.Left + 15, (int)rc.Top + 15),
								new Point((int)rc.Left + 8,	(int)rc.Top + 8),
							};

							g.FillPolygon(brushColor, pointBack);
							g.FillPolygon(brushColor, pointFw);
						}
						else
						{
							Point[] pointBack = new Point[3] 
							{
								new Point((int)rc.Left + 3,	(int)rc.Top + 1),
								new Point((int)rc.Left + 3,	(int)rc.Top + 15),
								new Point((int)rc.Left + 10, (int)rc.Top + 8),
							};
							Point[] pointFw = new Point[3] 
							{
								new Point((int)rc.Left + 8,	(int)rc.Top + 1),
								new Point((int)rc.Left + 8,	(int)rc.Top + 15),
								new Point((int)rc.Left + 15, (int)rc.Top + 8),
							};

							g.FillPolygon(brushColor, pointBack);
							g.FillPolygon(brushColor, pointFw);
						}
						break;
				}
			}
		}

		/// <summary>
		/// One triangle plus a bar at its tip. Not inverted, the triangle points right and the bar
		/// sits after its tip (Large: triangle 5..12, bar at 12, 2 wide); inverted, it points left
		/// and the bar sits on the left (Large: bar at 3, triangle tip at 5).
		/// </summary>
		private void DrawRecLast(Graphics g, SymbolButtonSize eSymbolButtonSize, RectangleF rc, Boolean bInverted)
		{
			using (SolidBrush brushColor = new SolidBrush(m_colorToPaint))
			{
				switch (eSymbolButtonSize)
				{
					case Forms.SymbolButtonSize.Medium:
						if (bInverted)
						{
							Point[] pointFw = new Point[3] 
							{
								new Point((int)rc.Left + 9, (int)rc.Top + 1),
								new Point((int)rc.Left + 9, (int)rc.Top + 11),
								new Point((int)rc.Left + 3, (int)rc.Top + 6),
							};

							g.FillPolygon(brushColor, pointFw);
							g.FillRectangle(brushColor, rc.Left + 1, rc.Top + 2, 2, 9);
						}
						else
						{
							Point[] pointBack = new Point[3] 
							{
								new Point((int)rc.Left + 3,	(int)rc.Top + 1),
								new Point((int)rc.Left + 3,	(int)rc.Top + 11),
								new Point((int)rc.Left + 9, (int)rc.Top + 6),
							};

							g.FillPolygon(brushColor, pointBack);
							g.FillRectangle(brushColor, rc.Left + 9, rc.Top + 2, 2, 9);
						}
						break;
					case Forms.SymbolButtonSize.Small:
						if (bInverted)
						{
							Point[] pointFw = new Point[3] 
							{
								new Point((int)rc.Left + 4,	(int)rc.Top + 1),
								new Point((int)rc.Left + 4,	(int)rc.Top + 7),
								new Point((int)rc.Left + 1,	(int)rc.Top + 4),
							};

							g.FillPolygon(brushColor, pointFw);
							// The Small bar starts at the square's left edge with no offset, 1
							// pixel wide and 5 tall.
							g.FillRectangle(brushColor, rc.Left, 		rc.Top + 2, 1, 5);
						}
						else
						{
							Point[] pointBack = new Point[3] 
							{
								new Point((int)rc.Left + 1,	(int)rc.Top + 1),
								new Point((int)rc.Left + 1,	(int)rc.Top + 7),
								new Point((int)rc.Left + 4,	(int)rc.Top + 4),
							};

							g.FillPolygon(brushColor, pointBack);
							g.FillRectangle(brushColor, rc.Left + 4, rc.Top + 2, 1, 5);
						}
						break;
					case Forms.SymbolButtonSize.Large:
						if (bInverted)
						{
							Point[] pointFw = new Point[3] 
							{
								new Point((int)rc.Left + 12, (int)rc.Top + 1),
								new Point((int)rc.Left + 12, (int)rc.Top + 15),
								new Point((int)rc.Left + 5,	(int)rc.Top + 8),
							};

							g.FillPolygon(brushColor, pointFw);
							g.FillRectangle(brushColor, rc.Left + 3, rc.Top + 2, 2, 13);
						}
						else
						{
							Point[] pointBack = new Point[3] 
							{
								new Point((int)rc.Left + 5,	(int)rc.Top + 1),
								new Point((int)rc.Left + 5,	(int)rc.Top + 15),
								new Point((int)rc.Left + 12, (int)rc.Top + 8),
							};

							g.FillPolygon(brushColor, pointBack);
							g.FillRectangle(brushColor, rc.Left + 12, rc.Top + 2, 2, 13);
						}
						break;
				}
			}
		}

		#endregion
		#endregion
	}
}
