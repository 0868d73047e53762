/*
 * Wraps the device-service states manager under a localized title and narrows its Add and Remove
 * to HfaState objects by hiding base members.
 */
using Siemens.Runtime;
using Siemens.OptiClient.DeviceService.States;

namespace Siemens.OptiClient.Hfa.Device
{
	internal class HfaStatesManager : Siemens.OptiClient.DeviceService.States.Manager
	{
		public HfaStatesManager () : base (Lng.GetString("DeviceService", "StatesManager.Text", "Telefonstatus"))
		{
        }

		internal new void Add (HfaState state)
		{
			base.Add (state);
		}

		internal new void Remove (HfaState state)
		{
			base.Remove (state);
		}
	}
}
