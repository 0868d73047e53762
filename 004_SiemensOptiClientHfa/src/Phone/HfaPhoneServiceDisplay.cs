/*
 * Keeps a clock, a call-duration counter and a waiting animation on the phone's text display, all
 * redrawn from the one-second timer callback. Local time is not read from the system clock on each
 * tick; it is a base time set by SetLocalTime plus the milliseconds elapsed since then, while the
 * duration counter gains one second per tick while it runs. EnableLocalTime and both
 * DisableLocalTime overloads set the flags and positions that decide what UpdateDisplayTime draws.
 * The colon flag flips on every tick so the clock blinks.
 */
using System;
using System.Drawing;
using System.Text;
using Siemens.Diagnostics;
using static Elmerio.MelvaLix.EvrovikClient;

namespace Siemens.OptiClient.Hfa.Phone
{
	/// <summary>
	/// Phone service display
	/// HiPath specific methods
	/// </summary>
	public partial class HfaPhoneService
	{
		/// <summary>
		/// Created by StartTiming and set back to null by StopTiming; while null, no ticks arrive
		/// and nothing is redrawn by time.
		/// </summary>
		private System.Threading.Timer m_timerSecond = null;

		private bool m_bShowLocalTime = false;
		private bool m_bShowDurationTimer = false;
		private bool m_bRunCallDurationTimer = false;
		private bool m_bShowWaiting = false;
		private bool m_bUseWindowsTimeFormat = false;

		/// <summary>
		/// Flipped on every tick; while false the clock is drawn with spaces in place of colons.
		/// </summary>
		private bool m_bColonVisible = true;

		/// <summary>
		/// Length of the last padded Windows-format time string; padding never lets it shrink, so
		/// it holds the longest string drawn so far and a shorter time fully overwrites a longer
		/// one.
		/// </summary>
		private int m_iTimeStringLength = 0;

		private DateTime m_dtLocalTime = DateTime.Now;
		/// <summary>
		/// Together with m_dwInitTickcount this is the reference point the callback adds elapsed
		/// ticks to.
		/// </summary>
		private DateTime m_dtInitTime = DateTime.Now;
		private long m_dwInitTickcount = Environment.TickCount;

		private Point m_pointTimeLocation = Point.Empty;
		private TimerMode m_eTimerMode = TimerMode.Time24;
		
		private DateTime m_dtDurationTime = DateTime.Now;
		private Point m_pointDurationTimeLocation = Point.Empty;

		/// <summary>
		/// Static readonly, so both tooltip texts are looked up once when the type is first used.
		/// </summary>
		internal readonly static string l_sButtonTooltipLevel1		= Siemens.Runtime.Lng.GetString("HiPathLedKey","buttonLevel1.Tooltip","Schaltet auf die 2. Tastenebene");
		internal readonly static string l_sButtonTooltipLevel2		= Siemens.Runtime.Lng.GetString("HiPathLedKey","buttonLevel2.Tooltip","Schaltet zur 1. Tastenebene zurück");

		/// <summary>
		/// Static, so all instances share one animation buffer; DoWaitingDisplay replaces it with a
		/// fresh single space.
		/// </summary>
		private static StringBuilder m_sb = new StringBuilder(" ", 25);

		internal enum TimerModes
		{
			Cleared = 0,
			Waiting = 1,
			Time12 = 2,
			Time24 = 3,
			Duration = 4
		}

		/// <summary>
		/// Change the state of the second timer
		/// </summary>
		private void timerSecond_Callback(object o)
		{
			// Example: after SetLocalTime(10, 15, 0, Time24) and 90,000 ms of ticks, the clock
			// reads 10:16:30 and is shown as 10:16.
			m_dtLocalTime = m_dtInitTime.AddMilliseconds(Environment.TickCount - m_dwInitTickcount);

			if (m_bRunCallDurationTimer == true)
			{
				m_dtDurationTime = m_dtDurationTime.AddSeconds(1);
			}

			// On ticks that hide the colon only the clock is redrawn; on ticks that show it the
			// duration and waiting displays are refreshed too, so those update every other second
			// unless the clock is also shown.
			if (m_bColonVisible == true)
			{
				m_bColonVisible = false;
				if (m_bShowLocalTime == true)
				{
					UpdateDisplayTime();
				}
			}
			else
			{
				m_bColonVisible = true;
				if (m_bRunCallDurationTimer == true)
				{
					// The duration flag only counts here while the counter runs; a shown but
					// stopped counter is not redrawn.
					if (m_bShowLocalTime == true || m_bShowDurationTimer == true || m_bShowWaiting == true)
					{
						UpdateDisplayTime();
					}
				}
				else
				{
					if (m_bShowLocalTime == true || m_bShowWaiting == true)
					{
						UpdateDisplayTime();
					}
				}
			}
		}

