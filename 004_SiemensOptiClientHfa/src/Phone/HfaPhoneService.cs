/*
 * Drives a HiPath phone display and keypad through the HfaProvider plugin. The constructor stores
 * the provider parameters, reads the time-format switch and subscribes to the provider's state
 * changes. Those changes, like Connect and Disconnect, start or stop a one-second timer that the
 * display part of this partial class uses to redraw the clock, the call duration and the waiting
 * animation. Keypad and menu presses become provider key sends, but only while the plugin reports
 * a connection.
 */
using System;
using System.Drawing;
using System.Threading;
using Elmerio.MelvaLix;
using static Elmerio.MelvaLix.EvrovikClient;
using Siemens.Diagnostics;

using Siemens.OptiClient.Base;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.PhoneService;

using Registry = Siemens.OptiClient.Runtime.Registry;

namespace Siemens.OptiClient.Hfa.Phone
{
	/// <summary>
	/// Class for initial start
	/// </summary>
	public partial class HfaPhoneService : PhoneService.PhoneService
	{
		/// <summary>
		/// Provider parameters captured once in the constructor.
		/// </summary>
		internal HfaProviderParameters m_param;

		/// <summary>
		/// Constructor for the base logic for the connection to HiPath
		/// </summary>
		public HfaPhoneService(HfaProvider provider, int iDisplayLines, Font fontDisplay,
			int iKeyPadCols, int iKeypadFirstRows, int iKeypadFirstSwap, int iKeypadNextRows)
			: base(provider,
				NumpadFeatures.Star |
				NumpadFeatures.Number_0 |
				NumpadFeatures.Number_1 |
				NumpadFeatures.Number_2 |
				NumpadFeatures.Number_3 |
				NumpadFeatures.Number_4 |
				NumpadFeatures.Number_5 |
				NumpadFeatures.Number_6 |
				NumpadFeatures.Number_7 |
				NumpadFeatures.Number_8 |
				NumpadFeatures.Number_9 |
				NumpadFeatures.SquareBracket,
				MenuFeatures.PreviousEntry |
				MenuFeatures.NextEntry |
				MenuFeatures.SelectEntry,
				iDisplayLines, fontDisplay,
				iKeyPadCols, iKeypadFirstRows, iKeypadFirstSwap, iKeypadNextRows, null)
		{	
			m_param = provider.Parameters;
			// Only a registry value of exactly 1 switches the clock to the Windows short-time
			// format; the default 0 and any other value keep the 12 or 24 hour format set by
			// SetLocalTime.
			m_bUseWindowsTimeFormat = Registry.ReadInt32("HiPathProvider.UseWindowsTimeFormat", 0) == 1;
			// From here on, every provider state change starts or stops the second timer, and a
			// disconnect also clears the display.
			provider.StateChanged += new EventHandler(Provider_StateChanged);
		}

		/// <summary>
		/// Connect to phone
		/// </summary>
		public void Connect()
		{
			// Connecting only starts the second timer; a repeated call does nothing while the
			// timer exists.
			StartTiming();
		}

		/// <summary>
		/// Disconnect from phone
		/// </summary>
		public void Disconnect()
		{
			// An exception from any teardown step is passed to Failure.DoException instead of
			// reaching the caller, so IsConnected stays true if an earlier step throws.
			try
			{
				StopTiming();
				DisableLocalTime();
				ClearDisplay();
				IsConnected = false;
			}
			catch(Exception ex)
			{
				Failure.DoException(ex);
			}
		}

		/// <summary>
		/// Start the second timer
		/// </summary>
		private void StartTiming()
		{
			if (m_timerSecond != null)
			{
				return;
			}

			// Due time 0 fires the first tick at once, then one tick every 1000 ms on a
			// thread-pool thread.
			m_timerSecond = new System.Threading.Timer(new TimerCallback(timerSecond_Callback), null, 0, 1000);
		}

		/// <summary>
		/// Stop the second timer
		/// </summary>
		private void StopTiming()
		{
			if (m_timerSecond == null)
			{
				return;
			}

			// Clearing every display flag here means a restarted timer draws nothing until the
			// display is enabled again.
			m_bShowLocalTime = false;
			m_bShowDurationTimer = false;
			m_bShowWaiting = false;
			m_bRunCallDurationTimer = false;

			// Change(-1, -1) halts further callbacks before disposal, and nulling the field lets
			// StartTiming build a fresh timer.
			m_timerSecond.Change(-1, -1);
			m_timerSecond.Dispose();
			m_timerSecond = null;
		}

