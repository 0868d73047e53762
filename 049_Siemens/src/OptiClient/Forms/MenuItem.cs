/*
 * An owner-drawn menu item paints itself in the application's colour scheme when WindowManager
 * reports the Classic window style, and leaves drawing to the framework under the Windows style.
 * The constructor subscribes to the static OptiClientSchema.Changed event, and ColorScheme_Changed
 * re-evaluates OwnerDraw and refreshes the enabled and disabled text colours; Dispose or
 * Disconnect must remove that subscription, otherwise the static event keeps the item reachable.
 * OnMeasureItem sizes the item from its text, shortcut text and the widest image among its sibling
 * items, and honours a MinimumWidth property on the parent found by reflection. OnDrawItem then
 * paints the background, the optional DesignAfairs selection overlay, the text and the image in
 * that order, and each helper skips the "-" separator.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Reflection;
using Siemens.Runtime;
using Siemens.Windows.Forms;

namespace Siemens.OptiClient.Forms
{
	/// <summary>
	/// Optiviewercompatible MenuItem
	/// </summary>
	[LngText()]
	public class MenuItem : System.Windows.Forms.MenuItem
	{
		#region Variables
		/// <summary>
		/// Setting ToolTipText raises ToolTipTextChanged on every assignment, even when the value
		/// is unchanged.
		/// </summary>
		private string m_sToolTipText = "";

		// Constants
		private const string SEPARATOR_STRING = "-";
		private const int INTERNAL_BORDER = 2;

		// Variables
		private ButtonBackgroundTypes  m_eBackgroundType;
		/// <summary>
		/// Starts as Magenta, but ResetImageTransparentColor and
		/// ShouldSerializeImageTransparentColor both compare against
		/// OptiClientSchema.TransparentColor.
		/// </summary>
		private System.Drawing.Color m_colorTransparentImage = Color.Magenta;
		/// <summary>
		/// The same font is used for measuring in OnMeasureItem and drawing in DrawText, so the
		/// measured width matches the painted text; CloneMenu shares this Font instance with the
		/// clone.
		/// </summary>
		private System.Drawing.Font m_fontText = new System.Drawing.Font("Tahoma", 8);
		private System.Drawing.Image m_Image = null;
		/// <summary>
		/// Taken from the scheme at construction; ColorScheme_Changed overwrites it, and any value
		/// set through ForeColor, unless the window style is Windows.
		/// </summary>
		private System.Drawing.Color m_ForeColor = OptiClientSchema.MenuItemForeColorEnabled;
		private System.Drawing.Color m_ForeColorDisabled = OptiClientSchema.MenuItemForeColorDisabled;
		/// <summary>
		/// Widest image among the parent's items, collected during OnMeasureItem. It only ever
		/// grows, and DrawText uses it to shift the text right so that all items' text starts in
		/// the same column.
		/// </summary>
		private int m_iGreaterImgWidth = 0;
		private System.Drawing.Drawing2D.LinearGradientMode m_LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
		/// <summary>
		/// Backs the Tag property that hides the base Tag.
		/// </summary>
		private object m_objTag = null;

		/// <summary>
		/// The Event for notification about ToolTipTextChanges
		/// </summary>
		public event EventHandler ToolTipTextChanged;
		#endregion
		
		#region Constructors

		/// <summary>
		/// Create a new MenuItem
		/// </summary>
		public MenuItem()
			: base()
		{
			// Subscribes a handler that is an instance method, so the matching -= in Dispose and
			// Disconnect builds an equal delegate and removes it.
			OptiClientSchema.Changed += new OptiClientSchemaEventHandler(ColorScheme_Changed);

			// Owner drawing is only switched on for the Classic style; with OwnerDraw false the
			// framework measures and paints the item itself.
			OwnerDraw = (WindowManager.WindowStyle == WindowManager.WindowStyles.Classic);
		}

		/// <summary>
		/// Create a new MenuItem
		/// </summary>
		/// <param name="sText">Text to display</param>
		public MenuItem(string sText)
			: this()
		{
			Text = sText;
		}

		/// <summary>
		/// Create a new MenuItem
		/// </summary>
		/// <param name="sText">Text to display</param>
		/// <param name="image">Image to show</param>
		public MenuItem(string sText, System.Drawing.Image image) : this()
		{
			Text = sText;
			// Stored by reference, unlike the Image setter, which clones; the caller's bitmap
			// stays shared with this item.
			m_Image = image;
		}

		/// <summary>
		/// Create a new MenuItem
		/// </summary>
		/// <param name="sText">Text to display</param>
		/// <param name="eventhandler">EventHandler</param>
		public MenuItem(string sText, System.EventHandler eventhandler)
			: this()
		{
			Text = sText;
			// The handler is attached after Text is set; passing null adds nothing.
			Click += eventhandler;
		}

		/// <summary>
		/// Create a new MenuItem
		/// </summary>
		/// <param name="sText">Text to display</param>
		/// <param name="image">Image to show</param>
		/// <param name="eventhandler">EventHandler</param>
		public MenuItem(string sText, System.Drawing.Image image, EventHandler eventhandler) 
			: this()
		{
			Text = sText;
			m_Image = image;
			Click += eventhandler;
		}

		#endregion
		
		#region Dispose, Properties
		/// <summary>
		/// Detaches the item from the colour scheme, for an item that is dropped from its menu
		/// without being disposed.
		/// </summary>
		public void Disconnect()
		{
			// Removing a handler that is not subscribed does nothing, so calling this more than
			// once or before Dispose does no harm.
			OptiClientSchema.Changed -= new OptiClientSchemaEventHandler(ColorScheme_Changed);
		}

		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing">Dispose</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Only on explicit disposal; the static event would otherwise keep calling
				// ColorScheme_Changed on a disposed item.
				OptiClientSchema.Changed -= new OptiClientSchemaEventHandler(ColorScheme_Changed);
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The gradient mode
		/// </summary>
		[DefaultValue(typeof(LinearGradientMode), "Vertical")]
		public System.Drawing.Drawing2D.LinearGradientMode LinearGradientMode
		{
			get
			{
				return m_LinearGradientMode;
			}
			set
			{
				m_LinearGradientMode = value;
			}
		}

		/// <summary>
		/// Get/Set the Image
		/// </summary>
		[DefaultValue(null)]
		public System.Drawing.Image Image
		{
			get
			{
				return m_Image;
			}
			set
			{
				// Non-null images are cloned and cast to Bitmap, so the item keeps its own copy;
				// an Image that is not a Bitmap, such as a Metafile, makes the cast throw
				// InvalidCastException.
				if(value != null)
				{
					//always a clone to avoid referenc errors
					m_Image = (Bitmap)value.Clone();
				}
				else
				{
					m_Image = null;
				}
			}
		}
		
		/// <summary>
		/// Holds the Transparent color for the Image
		/// </summary>
		public System.Drawing.Color ImageTransparentColor
		{
			get
			{
				return m_colorTransparentImage;
			}
			set
			{
				m_colorTransparentImage = value;
			}
		}

		/// <summary>
		/// Reset image transparent color
		/// </summary>
		public void ResetImageTransparentColor()
		{
			ImageTransparentColor = OptiClientSchema.TransparentColor;
		}

		/// <summary>
		/// Should serialize image transparent color (for properties window)
		/// </summary>
		/// <returns>true or false</returns>
		bool ShouldSerializeImageTransparentColor()
		{
			return m_colorTransparentImage != OptiClientSchema.TransparentColor;
		}

		/// <summary>
		/// Forecolor
		/// </summary>
		public System.Drawing.Color ForeColor
		{
			get
			{
				return m_ForeColor;
			}
			set
			{
				m_ForeColor = value;
			}
		}

		/// <summary>
		/// reset forecolor (for properties window)
		/// </summary>
		public void ResetForeColor()
		{
			// Resets to ButtonForeColorEnabled, and ShouldSerializeForeColor compares against the
			// same value, so the two stay consistent for the designer.
			ForeColor = OptiClientSchema.ButtonForeColorEnabled;
		}

		/// <summary>
		/// should serialize forecolor (for properties window)
		/// </summary>
		/// <returns>true or false</returns>
		bool ShouldSerializeForeColor()
		{
			return m_ForeColor != OptiClientSchema.ButtonForeColorEnabled;
		}

		/// <summary>
		/// The Background type
		/// </summary>
		[DefaultValue(typeof(ButtonBackgroundTypes), "MainBar")]
		[Description("Define which type of background must be paint on the menuitem.")]
		public ButtonBackgroundTypes BackgroundType
		{
			get
			{
				return m_eBackgroundType;
			}
			set
			{
				m_eBackgroundType = value;
			}
		}
		
		/// <summary>
		/// Holds the Tag Property
		/// </summary>
		[DefaultValue(null)]
		public new object Tag
		{
			// Because this property hides the base Tag with new, code that reads Tag through a
			// System.Windows.Forms.MenuItem reference gets the base value, not m_objTag.
			get
			{
				return m_objTag;
			}
			set
			{
				m_objTag = value;
			}
		}

		/// <summary>
		/// Gets or Sets the ToolTip Text
		/// </summary>
		[DefaultValue("")]
		[Description("Sets or gets the Text for a ToolTip")]
		public string ToolTipText
		{
			get
			{
				return m_sToolTipText;
			}
			set
			{
				m_sToolTipText = value;
				// The null check keeps the setter from throwing when nobody is subscribed.
				if(ToolTipTextChanged != null)
				{
					ToolTipTextChanged(this,new EventArgs());
				}
			}
		}
		#endregion
		#region OnMeasureItem, DrawItem etc.
		
		/// <summary>
		/// Measures the item
		/// </summary>
		/// <param name="e">The event args</param>
		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			// Under the Windows style the framework's own measurement is used and none of the
			// sizing below applies.
			if(WindowManager.WindowStyle == WindowManager.WindowStyles.Windows)
			{
				base.OnMeasureItem (e);
				return;
			}
			//
			// Move over for separator
			//
			if(Text == SEPARATOR_STRING)
			{
				// A separator collapses to 1 by 1 pixel; DrawBackground fills it with the line
				// colour.
				e.ItemWidth = 1;
				e.ItemHeight = 1;
				return;
			}

			// Calculate text and image size
			//
			MenuItemCollection oItemCol = null;
			int iMinWidth = 0;

			if(Parent != null) 
			{
				// Looked up by reflection so that any parent type exposing MinimumWidth works,
				// such as the ContextMenu subclass in this namespace; a parent without it leaves
				// the floor at 0.
				PropertyInfo propInf = Parent.GetType().GetProperty("MinimumWidth");
				if(propInf != null)
				{
					iMinWidth = (int)propInf.GetValue(Parent, new object[0]);
					// The floor is MinimumWidth minus 19, e.g. MinimumWidth 150 lets no item be
					// narrower than 131 pixels.
					iMinWidth -= 19;
				}
				
				oItemCol = Parent.MenuItems;
				// Every sibling, this item included, is scanned, so all items of one menu reach
				// the same image column width.
				for(int i = 0; i < oItemCol.Count; i++) 
				{
					if(oItemCol[i].GetType().GetProperty("Image") != null)
					{
						MenuItem mi = (MenuItem)oItemCol[i];
						if((mi.Image != null) && (m_iGreaterImgWidth < mi.Image.Width))
						{
							m_iGreaterImgWidth = mi.Image.Width;
						}
					}
				}
			}
				
			System.Drawing.SizeF sfSize;
			
			// Normal item
			//
			if(Text != "") 
			{
				if(ShowShortcut)
				{
					// Two spaces separate text and shortcut in the measurement, which keeps the
					// left-aligned text and the right-aligned shortcut in DrawText apart.
					sfSize = e.Graphics.MeasureString(Text + "  " + ShortCutText(), m_fontText);
				}
				else
				{
					sfSize = e.Graphics.MeasureString(Text, m_fontText);
				}
			}
			else
			{
				// Empty text is measured as "A" so the item still gets a line height.
				sfSize = e.Graphics.MeasureString("A", m_fontText);
			}
			// Example: text measuring 60.4 by 13 with a widest image of 16 gives width 60 + 16 =
			// 76 and height (int)19.5 = 19.
			e.ItemWidth = (int) sfSize.Width + m_iGreaterImgWidth;
			e.ItemHeight = (int) (sfSize.Height * 1.5);

			if(MenuItems.Count > 0)
			{
				// Items that have child items get 10 extra pixels of width.
				e.ItemWidth += 10;
			}

			if(m_Image != null && m_Image.Height > e.ItemHeight)
			{
				// An image taller than the text row sets the height; only this item's own image
				// counts here, unlike the width.
				e.ItemHeight = m_Image.Height;
			}

			// Snap to grid
			//
			if(e.ItemHeight % 4 != 0)
			{
				// Rounds the height up to a multiple of 4, e.g. 19 becomes 20 while 24 stays 24.
				e.ItemHeight += 4 - e.ItemHeight % 4;
			}
			
			if(e.ItemWidth < iMinWidth)
			{
				// The minimum is applied last and only to the width, so it never changes the
				// snapped height.
				e.ItemWidth = iMinWidth;
			}
		}
		
		/// <summary>
		/// Draws the item
		/// </summary>
		/// <param name="e">The event args</param>
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			// Mirrors the check in OnMeasureItem, so measuring and drawing always use the same
			// path.
			if(WindowManager.WindowStyle == WindowManager.WindowStyles.Windows)
			{
				base.OnDrawItem (e);
				return;
			}

			// The background goes first because every later step paints over it.
			DrawBackground(e.Graphics, e.Bounds, (e.State & DrawItemState.Selected) != 0 );
			
            if (WindowManager.ToolBarStyle == WindowManager.ToolBarStyles.DesignAfairs
                && (e.State & DrawItemState.Selected) != 0)
            {
                // The DesignAfairs overlay is drawn before the text and image so they stay on top
                // of it.
                DrawSelectedCursor(e.Graphics, e.Bounds);
            }

			if(Text != "")
			{
				// Empty text draws nothing; DrawText itself skips the separator.
				DrawText(e.Graphics, e.Bounds);
			}

			if(m_Image != null) 
			{
				// The image is drawn last, over the left part of the item that DrawText leaves
				// free.
				DrawImage(e.Graphics, m_Image, e.Bounds);
			}
		}

        #endregion

        /// <summary>
        /// Zeichnet die Designafairs - Markierung um MenuItems
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rcBounds"></param>
        private void DrawSelectedCursor(Graphics g, Rectangle rcBounds)
        {
            // The top and bottom bands each take half the height; for an odd height of 21 both are
            // 10 pixels, the bands share the middle row and the bottom border line covers the last
            // row.
            Rectangle rcItemBottom = new Rectangle(rcBounds.Left + 1, rcBounds.Top + rcBounds.Height / 2, rcBounds.Width, rcBounds.Height / 2);
            Rectangle rcItemTop = new Rectangle(rcBounds.Left + 1, rcBounds.Top + 1, rcBounds.Width, rcBounds.Height / 2);
            // The side strips start 4 pixels down and are 7 pixels shorter than the item, leaving
            // the corners for the single-pixel lines below.
            Rectangle rcBorderLeft = new Rectangle(rcBounds.Left, rcBounds.Top + 4, 1, rcBounds.Height - 7);
            Rectangle rcBorderRight = new Rectangle(rcBounds.Right - 1, rcBounds.Top + 4, 1, rcBounds.Height - 7);

            // A separator gets no overlay.
            if (Text == "-")
                return;

            // The fills are partly transparent (alpha 230 and 178), so the background from
            // DrawBackground shows through.
            using (LinearGradientBrush brushTop = new LinearGradientBrush(rcItemTop, Color.FromArgb(230, 220, 231, 253), 
                Color.FromArgb(230, 201, 218, 252), LinearGradientMode.Vertical))
            {
                g.FillRectangle(brushTop, rcItemTop);
            }
            using (LinearGradientBrush brushBottom = new LinearGradientBrush(rcItemBottom, Color.FromArgb(178, 136, 173, 247), 
                Color.FromArgb(178, 228, 234, 249), LinearGradientMode.Vertical))
            {
                g.FillRectangle(brushBottom, rcItemBottom);
            }

            using (Pen penLine = new Pen(Color.FromArgb(204, 175, 200, 250)))
            {
                // A divider line runs across the middle where the two bands meet.
                g.DrawLine(penLine, rcBounds.Left, rcBounds.Top + rcBounds.Height / 2, rcBounds.Right, rcBounds.Top + rcBounds.Height / 2);
            }

            using (Pen penBorderTop = new Pen(Color.FromArgb(84, 118, 131, 156)))
            {
                // Each top corner is built from short lines with alpha rising 84, 188, 255 towards
                // the middle, then one line joins Left+3 to Right-4; the left, right and bottom
                // edges follow the same pattern.
                g.DrawLine(penBorderTop, rcBounds.Left, rcBounds.Top, rcBounds.Left + 1, rcBounds.Top);
                g.DrawLine(penBorderTop, rcBounds.Right - 1, rcBounds.Top, rcBounds.Right - 2, rcBounds.Top);
            }
            using (Pen penBorderTop = new Pen(Color.FromArgb(188, 118, 131, 156)))
            {
                g.DrawLine(penBorderTop, rcBounds.Left + 1, rcBounds.Top, rcBounds.Left + 2, rcBounds.Top);
                g.DrawLine(penBorderTop, rcBounds.Right - 2, rcBounds.Top, rcBounds.Right - 3, rcBounds.Top);
            }
            using (Pen penBorderTop = new Pen(Color.FromArgb(255, 118, 131, 156)))
            {
                g.DrawLine(penBorderTop, rcBounds.Left + 2, rcBounds.Top, rcBounds.Left + 3, rcBounds.Top);
                g.DrawLine(penBorderTop, rcBounds.Right - 3, rcBounds.Top, rcBounds.Right - 4, rcBounds.Top);
            }
            using (Pen penBorderTop = new Pen(Color.FromArgb(240, 113, 132, 169)))
            {
                g.DrawLine(penBorderTop, rcBounds.Left + 3, rcBounds.Top, rcBounds.Right - 4, rcBounds.Top);
            }

            using (Pen penBorderLeft = new Pen(Color.FromArgb(188, 116, 129, 154)))
            {
                g.DrawLine(penBorderLeft, rcBounds.Left, rcBounds.Top + 1, rcBounds.Left, rcBounds.Top + 2);
                g.DrawLine(penBorderLeft, rcBounds.Left, rcBounds.Bottom - 2, rcBounds.Left, rcBounds.Bottom - 3);
            }
            using (Pen penBorderLeft = new Pen(Color.FromArgb(250, 113, 128, 155)))
            {
                g.DrawLine(penBorderLeft, rcBounds.Left, rcBounds.Top + 2, rcBounds.Left, rcBounds.Top + 3);
                g.DrawLine(penBorderLeft, rcBounds.Left, rcBounds.Bottom - 3, rcBounds.Left, rcBounds.Bottom - 4);
            }
            using (LinearGradientBrush brushBorderLeft = new LinearGradientBrush(rcBorderLeft, Color.FromArgb(250, 113, 128, 155), 
                Color.FromArgb(250, 75, 89, 116), LinearGradientMode.Vertical))
            {
                g.FillRectangle(brushBorderLeft, rcBorderLeft);
            }
            using (LinearGradientBrush brushBorderRight = new LinearGradientBrush(rcBorderRight, Color.FromArgb(240, 99, 111, 134), 
                Color.FromArgb(240, 64, 77, 103), LinearGradientMode.Vertical))
            {
                g.FillRectangle(brushBorderRight, rcBorderRight);
            }

            // Right edge pixels near the corners, matching the left edge drawn above.
            using (Pen penBorderLeft = new Pen(Color.FromArgb(188, 116, 129, 154)))
            {
                g.DrawLine(penBorderLeft, rcBounds.Right - 1, rcBounds.Top + 1, rcBounds.Right - 1, rcBounds.Top + 2);
                g.DrawLine(penBorderLeft, rcBounds.Right - 1, rcBounds.Bottom - 1, rcBounds.Right - 1, rcBounds.Bottom - 2);
            }
            using (Pen penBorderLeft = new Pen(Color.FromArgb(250, 113, 128, 155)))
            {
                g.DrawLine(penBorderLeft, rcBounds.Right - 1, rcBounds.Top + 2, rcBounds.Right - 1, rcBounds.Top + 3);
                g.DrawLine(penBorderLeft, rcBounds.Right - 1, rcBounds.Bottom - 2, rcBounds.Right - 1, rcBounds.Bottom - 3);
            }

            // Bottom edge, built corner first in the same way as the top edge.
            using (Pen penBorderBottom = new Pen(Color.FromArgb(77, 61, 75, 102)))
            {
                g.DrawLine(penBorderBottom, rcBounds.Left, rcBounds.Bottom - 1, rcBounds.Left + 1, rcBounds.Bottom - 1);
                g.DrawLine(penBorderBottom, rcBounds.Right - 1, rcBounds.Bottom - 1, rcBounds.Right - 2, rcBounds.Bottom - 1);
            }
            using (Pen penBorderBottom = new Pen(Color.FromArgb(188, 59, 72, 98)))
            {
                g.DrawLine(penBorderBottom, rcBounds.Left + 1, rcBounds.Bottom - 1, rcBounds.Left + 2, rcBounds.Bottom - 1);
                g.DrawLine(penBorderBottom, rcBounds.Right - 2, rcBounds.Bottom - 1, rcBounds.Right - 3, rcBounds.Bottom - 1);
            }
            using (Pen penBorderBottom = new Pen(Color.FromArgb(255, 62, 76, 103)))
            {
                g.DrawLine(penBorderBottom, rcBounds.Left + 2, rcBounds.Bottom - 1, rcBounds.Left + 3, rcBounds.Bottom - 1);
                g.DrawLine(penBorderBottom, rcBounds.Right - 3, rcBounds.Bottom - 1, rcBounds.Right - 4, rcBounds.Bottom - 1);
            }
            using (Pen penBorderBottom = new Pen(Color.FromArgb(240, 88, 110, 125)))
            {
                g.DrawLine(penBorderBottom, rcBounds.Left + 3, rcBounds.Bottom - 1, rcBounds.Right - 4, rcBounds.Bottom - 1);
            }
        }

        /// <summary>
        /// Clone the MenuItem
        /// </summary>
        /// <returns>A new Instance of MenuItem</returns>
        public override System.Windows.Forms.MenuItem CloneMenu ()
        {
            // Builds this subclass rather than the base class, so the clone runs the constructor
            // and is subscribed to the scheme and owner-drawn like the original.
            MenuItem miReturn = new MenuItem ();

            // The base CloneMenu(MenuItem) copies the standard menu properties; the private fields
            // below are then copied by hand.
            miReturn.CloneMenu (this);

            miReturn.m_fontText = this.m_fontText;
            miReturn.m_ForeColor = this.m_ForeColor;
            miReturn.m_ForeColorDisabled = this.m_ForeColorDisabled;
            miReturn.m_iGreaterImgWidth = this.m_iGreaterImgWidth;
            miReturn.m_colorTransparentImage = this.m_colorTransparentImage;
            // The image is shared by reference, not cloned as the Image setter would;
            // m_sToolTipText and m_eBackgroundType are not copied, so the clone starts with their
            // initial values.
            miReturn.m_Image = this.m_Image;
            miReturn.m_LinearGradientMode = this.m_LinearGradientMode;
            miReturn.m_objTag = this.m_objTag;

            return miReturn;
        }

        #region Private Functions
        void ColorScheme_Changed(System.EventArgs e)
		{
			// Re-evaluated on every scheme change, so switching the window style at runtime turns
			// owner drawing on or off.
			OwnerDraw = (WindowManager.WindowStyle == WindowManager.WindowStyles.Classic);

			if(WindowManager.WindowStyle == WindowManager.WindowStyles.Windows)
			{
				// Under the Windows style the colours keep their previous values.
				return;
			}
			
			// This replaces any colour a caller set through ForeColor.
			ForeColor = OptiClientSchema.MenuItemForeColorEnabled;
			this.m_ForeColorDisabled = OptiClientSchema.MenuItemForeColorDisabled;
		}
		
		/// <summary>
		/// Draws an Image as Background
		/// </summary>
		/// <param name="g">Grphics</param>
		/// <param name="img">The Background image</param>
		/// <param name="rcBounds">Bounds</param>
		private void DrawBackImage(Graphics g, System.Drawing.Image img, System.Drawing.Rectangle rcBounds)
		{
			Color colorLines = OptiClientSchema.ColorCommandBarBackLinesEven;

			if(this.Text == SEPARATOR_STRING)
			{
				using(SolidBrush solidbrush = new SolidBrush(colorLines))
				{
					g.FillRectangle(solidbrush, rcBounds);
				}
				return;
			}

			if(img != null)
			{
				using(Bitmap bmpTemp = (Bitmap)img.Clone())
				{
					//We can only clone a subset of the bitmap with the same pixelformat
					Rectangle recSubSet = new Rectangle(
						0,
						0,
						(bmpTemp.Width > rcBounds.Width)? rcBounds.Width : bmpTemp.Width,
						(bmpTemp.Height > rcBounds.Height)? rcBounds.Height -1: bmpTemp.Height);

					System.Drawing.Imaging.PixelFormat pixelFormat	= bmpTemp.PixelFormat;

					using(Bitmap bmp = bmpTemp.Clone(recSubSet, pixelFormat))
					{
						System.Drawing.RectangleF dest_r = new RectangleF( rcBounds.Left, rcBounds.Top+1,  rcBounds.Width + 1,recSubSet.Height);

						g.DrawImage(bmp, dest_r);
						//draw the line	
						g.DrawLine(new Pen(new SolidBrush(colorLines), 1),
							rcBounds.Left, rcBounds.Top,
							rcBounds.Width, rcBounds.Top);

						g.DrawLine(new Pen(new SolidBrush(colorLines), 1),
							rcBounds.Left, rcBounds.Top + rcBounds.Height-1,
							rcBounds.Width, rcBounds.Top + rcBounds.Height-1);
					} //end using bmp
				} // end using (Bitmap bmpTemp = (Bitmap)img.Clone())
			} // end if(img != null)
		}
		/// <summary>
		/// Draws the Image
		/// </summary>
		/// <param name="g">Graphics</param>
		/// <param name="img">the Image</param>
		/// <param name="rcBounds">Bounds</param>
		private void DrawImage(Graphics g, Image img, Rectangle rcBounds)
		{
			// Nothing is drawn for a missing image or for a separator.
			if(img != null && Text != SEPARATOR_STRING)
			{
				// Works on a clone so that MakeTransparent does not alter the stored image.
				using(Bitmap bmp = (Bitmap)img.Clone())
				{
					// The image sits 2 pixels from the left edge and is centred vertically, e.g. a
					// 16-pixel image in a 24-pixel item starts 4 pixels down.
					System.Drawing.RectangleF dest_r = new RectangleF(
						rcBounds.Left + 2,
						rcBounds.Top + (rcBounds.Height - bmp.Height)/2,
						bmp.Width,
						bmp.Height);

					bmp.MakeTransparent(ImageTransparentColor);
					
					g.DrawImage(bmp, dest_r);
				}
			}
		}
		/// <summary>
		/// Draws the Text
		/// </summary>
		/// <param name="g">Graphics</param>
		/// <param name="rcBounds">Bounds</param>
		private void DrawText(Graphics g, Rectangle rcBounds)
		{
			if(Text != SEPARATOR_STRING)
			{
				StringFormat oTextFormatLeft = new StringFormat();
				oTextFormatLeft.LineAlignment = StringAlignment.Center;
				oTextFormatLeft.Alignment = StringAlignment.Near;

				// A copy of the bounds, so moving it leaves rcBounds untouched.
				System.Drawing.Rectangle rcTextBounds = new Rectangle(rcBounds.Location, rcBounds.Size);
				if(m_iGreaterImgWidth > 0)
				{
					// The text starts after the widest sibling image plus 6 pixels, e.g. a
					// 16-pixel image moves it to X + 22; with no images it starts 2 pixels in.
					rcTextBounds.X += m_iGreaterImgWidth + 6;
				}
				else
				{
					rcTextBounds.X += 2;
				}

				StringFormat oTextFormatRight = new StringFormat();
				oTextFormatRight.LineAlignment = StringAlignment.Center;
				oTextFormatRight.Alignment = StringAlignment.Far;

				if(Enabled == true)
				{
					using(Brush brush = new SolidBrush(m_ForeColor))
					{
						g.DrawString(Text, 
							m_fontText, 
							brush, 
							rcTextBounds, 
							oTextFormatLeft);
						// The shortcut is drawn in the same rectangle but aligned far right;
						// ShortCutText returns an empty string when there is none.
						g.DrawString(ShortCutText(), 
							m_fontText, 
							brush, 
							rcTextBounds, 
							oTextFormatRight);
					}
				}
				else
				{
					using (Brush brush = new SolidBrush(m_ForeColorDisabled))
					{
						g.DrawString(Text, 
							m_fontText, 
							brush, 
							rcTextBounds, 
							oTextFormatLeft);
						g.DrawString(ShortCutText(), 
							m_fontText, 
							brush, 
							rcTextBounds, 
							oTextFormatRight);
					}
				}

				oTextFormatLeft.Dispose();
				oTextFormatRight.Dispose();
			}
		}
        /// <summary>
        /// Converts the shortcut to text
        /// For example, Alt Ctrl A will display as Alt + Ctrl + A
        /// </summary>
        /// <returns>text for the shortcut</returns>
        protected string ShortCutText()
        {
            if (Shortcut != Shortcut.None)
            {
                // The Shortcut enum name is expanded with plus signs, e.g. CtrlShiftA becomes
                // "Ctrl+Shift+A" and AltF4 becomes "Alt+F4".
                string sRet = Shortcut.ToString();
                sRet = sRet.Replace("Alt", "Alt+");
                sRet = sRet.Replace("Ctrl", "Ctrl+");
                sRet = sRet.Replace("Shift", "Shift+");
                return sRet;
            }
            else
            {
                return "";
            }
        }
		/// <summary>
		/// Draws the background
		/// </summary>
		/// <param name="g">Graphics</param>
		/// <param name="rcBounds">Bounds</param>
		/// <param name="bSelected">Selected</param>
		private void DrawBackground(Graphics g, Rectangle rcBounds, bool bSelected)
		{
			Color colorBack;
			Color colorBorder = OptiClientSchema.MenuItemBackColor;
			// No branch sets bGradient to false, so the fill and border below run for every item;
			// the fill is solid, not a gradient.
			bool bGradient = true;

			// normal item
            Rectangle rcItem = new Rectangle(rcBounds.Left + 1, rcBounds.Top + 1, rcBounds.Width - 2, rcBounds.Height - 2);

			if(Text == SEPARATOR_STRING)
			{
				colorBack = OptiClientSchema.ColorMainBarBackLinesEven;
				// A separator fills its whole bounds instead of the inset rectangle used for
				// normal items.
				rcItem = rcBounds;
			}
			else if(Enabled == true)
			{
				if(bSelected == true)
				{
					if(Checked == true)
					{
                        // Selected and checked uses the pressed colour under DesignAfairs and the
                        // pressed mouse-over colour otherwise; selected and unchecked uses the
                        // plain back colour under DesignAfairs, where DrawSelectedCursor adds the
                        // overlay, and the mouse-over colour otherwise.
                        if (WindowManager.ToolBarStyle == WindowManager.ToolBarStyles.DesignAfairs)
                        {
                            colorBack = OptiClientSchema.MenuItemPermPressedColor;
                        }
                        else
                        {
						    colorBack = OptiClientSchema.MenuItemPermPressedMouseOverColor;
                        }
					}
                    else if (WindowManager.ToolBarStyle == WindowManager.ToolBarStyles.DesignAfairs)
                    {
                        colorBack = OptiClientSchema.MenuItemBackColor;
                    }
					else
					{
						colorBack = OptiClientSchema.MenuItemMouseOverColor;
					}
                    
                    bGradient = true;
				}
				else if(Checked == true)
				{
					// Checked but not selected shows the pressed colour in every toolbar style.
					colorBack = OptiClientSchema.MenuItemPermPressedColor;
					bGradient = true;
				}
				else
				{
					colorBack = OptiClientSchema.MenuItemBackColor;
				}
			}
			else
			{
				// Disabled items always get the plain back colour, whatever their checked or
				// selected state.
				colorBack = OptiClientSchema.MenuItemBackColor;
			}

			if(bGradient == true)
			{
				using(Brush brush = new SolidBrush(colorBack))
				{
					g.FillRectangle(brush, rcItem);
				}
								
				using(Pen penBorder = new Pen(colorBorder))
				{
					// Width and height are reduced by one because DrawRectangle covers Width + 1
					// by Height + 1 pixels, which keeps the border inside the bounds.
					Rectangle rcItemBorder = new Rectangle(rcBounds.Left, rcBounds.Top, rcBounds.Width-1, rcBounds.Height-1);
					g.DrawRectangle(penBorder, rcItemBorder);
                }

                if (WindowManager.ToolBarStyle == WindowManager.ToolBarStyles.DesignAfairs)
                {
                    using (Pen penLine = new Pen(OptiClientSchema.ColorItemTopBorder))
                    {
                        using (Pen penLine2 = new Pen(OptiClientSchema.ColorItemBottomBorder))
                        {
                            // Under DesignAfairs two lines over the first two rows replace the top
                            // of the border just drawn.
                            g.DrawLine(penLine, rcBounds.Left + 1, rcBounds.Top, rcBounds.Right - 1, rcBounds.Top);
                            g.DrawLine(penLine2, rcBounds.Left + 1, rcBounds.Top + 1, rcBounds.Right - 1, rcBounds.Top + 1);
                        }
                    }
                }
			}
		}
		#endregion
    }
}
