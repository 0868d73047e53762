using System;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.OptiClient.WorkgroupUtils.DatagridView
{
    /// <summary>
    /// This classes displays an image and a text in a DataGridViewCell.
    /// </summary>
    public class DataGridViewImageTextBoxCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Image to draw
        /// </summary>
        private Image _image;
        /// <summary>
        /// Offset of the Image from the text
        /// </summary>
        private Point _ptImageOffset = Point.Empty;
        /// <summary>
        /// Gets or sets the image displayed in the cell
        /// </summary>
        public Image Image
        {
            get { return _image; }
            set { _image = value; }
        }
        /// <summary>
        /// Gets or sets the image offset.
        /// The offset to the text
        /// </summary>
        public Point ImageOffset
        {
            get { return _ptImageOffset; }
            set { _ptImageOffset = value; }
        }
        /// <summary>
        /// The bounds of the text rectangle
        /// </summary>
        private Rectangle _rcTextBounds = Rectangle.Empty;
        /// <summary>
        /// Gets the texts bounds
        /// </summary>
        public Rectangle TextBounds
        {
            get { return _rcTextBounds; }
        }
        /// <summary>
        /// Image space
        /// </summary>
        private readonly int _iImageWidth = 24;
        /// <summary>
        /// Paints the image
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="cellBounds"></param>
        /// <param name="image"></param>
        private void PaintImage(Graphics graphics, Rectangle cellBounds, Image image)
        {
            if (image != null)
            {
                Point ptImage = cellBounds.Location;
                // The image is centred horizontally inside the 24 pixel slot and vertically in the
                // cell; a 16 pixel icon gets 4 pixels on each side.
                ptImage.Offset(_ptImageOffset.X + (_iImageWidth - image.Width) / 2, (cellBounds.Height - image.Height) / 2);
                graphics.DrawImage(image, ptImage);
            }
        }
        /// <summary>
        /// Paints the text
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="cellBounds"></param>
        /// <param name="cellStyle"></param>
        /// <param name="value"></param>
        private void PaintText(Graphics graphics, Rectangle cellBounds, DataGridViewCellStyle cellStyle, object value)
        {
            Point ptText = cellBounds.Location;
            // --- Find Y Position to center the text ---
            SizeF szText = graphics.MeasureString(value as String, cellStyle.Font);
            // The image offset shifts the text as well as the image, so image and text keep their
            // relative position.
            ptText.Offset(_ptImageOffset.X, (int)(cellBounds.Height - szText.Height) / 2);
            // --- Do we have an image to display? --- 
            if (_image != null)
                ptText.Offset(_iImageWidth, 0); // We have encountered an image so move the text.
            // --- ---
            int ixStart = ptText.X - cellBounds.X;
            // Text is drawn only when the start position lies inside the cell width; otherwise
            // only the bounds are updated.
            if (cellBounds.Width > ixStart)
            {
                float width = cellBounds.Width - ixStart;
                string sText = CutDotsText(value as String, width, graphics, cellStyle);
                // The brush is created per paint call and is not disposed here.
                graphics.DrawString(sText, cellStyle.Font, new SolidBrush(cellStyle.ForeColor), ptText);
            }
            // --- Store the text bounds for ContactListDataGridView event handling ---
            _rcTextBounds.Location = Point.Empty;
            // The stored bounds are relative to the cell location so hit tests can compare them
            // with cell-relative mouse coordinates.
            _rcTextBounds.Offset(ptText.X - cellBounds.Location.X, 0); // Relative to the DataGridViewCell location
            // The width is the measured width of the full text, not of the shortened text with
            // dots.
            _rcTextBounds.Width = (int)szText.Width;
            _rcTextBounds.Height = cellBounds.Height;
            // --- --- ---
        }
        /// <summary>
        /// Cuts a text and sets "..." at the end.
        /// </summary>
        /// <param name="sText"></param>
        /// <param name="width"></param>
        /// <param name="graphics"></param>
        /// <param name="cellStyle"></param>
        /// <returns></returns>
        private string CutDotsText(string sText, float width, Graphics graphics, DataGridViewCellStyle cellStyle)
        {
            // Null or empty text is returned unchanged, so no dots are added to an empty cell.
            if (string.IsNullOrEmpty(sText) || sText.Length < 1)
                return sText;

            SizeF szText = graphics.MeasureString(sText, cellStyle.Font);
            float sizeOfText = szText.Width;
            // --- ---
            if (sizeOfText > width)
            {
                bool bFinished = false;
                while (sizeOfText > width && !bFinished)
                {
                    // The text is cut in proportion to the width ratio; 40 characters measuring
                    // 200 against a width of 100 become 20 characters, then it is measured again
                    // with the dots.
                    float f = width / sizeOfText;
                    int iNewTextLength = (int)(sText.Length * f);
                    // At one character or fewer the loop stops and only the dots remain.
                    if (iNewTextLength > 1)
                    {
                        sText = sText.Substring(0, iNewTextLength);
                        // From the second pass on the width is measured including the dots, so the
                        // final text with dots fits the cell.
                        szText = graphics.MeasureString(sText + "...", cellStyle.Font);
                        sizeOfText = szText.Width;
                    }
                    else
                    {
                        bFinished = true;
                        sText = string.Empty;
                    }
                }
                return sText + "...";
            }
            return sText;
        }
        /// <summary>
        /// Overrides the Paint method
        /// </summary>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // --- Paint text & image---
            if (_image != null)
            {
                // With an image only the content background and error icon come from the base
                // class; the image and text are painted here instead of the base text.
                base.Paint(graphics, clipBounds, cellBounds, 
                    rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, 
                    DataGridViewPaintParts.ContentBackground | DataGridViewPaintParts.ErrorIcon);
                PaintImage(graphics, cellBounds, _image);
                PaintText(graphics, cellBounds, cellStyle, value);
            }
            // --- Paint text only ---
            else
            {
                // Without an image the bounds start at the cell origin and the base class draws
                // the text.
                _rcTextBounds.Location = Point.Empty;
                _rcTextBounds.Width = graphics.MeasureString(value as String, cellStyle.Font).ToSize().Width;
                _rcTextBounds.Height = cellBounds.Height;

                base.Paint(graphics, clipBounds, cellBounds, 
                    rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle,
                    paintParts);
            }
        }
    }
}
