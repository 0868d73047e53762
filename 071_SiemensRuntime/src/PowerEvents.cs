/*
 * Turns system suspend and resume notifications into one PowerModeChanged event. The static
 * constructor reads a registry flag: when it is 1 it registers a native suspend/resume callback,
 * and otherwise, or if that registration fails, it subscribes to SystemEvents.PowerModeChanged
 * instead. Both sources call OnPowerModeChanged, which keeps the last mode under a lock and raises
 * the event only when the mode actually changes. ShutDown undoes one of the two subscriptions,
 * choosing by whether a native notification handle is held.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Siemens.Diagnostics;
using Siemens.Runtime;

namespace Siemens.Runtime
{
	/// <summary>
	/// Provides event arguments for the <see cref="PowerEvents.PowerModeChanged"/> event.
	/// </summary>
	public sealed class PowerModeChangedEventArgs
	{
		/// <summary>
		/// Initializes a new instance of the PowerModeChangedEventArgs class.
		/// </summary>
		/// <param name="powerMode">The <see cref="PowerMode"/> .</param>
		public PowerModeChangedEventArgs(PowerMode powerMode)
		{
			this.Mode = powerMode;
		}

		/// <summary>
		/// Gets a value indicating how the system power mode has changed.
		/// </summary>
		public PowerMode Mode { get; }

	}
	/// <summary>
	/// Provides access to power mode-related system events.
	/// </summary>
	public sealed class PowerEvents
	{
		/// <summary>
		/// Passed by reference to RegisterSuspendResumeNotification, with Callback marshalled as
		/// the function the system calls.
		/// </summary>
		private struct DEVICE_NOTIFY_SUBSCRIBE_PARAMETERS
		{
			internal DeviceNotifyCallbackRoutine Callback;
			internal IntPtr Context;
		}

		private delegate int DeviceNotifyCallbackRoutine(IntPtr context, int type, IntPtr setting);


		private const int DEVICE_NOTIFY_CALLBACK = 2;

		private const int PBT_APMSUSPEND = 0x0004;
		private const int PBT_APMRESUMESUSPEND = 0x0007;
		private const int PBT_APMRESUMEAUTOMATIC = 0x0012;

		/// <summary>
		/// Kept in a static field so the delegate it holds stays referenced for as long as the
		/// native side may call it.
		/// </summary>
		private static readonly DEVICE_NOTIFY_SUBSCRIBE_PARAMETERS _hRecipient;
		/// <summary>
		/// Nonzero only after a successful native registration; ShutDown uses it to decide which
		/// subscription to remove.
		/// </summary>
		private static IntPtr _notificationHandle = IntPtr.Zero;
		private static readonly string _category = "POWEV";

		private static readonly object _lock = new object();
		/// <summary>
		/// Starts as Resume, so a first Resume notification raises nothing, while a first Suspend
		/// raises the event.
		/// </summary>
		private static PowerMode _powerMode = PowerMode.Resume;

		/// <summary>
		/// Occurs when the system power mode changes.
		/// </summary>
		public static event PowerModeChangedEventHandler PowerModeChanged;

		[DllImport("user32.dll", SetLastError = true)]
		private static extern IntPtr RegisterSuspendResumeNotification(ref DEVICE_NOTIFY_SUBSCRIBE_PARAMETERS hRecipient, int flags);

		[DllImport("user32.dll", SetLastError = true)]
		private static extern bool UnregisterSuspendResumeNotification(IntPtr handle);

		/// <summary>
		/// Private constructor to prohibit an instantiation of a static class.
		/// </summary>
		private PowerEvents()
		{
		}

		/// <summary>
		/// Static constructor
		/// </summary>
		static PowerEvents()
		{
			try
			{
				// Any value other than 1, including the default of 0, selects the SystemEvents
				// path.
				if (Registry.ReadInt32(Registry.RegistryRoots.LocalMachine, @"SOFTWARE\Elmerio\OpenScape", "ModernStandbySupport", 0, false) == 1)
				{
					if (Trace.Active)
					{
						Trace.WriteLine("Modern Standby support is enabled.", _category);
					}
					_hRecipient.Callback = CallbackHandler;
					_hRecipient.Context = System.IntPtr.Zero;
					// DEVICE_NOTIFY_CALLBACK tells the call that the recipient is a callback
					// structure rather than a window handle.
					_notificationHandle = RegisterSuspendResumeNotification(ref _hRecipient, DEVICE_NOTIFY_CALLBACK);
					if (_notificationHandle != System.IntPtr.Zero)
					{
						if (Trace.Active)
						{
							Trace.WriteLine("RegisterSuspendResumeNotification succeeded", _category);
						}
					}
					else
					{
						if (Trace.Active)
						{
							Trace.WriteLine("RegisterSuspendResumeNotification failed: " + Marshal.GetLastWin32Error().ToString(), _category);
						}
						// Falls back to SystemEvents so power changes are still reported when
						// native registration fails.
						Microsoft.Win32.SystemEvents.PowerModeChanged += SystemEvents_PowerModeChanged;
					}
				}
				else
				{
					if (Trace.Active)
					{
						Trace.WriteLine("Modern Standby support is disabled.", _category);
					}
					Microsoft.Win32.SystemEvents.PowerModeChanged += SystemEvents_PowerModeChanged;
				}
			}
			catch (Exception exc)
			{
				// If the registry read throws, the exception is reported and neither subscription
				// is made.
				Failure.DoException(exc);
			}
		}

		public static void ShutDown()
		{
			try
			{
				if (_notificationHandle != System.IntPtr.Zero)
				{
					if (UnregisterSuspendResumeNotification(_notificationHandle))
					{
						if (Trace.Active)
						{
							Trace.WriteLine("UnregisterSuspendResumeNotification succeeded", _category);
						}
					}
					else
					{
						if (Trace.Active)
						{
							Trace.WriteLine("UnregisterSuspendResumeNotification failed: " + Marshal.GetLastWin32Error().ToString(), _category);
						}
					}
					// Cleared whether or not unregistering succeeded.
					_notificationHandle = System.IntPtr.Zero;
				}
				else
				{
					Microsoft.Win32.SystemEvents.PowerModeChanged -= SystemEvents_PowerModeChanged;
				}
			}
			catch (Exception exc)
			{
				Failure.DoException(exc);
			}
		}

		/// <summary>
		/// Called by the system for each power broadcast; it returns 0 for every event type.
		/// </summary>
		private static int CallbackHandler(IntPtr context, int eventType, IntPtr setting)
		{
			switch (eventType)
			{
				case PBT_APMSUSPEND:
					if (Trace.Active)
					{
						Trace.WriteLine("CallbackHandler - PBT_APMSUSPEND", _category);
					}
					OnPowerModeChanged(PowerMode.Suspend);
					// Blocks the callback thread for two seconds after the Suspend handlers have
					// run, before control returns to the system.
					System.Threading.Thread.Sleep(2000);
					break;
				case PBT_APMRESUMESUSPEND:
					if (Trace.Active)
					{
						Trace.WriteLine("CallbackHandler - PBT_APMRESUMESUSPEND", _category);
					}
					OnPowerModeChanged(PowerMode.Resume);
					break;
				// Only logged; on this path the Resume mode is raised only for
				// PBT_APMRESUMESUSPEND.
				case PBT_APMRESUMEAUTOMATIC:
					if (Trace.Active)
					{
						Trace.WriteLine("CallbackHandler - PBT_APMRESUMEAUTOMATIC", _category);
					}
					break;
				default:
					if (Trace.Active)
					{
						Trace.WriteLine("CallbackHandler - Unhandled eventType: " + eventType.ToString(), _category);
					}
					break;
			}
			return 0;
		}

		private static void SystemEvents_PowerModeChanged(object sender, Microsoft.Win32.PowerModeChangedEventArgs e)
		{
			switch (e.Mode)
			{
				case Microsoft.Win32.PowerModes.Resume:
					if (Trace.Active)
					{
						Trace.WriteLine("SystemEvents_PowerModeChanged - Resume", _category);
					}
					OnPowerModeChanged(PowerMode.Resume);
					break;
				case Microsoft.Win32.PowerModes.Suspend:
					if (Trace.Active)
					{
						Trace.WriteLine("SystemEvents_PowerModeChanged - Suspend", _category);
					}
					OnPowerModeChanged(PowerMode.Suspend);
					break;
				// Power modes other than Resume and Suspend are only logged and raise no event.
				default:
					if (Trace.Active)
					{
						Trace.WriteLine("SystemEvents_PowerModeChanged - Unhandled power mode: " + e.Mode.ToString(), _category);
					}
					break;
			}
		}

		/// <summary>
		/// Raises the <see cref="PowerModeChanged"/> event.
		/// </summary>
		/// <param name="powerMode">The <see cref="PowerMode"/> .</param>
		private static void OnPowerModeChanged(PowerMode powerMode)
		{
			if (Trace.Active)
			{
				Trace.WriteLine("OnPowerModeChanged (E) - PowerMode: " + powerMode.ToString(), _category);
			}
			try
			{
				bool changed = false;
				// The compare and update happen under the lock so two concurrent calls with the
				// same mode raise at most one event. For example, the sequence Suspend, Suspend,
				// Resume raises Suspend and then Resume.
				lock (_lock)
				{
					if (_powerMode != powerMode)
					{
						_powerMode = powerMode;
						changed = true;
					}//if
				}//lock
				if (changed)
				{
					// Handlers run outside the lock. If one subscriber throws, the remaining
					// subscribers are skipped and the exception is reported below.
					PowerModeChanged?.Invoke(new PowerModeChangedEventArgs(powerMode));
				}
			}
			catch (Exception ex)
			{
				if (Trace.Active)
				{
					Trace.WriteLine("A PowerModeChanged handler threw an exception.", _category);
				}
				Failure.DoException(ex);
			}
			if (Trace.Active)
			{
				Trace.WriteLine("OnPowerModeChanged (L) - PowerMode: " + powerMode.ToString(), _category);
			}
		}
	}
}
