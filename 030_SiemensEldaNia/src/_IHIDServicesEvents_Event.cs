/*
 * Declares the two plug-in and plug-out events of a COM event source, each carrying the device ID
 * as a string, along with their delegate types. The attribute names the source interface and the
 * provider class through which the runtime serves subscriptions.
 */
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	[ComVisible(false)]
	public delegate void _IHIDServicesEvents_OnPlugInDeviceEventHandler([In] string bstrDeviceID);

	[ComVisible(false)]
	public delegate void _IHIDServicesEvents_OnPlugOutDeviceEventHandler([In] string bstrDeviceID);

	/// <summary>
	/// The events of <see cref="_IHIDServicesEvents"/>; the runtime serves them through
	/// <see cref="_IHIDServicesEvents_EventProvider"/>.
	/// </summary>
	[ComVisible(false)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ComEventInterface(typeof(_IHIDServicesEvents), typeof(_IHIDServicesEvents_EventProvider))]
	public interface _IHIDServicesEvents_Event
	{
		event _IHIDServicesEvents_OnPlugInDeviceEventHandler OnPlugInDevice;
		event _IHIDServicesEvents_OnPlugOutDeviceEventHandler OnPlugOutDevice;
	}
}
