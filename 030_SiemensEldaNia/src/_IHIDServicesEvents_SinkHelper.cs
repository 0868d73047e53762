/*
 * Receives device plug-in and plug-out notifications through _IHIDServicesEvents and forwards each
 * product GUID string to the matching delegate field, if one is set.
 */
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IHIDServicesEvents_SinkHelper : _IHIDServicesEvents
	{
		public _IHIDServicesEvents_OnPlugOutDeviceEventHandler m_OnPlugOutDeviceDelegate;

		public _IHIDServicesEvents_OnPlugInDeviceEventHandler m_OnPlugInDeviceDelegate;

		public int m_dwCookie;

		public void OnPlugOutDevice(string ProductGUID)
		{
			// With no delegate assigned, the notification is dropped instead of throwing a
			// NullReferenceException.
			if (this.m_OnPlugOutDeviceDelegate != null)
			{
				this.m_OnPlugOutDeviceDelegate(ProductGUID);
				return;
			}
		}

		public void OnPlugInDevice(string ProductGUID)
		{
			if (this.m_OnPlugInDeviceDelegate != null)
			{
				this.m_OnPlugInDeviceDelegate(ProductGUID);
				return;
			}
		}

		internal _IHIDServicesEvents_SinkHelper()
		{
			this.m_dwCookie = 0;
			this.m_OnPlugOutDeviceDelegate = null;
			this.m_OnPlugInDeviceDelegate = null;
		}
	}
}
