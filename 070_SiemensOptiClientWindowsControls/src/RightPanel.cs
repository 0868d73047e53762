using Siemens.OptiClient.Plugins.Controls;
using Siemens.OptiClient.Windows.Controls.BarControl.Panels;
using System.Windows.Forms;

namespace Siemens.OptiClient.Windows.Controls.BarControl
{
    /// <summary>
    /// Docks bar controls to the right edge, so each later bar goes to the left of the earlier
    /// ones.
    /// </summary>
    public class RightPanel : BarControlPanel
    {
        /// <summary>
        /// Adds the specified bar control.
        /// </summary>
        /// <param name="barControl">The bar control.</param>
        protected override void AddBarControl(Plugins.Controls.BarControl barControl)
        {
            barControl.Dock = DockStyle.Right;
        }

        /// <summary>
        /// Removes the specified bar control.
        /// </summary>
        /// <param name="barControl">The bar control.</param>
        protected override void RemoveBarControl(Plugins.Controls.BarControl barControl)
        {
            // Undocking releases the control from right-edge layout; its removal from Controls is
            // left to the base class.
            barControl.Dock = DockStyle.None;
        }
    }
}
