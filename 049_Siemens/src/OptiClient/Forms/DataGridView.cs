using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Siemens.OptiClient.Forms
{
	/// <summary>
	/// DataGridView that can paint its empty area with a vertical gradient.
	/// </summary>
	public class DataGridView : System.Windows.Forms.DataGridView
	{
		private bool m_bGradientBackground;
		private Color m_colorGradient1 = SystemColors.AppWorkspace;
		private Color m_colorGradient2 = SystemColors.AppWorkspace;

		[DefaultValue(false)]
		public bool GradientBackground
		{
			get { return m_bGradientBackground; }
			set
			{
				m_bGradientBackground = value;
				Invalidate();
			}
		}

		/// <summary>
		/// The colour at the top of the gradient.
		/// </summary>
		public Color GradientColor1
		{
			get { return m_colorGradient1; }
			set
			{
				m_colorGradient1 = value;
				Invalidate();
			}
		}

		/// <summary>
		/// The colour at the bottom of the gradient.
		/// </summary>
		public Color GradientColor2
		{
			get { return m_colorGradient2; }
			set
			{
				m_colorGradient2 = value;
				Invalidate();
			}
		}

		private static readonly Image s_imageNone = new Bitmap(1, 1);

		/// <summary>
		/// An empty value of a bound image cell (DBNull) shows as the style's NullValue, or as no
		/// image, as .NET does; Mono would try to convert it to an image and fail while painting.
		/// </summary>
		protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
		{
			if (e.Value == DBNull.Value && e.ColumnIndex >= 0 && Columns[e.ColumnIndex] is DataGridViewImageColumn)
			{
				e.Value = e.CellStyle.NullValue as Image ?? s_imageNone;
				e.FormattingApplied = true;
			}
			base.OnCellFormatting(e);
		}

		protected override void PaintBackground(Graphics graphics, Rectangle clipBounds, Rectangle gridBounds)
		{
			if (!m_bGradientBackground || gridBounds.Width <= 0 || gridBounds.Height <= 0)
			{
				base.PaintBackground(graphics, clipBounds, gridBounds);
				return;
			}
			using (LinearGradientBrush brush = new LinearGradientBrush(gridBounds, m_colorGradient1, m_colorGradient2, LinearGradientMode.Vertical))
			{
				graphics.FillRectangle(brush, clipBounds);
			}
		}
	}

	/// <summary>
	/// Button column whose cells can be disabled.
	/// </summary>
	public class DataGridViewButtonColumn : System.Windows.Forms.DataGridViewButtonColumn
	{
		public DataGridViewButtonColumn()
		{
			CellTemplate = new DataGridViewButtonCell();
		}
	}

	/// <summary>
	/// Button cell that shows a text or an image and can be disabled; a disabled button is drawn
	/// greyed.
	/// </summary>
	public class DataGridViewButtonCell : System.Windows.Forms.DataGridViewButtonCell
	{
		private bool m_bEnabled = true;

		public bool Enabled
		{
			get { return m_bEnabled; }
			set
			{
				m_bEnabled = value;
				if (DataGridView != null && RowIndex >= 0)
					DataGridView.InvalidateCell(this);
			}
		}

		public override object Clone()
		{
			DataGridViewButtonCell cell = (DataGridViewButtonCell)base.Clone();
			cell.m_bEnabled = m_bEnabled;
			return cell;
		}

		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
			TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
		{
			// An image is drawn by Paint, not as text.
			if (value is Image)
				return "";
			return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
		}

		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
			DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
			DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			Rectangle rectButton = Rectangle.Inflate(cellBounds, -2, -2);
			if (m_bEnabled)
			{
				base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue,
					errorText, cellStyle, advancedBorderStyle, paintParts);
			}
			else
			{
				using (SolidBrush brush = new SolidBrush(cellStyle.BackColor))
				{
					graphics.FillRectangle(brush, cellBounds);
				}
				PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
				ControlPaint.DrawButton(graphics, rectButton, ButtonState.Inactive);
				string sText = formattedValue as string;
				if (!string.IsNullOrEmpty(sText))
					ControlPaint.DrawStringDisabled(graphics, sText, cellStyle.Font, cellStyle.BackColor, rectButton, StringFormat.GenericDefault);
			}

			Image image = value as Image;
			if (image != null && (paintParts & DataGridViewPaintParts.ContentForeground) != 0)
			{
				int x = rectButton.X + (rectButton.Width - image.Width) / 2;
				int y = rectButton.Y + (rectButton.Height - image.Height) / 2;
				if (m_bEnabled)
					graphics.DrawImage(image, x, y, image.Width, image.Height);
				else
					ControlPaint.DrawImageDisabled(graphics, image, x, y, cellStyle.BackColor);
			}
		}
	}
}