		/// <summary>
		/// Change the state of the OPTIClient plugin
		/// </summary>
		private void Provider_StateChanged(object sender, EventArgs e)
		{
			if (Plugin.IsConnected == false)
			{
				StopTiming();
				ClearDisplay();
			}
			else
			{
				StartTiming();
			}
		}

		/// <summary>
		/// Send the virtual key ID from NumpadFeatures
		/// </summary>
		public override void InvokeNumpad(NumpadFeatures numpadFeatures)
		{
			// While disconnected the press is dropped entirely, base handler included.
			if (Plugin.IsConnected == false)
			{
				return;
			}
			
			// Each key sends its own fixed code: digits 0 to 9 send 48 through 57, star sends 42
			// and the bracket key 35; any other feature sends nothing but still reaches the base
			// handler.
			switch (numpadFeatures)
			{
			case NumpadFeatures.Number_0:
				((HfaProvider)Plugin).SendNumPad(48);
				break;
			case NumpadFeatures.Number_1:
				((HfaProvider)Plugin).SendNumPad(49);
				break;
			case NumpadFeatures.Number_2:
				((HfaProvider)Plugin).SendNumPad(50);
				break;
			case NumpadFeatures.Number_3:
				((HfaProvider)Plugin).SendNumPad(51);
				break;
			case NumpadFeatures.Number_4:
				((HfaProvider)Plugin).SendNumPad(52);
				break;
			case NumpadFeatures.Number_5:
				((HfaProvider)Plugin).SendNumPad(53);
				break;
			case NumpadFeatures.Number_6:
				((HfaProvider)Plugin).SendNumPad(54);
				break;
			case NumpadFeatures.Number_7:
				((HfaProvider)Plugin).SendNumPad(55);
				break;
			case NumpadFeatures.Number_8:
				((HfaProvider)Plugin).SendNumPad(56);
				break;
			case NumpadFeatures.Number_9:
				((HfaProvider)Plugin).SendNumPad(57);
				break;
			case NumpadFeatures.Star:
				((HfaProvider)Plugin).SendNumPad(42);
				break;
			case NumpadFeatures.SquareBracket:
				((HfaProvider)Plugin).SendNumPad(35);
				break;
			default:
				break;
			}

			base.InvokeNumpad(numpadFeatures);
		}

		/// <summary>
		/// Send the virtual key ID from MenuFeatures
		/// </summary>
		public override void InvokeMenu(MenuFeatures eMenuFeatures)
		{
			if (Plugin.IsConnected == false)
			{
				return;
			}
			
			// The three navigation features become provider menu keys; Clear instead sends a
			// RedButton_Click message for the phone media, and any other feature sends nothing
			// before the base handler runs.
			switch (eMenuFeatures)
			{
			case MenuFeatures.PreviousEntry:
				if (Trace.Active == true)
				{
					TW("Sending Menu Key Previous cause of ArrowLeft via CorNetDecoder");
				}
				((HfaProvider)Plugin).SendMenuKey(MenuKey.Previous);
				break;
			case MenuFeatures.NextEntry:
				if (Trace.Active == true)
				{
					TW("Sending Menu Key Next cause of ArrowRight via CorNetDecoder");
				}
				((HfaProvider)Plugin).SendMenuKey(MenuKey.Next);
				break;
			case MenuFeatures.SelectEntry:
				if (Trace.Active == true)
				{
					TW("Sending Menu Key Select cause of Enter via CorNetDecoder");
				}
				((HfaProvider)Plugin).SendMenuKey(MenuKey.Select);
				break;
			case MenuFeatures.Clear:
				Messenger.SendMessage(MediaTypes.Phone, "RedButton_Click", "");
				break;
			}

			base.InvokeMenu(eMenuFeatures);
		}

		/// <summary>
		/// Write a trace line
		/// </summary>
		private void TW(string sMsg)
		{
			// All trace lines from this class go under the HPPPS category.
			Trace.WriteLine(sMsg, "HPPPS");
		}
	}
}