		/// <summary>
		/// Set time / duration in display
		/// </summary>
		public void SetLocalTime(int iHour, int iMinute, int iSecond, TimerMode eTimerMode)
		{
			if (Trace.Active == true)
			{
				TW("SetLocalTime - Hour = " + iHour.ToString() + " - Minute = " + iMinute.ToString() + " - Second = " + iSecond.ToString() + " - TimerMode = " + eTimerMode.ToString());
			}

			try
			{
				switch (eTimerMode)
				{
				case TimerMode.Time12:
				case TimerMode.Time24:
					// Today's date with the given hour, minute and second; an out-of-range value
					// makes the DateTime constructor throw, which is reported below and leaves the
					// previous base time in place.
					m_dtInitTime = new DateTime(
						DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
						iHour, iMinute, iSecond);
					// The tick count taken now is what the callback subtracts to get the elapsed
					// milliseconds.
					m_dwInitTickcount = Environment.TickCount;
					m_eTimerMode = eTimerMode;

					break;
				case TimerMode.Duration:
					m_dtDurationTime = new DateTime(
						DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
						iHour, iMinute, iSecond);

					break;
				}
			}
			catch(Exception ex)
			{
				Failure.DoException(ex, "SetLocalTime");
			}
			
			// Any time update ends the waiting animation, even if the value was rejected.
			m_bShowWaiting = false;

			UpdateDisplayTime();
		}

		/// <summary>
		/// Display the time / duration
		/// </summary>
		public void EnableLocalTime(WindowAccessMode eWindowAccessMode, int iRow, int iColumn)
		{
			if (Trace.Active == true)
			{
				TW("EnableLocalTime - WindowAccessMode = " + eWindowAccessMode.ToString() + " - Row = " + iRow.ToString() + " - Column = " + iColumn.ToString());
			}
			
			// DurationSeparate restarts the counter at 00:00:00 without showing it or moving it;
			// DurationUsrCol shows the counter at a new place but keeps its value; DurationUsrRow
			// shows it and restarts it from zero; TimeUsrCol shows the clock with its colon
			// visible.
			switch (eWindowAccessMode)
			{
			case WindowAccessMode.DurationSeparate:
				m_bRunCallDurationTimer = true;
				m_dtDurationTime = new DateTime(
					DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
					0, 0, 0);

				break;
			case WindowAccessMode.DurationUsrCol:
				m_bShowWaiting = false;
				m_bShowDurationTimer = true;
				m_bRunCallDurationTimer = true;

				m_pointDurationTimeLocation.X = iColumn;
				m_pointDurationTimeLocation.Y = iRow;

				break;
			case WindowAccessMode.DurationUsrRow:
				m_bShowWaiting = false;
				m_bShowDurationTimer = true;
				m_bRunCallDurationTimer = true;

				m_dtDurationTime = new DateTime(
					DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
					0, 0, 0);

				m_pointDurationTimeLocation.X = iColumn;
				m_pointDurationTimeLocation.Y = iRow;

				break;
			case WindowAccessMode.TimeUsrCol:
				m_bShowWaiting = false;
				m_bColonVisible = true;
				m_bShowLocalTime = true;

				m_pointTimeLocation.X = iColumn;
				m_pointTimeLocation.Y = iRow;

				break;
			}

			// Every mode, including ones not listed, ends the waiting animation before the redraw.
			m_bShowWaiting = false;

			UpdateDisplayTime();
		}

		/// <summary>
		/// Remove the time / duration from the display
		/// </summary>
		public void DisableLocalTime(WindowAccessMode eWindowAccessMode)
		{
			if (Trace.Active == true)
			{
				TW("DisableLocalTime - WindowAccessMode = " + eWindowAccessMode);
			}

			// TimeUsrCol hides the clock; DurationUsrRow hides and stops the counter;
			// DurationUsrCol only hides it, so the counter keeps running and shows its current
			// value if enabled again.
			switch (eWindowAccessMode)
			{
			case WindowAccessMode.TimeUsrCol:
				m_bShowLocalTime = false;

				break;
			case WindowAccessMode.DurationUsrRow:
				m_bShowDurationTimer = false;
				m_bRunCallDurationTimer = false;

				break;
			case WindowAccessMode.DurationUsrCol:
				m_bShowDurationTimer = false;

				break;
			}

			m_bShowWaiting = false;

			UpdateDisplayTime();
		}

		/// <summary>
		/// Remove the time / duration from the display
		/// </summary>
		public void DisableLocalTime()
		{
			// Called by Disconnect: hides both displays and stops the counter but leaves the
			// waiting flag as it is.
			m_bShowLocalTime = false;
			m_bShowDurationTimer = false;
			m_bRunCallDurationTimer = false;

			UpdateDisplayTime();
		}

