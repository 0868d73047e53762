/*
 * Reuses the forward edit dialog unchanged. It only sets the dialog's name, help context id and
 * window title for adding a forward.
 */
namespace Siemens.OptiClient.Device.Forward
{
    using Siemens.OptiClient.DeviceService.Forwards;
    using System.Windows.Forms;

    internal class ForwardAddForm : ForwardEditForm
    {
        public ForwardAddForm(Siemens.OptiClient.DeviceService.Forwards.Manager managerForward) : base(managerForward)
        {
            base.Name = "ForwardAddForm";
            base.HelpContextId = 0xad22;
            base.Text = "Anrufumleitung hinzufügen";
        }
    }
}
