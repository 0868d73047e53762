/*
 * Hosts a single RoundedBarControlPanel and keeps it horizontally centred inside this panel when
 * the panel is wider than the bar. Each constructor goes through Initialize, which creates the
 * rounded bar with a fill colour and transparency level and listens to the bar's size. When either
 * the bar or this panel changes size, the bar's X position is recomputed and its Y position is
 * kept. Any other control added here is moved into the rounded bar.
 */
using Siemens.OptiClient.Windows.Controls.BarControl.Panels;
using System.Drawing;
using System.Windows.Forms;

namespace Siemens.OptiClient.Windows.Controls.BarControl
{
    public class CenterPanel : Panel
    {
        private RoundedBarControlPanel roundedBarControl;

        public RoundedBarControlPanel RoundedBar => this.roundedBarControl;

        public CenterPanel()
          : base()
          => this.Initialize(Color.FromArgb(0, 0, 0, 0), 0);

        public CenterPanel(Color fillCollor)
          : base()
          => this.Initialize(fillCollor, 200);

        public CenterPanel(Color fillCollor, int transparency)
          : base()
        {
            // Out-of-range levels are pulled into 0 to 255 before use: a negative value becomes 1
            // and anything above 255 becomes 255, so -10 gives 1 and 300 gives 255.
            if (transparency < 0)
                transparency = 1;
            if (transparency > 255)
                transparency = (int)byte.MaxValue;
            this.Initialize(fillCollor, transparency);
        }

        private void Initialize(Color fillCollor, int transparency)
        {
            this.roundedBarControl = new RoundedBarControlPanel(fillCollor);
            this.roundedBarControl.TransparencyLevel = transparency;
            // Because the bar's own SizeChanged is hooked, resizing the bar re-centres it too, not
            // only resizing this panel.
            this.roundedBarControl.SizeChanged += new System.EventHandler(this.RoundedBarControl_SizeChanged);
            this.Controls.Add((Control)this.roundedBarControl);
        }

        private void RoundedBarControl_SizeChanged(object sender, System.EventArgs e)
        {
            this.CentralizeRoundedPanel();
        }

        private void CentralizeRoundedPanel()
        {
            // Centring is skipped when the panel is not wider than the bar, which leaves the bar
            // where it is. With Width 300 and a bar width of 100, X becomes 150 - 50 = 100.
            if (this.Width <= this.roundedBarControl.Width)
                return;
            int num1 = this.Width / 2;
            int num2 = this.roundedBarControl.Width / 2;
            this.roundedBarControl.Location = new Point(num1 - num2, this.roundedBarControl.Location.Y);
        }

        /// <summary>
        /// This is the same calculation, but it uses a width supplied by the caller instead of this
        /// panel's own Width.
        /// </summary>
        public void CentralizeRoundedPanel(int width)
        {
            if (width <= this.roundedBarControl.Width)
                return;
            int num1 = width / 2;
            int num2 = this.roundedBarControl.Width / 2;
            this.roundedBarControl.Location = new Point(num1 - num2, this.roundedBarControl.Location.Y);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            // Only the rounded bar stays a direct child. Any other control is added to the rounded
            // bar's collection, which in Windows Forms also takes it out of this panel's Controls.
            if (e.Control is RoundedBarControlPanel)
                base.OnControlAdded(e);
            else
                this.roundedBarControl.Controls.Add(e.Control);
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            // The field is null until Initialize runs, so a size change raised before that point
            // is ignored.
            if (this.roundedBarControl != null)
                this.CentralizeRoundedPanel();
        }
    }
}
