/*
 * A Panel that clips itself to a rounded rectangle and draws a one-pixel outline along it.
 * getOutterPath builds the outline, UpdateRegion turns it into the window Region on every resize,
 * and OnPaintBackground strokes the same shape after the default background. A new RoundedValue is
 * not applied on its own; it shows on the next resize or paint.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace Siemens.Windows.Forms
{
    public class RoundedPanel : Panel
    {
        /// <summary>
        /// Width and height of each corner arc's bounding square in pixels, so 10 gives corners of
        /// radius 5; 0 or less means square corners.
        /// </summary>
        private int m_Rounded = 0;
        private Color m_BorderColor = Color.FromArgb(0x7c, 0x7b, 0x7f);
        private Color m_LineColor = Color.FromArgb(0xf0, 0xf0, 0xf0);

        public RoundedPanel()
        {
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.AllPaintingInWmPaint, true);
            InitializeComponent();
        }

        private void UpdateRegion()
        {
            // At 0 or less the current Region is kept as it is.
            if (m_Rounded > 0)
            {
                GraphicsPath path = getOutterPath(ClientRectangle);
                Region = new Region(path);
                path.Dispose();
            }
        }

        private GraphicsPath getOutterPath(Rectangle r)
        {
            GraphicsPath path = new GraphicsPath();
            // Shrinks by one so Right and Bottom land on the last pixel inside; a width of 100
            // gives Right 99.
            r = new Rectangle(r.Left, r.Top, r.Width - 1, r.Height - 1);
            if (m_Rounded > 0)
            {
                // The four arcs run clockwise from the top-left, and GraphicsPath links each arc's
                // end to the next arc's start.
                path.AddArc(r.Left, r.Top, m_Rounded, m_Rounded, 180, 90);
                path.AddArc(r.Right - m_Rounded, r.Top, m_Rounded, m_Rounded, 270, 90);
                path.AddArc(r.Right - m_Rounded, r.Bottom - m_Rounded, m_Rounded, m_Rounded, 0, 90);
                path.AddArc(r.Left, r.Bottom - m_Rounded, m_Rounded, m_Rounded, 90, 90);
                path.AddLine(r.Left, r.Bottom - m_Rounded, r.Left, r.Top + m_Rounded / 2);
            }
            else
            {
                path.AddRectangle(r);
            }

            return path;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateRegion();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            Rectangle imageRect = new Rectangle(0, 0, Width - 1, Height - 1);
            GraphicsPath externalBorderPath = getOutterPath(imageRect);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;

            //Draw external border
            Pen borderPen = new Pen(m_BorderColor);
            // Inset keeps the stroke inside the path rather than centred on it.
            borderPen.Alignment = PenAlignment.Inset;
            borderPen.Width = 1.0f;
            g.DrawPath(borderPen, externalBorderPath);
            borderPen.Dispose();
            externalBorderPath.Dispose();
        }

        public int RoundedValue
        {
            get { return m_Rounded; }
            set { m_Rounded = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
