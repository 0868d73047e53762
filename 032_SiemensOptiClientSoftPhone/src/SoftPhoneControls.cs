using System.Windows.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Controls;
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.SoftPhone
{
    /// <summary>
    /// Controls plug-in that shows the soft phone in a window of its own.
    /// </summary>
    [Parameter(typeof(SoftPhoneParameter))]
    [PluginDescription("SoftPhone", "Zeigt ein Telefon mit Tastatur und Anzeige.", "", 68000, 0)]
    public class SoftPhoneControls : ControlsPlugin
    {
        public SoftPhoneControls(SoftPhoneParameter param)
            : base(param)
        {
            SoftPhone softPhone = new SoftPhone();
            softPhone.Dock = DockStyle.Fill;
            FreeControl freeControl = new FreeControl();
            freeControl.Text = "SoftPhone";
            freeControl.Size = softPhone.Size;
            freeControl.Controls.Add(softPhone);
            FreeControls.Add(freeControl, PluginControlReason.ApplicationStartup);
        }
    }

    /// <summary>
    /// The soft phone has no settings.
    /// </summary>
    public class SoftPhoneParameter : Parameter
    {
    }
}
