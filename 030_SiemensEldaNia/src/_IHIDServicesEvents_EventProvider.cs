/*
 * Connects .NET handlers for device plug-in and plug-out events to a COM connection point found in
 * the container passed to the constructor. Each added handler gets its own sink helper, which is
 * advised on that connection point, and the helper is kept in a shared list. Init creates the
 * connection point and list on the first add, and both are dropped when the last helper is
 * removed, so a later add looks them up again. Every add and remove locks on this instance, which
 * guards that shared state.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{

	[ClassInterface(ClassInterfaceType.None)]
	internal sealed partial class _IHIDServicesEvents_EventProvider : _IHIDServicesEvents_Event, IDisposable
	{

		/// <summary>
		/// Set once by the constructor, which fails with an InvalidCastException if the object does
		/// not implement this interface. Init queries it again each time the subscription cycle
		/// restarts.
		/// </summary>
		UCOMIConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// Holds one sink helper per added handler, for both event kinds. It is null before the
		/// first add and again after the last remove.
		/// </summary>
		ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// Null means there is no live subscription, and each add method tests this to decide
		/// whether Init must run.
		/// </summary>
		UCOMIConnectionPoint m_ConnectionPoint;

		private void Init()
		{
			UCOMIConnectionPoint tmp;
			// FindConnectionPoint uses the Guid built from these 16 bytes as the key for the
			// lookup in the container.
			Guid g = new Guid(new byte[]{(byte)61, (byte)92, (byte)152, (byte)132, (byte)251, (byte)27, (byte)127, (byte)75, (byte)174, (byte)181, (byte)73, (byte)219, (byte)175, (byte)198, (byte)151, (byte)77} );
			m_ConnectionPointContainer.FindConnectionPoint(ref g, out tmp);
			m_ConnectionPoint = tmp;
			m_aEventSinkHelpers = new ArrayList();
		}

		public void add_OnPlugOutDevice(_IHIDServicesEvents_OnPlugOutDeviceEventHandler handler)
		{
			lock(this)
			{
				if(m_ConnectionPoint == null)
				{
					Init();
				}
				// Each handler is advised on its own sink, so the cookie from Advise identifies
				// exactly one handler for a later Unadvise.
				_IHIDServicesEvents_SinkHelper helper = new _IHIDServicesEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OnPlugOutDeviceDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
		}

		public void remove_OnPlugOutDevice(_IHIDServicesEvents_OnPlugOutDeviceEventHandler handler)
		{
			lock(this)
			{
				int helpercount = m_aEventSinkHelpers.Count;
				for(int i = 0; i < helpercount; i++)
				{
					_IHIDServicesEvents_SinkHelper helper = (_IHIDServicesEvents_SinkHelper)(m_aEventSinkHelpers[i]);
					// Delegate Equals compares target and method. Only the first match is removed,
					// so a handler added twice needs two removes.
					if(helper.m_OnPlugOutDeviceDelegate != null && helper.m_OnPlugOutDeviceDelegate.Equals(handler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(helper.m_dwCookie);
						// helpercount was read before RemoveAt, so 1 here means the list is now
						// empty.
						if(helpercount == 1) // this is the last helper
						{		// we are done using this connection point so release it
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
		}

		public void add_OnPlugInDevice(_IHIDServicesEvents_OnPlugInDeviceEventHandler handler)
		{
			lock(this)
			{
				if(m_ConnectionPoint == null)
				{
					Init();
				}
				_IHIDServicesEvents_SinkHelper helper = new _IHIDServicesEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				helper.m_OnPlugInDeviceDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
		}

		public void remove_OnPlugInDevice(_IHIDServicesEvents_OnPlugInDeviceEventHandler handler)
		{
			lock(this)
			{
				int helpercount = m_aEventSinkHelpers.Count;
				for(int i = 0; i < helpercount; i++)
				{
					_IHIDServicesEvents_SinkHelper helper = (_IHIDServicesEvents_SinkHelper)(m_aEventSinkHelpers[i]);
					if(helper.m_OnPlugInDeviceDelegate != null && helper.m_OnPlugInDeviceDelegate.Equals(handler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(helper.m_dwCookie);
						if(helpercount == 1) // this is the last helper
						{		// we are done using this connection point so release it
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
		}

		public _IHIDServicesEvents_EventProvider(Object container)
		{
			m_ConnectionPointContainer = (UCOMIConnectionPointContainer)container;
		}

		/// <summary>
		/// Releases the connection point, then tells the GC not to finalize this object.
		/// </summary>
		public void Dispose()
		{
			Release();
			GC.SuppressFinalize(this);
		}
	}
}
