/*
 * A flat, transparent, 23x22 button that paints its own focus frame. Gaining or losing focus flips
 * a private flag and invalidates, and the next paint draws a 2-pixel rectangle in the flat border
 * color over the base rendering. The frame also shows in the designer. It is skipped entirely when
 * DisableAccessibility is true. Whenever a background image is set, the built-in focus cues are
 * turned off, so this frame is then the only focus mark.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Siemens.Windows.Forms
{
    public class NewButton : Button
    {
        private bool ShowBorder { get; set; }
        public bool DisableAccessibility { get; set; }

        public Image OriginalImage { get; set; }

        public NewButton()
        {
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            // This style must be on before BackColor is set to Transparent below, because WinForms
            // rejects a transparent back color on controls without it.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.StandardDoubleClick, false);

            this.BackColor = Color.Transparent;
            this.FlatAppearance.BorderSize = 0;
            this.FlatAppearance.CheckedBackColor = Color.FromArgb(153, 204, 255);
            this.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 204, 255);
            // Checked and pressed share one background color, while hover uses a lighter one.
            this.FlatAppearance.MouseOverBackColor = Color.FromArgb(194, 224, 255);
            this.FlatStyle = FlatStyle.Flat;
            this.Size = new Size(23, 22);
        }

        /// <summary>
        /// Shows the focus frame and raises GotFocus.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            ShowBorder = true;
            base.OnGotFocus(e);
            // Invalidate only queues a repaint; OnPaint then reads ShowBorder to decide whether to
            // draw the frame.
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            ShowBorder = false;
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override bool ShowFocusCues
        {
            get
            {
                // With a background image the base focus cues are suppressed and only the custom
                // frame indicates focus.
                if (this.BackgroundImage != null)
                    return false;
                else
                    return true;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (DesignMode || ShowBorder)
            {
                if (DisableAccessibility == false)
                {
                    Pen pen = new Pen(FlatAppearance.BorderColor, 2f);
                    // The height trim is 4 pixels normally and 2 with a background image, so the
                    // frame reaches closer to the bottom edge when an image is shown.
                    int heightDelta = 4;
                    if (BackgroundImage != null)
                        heightDelta = 2;

                    // The 1-pixel inset keeps the 2-pixel pen inside the control; at the default
                    // 23x22 size the rectangle is 21x18, or 21x20 with a background image.
                    System.Drawing.Rectangle rectangle = new Rectangle(1, 1, this.Size.Width - 2, this.Size.Height - heightDelta);
                    e.Graphics.DrawRectangle(pen, rectangle);
                }
            }
        }
    }
}