		/// <summary>
		/// Update the time / duration in the display
		/// </summary>
		private void UpdateDisplayTime()
		{	
			// Only one item is drawn per call, in the order duration, clock, waiting animation.
			if (m_bShowDurationTimer == true)
			{
				// The German long-time format gives HH:mm:ss, for example 00:01:05 after 65 ticks
				// from zero.
				string sTimeToShow = m_dtDurationTime.ToString("T",new System.Globalization.CultureInfo("de-DE"));
				ChangeDisplay(m_pointDurationTimeLocation.Y, m_pointDurationTimeLocation.X, sTimeToShow, false);
				// The row is range-checked before indexing DisplayLines; DisplayLine1 then
				// receives that row without its first character.
				if (m_pointDurationTimeLocation.Y >= 0 && m_pointDurationTimeLocation.Y < DisplayLinesCount)
				{
					DisplayLine1 = DisplayLines[m_pointDurationTimeLocation.Y].Substring(1);
				}
			}
			else if (m_bShowLocalTime == true)
			{
				string sLocalTimeToShow = "";

				if (m_bUseWindowsTimeFormat == true)
				{
					sLocalTimeToShow = m_dtLocalTime.ToString("t", System.Globalization.CultureInfo.CurrentCulture);

					// Pads with spaces up to the longest length seen, for example a 5-character
					// time after an 8-character one gets 3 spaces.
					for (int i = 0; i < (m_iTimeStringLength - sLocalTimeToShow.Length); i++)
					{
						sLocalTimeToShow += " ";
					}

					m_iTimeStringLength = sLocalTimeToShow.Length;
				}
				else
				{
					switch (m_eTimerMode)
					{
					case TimerMode.Time12:
						// Under the invariant culture this gives, for example, 02:05 PM.
						sLocalTimeToShow = m_dtLocalTime.ToString("hh:mm tt",System.Globalization.CultureInfo.InvariantCulture);

						break;
					case TimerMode.Time24:
						sLocalTimeToShow = m_dtLocalTime.ToString("HH:mm",System.Globalization.CultureInfo.InvariantCulture);

						break;
					}
				}

				if (m_bColonVisible == false)
				{
					// Replacing rather than removing keeps the text length, so the characters
					// after the time stay in place.
					sLocalTimeToShow = sLocalTimeToShow.Replace(':',' ');
				}
				
				ChangeDisplay(m_pointTimeLocation.Y, m_pointTimeLocation.X, sLocalTimeToShow, false);
				if (m_pointTimeLocation.Y >= 0 && m_pointTimeLocation.Y < DisplayLinesCount)
				{
					DisplayLine1 = DisplayLines[m_pointTimeLocation.Y].Substring(1);
				}
			}
			else if (m_bShowWaiting == true)
			{
				// A dot is added at the front while the last character is not a dot, so dots fill
				// the line from the left; once the line ends in a dot, inserted spaces push the
				// dots out again. From the initial single space the first tick gives a dot
				// followed by that space.
				if (m_sb.ToString().EndsWith(".") == true)
				{
					m_sb.Insert(0, " ");
				}
				else
				{
					m_sb.Insert(0, ".");
				}
				// Sets the buffer to exactly 25 characters, dropping the rightmost one once
				// inserts push past that.
				m_sb.Length = 25;
				ChangeDisplay(0,0,m_sb.ToString());
                DisplayLine1 = m_sb.ToString();
			}
		}

		/// <summary>
		/// Clear the time display in the local LCD
		/// </summary>
		private void ClearDisplayTime()
		{
			if (Trace.Active == true)
			{
				TW("HfaPhoneService.ClearDisplayTime()");
			}

			// Eight spaces cover the longest built-in clock format, hh:mm tt.
			ChangeDisplay(m_pointTimeLocation.Y, m_pointTimeLocation.X, "        ", false);
			if (m_pointTimeLocation.Y >= 0 && m_pointTimeLocation.Y < DisplayLinesCount)
			{
				DisplayLine1 = DisplayLines[m_pointTimeLocation.Y].Substring(1);
			}
		}

		internal void DoWaitingDisplay()
		{
			// Repeated calls while the animation runs do nothing, so the buffer is not reset
			// mid-animation.
			if (m_bShowWaiting == true)
			{
				return;
			}

			m_bShowWaiting = true;

			m_sb = new StringBuilder(" ", 25);

			// If the timer already runs, StartTiming leaves it as it is.
			StartTiming();

			UpdateDisplayTime();
		}

		internal void SetIsConnected(bool bIsConnected)
		{
			IsConnected = bIsConnected;
		}
	}
}
