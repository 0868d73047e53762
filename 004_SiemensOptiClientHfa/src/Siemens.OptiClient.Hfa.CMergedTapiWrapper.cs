/*
 * Connects the HFA provider to a TAPI wrapper object held in m_wrapperMain and tracks that
 * connection's state. Commands from the provider first pass IsWrapperReady, which requires a
 * wrapper object and the InService state, then call the wrapper and turn its integer result into a
 * bool or int. Notifications from the wrapper arrive in the Wrapper_ handlers, which log them and
 * enqueue matching info objects on the provider's received queue; the internal Do overrides handle
 * the features reply, in-service and line-closed cases. SetState writes m_eState, updates the
 * "tapi" info item and raises the Connected, Disconnected, StateChanged, FeaturesReply and
 * MicrophoneMuteChanged events. After a line close, a background thread watches m_bKeepAlive and
 * the Evrovik status and keeps calling Start until it succeeds or keep-alive is cleared.
 */
namespace Siemens.OptiClient.Hfa
{
	using System;
	using System.Windows.Forms;
	using System.Threading;
	using Elmerio.OptiClient.HiPath.TapiWrapper;
	using Siemens.OptiClient.PhoneProviderUtils;
	using Elmerio.MelvaLix;
	using Siemens.OptiClient.Common;
	using ComponentInfo = Siemens.OptiClient.Common.ComponentInfo;
	using String = System.String;
	using Siemens.Runtime;
	using Siemens.Diagnostics;

	public partial class CMergedTapiWrapper : CMergedWrapper
	{
		/// <summary>
		/// These localized strings are static readonly, so each is looked up once when the type is
		/// initialized; the Text and Solution pairs are what SetState stores and shows in the
		/// "tapi" info item.
		/// </summary>
		private static readonly string l_sNotStartedText = Lng.GetString("MergedTapiWrapper", "stateNotStarted.Text", "Nicht gestartet");

		/// <summary>
		/// Start uses this pair when m_wrapperMain is null.
		/// </summary>
		private static readonly string l_sErrorNoObjectFromDllText = Lng.GetString("MergedTapiWrapper", "stateNoObjectFromDll", "Die TAPI-Komponente (TapiWrapper.DLL) konnte nicht erstellt werden.");
		private static readonly string l_sErrorNoObjectFromDllSolution = Lng.GetString("MergedTapiWrapper", "stateNoObjectFromDllSolution", "Überprüfen Sie die COM-Registrierung der Datei 'TapiWrapper.dll'.");

		/// <summary>
		/// Start uses this pair when StartWrapper returns -1.
		/// </summary>
		private static readonly string l_sErrorTspNotFoundText = Lng.GetString("MergedTapiWrapper", "stateTspNotFound", "Der Tapi-Service-Provider konnte nicht gefunden werden.");
		private static readonly string l_sErrorTspNotFoundSolution = Lng.GetString("MergedTapiWrapper", "stateTspNotFoundSolution50", "Überprüfen Sie die Konfiguration der Telefon- und Modemoptionen oder starten Sie den PC einmal neu.");

		/// <summary>
		/// SetState falls back to this pair when PbxTypeNotSpecified arrives with an empty text.
		/// </summary>
		private static readonly string l_sErrorPbxTypeNotSpecifiedText = Lng.GetString("MergedTapiWrapper", "statePbxTypeNotSpecified.Text", "Der Typ des Kommunikationssystems konnte nicht ermittelt werden oder wurde nicht angegeben.");
		private static readonly string l_sErrorPbxTypeNotSpecifiedSolution = Lng.GetString("MergedTapiWrapper", "statePbxTypeNotSpecifiedSolution", "Geben Sie in der Konfiguration den Typ des Kommunikationssystems an.");

		/// <summary>
		/// SetState falls back to this pair when NoMainWrapper arrives with an empty text.
		/// </summary>
		private static readonly string l_sErrorNoMainWrapperText = Lng.GetString("MergedTapiWrapper", "stateNoMainWrapper", "Die TAPI-Komponente (TapiWrapper.DLL) konnte nicht erstellt werden.");
		private static readonly string l_sErrorNoMainWrapperSolution = Lng.GetString("MergedTapiWrapper", "stateNoMainWrapperSolution", "Überprüfen Sie die COM-Registrierung der Datei 'TapiWrapper.dll'.");

		public enum DeviceButtons { Speaker = 1 }

		/// <summary>
		/// These hold the text and solution last passed to SetState, stored before any default text
		/// is filled in, so they can be empty; the KeepAlive setter passes them back to SetState.
		/// </summary>
		string m_sText = "";
		string m_sSolution = "";
		/// <summary>
		/// Every command and query goes through this object; null means no wrapper object is
		/// available, and IsWrapperReady then rejects all calls.
		/// </summary>
		private IWrapper m_wrapperMain = null;
		private WrapperHp3000Class m_wrapperHp3000 = null;
		private WrapperHp4000Class m_wrapperHp4000 = null;
		/// <summary>
		/// The restart thread started by DoLineClosed after a line close.
		/// </summary>
		private System.Threading.Thread m_threadRestart = null;
		/// <summary>
		/// Volatile because the Restart background thread reads this flag in its wait loops while
		/// Stopp, KeepAlive and SetState write it on other threads; clearing it ends those loops
		/// within one sleep step.
		/// </summary>
		volatile bool m_bKeepAlive = false;
		/// <summary>
		/// Until the first SetState this holds the default (zero) value of States, which is what
		/// the constructor reports.
		/// </summary>
		States m_eState;
		/// <summary>
		/// Set through SetCtiHeadset; DoFeaturesReply uses it as a second reason to report a
		/// headset to the wrapper.
		/// </summary>
		bool m_bCtiHeadsetAvailable = false;
		/// <summary>
		/// Set when Stopp is called before the wrapper has started; SetState checks it on reaching
		/// InService and runs Stopp at that point.
		/// </summary>
		bool m_bStoppMe = false;

