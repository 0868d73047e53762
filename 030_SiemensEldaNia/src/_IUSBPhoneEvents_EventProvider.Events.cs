/*
 * Implements each of the seven interface events explicitly by forwarding add and remove to the
 * provider's add_ and remove_ methods. The finalizer runs Release. Release unadvises the cookie of
 * every sink helper on the connection point, releases the COM connection point, and clears both
 * fields so a later call returns at once.
 */
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{
	/// <summary>
	/// The events of <see cref="_IUSBPhoneEvents_Event"/>, served by the add_ and remove_ methods.
	/// </summary>
	internal sealed partial class _IUSBPhoneEvents_EventProvider
	{
		event _IUSBPhoneEvents_OnPhoneHookEventHandler _IUSBPhoneEvents_Event.OnPhoneHook
		{
			add { add_OnPhoneHook(value); }
			remove { remove_OnPhoneHook(value); }
		}

		event _IUSBPhoneEvents_OnPhoneDTMFEventHandler _IUSBPhoneEvents_Event.OnPhoneDTMF
		{
			add { add_OnPhoneDTMF(value); }
			remove { remove_OnPhoneDTMF(value); }
		}

		event _IUSBPhoneEvents_OnPhoneFuncEventHandler _IUSBPhoneEvents_Event.OnPhoneFunc
		{
			add { add_OnPhoneFunc(value); }
			remove { remove_OnPhoneFunc(value); }
		}

		event _IUSBPhoneEvents_OnUnknownEventEventHandler _IUSBPhoneEvents_Event.OnUnknownEvent
		{
			add { add_OnUnknownEvent(value); }
			remove { remove_OnUnknownEvent(value); }
		}

		event _IUSBPhoneEvents_OnErrorEventHandler _IUSBPhoneEvents_Event.OnError
		{
			add { add_OnError(value); }
			remove { remove_OnError(value); }
		}

		event _IUSBPhoneEvents_OnPhoneSpeakerEventHandler _IUSBPhoneEvents_Event.OnPhoneSpeaker
		{
			add { add_OnPhoneSpeaker(value); }
			remove { remove_OnPhoneSpeaker(value); }
		}

		event _IUSBPhoneEvents_OnPhoneLineEventHandler _IUSBPhoneEvents_Event.OnPhoneLine
		{
			add { add_OnPhoneLine(value); }
			remove { remove_OnPhoneLine(value); }
		}

		~_IUSBPhoneEvents_EventProvider()
		{
			Release();
		}

		/// <summary>
		/// Disconnects every sink and releases the connection point.
		/// </summary>
		private void Release()
		{
			// Holds the provider's own lock while the connection point and the sink list are torn
			// down.
			lock(this)
			{
				// Null means there is nothing left to release, for example after an earlier
				// Release.
				if(m_ConnectionPoint == null)
				{
					return;
				}
				foreach(_IUSBPhoneEvents_SinkHelper helper in m_aEventSinkHelpers)
				{
					// Each helper's cookie identifies its advise; unadvising before the connection
					// point is released stops further calls into the sinks.
					m_ConnectionPoint.Unadvise(helper.m_dwCookie);
				}
				// The field is set to null right after, so the released wrapper is not used again.
				Marshal.ReleaseComObject(m_ConnectionPoint);
				m_ConnectionPoint = null;
				m_aEventSinkHelpers = null;
			}
		}
	}
}
