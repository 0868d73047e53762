/*
 * Implements a custom-drawn horizontal slider whose position is an integer from 0 to Maximum. The
 * Value setter is the one place that clamps, repaints and raises ValueChanged, and the mouse,
 * wheel and keyboard handlers all go through it, so steps past either end just stop there. Pixel
 * positions and values are converted through TrackLeft and TrackWidth, which keep half a thumb
 * width free at each side; ValueToX and SetValueFromX are the two directions of that mapping.
 * OnPaint draws tick marks, track and thumb in SymbolColor in one of three styles.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Siemens.OptiClient.Forms
{
	public delegate void ValueChangedEventHandler(object sender, EventArgs e);

	/// <summary>
	/// Horizontal slider from 0 to Maximum, drawn in SymbolColor so that it fits on the bars of
	/// the client. Mouse, wheel and arrow keys move it by SmallChange, page keys by LargeChange.
	/// FlatStyle draws track and thumb flat, ClientRefresh as a thin line with a round thumb.
	/// </summary>
	public class Trackbar : Control
	{
		public event ValueChangedEventHandler ValueChanged;
		public event EventHandler ToolTipTextChanged;

		/// <summary>
		/// Thumb width in pixels; half of it stays free at each end, so the thumb at 0 or at
		/// Maximum remains inside the control.
		/// </summary>
		private const int cThumbWidth = 8;

		private int m_iValue;
		private int m_iMaximum = 10;
		private int m_iSmallChange = 1;
		private int m_iLargeChange = 5;
		private int m_iTickFrequency = 1;
		private Color m_colorSymbol = Color.White;
		private bool m_bFlatStyle;
		private bool m_bClientRefresh;
		private string m_sToolTipText = "";

		public Trackbar()
		{
			// Double buffering with all painting done in WM_PAINT avoids flicker while dragging;
			// Selectable lets the control take focus so it can receive keys.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.Selectable, true);
			BackColor = Color.Transparent;
		}

		[DefaultValue(0)]
		public int Value
		{
			get { return m_iValue; }
			set
			{
				// Clamps before comparing; with Maximum 10, setting 15 becomes 10 and raises no
				// event if Value was already 10.
				value = Math.Max(0, Math.Min(m_iMaximum, value));
				if (value == m_iValue)
					return;
				m_iValue = value;
				Invalidate();
				if (ValueChanged != null)
					ValueChanged(this, EventArgs.Empty);
			}
		}

		[DefaultValue(10)]
		public int Maximum
		{
			get { return m_iMaximum; }
			set
			{
				// Negative maxima become 0; lowering Maximum below Value pulls Value down through
				// its setter, which raises ValueChanged.
				m_iMaximum = Math.Max(0, value);
				if (m_iValue > m_iMaximum)
					Value = m_iMaximum;
				Invalidate();
			}
		}

		[DefaultValue(1)]
		public int SmallChange
		{
			get { return m_iSmallChange; }
			set { m_iSmallChange = value; }
		}

		[DefaultValue(5)]
		public int LargeChange
		{
			get { return m_iLargeChange; }
			set { m_iLargeChange = value; }
		}

		/// <summary>
		/// The distance in values between two tick marks; 0 draws none.
		/// </summary>
		[DefaultValue(1)]
		public int TickFrequency
		{
			get { return m_iTickFrequency; }
			set
			{
				m_iTickFrequency = value;
				Invalidate();
			}
		}

		[DefaultValue(typeof(Color), "White")]
		public Color SymbolColor
		{
			get { return m_colorSymbol; }
			set
			{
				m_colorSymbol = value;
				Invalidate();
			}
		}

		[DefaultValue(false)]
		public bool FlatStyle
		{
			get { return m_bFlatStyle; }
			set
			{
				m_bFlatStyle = value;
				Invalidate();
			}
		}

		[DefaultValue(false)]
		public bool ClientRefresh
		{
			get { return m_bClientRefresh; }
			set
			{
				m_bClientRefresh = value;
				Invalidate();
			}
		}

		[Description("Sets or gets the Text for a ToolTip")]
		[DefaultValue("")]
		public string ToolTipText
		{
			get { return m_sToolTipText; }
			set
			{
				m_sToolTipText = value;
				if (ToolTipTextChanged != null)
					ToolTipTextChanged(this, new EventArgs());
			}
		}

		private int TrackLeft
		{
			get { return cThumbWidth / 2; }
		}

		private int TrackWidth
		{
			// At least 1, so that SetValueFromX never divides by zero on a control narrower than
			// the thumb.
			get { return Math.Max(1, Width - cThumbWidth); }
		}

		private int ValueToX(int iValue)
		{
			// The long cast keeps the product from overflowing; with width 108, TrackWidth is 100,
			// and value 3 of maximum 10 maps to 4 + 300 / 10 = 34.
			return TrackLeft + (m_iMaximum == 0 ? 0 : (int)((long)iValue * TrackWidth / m_iMaximum));
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
			{
				Focus();
				// Capturing the mouse keeps move events coming while dragging, even after the
				// pointer leaves the control.
				Capture = true;
				SetValueFromX(e.X);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (Capture && e.Button == MouseButtons.Left)
				SetValueFromX(e.X);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			Capture = false;
			base.OnMouseUp(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			// Only the sign of the wheel delta counts, so each wheel event moves by exactly
			// SmallChange, whatever the delta's size.
			Value += Math.Sign(e.Delta) * m_iSmallChange;
		}

		private void SetValueFromX(int x)
		{
			// Inverse of ValueToX, rounded to the nearest value: x 34 gives 30 * 10 / 100 = 3.
			// Positions left of the track give negative values, which the Value setter clamps to
			// 0.
			Value = (int)Math.Round((double)(x - TrackLeft) * m_iMaximum / TrackWidth);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			// Arrow keys are claimed as input keys so that they reach OnKeyDown instead of moving
			// focus to another control.
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			switch (e.KeyCode)
			{
				case Keys.Left:
				case Keys.Down:
					Value -= m_iSmallChange;
					break;
				case Keys.Right:
				case Keys.Up:
					Value += m_iSmallChange;
					break;
				case Keys.PageDown:
					Value -= m_iLargeChange;
					break;
				case Keys.PageUp:
					Value += m_iLargeChange;
					break;
				case Keys.Home:
					Value = 0;
					break;
				case Keys.End:
					Value = m_iMaximum;
					break;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			int y = Height / 2;
			using (Pen pen = new Pen(m_colorSymbol))
			using (SolidBrush brush = new SolidBrush(m_colorSymbol))
			{
				// Ticks are skipped when they would lie closer than about two pixels apart;
				// Maximum 100 with frequency 1 needs a TrackWidth of at least 200.
				if (m_iTickFrequency > 0 && m_iMaximum / m_iTickFrequency <= TrackWidth / 2)
				{
					for (int i = 0; i <= m_iMaximum; i += m_iTickFrequency)
						g.DrawLine(pen, ValueToX(i), Height - 4, ValueToX(i), Height - 2);
				}

				int x = ValueToX(m_iValue);
				// ClientRefresh takes precedence over FlatStyle when both are set.
				if (m_bClientRefresh)
				{
					g.SmoothingMode = SmoothingMode.AntiAlias;
					g.FillRectangle(brush, TrackLeft, y - 1, TrackWidth, 2);
					g.FillEllipse(brush, x - cThumbWidth / 2, y - cThumbWidth / 2, cThumbWidth, cThumbWidth);
				}
				else if (m_bFlatStyle)
				{
					g.DrawLine(pen, TrackLeft, y, TrackLeft + TrackWidth, y);
					g.FillRectangle(brush, x - cThumbWidth / 2, y - 7, cThumbWidth, 14);
				}
				else
				{
					ControlPaint.DrawBorder3D(g, new Rectangle(TrackLeft, y - 2, TrackWidth, 4), Border3DStyle.Sunken);
					Rectangle rectThumb = new Rectangle(x - cThumbWidth / 2, y - 7, cThumbWidth, 14);
					g.FillRectangle(brush, rectThumb);
					ControlPaint.DrawBorder3D(g, rectThumb, Border3DStyle.Raised);
				}
			}
			// The focus handlers below invalidate the control, so this rectangle appears and
			// disappears with focus.
			if (Focused && ShowFocusCues)
				ControlPaint.DrawFocusRectangle(g, ClientRectangle);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			Invalidate();
		}
	}
}