		public delegate void OnMicrophoneMuteChanged(bool bMuted);
		public event OnMicrophoneMuteChanged MicrophoneMuteChanged = null;
		public delegate void OnCheckedChanged(FeatureId f, bool Checked);
		public delegate void OnEnabledChanged(FeatureId f, bool bEnabled);
		public override event System.EventHandler Completed = null;

		public override event OnConnected Connected = null;
		public override event OnDisconnected Disconnected = null;
		public override event OnFeaturesReply FeaturesReply = null;

		public delegate void OnPickupGroupChanged(bool bAvailable);
		public override event System.EventHandler StateChanged = null;
		
		/// <summary>
		/// Registers the "tapi" info item as Ok straight away, showing the initial state name.
		/// </summary>
		public CMergedTapiWrapper(HfaProvider provider) : base(provider)
		{
			m_provider.InfoItems.Add("tapi", ComponentInfo.ComponentStates.Ok, "Status:" + m_eState.ToString());
		}

		/// <summary>
		/// Starts the wrapper for the configured TAPI phone id. A result of 0 sets state Started
		/// and returns true; that is not InService, so IsWrapperReady still rejects commands until
		/// the in-service notification arrives. Any other result sets m_eMyState to Stopped and
		/// maps the code to a state: -1 TspNotFound, -2 TspNotInitialised, and everything else
		/// UnknownError with the code appended. For example, r = -7 reaches the default case and
		/// gives the text l_sErrorUnknownText + " (-7)".
		/// </summary>
		private bool Start()
		{
			if (m_wrapperMain == null)
			{
				if (Trace.Active)
				   TW("Start - Error: no wrapper-object from Dll available");
				SetState(States.NoObjectFromDll, l_sErrorNoObjectFromDllText, l_sErrorNoObjectFromDllSolution);
				return false;
			}

			if (Trace.Active)
				TW("Start: Calling StartWrapper - TapiPhoneId = " + m_provider.Parameters.HfaDevice.TapiPhoneId.ToString());
			int r = m_wrapperMain.StartWrapper(1, 0 /* 0 = Warte bis InService true */, (short)m_provider.Parameters.HfaDevice.TapiPhoneId);
			if (r == 0)
			{
				if (Trace.Active)
					TW("StartWrapper successfull");
				// The empty text makes SetState fill in "Status: Started".
				SetState(States.Started, "", "");
				m_eMyState = MyStates.Started;
				return true;
			}
			
			m_eMyState = MyStates.Stopped;
			switch (r)
			{
				case 0:
					return true;
				case -1:
					if (Trace.Active)
						TW("StartWrapper returned -1 (TSP not found)");
					SetState(States.TspNotFound, l_sErrorTspNotFoundText, l_sErrorTspNotFoundSolution);
					return false;
				case -2:
					if (Trace.Active)
						TW("StartWrapper returned -2 (TSP could not be initialised)");
					SetState(States.TspNotInitialised, l_sErrorTspNotInitialisedText, l_sErrorTspNotInitialisedSolution);
					return false;
				case -3:
					// Codes -3 to -5 are reported through DoDevelopmentRequest, and the user only
					// sees the generic unknown-error text with the code.
					Failure.DoDevelopmentRequest("StartWrapper returned -3 (unknown or invalid PhoneId)");
					SetState(States.UnknownError, l_sErrorUnknownText + " (-3)", "");
					return false;
				case -4:
					Failure.DoDevelopmentRequest("StartWrapper returned -4 (the window handle can not be created)");
					SetState(States.UnknownError, l_sErrorUnknownText + " (-4)", "");
					return false;
				case -5:
					Failure.DoDevelopmentRequest("StartWrapper returned -5 (timeout when waiting for connect to pbx)");
					SetState(States.UnknownError, l_sErrorUnknownText + " (-5)", "");
					return false;
				default:
					Failure.DoFailure("unknown result of StartWrapper - Result = " + r.ToString(), "");
					SetState(States.UnknownError, l_sErrorUnknownText + " (" + r.ToString() + ")", "");
					return false;
			}
		}

		/// <summary>
		/// Clears keep-alive first so a running Restart thread and DoLineClosed stop trying to
		/// bring the wrapper back. If the wrapper is not in MyStates.Started, the stop is deferred
		/// through m_bStoppMe. Otherwise m_eMyState is Stopping while the connection service is
		/// told and Free runs, so any SetState call in that window records the info item as Ok
		/// rather than Error.
		/// </summary>
		public override void Stopp()
		{
			m_bKeepAlive = false;
			if (m_eMyState != MyStates.Started)
			{
				m_bStoppMe = true;
				return;
			}
			m_eMyState = MyStates.Stopping;
			m_provider.HFAConnectionService.DoMergedTapiWrapperDisconnected();
			Free();
			m_eMyState = MyStates.Stopped;
		}

		public override bool SendDtmf(int iTapiId, string sDigits)
		{
			if (!IsWrapperReady("SendDtmf"))
				return false;

			if (Trace.Active)
				TW("SendDtmf -> m_wrapperMain.Nachwahl - start - TapiId = " + iTapiId.ToString() + " - Digits = '" + sDigits + "'");
			// The wrapper returns 0 on success; any other value is reported as a failed DTMF send.
			if (0 == m_wrapperMain.Nachwahl(iTapiId, sDigits))
			{
				if (Trace.Active)
					TW("SendDtmf -> m_wrapperMain.Nachwahl - done");
				return true;
			}
			else
			{
				if (Trace.Active)
					TW("SendDtmf -> m_wrapperMain.Nachwahl - failed");
			}
			return false;
		}

