/*
 * A flat, transparent button variant with blue checked, pressed and hover backgrounds and a thin
 * black focus frame inset from the edges. Focus changes set a private flag and invalidate. OnPaint
 * draws the frame while the flag is set or in the designer.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Siemens.Windows.Forms
{
    public class NewButton2 : Button
    {
        private bool ShowBorder { get; set; }
        public Image OriginalImage { get; set; }

        public NewButton2()
        {
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.StandardDoubleClick, false);

            this.BackColor = Color.Transparent;
            this.FlatAppearance.BorderSize = 0;
            this.FlatAppearance.CheckedBackColor = Color.Blue;
            this.FlatAppearance.MouseDownBackColor = Color.Blue;
            this.FlatAppearance.MouseOverBackColor = Color.Blue;
            this.FlatStyle = FlatStyle.Flat;
            this.Size = new Size(23, 22);
        }

        /// <summary>
        /// The base focus handlers are called, so the GotFocus and LostFocus events are
        /// raised for this button.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            ShowBorder = true;
            // Invalidate runs before the base handler, but it only queues a repaint, so the flag
            // is already set when OnPaint runs.
            Invalidate();
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            ShowBorder = false;
            Invalidate();
            base.OnLostFocus(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if ((DesignMode) || (ShowBorder))
            {
                // The border color is overwritten with black on every framed paint, so a value set
                // from outside is not kept.
                FlatAppearance.BorderColor = Color.Black;
                Pen pen = new Pen(FlatAppearance.BorderColor, 1f);
                // At 23x22 this gives a 14x13 rectangle from (4,4); a 1-pixel pen covers pixels 4
                // through 18 across and 4 through 17 down.
                System.Drawing.Rectangle rectangle = new Rectangle(4, 4, this.Size.Width - 9, this.Size.Height - 9);
                e.Graphics.DrawRectangle(pen, rectangle);
            }
        }
    }
}
