/*
 * Draws a filled rounded bar behind the bar controls that the base panel hands over, and lays
 * those controls out in a row. Adding, removing or resizing a bar control, or resizing the panel,
 * runs ArrangeBarControls again, which sets their positions and the panel's width. OnPaint then
 * fills the rounded outline at that size.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Siemens.OptiClient.Windows.Controls.BarControl.Panels
{
    /// <summary>
    /// A bar with rounded ends, filled with its colour at the transparency level (0 clear, 255
    /// solid); it places its bar controls side by side, centred in height, and takes their width.
    /// </summary>
    public class RoundedBarControlPanel : BarControlPanel
    {
        /// <summary>
        /// Serves both as the arc radius and as the empty margin left and right of the bar
        /// controls, so a panel with no controls is 16 pixels wide.
        /// </summary>
        private const int Radius = 8;
        private Color m_colorFill;
        private int m_iTransparencyLevel = 255;

        public RoundedBarControlPanel(Color colorFill)
        {
            m_colorFill = colorFill;
            // SupportsTransparentBackColor has to be set before BackColor becomes Transparent,
            // which WinForms otherwise rejects.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
            Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            Width = 2 * Radius;
        }

        public int TransparencyLevel
        {
            get { return m_iTransparencyLevel; }
            set
            {
                // The value becomes the alpha of the fill, so it is clamped to 0..255: 300 gives
                // 255 and -5 gives 0.
                m_iTransparencyLevel = Math.Max(0, Math.Min(255, value));
                Invalidate();
            }
        }

        protected override void AddBarControl(Plugins.Controls.BarControl barControl)
        {
            // Docking would override the Location that ArrangeBarControls sets.
            barControl.Dock = DockStyle.None;
            barControl.SizeChanged += new EventHandler(BarControl_Changed);
            ArrangeBarControls();
        }

        protected override void RemoveBarControl(Plugins.Controls.BarControl barControl)
        {
            // A new delegate for the same method and instance is equal to the one added, so this
            // unsubscribes it.
            barControl.SizeChanged -= new EventHandler(BarControl_Changed);
            ArrangeBarControls();
        }

        /// <summary>
        /// The bar is as high as the panel it sits in.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent != null)
            {
                Bounds = new Rectangle(Left, 0, Width, Parent.ClientSize.Height);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // ArrangeBarControls sets Width, which can raise this again, but the second pass
            // computes the same width and stops.
            ArrangeBarControls();
        }

        private void BarControl_Changed(object sender, EventArgs e)
        {
            ArrangeBarControls();
        }

        /// <summary>
        /// In the order they were added.
        /// </summary>
        private void ArrangeBarControls()
        {
            // Example: two controls 30 and 40 wide and 24 high, on a panel 40 high, go to x = 8
            // and x = 38 at y = 8, and Width becomes 8 + 70 + 8 = 86.
            int x = Radius;
            foreach (Control control in Controls)
            {
                control.Location = new Point(x, (Height - control.Height) / 2);
                x += control.Width;
            }
            Width = x + Radius;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The panel is too small for the four arcs; a panel with no controls is exactly 16
            // wide and so paints nothing.
            if (Width <= 2 * Radius || Height <= 2 * Radius)
            {
                return;
            }
            using (GraphicsPath path = new GraphicsPath())
            using (Brush brush = new SolidBrush(Color.FromArgb(m_iTransparencyLevel, m_colorFill)))
            {
                int d = 2 * Radius;
                path.AddArc(0, 0, d, d, 180, 90);
                // The - 1 keeps the right and bottom arcs inside the last pixel column and row.
                path.AddArc(Width - d - 1, 0, d, d, 270, 90);
                path.AddArc(Width - d - 1, Height - d - 1, d, d, 0, 90);
                path.AddArc(0, Height - d - 1, d, d, 90, 90);
                path.CloseFigure();
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.FillPath(brush, path);
            }
        }
    }
}