		/// <summary>
		/// Returns 0 when the wrapper is not ready; the call id is passed to the wrapper as uint
		/// and the result is cast back to int.
		/// </summary>
		public int GetConferenceParent(int iCallId)
		{
			if (!IsWrapperReady("GetConferenceParent"))
				return 0;
			return (int)m_wrapperMain.GetConferenceParent((uint)iCallId);
		}

		public bool IsPickupGroupEnabled()
		{
			if (!IsWrapperReady("IsPickupGroupEnabled"))
				return false;

			if (Trace.Active)
				TW("IsPickupGroupEnabled -> m_wrapperMain.IsAnrufuebernahmeAvail");
			// For availability queries like this one, any nonzero result means true.
			if (m_wrapperMain.IsAnrufuebernahmeAvail() != 0)
				return true;

			return false;
		}

		public bool IsMsgWaitingOn()
		{
			if (!IsWrapperReady("IsMsgWaitingOn"))
				return false;

			if (Trace.Active)
				TW("IsMsgWaitingOn -> m_wrapperMain.IsMsgWaitingOn");
			if (m_wrapperMain.IsMsgWaitingOn() != 0)
				return true;

			return false;
		}

		public bool GetParkPositions()
		{
			if (!IsWrapperReady("GetParkPositions"))
				return false;

			if (Trace.Active)
				TW("GetParkPositions -> m_wrapperMain.GetParkPositions()");
			// Here, unlike the availability queries, 0 means success.
			return m_wrapperMain.GetParkPositions() == 0;
		}

		public bool PickupDirect(string adr)
		{
			if (!IsWrapperReady("PickupDirect"))
				return false;

			if (Trace.Active)
				TW("PickupDirect -> m_wrapperMain.AnrufuebernahmeGezielt - Adr = '" + adr + "'");
			if (m_wrapperMain.AnrufuebernahmeGezielt(adr) == 0)
				return true;
			return false;
		}

		public bool PickupGroup()
		{
			if (!IsWrapperReady("PickupGroup"))
				return false;

			if (Trace.Active)
				TW("PickupGroup -> m_wrapperMain.AnrufuebernahmeGruppe");
			if (m_wrapperMain.AnrufuebernahmeGruppe() == 0)
				return true;
			return false;
		}

		public bool MwiAccess()
		{
			if (!IsWrapperReady("MwiAccess"))
				return false;

			if (Trace.Active)
				TW("mwiAccess -> m_wrapperMain.InfoEmpfangeneAbfragen");
			if (m_wrapperMain.InfoEmpfangeneAbfragen() == 0)
				return true;
			return false;
		}

		/// <summary>
		/// Does not call the wrapper directly; the request is put on the provider's send queue as a
		/// SetTapiFunctionInfo. It returns true once the ready check passes, even when m_provider
		/// is null and nothing is queued.
		/// </summary>
		internal override bool SetFunctions(int iTapiCallId, Siemens.OptiClient.Hfa.Connection.TapiCallFunctions efTapiCallFunctions, string sParam)
		{
			if (!IsWrapperReady("SetFunctions"))
				return false;

			if (Trace.Active)
				TW("SetFunctions - TapiCallId = " + iTapiCallId.ToString() + " - TapiCallFunctions = " + efTapiCallFunctions.ToString() + " - Param = '" + sParam + "'");
			if (m_provider != null)
				m_provider.QueueSendEnque(new SetTapiFunctionInfo(iTapiCallId, efTapiCallFunctions, sParam));
			return true;
		}

		/// <summary>
		/// The direct form: it calls the wrapper at once and returns true without looking at the
		/// wrapper's result.
		/// </summary>
		public override bool SetFunction(int iTapiCallId, Siemens.OptiClient.Hfa.Connection.TapiCallFunctions efTapiCallFunctions, string sParam)
		{
			if (!IsWrapperReady("SetFunction"))
				return false;

			if (Trace.Active)
				TW("SetFunction - TapiCallId = " + iTapiCallId.ToString() + " - TapiCallFunctions = '" + efTapiCallFunctions.ToString() + "' - Param = '" + sParam + "'");
			m_wrapperMain.SetFunction(iTapiCallId, (int)efTapiCallFunctions, sParam);
			return true;
		}

		public override int GetFunctions(int iTapiId)
		{
			if (!IsWrapperReady("GetFunctions"))
				return 0;

			// The result is logged as hex padded to at least two digits, for example 10 becomes
			// "0x0A".
			int iResult = m_wrapperMain.GetFunctions(iTapiId);
			if (Trace.Active)
				TW("GetFunctions - TapiId = " + iTapiId.ToString() + " - Return = 0x" + String.Format("{0:X2}", iResult));
			return iResult;
		}

		public override bool FunctionCheck(FeatureId eFeature, string sParam)
		{
			if (!IsWrapperReady("FunctionCheck"))
				return false;

			if (Trace.Active)
				TW("FunctionCheck (=ChangeTo(1)) start - Feature = " + eFeature.ToString() + " - Param = '" + sParam + "'");
			// 1 sets the feature checked; FunctionUncheck passes 0. Both return true whatever the
			// wrapper does.
			m_wrapperMain.ChangeCheckedTo(eFeature, 1, sParam);

			if (Trace.Active)
				TW("FunctionCheck done - Feature = " + eFeature.ToString());
			return true;
		}

