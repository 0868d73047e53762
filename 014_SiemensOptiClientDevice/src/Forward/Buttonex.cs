/*
 * Declares a button type that adds no behaviour to the base button. The bar control uses it for
 * its main forward button.
 */
namespace Siemens.OptiClient.Device.Forward
{
    using Siemens.OptiClient.Common.Commands;
    using Siemens.OptiClient.DeviceService.Forwards;
    using Siemens.Runtime;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    [LngText(false)]
    public class Buttonex : Siemens.OptiClient.Forms.Button
    {
        public Buttonex()
        {
        }
    }
}
