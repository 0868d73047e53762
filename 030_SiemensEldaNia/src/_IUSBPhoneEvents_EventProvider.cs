/*
 * Connects .NET handlers for the USB phone events (line, speaker, error, unknown event, function,
 * DTMF and hook) to a COM connection point taken from the container given to the constructor. Each
 * add creates a sink helper, advises it to get a cookie, stores the handler in the helper's field
 * for that event, and appends the helper to one list that all events share. Each remove scans that
 * list for an equal delegate in the matching field, unadvises that cookie and drops the helper.
 * Init builds the connection point and list on first use. They are released when the last helper
 * of any kind is removed, and all of this runs under a lock on this instance.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Siemens.EldaNia
{

	[ClassInterface(ClassInterfaceType.None)]
	internal sealed partial class _IUSBPhoneEvents_EventProvider : _IUSBPhoneEvents_Event, IDisposable
	{

		/// <summary>
		/// Cast from the constructor argument. It is the only source of the connection point, and
		/// Init reads it again after a full release.
		/// </summary>
		UCOMIConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// Shared by all seven event kinds. Its count, not the count of one event kind, decides
		/// when the connection point is released.
		/// </summary>
		ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// Null until the first add and again after the last remove. The add methods use it as the
		/// flag for lazy setup.
		/// </summary>
		UCOMIConnectionPoint m_ConnectionPoint;

		private void Init()
		{
			UCOMIConnectionPoint tmp;
			Guid g = new Guid(new byte[]{(byte)164, (byte)157, (byte)50, (byte)207, (byte)225, (byte)112, (byte)119, (byte)73, (byte)168, (byte)1, (byte)158, (byte)6, (byte)103, (byte)124, (byte)148, (byte)219} );
			// The Guid above is passed by ref because the COM signature expects a pointer to it.
			// The out value becomes the shared connection point.
			m_ConnectionPointContainer.FindConnectionPoint(ref g, out tmp);
			m_ConnectionPoint = tmp;
			// A fresh list replaces any earlier one, which is null at this point because Init only
			// runs when the connection point is null.
			m_aEventSinkHelpers = new ArrayList();
		}

		public void add_OnPhoneLine(_IUSBPhoneEvents_OnPhoneLineEventHandler handler)
		{
			lock(this)
			{
				// Under the lock, only one thread can see null here and run Init. Without the
				// lock, two first adds could each create their own list and connection point.
				if(m_ConnectionPoint == null)
				{
					Init();
				}
				_IUSBPhoneEvents_SinkHelper helper = new _IUSBPhoneEvents_SinkHelper();
				int cookie;
				// Advise makes the source hold a reference to this helper, and the cookie it
				// returns is the only handle that Unadvise accepts.
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// A helper carries one handler in one field. The other delegate fields stay null,
				// which is how the remove methods tell event kinds apart.
				helper.m_OnPhoneLineDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
		}

		public void remove_OnPhoneLine(_IUSBPhoneEvents_OnPhoneLineEventHandler handler)
		{
			lock(this)
			{
				int helpercount = m_aEventSinkHelpers.Count;
				for(int i = 0; i < helpercount; i++)
				{
					_IUSBPhoneEvents_SinkHelper helper = (_IUSBPhoneEvents_SinkHelper)(m_aEventSinkHelpers[i]);
					// Helpers made for other events have this field null and are skipped, so
					// removing a line handler never touches a speaker or error subscription.
					if(helper.m_OnPhoneLineDelegate != null && helper.m_OnPhoneLineDelegate.Equals(handler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(helper.m_dwCookie);
						// For example, with one OnPhoneLine and one OnError helper registered,
						// removing the line handler sees helpercount 2 and keeps the connection
						// point. Removing the error handler afterwards sees 1 and releases it.
						if(helpercount == 1) // this is the last helper
						{		// we are done using this connection point so release it
							// Drops this wrapper's reference to the COM connection point instead
							// of waiting for garbage collection.
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						// Stopping after one match also keeps the loop, bounded by the old count,
						// from indexing past the shortened list.
						break;
					}
				}
			}
		}

		public void add_OnPhoneSpeaker(_IUSBPhoneEvents_OnPhoneSpeakerEventHandler handler)
		{
			lock(this)
			{
				if(m_ConnectionPoint == null)
				{
					Init();
				}
				_IUSBPhoneEvents_SinkHelper helper = new _IUSBPhoneEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Sets the speaker slot on a brand-new helper, so this subscription is independent
				// of any line or hook subscriptions already advised.
				helper.m_OnPhoneSpeakerDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
		}

		public void remove_OnPhoneSpeaker(_IUSBPhoneEvents_OnPhoneSpeakerEventHandler handler)
		{
			lock(this)
			{
				int helpercount = m_aEventSinkHelpers.Count;
				for(int i = 0; i < helpercount; i++)
				{
					_IUSBPhoneEvents_SinkHelper helper = (_IUSBPhoneEvents_SinkHelper)(m_aEventSinkHelpers[i]);
					// An equal delegate stored in a different event's field does not match,
					// because only the speaker slot is compared.
					if(helper.m_OnPhoneSpeakerDelegate != null && helper.m_OnPhoneSpeakerDelegate.Equals(handler))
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

		public void add_OnError(_IUSBPhoneEvents_OnErrorEventHandler handler)
		{
			lock(this)
			{
				if(m_ConnectionPoint == null)
				{
					Init();
				}
				_IUSBPhoneEvents_SinkHelper helper = new _IUSBPhoneEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// The error handler lives in its own helper. Removing it later needs the same
				// delegate, or one equal to it.
				helper.m_OnErrorDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
		}

		public void remove_OnError(_IUSBPhoneEvents_OnErrorEventHandler handler)
		{
			lock(this)
			{
				int helpercount = m_aEventSinkHelpers.Count;
				for(int i = 0; i < helpercount; i++)
				{
					_IUSBPhoneEvents_SinkHelper helper = (_IUSBPhoneEvents_SinkHelper)(m_aEventSinkHelpers[i]);
					if(helper.m_OnErrorDelegate != null && helper.m_OnErrorDelegate.Equals(handler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(helper.m_dwCookie);
						// The release decision counts helpers of every event kind, so error
						// handlers alone never cause a release while other handlers remain.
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

		public void add_OnUnknownEvent(_IUSBPhoneEvents_OnUnknownEventEventHandler handler)
		{
			lock(this)
			{
				if(m_ConnectionPoint == null)
				{
					Init();
				}
				_IUSBPhoneEvents_SinkHelper helper = new _IUSBPhoneEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// Stored after Advise succeeds. If Advise throws, nothing is added to the list and
				// no cookie is kept.
				helper.m_OnUnknownEventDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
		}

		public void remove_OnUnknownEvent(_IUSBPhoneEvents_OnUnknownEventEventHandler handler)
		{
			lock(this)
			{
				int helpercount = m_aEventSinkHelpers.Count;
				for(int i = 0; i < helpercount; i++)
				{
					_IUSBPhoneEvents_SinkHelper helper = (_IUSBPhoneEvents_SinkHelper)(m_aEventSinkHelpers[i]);
					if(helper.m_OnUnknownEventDelegate != null && helper.m_OnUnknownEventDelegate.Equals(handler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(helper.m_dwCookie);
						// A remove whose handler is not found leaves the list, the cookie set and
						// the connection point unchanged.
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

		public void add_OnPhoneFunc(_IUSBPhoneEvents_OnPhoneFuncEventHandler handler)
		{
			lock(this)
			{
				if(m_ConnectionPoint == null)
				{
					Init();
				}
				_IUSBPhoneEvents_SinkHelper helper = new _IUSBPhoneEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// The function-event handler is kept only in this helper. Any number of helpers
				// may hold the same delegate.
				helper.m_OnPhoneFuncDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
		}

		public void remove_OnPhoneFunc(_IUSBPhoneEvents_OnPhoneFuncEventHandler handler)
		{
			lock(this)
			{
				int helpercount = m_aEventSinkHelpers.Count;
				for(int i = 0; i < helpercount; i++)
				{
					_IUSBPhoneEvents_SinkHelper helper = (_IUSBPhoneEvents_SinkHelper)(m_aEventSinkHelpers[i]);
					if(helper.m_OnPhoneFuncDelegate != null && helper.m_OnPhoneFuncDelegate.Equals(handler))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(helper.m_dwCookie);
						// Once the count reaches zero, the next add of any event runs Init again
						// and repeats the connection point lookup.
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

		public void add_OnPhoneDTMF(_IUSBPhoneEvents_OnPhoneDTMFEventHandler handler)
		{
			lock(this)
			{
				if(m_ConnectionPoint == null)
				{
					Init();
				}
				_IUSBPhoneEvents_SinkHelper helper = new _IUSBPhoneEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// DTMF handlers follow the same rule of one helper and one advised connection per
				// handler.
				helper.m_OnPhoneDTMFDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
		}

		public void remove_OnPhoneDTMF(_IUSBPhoneEvents_OnPhoneDTMFEventHandler handler)
		{
			lock(this)
			{
				int helpercount = m_aEventSinkHelpers.Count;
				for(int i = 0; i < helpercount; i++)
				{
					_IUSBPhoneEvents_SinkHelper helper = (_IUSBPhoneEvents_SinkHelper)(m_aEventSinkHelpers[i]);
					if(helper.m_OnPhoneDTMFDelegate != null && helper.m_OnPhoneDTMFDelegate.Equals(handler))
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

		public void add_OnPhoneHook(_IUSBPhoneEvents_OnPhoneHookEventHandler handler)
		{
			lock(this)
			{
				if(m_ConnectionPoint == null)
				{
					Init();
				}
				_IUSBPhoneEvents_SinkHelper helper = new _IUSBPhoneEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;
				// The hook handler is assigned after Advise, so the delegate is stored only once
				// the helper is registered.
				helper.m_OnPhoneHookDelegate = handler;
				m_aEventSinkHelpers.Add(helper);
			}
		}

		public void remove_OnPhoneHook(_IUSBPhoneEvents_OnPhoneHookEventHandler handler)
		{
			lock(this)
			{
				int helpercount = m_aEventSinkHelpers.Count;
				for(int i = 0; i < helpercount; i++)
				{
					_IUSBPhoneEvents_SinkHelper helper = (_IUSBPhoneEvents_SinkHelper)(m_aEventSinkHelpers[i]);
					if(helper.m_OnPhoneHookDelegate != null && helper.m_OnPhoneHookDelegate.Equals(handler))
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

		/// <summary>
		/// Only the container is stored here. No connection point is requested until the first
		/// handler is added.
		/// </summary>
		public _IUSBPhoneEvents_EventProvider(Object container)
		{
			m_ConnectionPointContainer = (UCOMIConnectionPointContainer)container;
		}

		/// <summary>
		/// Releases the connection point, then tells the GC not to finalize this object.
		/// </summary>
		public void Dispose()
		{
			// Release runs before SuppressFinalize, so finalization is turned off only after
			// Release returns without throwing.
			Release();
			GC.SuppressFinalize(this);
		}
	}
}
