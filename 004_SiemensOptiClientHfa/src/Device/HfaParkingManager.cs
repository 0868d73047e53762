/*
 * Parking manager for the HFA device, whose SetState passes the connected flag to the base
 * Manager.
 */
using Siemens.OptiClient.DeviceService.Parking;

namespace Siemens.OptiClient.Hfa.Device
{
    internal class HfaParkingManager : Manager
    {
        internal void SetState(bool bConnected)
        {
            base.SetState(bConnected);
        }

        public HfaParkingManager()
        { }
    }
}
