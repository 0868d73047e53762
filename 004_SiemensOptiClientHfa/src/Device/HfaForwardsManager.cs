/*
 * Keeps the list of call forwards of an HFA provider in step with the PBX. A connect method puts
 * the forward modes the PBX supports into m_dictionaryForwardModes and the base manager.
 * LoadForwardings then rebuilds the entries from the provider's ForwardingsParam list and drains
 * the forward-change events queued while no modes existed. User invokes reach forward_Invoked,
 * which asks MergedTapiWrapper to switch a forward on or off. The checkbox changes only when the
 * resulting ForwardChangedInfo comes back through TapiWrapper_ForwardChanged and
 * ProcessForwardChanged. Invoking an unavail entry only toggles it locally, and SetDisconnected
 * disables every entry until the next connect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Siemens.Runtime;
using String = System.String;
using Siemens.Diagnostics;
using Siemens.Windows.Forms;
using Siemens.OptiClient;
using Siemens.OptiClient.DeviceService.Forwards;
using Elmerio.OptiClient.HiPath.TapiWrapper;
using Siemens.OptiClient.Hfa.Param;
using Siemens.OptiClient.Common.Commands;

namespace Siemens.OptiClient.Hfa.Device
{
	/// <summary>
	/// Derives the base class manager DeviceService.Forwards.Manager for HFA.
	/// </summary>
	internal class HfaForwardsManager : Siemens.OptiClient.DeviceService.Forwards.Manager
	{
		/// <summary>
		/// Supplies the persisted ForwardingsParam list, the provider type and the
		/// MergedTapiWrapper that receives forwarding requests.
		/// </summary>
		private HfaProvider  m_provider;
		/// <summary>
		/// Modes registered for the current connection, keyed by TAPI mode so ProcessForwardChanged
		/// can map an event to its mode. It is also the lock object of both connect methods, and it
		/// stays empty until one of them runs.
		/// </summary>
		internal Dictionary<ForwardMode, HfaForwardMode> m_dictionaryForwardModes = new Dictionary<ForwardMode, HfaForwardMode>();
		
		/// <summary>
		/// Set by LoadForwardings and cleared by SetDisconnected. AddForward enables a new entry
		/// and hooks forward_Invoked only while this is true.
		/// </summary>
		private bool  m_bConnected1;
		/// <summary>
		/// Makes SetCompleted act once per connection; SetDisconnected resets it.
		/// </summary>
		private bool  m_bCompleted2;
		/// <summary>
		/// Set by the first user invoke, or after an unconditional forward that matches a checked
		/// unavail entry has been switched off. While it is false, ProcessForwardChanged checks
		/// unconditional-on events against checked unavail entries.
		/// </summary>
		private bool  m_bFinished3;

		/// <summary>
		/// Format of an entry's automatic text: {0} takes the mode text and {1} the destination;
		/// see GetForwardAutoText.
		/// </summary>
		private static readonly string  l_sText                               = Lng.GetString("HfaForwardsManager", "DefaultText"                      , "{0} zu {1}");
		private static readonly string  l_sTooltipText                        = Lng.GetString("HfaForwardsManager", "DefaultTooltipText"               , "{0} zu {1}");
		/// <summary>
		/// Mode text used by GetForwardAutoText when the base manager has none for a mode.
		/// </summary>
		private static readonly string  l_sUnknown                            = Lng.GetString("HfaForwardsManager", "TextUnknown"                      , "unbekannt");
		private static readonly string  l_sForwardTypeUnconditionalText       = Lng.GetString("HfaForwardsManager", "forwardmodeUnconditional.Text"    , "immer");
		private static readonly string  l_sForwardTypeUnconditionalExternText = Lng.GetString("HfaForwardsManager", "forwardmodeUnconditionalExtern.Text", "Extern immer");
		private static readonly string  l_sForwardTypeUnconditionalInternText = Lng.GetString("HfaForwardsManager", "forwardmodeUnconditionalIntern"    , "Intern immer");
		private static readonly string  l_sForwardTypeBusyText                = Lng.GetString("HfaForwardsManager", "forwardmodeBusy"                  , "Besetzt");
		private static readonly string  l_sForwardTypeNoAnswerText            = Lng.GetString("HfaForwardsManager", "forwardmodeNoAnswer"              , "Nach Zeit");
		private static readonly string  l_sForwardTypeBusyNoAnswerText        = Lng.GetString("HfaForwardsManager", "forwardmodeBusyNoAnswer"          , "Besetzt/Nach Zeit");
		private static readonly string  l_sForwardTypeUnavailText             = Lng.GetString("HfaForwardsManager", "forwardmodeUnavail"               , "Nicht angemeldet");

		/// <summary>
		/// Checked unavail entry whose destination matched an unconditional-on event that arrived
		/// before SetCompleted. SetCompleted then requests that this unconditional forward be
		/// switched off.
		/// </summary>
		private HfaForward  m_forwardUnavail;
		/// <summary>
		/// Set at the end of the matching connect method. While both flags are false,
		/// TapiWrapper_ForwardChanged queues events instead of processing them.
		/// </summary>
		private bool  m_bConnectedToHp4000;
		private bool  m_bConnectedToHp3000;
		/// <summary>
		/// Queue of events that ocurr when there is no forward mode registered in the Manager.
		/// Used when the TAPI driver fires ForwardChanged event before the telephony environment
		/// is configured.
		/// </summary>
		private Queue m_forwardChangeQueueSync = Queue.Synchronized(m_forwardChangeQueue);
		/// <summary>
		/// Holds the ForwardChangedInfo objects for future processing. ForwardChangedInfo objects
		/// must be queued here when the forward mode is not fully added to the Manager.
		/// </summary>
		static private Queue m_forwardChangeQueue = new Queue(4, 1.0f);

		/// <summary>
		/// LoadForwardings runs while m_dictionaryForwardModes is still empty, so no parameter
		/// finds its mode and no entry is created. The call still sets m_bConnected1 and drains any
		/// queued events.
		/// </summary>
		public HfaForwardsManager (HfaProvider provider) : base (Lng.GetString("DeviceService", "ForwardsManager.Text", "Rufumleitungen"), 30, CharacterCasing.Normal, CharacterRestrictions.Custom, "*#", "")
		{
			this.m_provider       = provider;
			this.Enabled          = true;
			LoadForwardings();
		}

		/// <summary>
		/// Registers the three unconditional modes, plus Unavail when the provider type is
		/// Optipoint, and then rebuilds the entries. A repeated call while m_bConnectedToHp3000 is
		/// set only drains queued events.
		/// </summary>
		internal void SetConnectedToHp3000()
		{
			lock (m_dictionaryForwardModes)
			{
				if (m_bConnectedToHp3000)
				{
					CheckPendingForwardChanges();
					return;
				}
				// Clearing both collections first keeps Dictionary.Add from throwing on a key left
				// over from an earlier connection.
				m_dictionaryForwardModes.Clear();
				base.ClearModes();

				HfaForwardMode param;
				param = new HfaForwardMode(ForwardMode.Unconditional, "Unconditional", l_sForwardTypeUnconditionalText);			
				m_dictionaryForwardModes.Add(param.TapiForwardMode, param);
				base.AddMode(param);
				param = new HfaForwardMode(ForwardMode.UnconditionalExtern, "UnconditionalExtern", l_sForwardTypeUnconditionalExternText);
				m_dictionaryForwardModes.Add(param.TapiForwardMode, param);
				base.AddMode(param);
				param = new HfaForwardMode(ForwardMode.UnconditionalIntern, "UnconditionalIntern", l_sForwardTypeUnconditionalInternText);
				m_dictionaryForwardModes.Add(param.TapiForwardMode, param);
				base.AddMode(param);
				// Only Optipoint providers get the Unavail mode, which is handled on the client.
				if (m_provider.ProviderType == Siemens.OptiClient.PhoneProviderUtils.Param.Pbx.Connection.PbxTypes.Optipoint)
				{
					param = new HfaForwardMode (ForwardMode.Unavail, "Unavail", l_sForwardTypeUnavailText);
					m_dictionaryForwardModes.Add(param.TapiForwardMode, param);
					base.AddMode(param);
				}
				// Entries are rebuilt only for parameters whose type is now registered; parameters
				// for other modes stay in ForwardingsParam. The connection flag is set afterwards,
				// so events that arrive meanwhile are still queued.
				LoadForwardings ();
				m_bConnectedToHp3000 = true;
			}
		}
        
		/// <summary>
		/// Same as SetConnectedToHp3000, but also registers Busy, NoAnswer and BusyNoAnswer: six
		/// modes, or seven with Unavail.
		/// </summary>
		internal void SetConnectedToHp4000()
		{
			lock (m_dictionaryForwardModes)
			{
				if (m_bConnectedToHp4000)
				{
					CheckPendingForwardChanges();
					return;
				}
				m_dictionaryForwardModes.Clear();
				base.ClearModes();

				HfaForwardMode param;
				param = new HfaForwardMode(ForwardMode.Unconditional, "Unconditional", l_sForwardTypeUnconditionalText);			
				m_dictionaryForwardModes.Add(param.TapiForwardMode, param);
				base.AddMode(param);
				param = new HfaForwardMode(ForwardMode.UnconditionalExtern, "UnconditionalExtern", l_sForwardTypeUnconditionalExternText);
				m_dictionaryForwardModes.Add(param.TapiForwardMode, param);
				base.AddMode(param);
				param = new HfaForwardMode(ForwardMode.UnconditionalIntern, "UnconditionalIntern", l_sForwardTypeUnconditionalInternText);
				m_dictionaryForwardModes.Add(param.TapiForwardMode, param);
				base.AddMode(param);
				param = new HfaForwardMode(ForwardMode.Busy, "Busy", l_sForwardTypeBusyText);
				m_dictionaryForwardModes.Add(param.TapiForwardMode, param);
				base.AddMode(param);
				param = new HfaForwardMode(ForwardMode.NoAnswer, "NoAnswer", l_sForwardTypeNoAnswerText);
				m_dictionaryForwardModes.Add(param.TapiForwardMode, param);
				base.AddMode(param);
				param = new HfaForwardMode(ForwardMode.BusyNoAnswer, "BusyNoAnswer", l_sForwardTypeBusyNoAnswerText);
				m_dictionaryForwardModes.Add(param.TapiForwardMode, param);
				base.AddMode(param);
				if (m_provider.ProviderType == Siemens.OptiClient.PhoneProviderUtils.Param.Pbx.Connection.PbxTypes.Optipoint)
				{
					param = new HfaForwardMode (ForwardMode.Unavail, "Unavail", l_sForwardTypeUnavailText);
					m_dictionaryForwardModes.Add(param.TapiForwardMode, param);
					base.AddMode(param);
				}
				LoadForwardings ();
				m_bConnectedToHp4000 = true;
			}
		}


		/// <summary>
		/// Entries stay in the list but are disabled and detached from their parameter and from
		/// forward_Invoked. Clearing all state flags means the next connection repeats the unavail
		/// startup handling. Until LoadForwardings runs again, AddForward creates disabled entries.
		/// </summary>
		internal void SetDisconnected()
		{
			if (Trace.Active)
				TW("SetDisconnected(), TapiWrapper was disconnected.");
			m_bConnectedToHp4000 = false;
			m_bConnectedToHp3000 = false;

			// Unchecking unavail forward
			m_forwardUnavail = null;
			m_bConnected1 = false;
			m_bCompleted2 = false;
			m_bFinished3 = false;

			// Unchecking all forwards
			HfaForward forward;
			// The cast relies on every item being an HfaForward, which every Add in this class
			// supplies.
			foreach (Command command in base.Items)
			{
				forward = (HfaForward)command;
				forward.Invoked -= new Command.InvokedEventHandler(forward_Invoked);
				forward.Param.SetForward (null);
				forward.SetEnabledTo(false);
				// Unavail entries keep their checked state; all others are unchecked.
				if (forward.Mode.ToLowerInvariant() != "unavail")
					forward.SetCheckedTo(false);
			}
		}


		/// <summary>
		/// Replaces all entries with ones rebuilt from ForwardingsParam, then sets m_bConnected1
		/// and drains queued events.
		/// </summary>
		private void LoadForwardings()
		{
			if (Trace.Active)
				TW("Loading Forwardings from Param - Count = " + m_provider.ForwardingsParam.Count);
		
			if (Trace.Active) 
				TW("Removing old Forwards");
			// Iterates over a copy so that removing from the base list does not break the
			// enumeration.
			foreach (Siemens.OptiClient.DeviceService.Forwards.Forward forward in new ArrayList(base.Items))
				base.Remove(forward);
			if (Trace.Active) 
				TW ("Loading new Forwards");
			HfaForward forward2;
			foreach (Siemens.OptiClient.Hfa.Param.Forward forwardParam in m_provider.ForwardingsParam)
			{
				if (Trace.Active) TW ("Loading forward - Mode = " + forwardParam.Type + " - Destination = " + forwardParam.Destination + " - Checked = " + forwardParam.Checked);
				// Skips parameters with an empty type or destination, and duplicates of a key
				// already added. The key is the type and destination joined by a colon, such as
				// Busy:4711.
				if ((forwardParam.Type != null) && (forwardParam.Type != "") && (forwardParam.Destination != null) && (forwardParam.Destination != "") && (!base.ContainsKey(forwardParam.Type + ":" + forwardParam.Destination)))
				{
					// The parameter's type is matched against mode Ids, not TAPI modes; if no mode
					// matches, no entry is created.
					foreach (HfaForwardMode param in m_dictionaryForwardModes.Values)
					{
						if (param.Id == forwardParam.Type)
						{
							forward2 = new HfaForward(forwardParam, param, GetForwardAutoText(forwardParam.Type, forwardParam.Destination));
							base.Add(forward2);
							forwardParam.SetForward (forward2);
							forward2.Invoked += new Command.InvokedEventHandler(forward_Invoked);
							forward2.SetEnabledTo(true);
							break;
						}
					}
				}
			}
			m_bConnected1 = true;
			CheckPendingForwardChanges();
		}

		/// <summary>
		/// Checks the pending forward change information queue.
		/// </summary>
		private void CheckPendingForwardChanges()
		{
			// Processes at most the number of items queued on entry, so events queued during
			// processing wait for the next drain. On an exception the failure is reported, the
			// dequeued item is dropped and the rest stay queued.
			for (int count = m_forwardChangeQueueSync.Count; (m_forwardChangeQueueSync.Count > 0) && (count > 0); count--)
			{
				object o = null;
				try
				{
					o = m_forwardChangeQueueSync.Dequeue();
					ForwardChangedInfo objInfo = o as ForwardChangedInfo;
					ProcessForwardChanged(objInfo);
				}
				catch (Exception ex)
				{
					Failure.DoException(ex);
					// Force end of 'for' loop
					count = 0;
					break;
				}
			}
		}
		
		private string GetForwardModeText(string sModeId)
		{
			foreach (Siemens.OptiClient.DeviceService.Forwards.Mode mode in base.Modes)
			{
				if ((mode != null) && mode.Id == sModeId)
				{
					return mode.Text;
				}
			}
			return sModeId;
		}


		/// <summary>
		/// Example: mode Busy with destination 4711 gives l_sText with {0} set to the Busy mode
		/// text and {1} set to 4711. A mode without text puts l_sUnknown in {0}.
		/// </summary>
		private string GetForwardAutoText(string sMode, string sDestination)
		{
			string sModeText = base.GetModeText(sMode);
			if ((sModeText == null) || (sModeText == ""))
			{
				sModeText = l_sUnknown;
			}
			return String.Format(l_sText, sModeText, sDestination);
		}
		
		/// <summary>
		/// Linear search by mode Id, such as Busy. Returns null for null or empty input and for
		/// modes the current connection has not registered.
		/// </summary>
		internal HfaForwardMode GetForwardMode(string sModeId)
		{
			if (sModeId == null || sModeId == "")
			{
				return null;
			}
			foreach (KeyValuePair<ForwardMode, HfaForwardMode> pair in m_dictionaryForwardModes)
			{
				if (pair.Value.Id == sModeId)
				{
					return pair.Value;
				}
			}
			return null;
		}

		/// <summary>
		/// Any invoke sets m_bFinished3. For a registered mode other than Unavail, it requests the
		/// opposite of the entry's checked state and leaves the checkbox to ProcessForwardChanged.
		/// </summary>
		private void forward_Invoked (object sender, InvokedEventArgs e)
		{
			TWE ("forward_Invoked", "Forward = " + e.Command);
			m_bFinished3 = true;

			HfaForward forward = e.Command as HfaForward;
			if (forward == null) return;

			HfaForwardMode param = GetForwardMode (forward.Mode);
			// An entry whose mode is not registered can only be switched off, and that is done by
			// turning all forwarding off.
			if (param == null)
			{
				if (forward.Checked)
				{
					if (Trace.Active) T.W("ForwardType 'unknown' is set to deactivated via TapiWrapper.ForwardMode.AllForwardingOff");
					m_provider.MergedTapiWrapper.SetForwarding(Elmerio.OptiClient.HiPath.TapiWrapper.ForwardMode.AllForwardingOff, false, "");
				}
				else
				{
					if (Trace.Active) T.W("ForwardType 'unknown' can not activated");
				}
			}
			else if (param.TapiForwardMode == Elmerio.OptiClient.HiPath.TapiWrapper.ForwardMode.Unavail)
			{
				// Unavail entries are toggled only on the client. Checking one first unchecks
				// every other checked unavail entry.
				if (forward.Checked)
				{
					forward.SetCheckedTo(false);
				}
				else
				{
					HfaForward forwardLocal;
					foreach (Command command in base.Items)
					{
						forwardLocal = (HfaForward)command;
						if (forwardLocal.Mode.ToLower() == "unavail" && forwardLocal.Checked)
						{
							forwardLocal.SetCheckedTo(false);
						}
					}
					forward.SetCheckedTo(true);
				}
			}
			else
			{
				// Requests activation when the entry is unchecked and deactivation when it is
				// checked.
				m_provider.MergedTapiWrapper.SetForwarding(param.TapiForwardMode, !forward.Checked, forward.Destination);
			}
			TWL ("forward_Invoked");
		}

		/// <summary>
		/// Enqueues a request to add a forward. 
		/// The manager will request the forward change to the TapiWrapper, and the new
		/// forward will be added to the forward list when the TapiWrapper confirm the
		/// forward activation.
		/// </summary>
		public override void AddRequest (string sMode, string sDestination, string sUserText)
		{
			// Only adds the entry through AddForward. No forwarding is requested from the
			// TapiWrapper here, and an unregistered mode adds nothing.
			TWE ("ForwardsManager_AddRequest - sMode = '" + sMode + "' - Destination = '" + sDestination + "' - UserText = '" + sUserText + "'");
			AddForward(sMode, sDestination, sUserText);
			TWL ("ForwardsManager_AddRequest");
		}

		/// <summary>
		/// Returns an existing entry with the same type and destination unchanged, ignoring
		/// sUserText. Otherwise it reuses a matching parameter from ForwardingsParam or appends a
		/// new one, then creates the entry. Returns null, before adding any parameter, when sMode
		/// is not a registered mode.
		/// </summary>
		internal HfaForward AddForward(string sMode, string sDestination, string sUserText)
		{
			// Check for existing forwards
			HfaForward forward = null;
			Siemens.OptiClient.Hfa.Param.Forward forwardParam = null;
			foreach (Command command in base.Items)
			{
				HfaForward forwardLocal = (HfaForward)command;
				if (forwardLocal.Param.Type == sMode && forwardLocal.Destination == sDestination)
				{
					forward = forwardLocal;
					forwardParam = forwardLocal.Param;
					break;
				}
			}
			if (forwardParam == null)
			{
				foreach (Siemens.OptiClient.Hfa.Param.Forward fw in m_provider.ForwardingsParam)
				{
					if (fw.Type == sMode && fw.Destination == sDestination)
					{
						forwardParam = fw;
						break;
					}
				}
			}
			if (forward == null)
			{
				// Add forward and set parameters
				HfaForwardMode mode = GetForwardMode(sMode);
				if (mode == null) 
				{
					return null;
				}
				if (forwardParam == null) 
				{
					forwardParam = new Siemens.OptiClient.Hfa.Param.Forward();
					forwardParam.Type = sMode;
					forwardParam.Destination = sDestination;
					forwardParam.Text = sUserText;
					m_provider.ForwardingsParam.Add(forwardParam);
				}

				forward = new HfaForward(forwardParam, mode, GetForwardAutoText(sMode, sDestination));
				base.Add(forward);
				// Before the first LoadForwardings, or after SetDisconnected, the entry stays
				// disabled and unhooked until LoadForwardings rebuilds it from its parameter.
				if (m_bConnected1)
				{
					forward.SetEnabledTo(true);
					forward.Invoked += new Command.InvokedEventHandler(forward_Invoked);
				}
			}
			return forward;
		}

		/// <summary>
		/// A checked entry is first invoked to request its deactivation, then deleted. The
		/// replacement is then invoked to request activation, so sMode must be a registered mode
		/// whenever the old entry was checked.
		/// </summary>
		public override void ChangeRequest (Siemens.OptiClient.DeviceService.Forwards.Forward forward, string sMode, string sDestination, string sText)
		{
			string sTrace = "ForwardsManager_ChangeReques"; TWE (sTrace, "Forward = " + forward + " - sMode = '" + sMode + "' - Destination = '" + sDestination + "' - Text = '" + sText + "'");
			HfaForward forward2 = forward as HfaForward;
			if (forward2 == null)
			{
				TWL ("ForwardsManager_ChangeRequest", "Forward is not a HfaForward");
				return;
			}
			bool bEnabled = false;
			if (forward2.Checked)
			{
				forward2.Invoke();
				bEnabled = true;
			}
			DeleteForward(forward as HfaForward);
			forward2 = AddForward(sMode, sDestination, sText);
			if (bEnabled)
			{
				forward2.Invoke();
			}
		}


		/// <summary>
		/// forward must be an HfaForward, since DeleteForward uses it without a check.
		/// </summary>
		public override void DeleteRequest (Siemens.OptiClient.DeviceService.Forwards.Forward forward)
		{
			TWE ("ForwardsManager_DeleteRequest - Forward = " + forward);
			DeleteForward(forward as HfaForward);
			TWL ("ForwardsManager_DeleteRequest");
		}

		/// <summary>
		/// Unhooks the entry and removes both the entry and its parameter from ForwardingsParam.
		/// Nothing is sent to the TapiWrapper, so an active forward stays as it is unless it is
		/// switched off first, as ChangeRequest does.
		/// </summary>
		private void DeleteForward(HfaForward forward)
		{
			forward.Invoked -= new Command.InvokedEventHandler(forward_Invoked);
			forward.Param.SetForward (null);
			m_provider.ForwardingsParam.Remove(forward.Param);
			base.Remove(forward);
		}

		/// <summary>
		/// Acts once per connection. If an unconditional-on event matched a checked unavail entry
		/// before this call, it now requests that this unconditional forward be switched off.
		/// </summary>
		internal void SetCompleted()
		{
			if (m_bCompleted2) return;
			m_bCompleted2 = true;
			if (m_forwardUnavail != null) 
			{
				T.W ("Unchecking unavail forward from '" + m_forwardUnavail.Destination + "'");
				m_provider.MergedTapiWrapper.SetForwarding(Elmerio.OptiClient.HiPath.TapiWrapper.ForwardMode.Unconditional, false, m_forwardUnavail.Destination);
			}
		}

		/// <summarry>
		/// Processes <see cref="ForwardChangedInfo"/> objects to update the Forward manager.
		/// </summary>
		private void ProcessForwardChanged(ForwardChangedInfo objInfo)
		{
			TW("ProcessForwardChanged, FwMode = " + objInfo.ForwardMode + " - Active = " + objInfo.Checked + " - ForwardDestination = '" + objInfo.Destination + "'");
			// AllForwardingOff unchecks every entry except unavail ones.
			switch (objInfo.ForwardMode)
			{
				case Elmerio.OptiClient.HiPath.TapiWrapper.ForwardMode.AllForwardingOff:
					foreach (Command command1 in base.Items)
					{
						HfaForward forward = (HfaForward)command1;
						if (forward.Mode.ToLowerInvariant() != "unavail")
						{
							forward.SetCheckedTo(false);
						}
					}
					break;

				default:
					HfaForwardMode param;
					// Events for modes the current connection has not registered are reported and
					// ignored.
					m_dictionaryForwardModes.TryGetValue(objInfo.ForwardMode, out param);
					if (param == null)
					{
						Failure.DoDevelopmentRequest ("ForwardMode not found - " + objInfo.ForwardMode);
						break;
					}
					// Before any user invoke, an unconditional-on event to the destination of a
					// checked unavail entry gets special handling. After SetCompleted, a
					// switch-off request is sent at once and processing continues. Before
					// SetCompleted, the entry is remembered for SetCompleted and the event is not
					// applied to the list.
					if (!m_bFinished3 && objInfo.Checked && (objInfo.ForwardMode == Elmerio.OptiClient.HiPath.TapiWrapper.ForwardMode.Unconditional))
					{
						foreach (Command command2 in base.Items)
						{
							HfaForward forward2 = (HfaForward)command2;
							if ((forward2.Mode.ToLowerInvariant() == "unavail") && forward2.Checked && (forward2.Destination == objInfo.Destination))
							{
								if (m_bCompleted2)
								{
									m_provider.MergedTapiWrapper.SetForwarding(Elmerio.OptiClient.HiPath.TapiWrapper.ForwardMode.Unconditional, false, objInfo.Destination);
									m_bFinished3 = true;
									break;
								}
								else
								{
									m_forwardUnavail = forward2;
									return;
								}
							}
						}
					}
					// bNoMatch becomes true once an entry with the event's mode Id and destination
					// is found.
					bool bNoMatch = false;
					
					// Applies the event's state to the matching entry. Every other non-unavail
					// entry is unchecked, whether the event switches on or off.
					foreach (Command command3 in base.Items)
					{
						HfaForward forward3 = (HfaForward)command3;
						if (forward3.Mode == param.Id && forward3.Destination == objInfo.Destination)
						{
							bNoMatch = true;
							if (forward3.Mode.ToLowerInvariant() != "unavail")
							{
								forward3.SetCheckedTo(objInfo.Checked);
							}
						}
						else
						{
							// With an OpenScape_Office PBX, an extern-unconditional event leaves
							// intern-unconditional entries untouched, and the reverse. The
							// continue moves on to the next entry, while break only leaves the
							// switch.
							if (m_provider.PbxType == Siemens.OptiClient.PhoneProviderUtils.Param.Pbx.Connection.PbxTypes.OpenScape_Office)
							{
								switch (objInfo.ForwardMode)
								{
									case Elmerio.OptiClient.HiPath.TapiWrapper.ForwardMode.UnconditionalExtern:
										{
											HfaForwardMode param2;
											param2 = GetForwardMode(forward3.Mode);
											if (param2 != null && param2.TapiForwardMode == Elmerio.OptiClient.HiPath.TapiWrapper.ForwardMode.UnconditionalIntern)
											{
												continue;
											}
											break;
										}
									case Elmerio.OptiClient.HiPath.TapiWrapper.ForwardMode.UnconditionalIntern:
										{
											HfaForwardMode param2;
											param2 = GetForwardMode(forward3.Mode);
											if (param2 != null && param2.TapiForwardMode == Elmerio.OptiClient.HiPath.TapiWrapper.ForwardMode.UnconditionalExtern)
											{
												continue;
											}
											break;
										}
								}
							}
							if (forward3.Mode.ToLowerInvariant() != "unavail")
							{
								forward3.SetCheckedTo(false);
							}
						}
					}
					// The PBX reported a forward that has no entry, so one is added with empty
					// user text and set enabled and checked, even for an off event. Example:
					// Unconditional on to 4711 adds an Unconditional/4711 parameter and a checked
					// entry.
					if (!bNoMatch)
					{
						HfaForward forward = AddForward(param.Id, objInfo.Destination, "");
						forward.SetEnabledTo(true);
						forward.SetCheckedTo(true);
					}
					break;
			}
		}

		/// <summary>
		/// Receives notification that a forward has changed.
		/// When there are no forward modes to register the forward change, the
		/// forward is enqueued for a future processing.
		/// </summary>
		/// <param name="objInfo">Forward change information.</param>
		internal void TapiWrapper_ForwardChanged(ForwardChangedInfo objInfo)
		{
			// Events are held back until a connect call has built the modes.
			if (m_bConnectedToHp4000==false && m_bConnectedToHp3000==false)
			{
				T.W("Forward enqueued for future processing because the available forward rules were not added yet.");
				// The queue is static, so all instances share it. LoadForwardings and repeated
				// connect calls drain it.
				m_forwardChangeQueueSync.Enqueue(objInfo);
				return;
			}
			ProcessForwardChanged(objInfo);
		}

		/// <summary>
		/// Trace helpers: E marks entering and L leaving a method. TW writes to the HPDSF trace
		/// category without checking Trace.Active itself.
		/// </summary>
		private void TWE      (string sText                    )                           {TW (sText + " (E)"             );}
		private void TWE      (string sText, string sText2     )                           {TW (sText + " (E) - " + sText2 );}
		private void TWL      (string sText                    )                           {TW (sText + " (L)"             );}
		private void TWL      (string sText, string sText2     )                           {TW (sText + " (L) - " + sText2 );}
		private void TW       (string sText                    )                           {Trace.WriteLine (sText, "HPDSF");}
	}
}