		public override bool FunctionUncheck(FeatureId eFeature, string sParam)
		{
			if (!IsWrapperReady("FunctionUncheck"))
				return false;

			if (Trace.Active)
				TW("FunctionUncheck (=ChangeTo(0)) start - Feature = " + eFeature.ToString() + " - Param = '" + sParam + "'");
			m_wrapperMain.ChangeCheckedTo(eFeature, 0, sParam);

			if (Trace.Active)
				TW("FunctionUncheck done - Feature = " + eFeature.ToString());
			return true;
		}

		public bool SetForwarding(ForwardMode eForwardMode, bool bActivate, string sDestination)
		{
			if (!IsWrapperReady("SetForwarding"))
				return false;

			if (Trace.Active)
				TW("SetForwarding start - ForwardMode = " + eForwardMode.ToString() + " - Activate = " + bActivate.ToString() + " - Destination = '" + sDestination + "'");
			// The destination is sent only when activating; deactivating always sends an empty
			// string.
			m_wrapperMain.Anrufumleitung(eForwardMode, bActivate ? 1 : 0, bActivate ? sDestination : "");
			if (Trace.Active)
				TW("SetForwarding done - ForwardMode = " + eForwardMode.ToString() + " - Activate = " + bActivate.ToString() + " - Destination = '" + sDestination + "'");
			return true;
		}

		public override void CallCreate(string sNumber)
		{
			// Traced before the ready check, so rejected dial attempts also appear in the log.
			if (Trace.Active)
				TW("CallCreate - Number = '" + sNumber + "'");
			if (!IsWrapperReady("CallCreate"))
				return;
			m_wrapperMain.Dial(sNumber);
		}

		public bool CallUnpark(int iParkPos)
		{
			if (!IsWrapperReady("CallUnpark"))
				return false;

			// Unlike most commands here, success is a result of 1; the park position goes to the
			// wrapper as a decimal string.
			return m_wrapperMain.UnParken(iParkPos.ToString()) == 1;
		}

		// This method checks
		//  - if the wrapper-object from dll exists
		//  - if the wrapper is ready for commands
		private bool IsWrapperReady(string sInfo)
		{
			if (m_wrapperMain == null)
			{
				if (Trace.Active)
					TW(sInfo + " - Error: no wrapper-object from Dll available");
				return false;
			}

			// Connected means m_eState is InService, so the Started state set by Start is not
			// enough.
			if (!IsConnected)
			{
				if (Trace.Active)
					TW(sInfo + " - Error: wrapper is not ready for commands");
				return false;
			}
			
			return true;
		}
		/// <summary>
		/// Writes under the "TAPIW" category; callers test Trace.Active first so the string
		/// building is skipped when tracing is off.
		/// </summary>
		private static void TW(string sText)
		{
			Trace.WriteLine(sText, "TAPIW");
		}

		/// <summary>
		/// Each Wrapper_ handler follows this pattern: log the notification, then enqueue an info
		/// object on the provider's received queue; nothing is queued when m_provider is null.
		/// </summary>
		public void Wrapper_CallCreated(int iTapiId, int iTapiOrigin)
		{
			if (Trace.Active)
				TW("Dll_CallCreated - TapiId = " + iTapiId.ToString() + " - TapiOrigin = " + iTapiOrigin.ToString());
			if (m_provider != null)
				m_provider.QueueReceivedEnque(new CallCreatedInfo(iTapiId, iTapiOrigin));
		}

		public void Wrapper_CallStateChanged(int iTapiId, int iState, int iTapiOrigin)
		{
			if (Trace.Active)
				TW("Dll_CallStateChanged - TapiId = " + iTapiId.ToString() + " - State = " + iState.ToString() + " - TapiOrigin = " + iTapiOrigin.ToString());
			if (m_provider != null)
				m_provider.QueueReceivedEnque(new CallStateChangedInfo(iTapiId, iState, iTapiOrigin));
		}

		/// <summary>
		/// Converts the number to international form for display. If the provider is missing or the
		/// conversion throws, sDisplay stays the raw number, and the raw number is always queued
		/// alongside it.
		/// </summary>
		public void Wrapper_CallTextChanged(int iTapiId, string sText, string sNumber)
		{
			if (Trace.Active)
				TW("Dll_CallTextChanged - Id = " + iTapiId.ToString() + " - Text = '" + sText + "' - sNumber = '" + sNumber + "'");

			// vergleiche auch CHfaProvider.OnCallInfoChanged2
			string sDisplay = sNumber;
			if (m_provider == null)
			{
				Failure.DoFailure("MergedTapiWrapper was not initialized with the provider", sNumber);
			}
			else
			{
				try
				{
					sDisplay = E164Convert.ToInternational(sNumber, m_provider.DialupParam);
					if (Trace.Active)
						TW("E164-Convert - '" + sNumber + "' was converted to '" + sDisplay + "'");
				}
				catch (Exception ex) // Danger, Parsing the numbers might confuse, so catch all ...
				{
					Failure.DoException(ex, "");
				}
			}
			// Checked again because the null-provider branch above only reports the failure and
			// does not return.
			if (m_provider != null)
				m_provider.QueueReceivedEnque(new CallTextChangedInfo(iTapiId, sText, sNumber, sDisplay));
		}

		public void Wrapper_CallDeleted(int iTapiId)
		{
			if (Trace.Active)
				TW("Dll_CallDeleted - TapiId = " + iTapiId.ToString());
			if (m_provider != null)
				m_provider.QueueReceivedEnque(new CallDeletedInfo(iTapiId));
		}

