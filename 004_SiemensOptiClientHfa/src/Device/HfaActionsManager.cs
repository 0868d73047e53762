/*
 * Holds the phone command actions under a localized manager caption, and passes HfaAction items to
 * the base Manager through internal Add and Remove.
 */
using Siemens.OptiClient.DeviceService.Actions;
using Siemens.Runtime;

namespace Siemens.OptiClient.Hfa.Device
{
    internal class HfaActionsManager : Manager
    {
        public HfaActionsManager() :
            base(Lng.GetString("DeviceService", "ActionsManager.Text", "Telefonkommandos"))
        { }

        internal void Add(HfaAction action)
        {
            base.Add(action);
        }

        internal void Remove(HfaAction action)
        {
            base.Remove(action);
        }
    }
}
