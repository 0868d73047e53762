using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	/// <summary>
	/// The events of <see cref="_IHIDServicesEvents_Event"/>, served by the add_ and remove_ methods.
	/// </summary>
	internal sealed partial class _IHIDServicesEvents_EventProvider
	{
		event _IHIDServicesEvents_OnPlugInDeviceEventHandler _IHIDServicesEvents_Event.OnPlugInDevice
		{
			add { add_OnPlugInDevice(value); }
			remove { remove_OnPlugInDevice(value); }
		}

		event _IHIDServicesEvents_OnPlugOutDeviceEventHandler _IHIDServicesEvents_Event.OnPlugOutDevice
		{
			add { add_OnPlugOutDevice(value); }
			remove { remove_OnPlugOutDevice(value); }
		}

		~_IHIDServicesEvents_EventProvider()
		{
			Release();
		}

		/// <summary>
		/// Disconnects every sink and releases the connection point.
		/// </summary>
		private void Release()
		{
			lock(this)
			{
				if(m_ConnectionPoint == null)
				{
					return;
				}
				foreach(_IHIDServicesEvents_SinkHelper helper in m_aEventSinkHelpers)
				{
					m_ConnectionPoint.Unadvise(helper.m_dwCookie);
				}
				Marshal.ReleaseComObject(m_ConnectionPoint);
				m_ConnectionPoint = null;
				m_aEventSinkHelpers = null;
			}
		}
	}
}
