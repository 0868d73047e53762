using System.Windows.Forms;

namespace Siemens.OptiClient.Windows.Controls.BarControl.Panels
{
    /// <summary>
    /// A panel that lays out the bar controls put into it: each bar control added to or removed from
    /// its controls is handed to the derived panel.
    /// </summary>
    public abstract class BarControlPanel : Panel
    {
        protected abstract void AddBarControl(Plugins.Controls.BarControl barControl);

        protected abstract void RemoveBarControl(Plugins.Controls.BarControl barControl);

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is Plugins.Controls.BarControl)
            {
                AddBarControl((Plugins.Controls.BarControl)e.Control);
            }
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            if (e.Control is Plugins.Controls.BarControl)
            {
                RemoveBarControl((Plugins.Controls.BarControl)e.Control);
            }
        }
    }
}