		private void Wrapper_CallOrigin(int iTapiCallId, int iOrigin)
		{
			if (Trace.Active)
				TW("Dll_CallOrigin - TapiCallId = " + iTapiCallId.ToString() + " - Origin = " + iOrigin.ToString());
			if (m_provider != null)
				m_provider.QueueReceivedEnque(new CallOriginInfo(iTapiCallId, iOrigin));
		}

		private void Wrapper_CallDevspecific(int iTapiId, int iParam1, int iParam2, int iParam3)
		{
			if (Trace.Active)
				TW("Dll_CallDevspecific - TapiId = " + iTapiId.ToString());
			if (m_provider != null)
				m_provider.QueueReceivedEnque(new CallDevspecificInfo(iTapiId, iParam1, iParam2, iParam3));
		}

	  // Feature-Callbacks
		public void Wrapper_CheckedChanged(FeatureId eFeatureId, int bChecked)
		{
			if (Trace.Active)
				TW("Dll_CheckedChanged - FeatureId = " + eFeatureId.ToString() + " - Checked = " + (!(bChecked == 0)).ToString());
			if (m_provider != null)
				m_provider.QueueReceivedEnque(new TapiFeatureCheckedChangedInfo(eFeatureId, !(bChecked == 0)));
		}

		public void Wrapper_EnabledChanged(FeatureId eFeatureId, int bEnabled)
		{
			if (Trace.Active)
				TW("Dll_EnabledChanged - FeatureId = " + eFeatureId.ToString() + " - Enabled = " + (!(bEnabled == 0)).ToString());
			if (m_provider != null)
				m_provider.QueueReceivedEnque(new TapiFeatureEnabledChangedInfo(eFeatureId, !(bEnabled == 0)));
		}

		/// <summary>
		/// A reply with Avail = 0 is ignored. Otherwise Completed is raised right away with a null
		/// sender, and only after that is the reply queued for DoFeaturesReply.
		/// </summary>
		public void Wrapper_FeaturesReply(sbyte Avail)
		{
			if (Trace.Active)
				TW("Dll_FeaturesReply - Avail = " + Avail.ToString());
			if (Avail != 0)
			{
				if (this.Completed != null)
					this.Completed.Invoke(null, EventArgs.Empty);
				if (m_provider != null)
					m_provider.QueueReceivedEnque(new TapiFeaturesReplyInfo());
			}
		}

		/// <summary>
		/// Reports a headset to the wrapper when the active audio controller has one, or else when
		/// a CTI headset was set; this method only ever sends 1. An exception in the audio part is
		/// logged, and FeaturesReply(true) is still raised afterwards.
		/// </summary>
		internal override void DoFeaturesReply()
		{
			try
			{
				if (m_provider.SoundService.AudioManager.ActiveSchema != null
					&& m_provider.SoundService.AudioManager.ActiveSchema.Controller != null
					&& m_provider.SoundService.AudioManager.ActiveSchema.Controller.HeadsetAvailable)
				{
					m_wrapperMain.SetHeadsetAvail(1);
				}
				else if (m_bCtiHeadsetAvailable)
				{
					m_wrapperMain.SetHeadsetAvail(1);
				}
				if (m_provider.SoundService.AudioManager.ActiveSchema != null)
					m_provider.SoundService.AudioManager.ActiveSchema.Controller.RefreshStatus();
			}
			catch (Exception ex)
			{
				Failure.DoException(ex);
			}

			if (this.FeaturesReply != null)
				this.FeaturesReply.Invoke(true);
		}

		private void Wrapper_AnrufuebernahmeGruppe(sbyte Aktiviert)
		{
			if (Trace.Active)
				TW("Dll_AnrufuebernahmeGruppe - Avail = " + Aktiviert.ToString());
			if (m_provider != null)
				m_provider.QueueReceivedEnque(new GroupPickupChangedInfo(!(Aktiviert == 0)));
		}

		// Debug-Callback
		private void Wrapper_DebugText(int iTyp, string sText)
		{
			// The type code only selects a label for the trace line; codes outside 0 to 5 are
			// labelled "Unknown".
			string sType;
			switch (iTyp)
			{
				case 0:
					sType = "Line"; break;
				case 1:
					sType = "PhoneEvent"; break;
				case 2:
					sType = "TapiError"; break;
				case 3:
					sType = "TapiLog"; break;
				case 4:
					sType = "FastKey"; break;
				case 5:
					sType = "Else"; break;
				default:
					sType = "Unknown"; break;
			}
			if (Trace.Active)
				TW("Dll_DebugText_" + sType + " - Text = " + sText);
		}

		private void Wrapper_InService(sbyte byteInService)
		{
			if (Trace.Active)
				TW("Dll_InService - InService = " + byteInService.ToString());
			if (m_provider != null)
				m_provider.QueueReceivedEnque(new TapiInServiceInfo(1 == byteInService));
		}

		internal override void DoInService(bool bInService)
		{
			// Only the true case changes state; false leaves the state as it is.
			if (bInService)
			{ 
				SetState(States.InService, l_sInServiceText, "");
			}
		}

		private void Wrapper_LineClosed()
		{
			if (Trace.Active)
				TW("Dll_LineClosed");
			if (m_provider != null)
				m_provider.QueueReceivedEnque(new TapiLineClosedInfo());
		}

