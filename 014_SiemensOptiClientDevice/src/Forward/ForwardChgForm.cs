/*
 * Reuses the forward edit dialog unchanged. It only sets the dialog's name, help context id and
 * window title for changing a forward.
 */
namespace Siemens.OptiClient.Device.Forward
{
    using Siemens.OptiClient.DeviceService.Forwards;
    using System.Windows.Forms;

    internal class ForwardChgForm : ForwardEditForm
    {
        public ForwardChgForm(Siemens.OptiClient.DeviceService.Forwards.Manager managerForward) : base(managerForward)
        {
            base.Name = "ForwardChgForm";
            base.HelpContextId = 0xad24;
            base.Text = "Anrufumleitung ändern";
        }
    }
}