		// This function is also called, when the softphone would like to refresh features, e.g. after CallDevSpecific
		internal override void DoLineClosed()
		{
			// The wrapper is stopped before anything else. If the state is still Started, the
			// wrapper never reached InService, so the close is reported as LoginRejected and no
			// restart follows. Otherwise a restart needs keep-alive, a wrapper object and an
			// Evrovik logon with or without damage.
			if (m_wrapperMain != null)
				m_wrapperMain.Stop();

			if (State == States.Started)
			{
				if (Trace.Active)
					TW("Restart-Thread not started, because State = Started");
				SetState(States.LoginRejected, l_sErrorLoginRejectedText, l_sErrorLoginRejectedSolution);
				return;
			}

			if (!m_bKeepAlive)
			{
				if (Trace.Active)
					TW("Restart-Thread not started, because m_bKeepAlive = false");
				return;
			}

			if (m_wrapperMain == null)
			{
				if (Trace.Active)
					TW("Restart-Thread not started, because Main-Wrapper is null");
				return;
			}
			EvrovikClient.CommunicationState my_state = m_provider.EvrovikStatus;
			if (my_state == EvrovikClient.CommunicationState.LoggedOnAsOptiAgent || my_state == EvrovikClient.CommunicationState.LoggedOnAsOptiAgentWithDamage)
			{
				if (Trace.Active)
					TW("Starting Restart-Thread");
				// Setting Started makes IsConnected false, so commands are refused during the
				// restart; a further line close before InService returns then falls into the
				// LoginRejected branch above instead of starting a second thread.
				SetState(States.Started, l_sErrorLineCloseReceivedText, l_sErrorLineCloseReceivedSolution);
				m_threadRestart = new Thread(Restart);
				m_threadRestart.Name = "TapiWrapper-Restarter";
				// A background thread, so it does not keep the process running.
				m_threadRestart.IsBackground = true;
				m_threadRestart.Start();
			}
			else if (Trace.Active)
			{
				TW("Restart-Thread not started, because Evrovik State is " + m_provider.EvrovikStatus.ToString());
			}
		}

		private void Wrapper_ParkPositions(int iParkPositions)
		{
			if (Trace.Active)
				TW("Dll_ParkPositions - ParkPositions = " + iParkPositions.ToString());
			if (m_provider != null)
				m_provider.QueueReceivedEnque(new ParkPositionsInfo(iParkPositions));
		}

		private void Wrapper_ErgebnisVonParken(short iParkPos)
		{
			if (Trace.Active)
				TW("Dll_ErgebnisVonParken - Parkpos = " + iParkPos.ToString());
			if (m_provider != null)
				m_provider.QueueReceivedEnque(new ParkResultInfo(iParkPos));
		}

		private void Wrapper_ErgebnisVonEntparken(short Erfolg)
		{
			// This result is only logged and nothing is queued.
			if (Trace.Active)
				TW("Dll_ErgebnisVonEntParken - = " + Erfolg.ToString());
		}

		private void Wrapper_Anrufumleitung(ForwardMode FwMode, sbyte Aktiv, string ForwardDestination)
		{
			if (Trace.Active)
				TW("Dll_Anrufumleitung - FwMode = " + FwMode.ToString() + " - Aktiv = " + Aktiv.ToString() + " - ForwardDestination = '" + ForwardDestination + "'");
			if (m_provider != null)
				m_provider.QueueReceivedEnque(new ForwardChangedInfo(FwMode, !(Aktiv == 0), ForwardDestination));
		}

		private void Wrapper_MsgWaiting(sbyte Aktiv)
		{
			if (Trace.Active)
				TW("Dll_MsgWaiting - Aktiv = " + Aktiv.ToString());
			if (m_provider != null)
				m_provider.QueueReceivedEnque(new MwiChangedInfo(!(Aktiv == 0)));
		}

		// This method is called when TAPI has lost his connection
		// The method checks if the connection to Optipoint is present
		//  - in this case TAPI will be restarted
		private void Restart()
		{
			try
			{
				if (Trace.Active)
					TW("Restart-Thread started, waiting 5 seconds");

				// wait some time, until ProviderForm restarted the connection
				for (int i = 0; m_wrapperMain != null && i < 50 && m_bKeepAlive; i++)
					Thread.Sleep(100);

				if (!m_bKeepAlive)
				{
					if (Trace.Active)
						TW("TapiWrapper not restarted, because of KeepAlive = false");
					return;
				}

				if (m_wrapperMain == null)
				{
					if (Trace.Active)
						TW("TapiWrapper not restarted, because of null object");
					return;
				}

				// check Evrovik State
				EvrovikClient.CommunicationState eEvrovikState = m_provider.EvrovikStatus;
				if (Trace.Active)
					TW("Restart-Thread Evrovik State is " + eEvrovikState.ToString());
				switch (eEvrovikState)
				{
					case EvrovikClient.CommunicationState.LoggedOnAsOptiAgent:
						// in this case we should try to restart the wrapper
						break;
					// With damage, this polls up to 40 × 250 ms = 10 s for a clean logon, and then
					// goes on to the retry loop whatever the result; the break inside only leaves
					// this for loop.
					case EvrovikClient.CommunicationState.LoggedOnAsOptiAgentWithDamage:
						for (int i = 0; i < 40 && m_bKeepAlive; i++)
						{
							Thread.Sleep(250);
							EvrovikClient.CommunicationState eState = m_provider.EvrovikStatus;
							if (eState == EvrovikClient.CommunicationState.LoggedOnAsOptiAgent)
							{
								if (Trace.Active)
									TW("Restart-Thread Evrovik State is now " + eState.ToString());
								break;	// restart the wrapper
							}
						}
						break;
					// Any other Evrovik state ends the thread without a restart.
					default:
						if (Trace.Active)
							TW("TapiWrapper will not restarted, because Evrovik State is " + eEvrovikState.ToString());
						return;
				}

				// Each pass tries a start only while Evrovik reports LoggedOnAsOptiAgent. The
				// thread ends only when Start succeeds or KeepAlive is cleared, so restarts
				// continue for as long as the wrapper is kept alive.
				while (m_bKeepAlive)	// if wrapper can not be restarted, the start is retried
				{
					eEvrovikState = m_provider.EvrovikStatus;
					TW("TapiWrapper (loop start) Evrovik State is " + eEvrovikState.ToString());
					if (eEvrovikState == EvrovikClient.CommunicationState.LoggedOnAsOptiAgent)
					{
						if (Trace.Active)
							TW("Restarting TapiWrapper");
						// Starting makes SetState record any state change during the attempt as Ok
						// rather than Error; Start itself then sets Started or Stopped.
						m_eMyState = MyStates.Starting;
						if (Start())
							break;
					}
					else
					{
						TW("TapiWrapper (loop start) will not restarted, because Evrovik State is " + eEvrovikState.ToString());
					}

					// Between attempts this waits up to 120 × 250 ms = 30 s, cut short as soon as
					// Evrovik reports LoggedOnAsOptiAgent or keep-alive is cleared.
					for (int i = 0; i < 120 && m_bKeepAlive; i++)
					{
						Thread.Sleep(250);
						EvrovikClient.CommunicationState eState = m_provider.EvrovikStatus;
						if (eState == EvrovikClient.CommunicationState.LoggedOnAsOptiAgent)
						{
							if (Trace.Active)
								TW("Restart-Thread (loop) Evrovik State is now " + eState.ToString());
							break;
						}
					}

					// This check only logs; the next pass reads the status again before deciding
					// whether to start.
					if (m_bKeepAlive)
					{
						eEvrovikState = m_provider.EvrovikStatus;
						if (eEvrovikState != EvrovikClient.CommunicationState.LoggedOnAsOptiAgent)
						{
							if (Trace.Active)
								TW("TapiWrapper (loop) will not restarted, because Evrovik State is " + eEvrovikState.ToString());
						}
						else if (Trace.Active)
						{
							TW("Restart-Thread (loop) Evrovik State is " + eEvrovikState.ToString());
						}
					}
					else
					{
						if (Trace.Active)
							TW("Restart-Thread (loop) KeepAlive = false -> Thread end");
						return;
					}
				}
			}
			catch (ThreadAbortException)
			{ }
			catch (Exception ex)
			{
				Failure.DoException(ex);
			}
		}

		/// <summary>
		/// Only stores the flag; it takes effect at the next DoFeaturesReply.
		/// </summary>
		internal void SetCtiHeadset(bool bCtiHeadsetAvailable)
		{
			m_bCtiHeadsetAvailable = bCtiHeadsetAvailable;

		}

		/// <summary>
		/// Gets the current state.
		/// </summary>
		/// <value>The current state.</value>
		public override States State
		{
			get
			{
				return m_eState;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the wrapper is kept alive.
		/// </summary>
		public bool KeepAlive
		{
			get
			{
				return m_bKeepAlive;
			}
			set
			{
				// SetState gets the current state, so it returns at once; in effect the setter
				// only changes the flag.
				m_bKeepAlive = value;
				SetState(m_eState, m_sText, m_sSolution);
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is connected.
		/// </summary>
		/// <value><c>true</c> if this instance is connected; otherwise, <c>false</c>.</value>
		internal override bool IsConnected
		{
			get
			{
				return m_eState == States.InService;
			}
		}

		/// <summary>
		/// Sets the state.
		/// </summary>
		/// <param name="eState">The state.</param>
		/// <param name="sText">The s text.</param>
		/// <param name="sSolution">The s solution.</param>
		internal void SetState(States eState, string sText, string sSolution)
		{
			// A repeat of the current state is ignored completely, including any new text or
			// solution.
			if (m_eState == eState)
				return;

			m_sText = sText;
			m_sSolution = sSolution;

			// Entering InService raises StateChanged and then Connected. If a stop was deferred,
			// it runs now and features are not read. Otherwise features are requested and
			// keep-alive is switched on, so a later line close can trigger a restart.
			if (eState == States.InService)
			{
				m_eState = eState;
				m_provider.InfoItems.Add("tapi", ComponentInfo.ComponentStates.Ok, CMergedWrapper.l_sInServiceText);
				if (StateChanged != null) StateChanged.Invoke(null, new EventArgs());
				if (Connected != null) Connected.Invoke();

				if (m_bStoppMe)
				{
					Stopp();
					return;
				}

				if (m_wrapperMain != null)
					m_wrapperMain.ReadFeatures();

				m_bKeepAlive = true;

				return;
			}

			// An empty text is replaced by a default. PbxTypeNotSpecified and NoMainWrapper get
			// their own text and solution, UnknownError gets l_sErrorUnknownText + ":
			// UnknownError", and any other state gets, for example, "Status: Started"; the
			// caller's solution is kept for the last two.
			if (sText == null || sText.Length == 0)
			{
				switch (eState)
				{
					// give standard text and solution for known states
					case States.NoMainWrapper:
						sText = l_sErrorNoMainWrapperText;
						sSolution = l_sErrorNoMainWrapperSolution;
						break;
					case States.PbxTypeNotSpecified:
						sText = l_sErrorPbxTypeNotSpecifiedText;
						sSolution = l_sErrorPbxTypeNotSpecifiedSolution;
						break;
					// give generic text and no solution for unknown errors
					case States.UnknownError:
						sText = l_sErrorUnknownText + ": " + eState.ToString();
						break;
					default:
						sText = "Status: " + eState.ToString();
						break;
				}
			}

			// Only leaving InService raises Disconnected, clears the features and reports the
			// microphone as unmuted; a change between two other states raises only StateChanged.
			if (m_eState == States.InService)
			{
				m_eState = eState;
				// During Starting or Stopping the new state is shown as Ok, so expected changes
				// during start or stop do not appear as errors.
				if (m_eMyState == MyStates.Starting || m_eMyState == MyStates.Stopping)
					m_provider.InfoItems.Add("tapi", ComponentInfo.ComponentStates.Ok, sText, sSolution);
				else
					m_provider.InfoItems.Add("tapi", ComponentInfo.ComponentStates.Error, sText, sSolution);
				if (Disconnected != null) Disconnected.Invoke();
				if (StateChanged != null) StateChanged.Invoke(null, new EventArgs());
				if (FeaturesReply != null) FeaturesReply.Invoke(false); // required because Softphone has to disable all features
				if (MicrophoneMuteChanged != null) MicrophoneMuteChanged(false);
				return;
			}

			m_eState = eState;
			if (m_eMyState == MyStates.Starting || m_eMyState == MyStates.Stopping)
				m_provider.InfoItems.Add("tapi", ComponentInfo.ComponentStates.Ok, sText, sSolution);
			else
				m_provider.InfoItems.Add("tapi", ComponentInfo.ComponentStates.Error, sText, sSolution);
			if (StateChanged != null) StateChanged.Invoke(null, new EventArgs());
		}

		/// <summary>
		/// Determines whether [is function available] [the specified e feature].
		/// </summary>
		/// <param name="eFeature">The e feature.</param>
		/// <returns>
		/// 	<c>true</c> if [is function available] [the specified e feature]; otherwise, <c>false</c>.
		/// </returns>
		public override bool IsFunctionAvailable(FeatureId eFeature)
		{
			if (!IsWrapperReady("IsFunctionAvail"))
				return false;

			// Only a result of exactly 1 counts as available; IsFunctionEnabled uses the same
			// rule.
			bool bReturn =  m_wrapperMain.IsAvail(eFeature) == 1;
			if (Trace.Active)
				TW("IsFunctionAvailable - Feature = " + eFeature.ToString() + " - return = " + bReturn.ToString());
			return bReturn;
		}

		/// <summary>
		/// Determines whether [is function enabled] [the specified e feature].
		/// </summary>
		/// <param name="eFeature">The e feature.</param>
		/// <returns>
		/// 	<c>true</c> if [is function enabled] [the specified e feature]; otherwise, <c>false</c>.
		/// </returns>
		public override bool IsFunctionEnabled(FeatureId eFeature)
		{
			if (!IsWrapperReady("IsFunctionEnabled"))
				return false;

			bool bReturn =  m_wrapperMain.IsEnabled(eFeature) == 1;
			if (Trace.Active)
				TW("IsFunctionEnabled - Feature = " + eFeature.ToString() + " - return = " + bReturn.ToString());
			return bReturn;
		}

		/// <summary>
		/// Determines whether [is function checked] [the specified e feature].
		/// </summary>
		/// <param name="eFeature">The e feature.</param>
		/// <returns>
		/// 	<c>true</c> if [is function checked] [the specified e feature]; otherwise, <c>false</c>.
		/// </returns>
		public override bool IsFunctionChecked(FeatureId eFeature)
		{
			if (!IsWrapperReady("IsFunctionChecked"))
				return false;

			if (Trace.Active)
				TW("IsFunctionChecked - " + eFeature.ToString());

			// A feature that is not enabled is reported as unchecked without asking the wrapper
			// for its checked state.
			if (m_wrapperMain != null && m_wrapperMain.IsEnabled(eFeature) == 1)
			{
				bool bReturn =  m_wrapperMain.IsChecked(eFeature) == 1;
				if (Trace.Active)
					TW("IsFunctionChecked - " + eFeature.ToString() + " - return = " + bReturn.ToString());
				return bReturn;
			}
			else
			{
				if (Trace.Active)
					TW("IsFunctionChecked - " + eFeature.ToString() + " - return = false - because of IsEnabled = false");
				return false;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [microphone mute].
		/// </summary>
		/// <value><c>true</c> if [microphone mute]; otherwise, <c>false</c>.</value>
		public bool MicrophoneMute
		{
			get
			{
				if (m_wrapperMain == null)
				{
					if (Trace.Active)
						TW("MicrophoneMute.Get - Error: no wrapper-object from Dll available");
					return false;
				}

				if (Trace.Active)
					TW("MicrophoneMute.Get");
				// The value is inverted: the microphone counts as muted when FID_KEYPHONE_MUTE is
				// not checked. The getter only needs a wrapper object, not the InService state.
				return !(m_wrapperMain.IsChecked(FeatureId.FID_KEYPHONE_MUTE) == 1);
			}
			set
			{
				if (!IsWrapperReady("MicrophoneMute.Set"))
					return;

				// Compares with the getter, so setting the current value sends nothing to the
				// wrapper.
				if (value == MicrophoneMute)
				{
					if (Trace.Active)
						TW("MicrophoneMute.Set - new value is equal to actual setting");
					return;
				}
				
				if (Trace.Active)
					TW("MicrophoneMute.Set - value = " + value.ToString());
				// Mirrors the getter's inversion: muting sends 0 and unmuting sends 1.
				m_wrapperMain.Stummschaltung(value ? 0 : 1);
			}
		}
	} // public class MergedTapiWrapper
} // namespace Siemens.OptiClient.Hfa
