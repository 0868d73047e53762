/*
 * Logs the PC on to the telephone system as a system phone through an engine reached on the local
 * machine, and connects the client's phone, sound, device and connection services to it. Engine
 * events and wrapper reports become Info objects on m_queueReceived, which DoReceived handles one
 * at a time on the received pump thread. User actions become Info objects on m_queueSend, which
 * DoSend handles in order on the send pump thread. Start begins both pumps and connects the engine
 * on a third thread. The engine's status changes then lead through DoStatusChanged to the services
 * connecting and to TAPI starting, or to the state wrapper when no TAPI wrapper object can be
 * made. Stopp ends the pumps before stopping the wrappers, the engine and the services.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using Elmerio.MelvaLix;
using Elmerio.OptiClient.HiPath.TapiWrapper;
using Siemens.Diagnostics;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Common.ComponentInfo;
using Siemens.OptiClient.Hfa.Audio;
using Siemens.OptiClient.Hfa.Device;
using Siemens.OptiClient.Hfa.Phone;
using Siemens.OptiClient.Hfa.Sound;
using Siemens.OptiClient.PhoneProviderUtils;
using Siemens.OptiClient.PhoneProviderUtils.Param;
using Siemens.OptiClient.PhoneService;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;
using Siemens.OptiClient.Serialization;
using Siemens.Runtime;
using PbxTypes = Siemens.OptiClient.PhoneProviderUtils.Param.Pbx.Connection.PbxTypes;
using DevSvcParkingCall = Siemens.OptiClient.DeviceService.Parking.Call;
using ForwardList = Siemens.OptiClient.Serialization.List<Siemens.OptiClient.Hfa.Param.Forward>;

namespace Siemens.OptiClient.Hfa
{
	/// <summary>
	/// The HiPath provider: logs the PC on to the system as an HFA system phone through the evrovik
	/// engine and switches calls and features through TAPI (or, without TAPI, through the phone).
	/// What the engine and the wrapper report is queued as ...Info objects and handed on to the
	/// phone, sound, device and connection services by one thread; what the user does goes out to
	/// the engine through a second queue, in order.
	/// </summary>
	[HiPathDescription]
	[Parameter(typeof(HfaProviderParameters))]
	public class HfaProvider : Provider
	{
		#region Texts

		/// <summary>
		/// Texts from the language file with German defaults; {0} is filled with the user id or the
		/// name of the engine status.
		/// </summary>
		private static readonly string l_sEngineMissing = Lng.GetString("HfaProvider", "EngineMissing.Text", "Die HFA-Komponente (evrovik) konnte nicht gestartet werden.");
		private static readonly string l_sEngineNotReached = Lng.GetString("HfaProvider", "EngineNotReached.Text", "Die HFA-Komponente (evrovik) ist nicht erreichbar.");
		private static readonly string l_sConfigurationFailed = Lng.GetString("HfaProvider", "ConfigurationFailed.Text", "Die HFA-Komponente (evrovik) konnte nicht konfiguriert werden.");
		private static readonly string l_sLoggedOn = Lng.GetString("HfaProvider", "LoggedOn.Text", "Angemeldet als {0}");
		private static readonly string l_sLoggedOff = Lng.GetString("HfaProvider", "LoggedOff.Text", "Nicht angemeldet ({0})");
		private static readonly string l_sConnecting = Lng.GetString("HfaProvider", "Connecting.Text", "Anmeldung läuft ({0})");
		private static readonly string l_sGroupPickupText = Lng.GetString("HfaProvider", "actionGroupPickup.Text", "Gruppenübernahme");
		private static readonly string l_sMessageWaitingText = Lng.GetString("HfaProvider", "actionMessageWaiting.Text", "Nachrichten");

		#endregion

		/// <summary>
		/// Port of the evrovik engine on this machine.
		/// </summary>
		internal static int s_iEvrovikPort = 6763;

		private HfaProviderParameters m_param;
		/// <summary>
		/// Null until ConnectEvrovik has subscribed all handlers, and set to null again by Stopp.
		/// Readers on other threads copy it into a local first and check that local for null.
		/// </summary>
		private EvrovikClient m_objEvrovik = null;
		/// <summary>
		/// Holds the last status that DoStatusChanged handled, not the last one the engine raised,
		/// because the status goes through the received queue first.
		/// </summary>
		private EvrovikClient.CommunicationState m_eEvrovikStatus = EvrovikClient.CommunicationState.InitiatedUndefined;
		/// <summary>
		/// Set on each logon in DoStatusChanged and read by DoTapiConnected to choose how
		/// forwardings work.
		/// </summary>
		private PbxTypes m_ePbxType = PbxTypes.Unknown;

		/// <summary>
		/// The wrapper calls and features are switched with: the TAPI wrapper, or the state wrapper
		/// when no TAPI wrapper object can be made.
		/// </summary>
		internal CMergedWrapper m_objMergedWrapper;
		private CMergedTapiWrapper m_objMergedTapiWrapper;
		/// <summary>
		/// Both wrappers are built here. Only the TAPI wrapper's events are subscribed; the state
		/// wrapper reports by queueing items itself.
		/// </summary>
		private CMergedStateWrapper m_objMergedStateWrapper;

		private HfaPhoneService m_servicePhone;
		private HfaSoundService m_serviceSound;
		private HfaDeviceService m_serviceDevice;
		private HfaConnectionService m_serviceHfaConnection;
		private StateConnectionService m_serviceStateConnection;
		private AddressTranslatorService m_serviceAddressTranslator;

		private HfaStatesManager m_managerStates;
		private HfaActionsManager m_managerActions;
		private HfaForwardsManager m_managerForwards;
		private HfaParkingManager m_managerParking;
		private GroupPickupAction m_actionGroupPickup;
		private HfaAction m_actionMessageWaiting;

		/// <summary>
		/// Synchronized queues, so engine threads, wrapper callbacks and UI code can enqueue at the
		/// same time; only the matching pump thread dequeues.
		/// </summary>
		private Queue m_queueReceived = Queue.Synchronized(new Queue());
		private Queue m_queueSend = Queue.Synchronized(new Queue());
		/// <summary>
		/// Each enqueue sets the matching event, so the pump wakes at once instead of waiting for
		/// its timeout.
		/// </summary>
		private AutoResetEvent m_eventReceived = new AutoResetEvent(false);
		private AutoResetEvent m_eventSend = new AutoResetEvent(false);
		private Thread m_threadReceived = null;
		private Thread m_threadSend = null;
		/// <summary>
		/// Volatile, so both pump loops see the false value that Stopp writes from another thread.
		/// </summary>
		private volatile bool m_bPumping = false;

		// ------------------------------------------------------------------
		#region Construction

		public HfaProvider(HfaProviderParameters param)
			: base(param)
		{
			m_param = param;

			m_objMergedTapiWrapper = new CMergedTapiWrapper(this);
			m_objMergedStateWrapper = new CMergedStateWrapper(this);
			// The TAPI wrapper is used until DoStatusChanged finds that it has no object and
			// switches to the state wrapper.
			m_objMergedWrapper = m_objMergedTapiWrapper;
			// The wrapper's events are only queued here, so the services handle them on the
			// received pump thread, in order with the engine's reports.
			m_objMergedTapiWrapper.Connected += delegate { QueueReceivedEnque(new TapiConnectedInfo(m_serviceHfaConnection)); };
			m_objMergedTapiWrapper.Disconnected += delegate { QueueReceivedEnque(new TapiDisconnectedInfo(m_serviceHfaConnection)); };
			m_objMergedTapiWrapper.StateChanged += delegate { QueueReceivedEnque(new TapiStateChangedInfo(m_objMergedTapiWrapper.IsConnected)); };
			m_objMergedTapiWrapper.MicrophoneMuteChanged += delegate(bool bMuted) { QueueReceivedEnque(new MuteMicrophoneInfo(bMuted)); };

			Param.Device paramDevice = m_param.HfaDevice;
			// At most two key modules are shown: no module gives 1, and three modules give
			// Math.Min(2, 4) = 2.
			m_servicePhone = new HfaPhoneService(this, paramDevice.DisplayLines, paramDevice.DisplayFont, Math.Min(2, 1 + paramDevice.ModulesCount),
				paramDevice.KeypadRowsFirst, paramDevice.KeypadRowsFirstSplit, paramDevice.KeypadRowsNext);
			m_serviceSound = new HfaSoundService(this, false, true, true, false, false, false, true, true, false);
			// The green and red commands take the hook through the send queue, like the phone's
			// own buttons in Messenger_Message.
			m_serviceSound.GreenCommand.Invoked += delegate { QueueSendEnque(new HookChangeInfo(EvrovikClient.HookState.OffHook)); };
			m_serviceSound.RedCommand.Invoked += delegate { QueueSendEnque(new HookChangeInfo(EvrovikClient.HookState.OnHook)); };
			// Mute asks for the opposite of the current check mark. The mark itself changes only
			// when the engine or TAPI reports the new state back through the received queue.
			m_serviceSound.MuteCommand.Invoked += delegate { QueueSendEnque(new MuteMicrophoneInfo(!m_serviceSound.MuteCommand.Checked)); };

			m_managerStates = new HfaStatesManager();
			m_managerActions = new HfaActionsManager();
			m_managerForwards = new HfaForwardsManager(this);
			m_managerParking = new HfaParkingManager();
			// Refreshing parked calls always asks the TAPI wrapper, whichever wrapper is active;
			// the answer comes back as ParkPositionsInfo.
			m_managerParking.CallsRefreshRequested += delegate { m_objMergedTapiWrapper.GetParkPositions(); };
			m_serviceDevice = new HfaDeviceService(this, m_managerStates, m_managerActions, m_managerForwards, m_managerParking);

			m_actionGroupPickup = new GroupPickupAction("GroupPickup", l_sGroupPickupText, l_sGroupPickupText);
			m_actionGroupPickup.PhoneService = m_servicePhone;
			// Group pickup stays disabled until a feature reply or a GroupPickupChangedInfo
			// enables it.
			m_actionGroupPickup.SetEnabledTo(false);
			m_actionGroupPickup.Invoked += delegate { m_objMergedTapiWrapper.PickupGroup(); };
			m_managerActions.Add(m_actionGroupPickup);
			m_actionMessageWaiting = new HfaAction("MessageWaiting", l_sMessageWaitingText, l_sMessageWaitingText);
			// Message waiting is enabled by DoTapiConnected and disabled again by
			// DoTapiDisconnected.
			m_actionMessageWaiting.SetEnabledTo(false);
			m_actionMessageWaiting.Invoked += delegate { m_objMergedTapiWrapper.MwiAccess(); };
			m_managerActions.Add(m_actionMessageWaiting);

			m_serviceHfaConnection = new HfaConnectionService(this);
			m_serviceStateConnection = new StateConnectionService(this);
			// Dial strings are translated with the same dialup parameters that the connection
			// services use.
			m_serviceAddressTranslator = new AddressTranslatorService(this, DialupParam);

			// Lets buttons of other parts of the client take the hook.
			Messenger.Message += new Messenger.OnMessage(Messenger_Message);
		}

		public override IEnumerable<Service> GetServices()
		{
			// Both connection services are offered even though only the one for the active wrapper
			// receives calls.
			yield return m_servicePhone;
			yield return m_serviceSound;
			yield return m_serviceDevice;
			yield return m_serviceHfaConnection;
			yield return m_serviceStateConnection;
			yield return m_serviceAddressTranslator;
		}

		#endregion

		// ------------------------------------------------------------------
		#region Properties

		public HfaProviderParameters Parameters
		{
			get { return m_param; }
		}

		internal new InfoItemTable InfoItems
		{
			get { return base.InfoItems; }
		}

		internal CMergedTapiWrapper MergedTapiWrapper
		{
			get { return m_objMergedTapiWrapper; }
		}

		internal CMergedStateWrapper MergedStateWrapper
		{
			get { return m_objMergedStateWrapper; }
		}

		internal HfaConnectionService HFAConnectionService
		{
			get { return m_serviceHfaConnection; }
		}

		internal HfaSoundService SoundService
		{
			get { return m_serviceSound; }
		}

		internal HfaPhoneService PhoneService
		{
			get { return m_servicePhone; }
		}

		internal Dialup DialupParam
		{
			// The dialup rules used for every conversion between local and international numbers
			// in this provider and in the state wrapper.
			get { return m_param.Pbx.Dialup; }
		}

		internal ForwardList ForwardingsParam
		{
			get { return m_param.Pbx.Forwardings; }
		}

		/// <summary>
		/// The state the engine last reported.
		/// </summary>
		internal EvrovikClient.CommunicationState EvrovikStatus
		{
			get { return m_eEvrovikStatus; }
		}

		/// <summary>
		/// This provider is an optiPoint system phone.
		/// </summary>
		internal PbxTypes ProviderType
		{
			// A constant, whatever system the engine reports; the reported system is in PbxType.
			get { return PbxTypes.Optipoint; }
		}

		/// <summary>
		/// The system the phone is logged on to, as the engine reports it.
		/// </summary>
		internal PbxTypes PbxType
		{
			get { return m_ePbxType; }
		}

		#endregion

		// ------------------------------------------------------------------
		#region Start and stop

		/// <summary>
		/// Starts the queues and, on a thread of its own, the engine: it is configured from the
		/// parameters and logs the phone on; the outcome comes as StatusChanged.
		/// </summary>
		public override void Start()
		{
			base.Start();
			// Stays Connecting until ConnectEvrovik fails or the services connect on logon.
			State = States.Connecting;
			m_bPumping = true;
			// Both pumps run before the engine connects, so nothing the engine reports or the user
			// sends is lost.
			m_threadReceived = StartThread("HfaProvider-Received", delegate { Pump(m_queueReceived, m_eventReceived, DoReceived); });
			m_threadSend = StartThread("HfaProvider-Send", delegate { Pump(m_queueSend, m_eventSend, DoSend); });
			// The connect thread is not kept, because Stopp does not wait for it; ConnectEvrovik
			// ends on its own after the engine is started or has failed.
			StartThread("HfaProvider-Connect", ConnectEvrovik);
		}

		/// <summary>
		/// The queues end first, so nothing reaches the services while they disconnect.
		/// </summary>
		public override void Stopp()
		{
			// Clearing the flag and setting both events wakes the pumps, so each one leaves its
			// loop on the next check.
			m_bPumping = false;
			m_eventReceived.Set();
			m_eventSend.Set();
			foreach (Thread thread in new Thread[] { m_threadReceived, m_threadSend })
			{
				// A pump thread is not joined by itself, because that would wait forever when
				// Stopp runs from a handler on it. Any other pump gets up to 5000 ms.
				if (thread != null && thread != Thread.CurrentThread)
					thread.Join(5000);
			}
			m_objMergedTapiWrapper.Stopp();
			m_objMergedStateWrapper.Stopp();
			// The field is cleared before the engine stops, so DoSend and the engine event
			// handlers find null and do not use a stopping engine.
			EvrovikClient objEvrovik = m_objEvrovik;
			m_objEvrovik = null;
			if (objEvrovik != null)
			{
				objEvrovik.Stop();
			}
			// The services disconnect last, after nothing can reach them from the pumps.
			m_servicePhone.Disconnect();
			m_serviceSound.SetIsConnected(false);
			m_serviceDevice.Disconnect();
			m_serviceStateConnection.SetIsConnected(false);
			IsConnected = false;
			base.Stopp();
		}

		private void ConnectEvrovik()
		{
			// The engine executable is expected next to this assembly.
			string sPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(HfaProvider).Assembly.Location), "evrovik.exe");
			EvrovikClient objEvrovik;
			try
			{
				// The engine is reached on the loopback address, that is, on this machine.
				objEvrovik = new EvrovikClient(sPath, "127.0.0.1", s_iEvrovikPort, false);
			}
			catch (Exception ex)
			{
				// A client that cannot be created leaves the provider Disconnected, with an error
				// item naming the path.
				Failure.DoException(ex, sPath);
				InfoItems.Add("evrovik", ComponentStates.Error, l_sEngineMissing, sPath);
				State = States.Disconnected;
				return;
			}

			// All handlers are attached before the client is stored in m_objEvrovik and before
			// Connect, so no early event is missed.
			objEvrovik.StatusChanged += Evrovik_StatusChanged;
			objEvrovik.EvrovikStatusChanged += delegate(EvrovikClient.EvroVikState eState) { TW("EvrovikStatusChanged - " + eState.ToString()); };
			objEvrovik.SetDisplay += delegate(int iLine, string sText) { QueueReceivedEnque(new DisplayChangedInfo(iLine, sText)); };
			objEvrovik.SetTwoLineDisplay += delegate(int iLine, string sText) { QueueReceivedEnque(new DisplayChangedInfo(iLine, sText, DisplayChangedInfo.DisplayTypes.TwoLine)); };
			objEvrovik.InvertDisplayLine += delegate(int iLine) { QueueReceivedEnque(new DisplayInvertInfo(iLine)); };
			objEvrovik.EnableLocalTime += delegate(EvrovikClient.WindowAccessMode eMode, int iRow, int iColumn) { QueueReceivedEnque(new EnableLocalTimeChangedInfo(eMode, iRow, iColumn)); };
			objEvrovik.DisableLocalTime += delegate(EvrovikClient.WindowAccessMode eMode) { QueueReceivedEnque(new DisableLocalTimeChangedInfo(eMode)); };
			objEvrovik.SetLocalTime += delegate(int iHour, int iMinute, int iSecond, EvrovikClient.TimerMode eMode) { QueueReceivedEnque(new SetLocalTimeChangedInfo(iHour, iMinute, iSecond, eMode, Environment.TickCount)); };
			// The engine numbers keys from 1; KeyTextChangedInfo and KeyLedChangedInfo use rows
			// from 0, and DoSend adds the 1 back for KeyInvokedInfo.
			objEvrovik.LabelChanged += delegate(int iModule, int iKey, string sText) { QueueReceivedEnque(new KeyTextChangedInfo(iModule, iKey - 1, sText)); };
			// Cadences above LedModeSpecial are shown as LedModeSpecial.
			objEvrovik.LedChanged += delegate(int iModule, int iKey, int iCadence) { QueueReceivedEnque(new KeyLedChangedInfo(iModule, iKey - 1, (LedBlinkMode)Math.Min(iCadence, (int)LedBlinkMode.LedModeSpecial))); };
			objEvrovik.NumberOfActiveDssModulesChanged += delegate(int iModules) { QueueReceivedEnque(new NumberOfActiveDssModulesChangedInfo(iModules)); };
			// Only the output channel count is passed on.
			objEvrovik.ChannelsChanged += delegate(int iInput, int iOutput) { QueueReceivedEnque(new ChannelsChangedInfo(iOutput)); };
			objEvrovik.SystemChanged += delegate(EvrovikClient.SmallRemoteSiteSystems eSystem, EvrovikClient.SystemIdentifier eId, char cMajor, char cMinor) { QueueReceivedEnque(new SystemChangedInfo(eSystem)); };
			objEvrovik.Notify += delegate(EvrovikClient.OlaEvent eEvent) { QueueReceivedEnque(new NotifyInfo(eEvent)); };
			objEvrovik.SoundRequestStartEx += delegate(int iSrc, int iType, string sInfo) { QueueReceivedEnque(new SoundStartExInfo(iSrc, iType, sInfo)); };
			objEvrovik.SoundRequestStop += delegate { QueueReceivedEnque(new SoundStopInfo()); };
			objEvrovik.MuteMicrophoneEvent += delegate { QueueReceivedEnque(new MuteMicrophoneInfo(true)); };
			objEvrovik.UnmuteMicrophoneEvent += delegate { QueueReceivedEnque(new MuteMicrophoneInfo(false)); };
			objEvrovik.MuteMicrophoneStateInfoEvent += delegate(int iInput, int iOutput) { QueueReceivedEnque(new MuteMicrophoneInfo(true, iInput, iOutput)); };
			objEvrovik.UnmuteMicrophoneStateInfoEvent += delegate(int iInput, int iOutput) { QueueReceivedEnque(new MuteMicrophoneInfo(false, iInput, iOutput)); };
			// without TAPI the state wrapper follows the calls at the phone
			objEvrovik.RingerRequest += delegate(string sCallId, string sSound, string sDevice, string sMixer, int iVolume) { if (m_objMergedWrapper == m_objMergedStateWrapper) m_objMergedStateWrapper.DoRingerRequest(sCallId, m_servicePhone.DisplayLine1.Trim()); };
			// These run on the engine's event thread and call the state wrapper directly only
			// while it is active; the wrapper then queues CallStateChangeInfo items for
			// StateConnectionService. RingerRequest above passes the trimmed first display line as
			// the caller's name.
			objEvrovik.SessionActive += delegate { if (m_objMergedWrapper == m_objMergedStateWrapper) m_objMergedStateWrapper.DoSessionActive(); };
			objEvrovik.SessionClosed += delegate { if (m_objMergedWrapper == m_objMergedStateWrapper) m_objMergedStateWrapper.DoSessionClosed(); };
			// Raw engine data is only traced.
			objEvrovik.OnDataReceived += delegate(DataEventArgs e) { if (Trace.Active) TW("Evrovik: " + e.Data); };
			m_objEvrovik = objEvrovik;

			// A failed connect leaves the provider Disconnected, with the engine's last error in
			// the info item.
			if (!objEvrovik.Connect())
			{
				InfoItems.Add("evrovik", ComponentStates.Error, l_sEngineNotReached, objEvrovik.LastError);
				State = States.Disconnected;
				return;
			}
			// Each of the three steps runs only if the one before it succeeded; the first failure
			// reports the engine's last error.
			if (!ConfigureEvrovik(objEvrovik) || !objEvrovik.SetConfiguration() || !objEvrovik.Start())
			{
				InfoItems.Add("evrovik", ComponentStates.Error, l_sConfigurationFailed, objEvrovik.LastError);
				State = States.Disconnected;
			}
		}

		/// <summary>
		/// Writes the parameters into the engine's configuration: the phone, the system it logs on
		/// to, ports, QoS and VPN.
		/// </summary>
		private bool ConfigureEvrovik(EvrovikClient objEvrovik)
		{
			Param.Connection paramConnection = m_param.Connection;
			Param.Device paramDevice = m_param.HfaDevice;
			// A password that cannot be read or decrypted is sent as an empty string instead of
			// stopping the configuration.
			string sPassword = "";
			try
			{
				sPassword = StringCipher.Decrypt(Siemens.Runtime.Convert.FromBase64(paramConnection.Password));
			}
			catch (Exception)
			{
				// no password stored
			}

			// The && chain stops at the first setter that fails. The security and VPN enums are
			// cast by their numeric value, so their members must keep matching numbers.
			bool bOk = objEvrovik.SetCommunicationType(EvrovikClient.CommunicationType.Hfa)
				&& objEvrovik.SetDeviceType(paramDevice.EvroVikPhoneId)
				&& objEvrovik.SetDssType(paramDevice.EvroVikDssModuleType)
				&& objEvrovik.SetNumberOfDssModules(paramDevice.ModulesCount)
				&& objEvrovik.UseHP4MenuStructure(paramConnection.PbxType == Param.Connection.PbxTypes.Hipath4000)
				&& objEvrovik.SetCentralSystemIpAddress(paramConnection.IpAddr)
				&& objEvrovik.SetCentralSystemPhoneNumber(paramConnection.UserId)
				&& objEvrovik.SetCentralSystemPhonePassword(sPassword)
				&& objEvrovik.SetCentralSystemEmergencyNumber(paramConnection.EmergencyNo)
				&& objEvrovik.SetCentralSystemSecurityMode((EvrovikClient.SecurityProfile)(int)paramConnection.SecurityMode)
				&& objEvrovik.EnableTeleworker(paramConnection.Homeworker)
				&& objEvrovik.SetVpnMode((EvrovikClient.VpnMode)(int)m_param.Vpn.Mode)
				&& objEvrovik.SetVpnIpAddress(m_param.Vpn.IpAddr);

			Param.Ports paramPorts = m_param.Ports;
			// Port ranges are set only where the parameters restrict them; otherwise the engine
			// keeps its own ranges.
			if (bOk && paramPorts.Cornet.Restricted)
				bOk = objEvrovik.SetCornetPorts(paramPorts.Cornet.From, paramPorts.Cornet.To);
			if (bOk && paramPorts.H245.Restricted)
				bOk = objEvrovik.SetH245Ports(paramPorts.H245.From, paramPorts.H245.To);
			if (bOk && paramPorts.Rtp.Restricted)
				bOk = objEvrovik.SetRtpPorts(paramPorts.Rtp.From, paramPorts.Rtp.To);
			// With H.225 enabled, the signalling address is given as "auto" with the configured
			// port.
			if (bOk && paramPorts.H225.Enabled)
				bOk = objEvrovik.SetCentralSystemSignallingAddress("auto", paramPorts.H225.Port);
			// QoS values are changed only when the parameters ask for it; the payload and
			// signalling values are cast to short for the engine.
			if (bOk && m_param.Qos.Change)
			{
				Param.Qos paramQos = m_param.Qos;
				bOk = objEvrovik.SetQoSInformation(paramQos.Layer2.PacketMark, paramQos.Layer3.PacketMark,
					(short)paramQos.Layer3.VoicePayload, (short)paramQos.Layer2.VoicePayload,
					(short)paramQos.Layer3.CallSignalling, (short)paramQos.Layer2.CallSignalling);
			}
			if (!bOk && Trace.Active)
				TW("ConfigureEvrovik failed - " + objEvrovik.LastError);
			return bOk;
		}

		#endregion

		// ------------------------------------------------------------------
		#region Queues

		/// <summary>
		/// Queues what the engine or the wrapper reported, for the services.
		/// </summary>
		internal void QueueReceivedEnque(object objInfo)
		{
			// The event is set after the enqueue, so a pump woken by it always finds the item.
			m_queueReceived.Enqueue(objInfo);
			m_eventReceived.Set();
		}

		/// <summary>
		/// Queues what goes out to the engine or the wrapper.
		/// </summary>
		internal void QueueSendEnque(object objInfo)
		{
			m_queueSend.Enqueue(objInfo);
			m_eventSend.Set();
		}

		/// <summary>
		/// Public entry for numpad keys from outside this assembly; the key goes out through the
		/// send queue in order with everything else.
		/// </summary>
		public void SendNumPad(int iKey)
		{
			QueueSendEnque(new SendNumpadKeyInfo(iKey));
		}

		public void SendMenuKey(EvrovikClient.MenuKey eMenuKey)
		{
			QueueSendEnque(new SendMenuKeyInfo(eMenuKey));
		}

		private static Thread StartThread(string sName, ThreadStart start)
		{
			Thread thread = new Thread(start);
			thread.Name = sName;
			// Background threads do not keep the process alive if Stopp is never called.
			thread.IsBackground = true;
			thread.Start();
			return thread;
		}

		private delegate void InfoHandler(object objInfo);

		private void Pump(Queue queue, AutoResetEvent eventQueued, InfoHandler handler)
		{
			while (m_bPumping)
			{
				// The one-second timeout makes the loop check m_bPumping at least once a second,
				// even if no event is set.
				eventQueued.WaitOne(1000);
				// The queue is drained before waiting again. Once Stopp clears the flag, items
				// still queued are not handled.
				while (m_bPumping && queue.Count > 0)
				{
					object objInfo = queue.Dequeue();
					if (Trace.Active)
						TW("Pump - " + objInfo.ToString());
					try
					{
						// An exception is reported with the item's text and does not end the pump,
						// so the next item is still handled.
						handler(objInfo);
					}
					catch (Exception ex)
					{
						Failure.DoException(ex, objInfo.ToString());
					}
				}
			}
		}

		#endregion

		// ------------------------------------------------------------------
		#region Received: engine and wrapper to the services

		private void DoReceived(object objInfo)
		{
			// Dispatch by the item's type. MuteMicrophoneInfo is in both queues: here it only sets
			// the check mark, and in DoSend it mutes or unmutes the engine. Types not listed here
			// are traced by the pump and then dropped.
			if (objInfo is StatusChangedInfo)
				DoStatusChanged((StatusChangedInfo)objInfo);
			else if (objInfo is DisplayChangedInfo)
				DoDisplayChanged((DisplayChangedInfo)objInfo);
			else if (objInfo is DisplayInvertInfo)
				m_servicePhone.InvertDisplayLine(((DisplayInvertInfo)objInfo).DisplayLine - m_param.HfaDevice.DisplayLinesOffset);
			else if (objInfo is EnableLocalTimeChangedInfo)
			{
				EnableLocalTimeChangedInfo info = (EnableLocalTimeChangedInfo)objInfo;
				// Rows are shifted by the same display line offset as DoDisplayChanged uses.
				m_servicePhone.EnableLocalTime(info.WindowAccess, info.Row - m_param.HfaDevice.DisplayLinesOffset, info.Column);
			}
			else if (objInfo is DisableLocalTimeChangedInfo)
				m_servicePhone.DisableLocalTime(((DisableLocalTimeChangedInfo)objInfo).WindowAccess);
			else if (objInfo is SetLocalTimeChangedInfo)
			{
				SetLocalTimeChangedInfo info = (SetLocalTimeChangedInfo)objInfo;
				m_servicePhone.SetLocalTime(info.Hour, info.Minute, info.Second, info.TimerMode);
			}
			else if (objInfo is KeyTextChangedInfo)
			{
				KeyTextChangedInfo info = (KeyTextChangedInfo)objInfo;
				// The key's label is created or found by its text and position, and the system's
				// text is stored on it.
				m_param.AddLabel(info.Text, info.Col, info.Row, 0).SystemText = info.Text;
			}
			else if (objInfo is KeyLedChangedInfo)
			{
				KeyLedChangedInfo info = (KeyLedChangedInfo)objInfo;
				m_servicePhone.ChangeKeyLed(info.Col, info.Row, info.BlinkMode);
			}
			else if (objInfo is MuteMicrophoneInfo)
				m_serviceSound.MuteCommand.SetCheckedTo(((MuteMicrophoneInfo)objInfo).Muted);
			else if (objInfo is NotifyInfo)
			{
				EvrovikClient.OlaEvent eEvent = ((NotifyInfo)objInfo).Event;
				// Other notify events are ignored here.
				if (eEvent == EvrovikClient.OlaEvent.OLA_EV_MICROPHONE_MUTED || eEvent == EvrovikClient.OlaEvent.OLA_EV_MICROPHONE_UNMUTED)
					m_serviceSound.MuteCommand.SetCheckedTo(eEvent == EvrovikClient.OlaEvent.OLA_EV_MICROPHONE_MUTED);
			}
			else if (objInfo is CallCreatedInfo)
				m_serviceHfaConnection.DoCallCreated((CallCreatedInfo)objInfo);
			else if (objInfo is CallStateChangedInfo)
				m_serviceHfaConnection.DoCallStateChanged((CallStateChangedInfo)objInfo);
			else if (objInfo is CallTextChangedInfo)
				m_serviceHfaConnection.DoCallTextChanged((CallTextChangedInfo)objInfo);
			else if (objInfo is CallDeletedInfo)
				m_serviceHfaConnection.DoCallDeleted((CallDeletedInfo)objInfo);
			else if (objInfo is CallOriginInfo)
				m_serviceHfaConnection.DoCallOrigin((CallOriginInfo)objInfo);
			else if (objInfo is CallDevspecificInfo)
				m_serviceHfaConnection.DoCallDevspecific((CallDevspecificInfo)objInfo);
			else if (objInfo is ParkResultInfo)
				m_serviceHfaConnection.DoParkResult((ParkResultInfo)objInfo);
			else if (objInfo is CallStateChangeInfo)
				m_serviceStateConnection.DoCallStateChange((CallStateChangeInfo)objInfo);
			else if (objInfo is CallNameInfo)
				m_serviceStateConnection.DoCallName((CallNameInfo)objInfo);
			else if (objInfo is TapiInServiceInfo)
				m_objMergedTapiWrapper.DoInService(((TapiInServiceInfo)objInfo).InService);
			else if (objInfo is TapiLineClosedInfo)
				m_objMergedTapiWrapper.DoLineClosed();
			else if (objInfo is TapiConnectedInfo)
				DoTapiConnected((TapiConnectedInfo)objInfo);
			else if (objInfo is TapiDisconnectedInfo)
				DoTapiDisconnected((TapiDisconnectedInfo)objInfo);
			else if (objInfo is TapiFeaturesReplyInfo)
			{
				// After a feature reply, forwardings are marked complete and the pickup and
				// message actions take over the TAPI wrapper's current state.
				m_objMergedTapiWrapper.DoFeaturesReply();
				m_managerForwards.SetCompleted();
				m_actionGroupPickup.SetEnabledTo(m_objMergedTapiWrapper.IsPickupGroupEnabled());
				m_actionMessageWaiting.SetCheckedTo(m_objMergedTapiWrapper.IsMsgWaitingOn());
			}
			else if (objInfo is TapiFeatureCheckedChangedInfo)
			{
				TapiFeatureCheckedChangedInfo info = (TapiFeatureCheckedChangedInfo)objInfo;
				// The mute feature drives the sound service's mute check mark; every other feature
				// goes to the device service.
				if (info.FeatureId == FeatureId.FID_KEYPHONE_MUTE)
					m_serviceSound.MuteCommand.SetCheckedTo(m_objMergedTapiWrapper.MicrophoneMute);
				else
					m_serviceDevice.DoCheckedChanged(info.FeatureId, info.Checked);
			}
			else if (objInfo is TapiFeatureEnabledChangedInfo)
			{
				TapiFeatureEnabledChangedInfo info = (TapiFeatureEnabledChangedInfo)objInfo;
				m_serviceDevice.DoEnabledChanged(info.FeatureId, info.Enabled);
			}
			else if (objInfo is ForwardChangedInfo)
				m_managerForwards.TapiWrapper_ForwardChanged((ForwardChangedInfo)objInfo);
			else if (objInfo is GroupPickupChangedInfo)
				m_actionGroupPickup.SetEnabledTo(((GroupPickupChangedInfo)objInfo).Enabled);
			else if (objInfo is MwiChangedInfo)
				m_actionMessageWaiting.SetCheckedTo(((MwiChangedInfo)objInfo).Checked);
			else if (objInfo is ParkPositionsInfo)
				DoParkPositions((ParkPositionsInfo)objInfo);
			// SystemChanged, ChannelsChanged, NumberOfActiveDssModulesChanged, sound requests
			// and the TAPI state are traced by the pump only.
		}

		/// <summary>
		/// Logged on, the services connect and TAPI starts for the system the engine names; logged
		/// off or refused, they disconnect and the cause is shown.
		/// </summary>
		private void DoStatusChanged(StatusChangedInfo info)
		{
			// The status is stored before the switch, so EvrovikStatus is current even for states
			// that change nothing else.
			m_eEvrovikStatus = info.Status;
			switch (info.Status)
			{
				case EvrovikClient.CommunicationState.LoggedOnAsOptiAgent:
				case EvrovikClient.CommunicationState.LoggedOnAsOptiAgentWithDamage:
					// A logon with damage still connects the services but shows a warning.
					InfoItems.Add("evrovik", info.Status == EvrovikClient.CommunicationState.LoggedOnAsOptiAgent ? ComponentStates.Ok : ComponentStates.Warning,
						string.Format(l_sLoggedOn, m_param.Connection.UserId));
					// A repeated logon state only refreshes the info item; the services and TAPI
					// are not connected a second time.
					if (IsConnected)
						return;
					IsConnected = true;
					m_servicePhone.SetIsConnected(true);
					m_servicePhone.Connect();
					m_serviceSound.SetIsConnected(true);
					m_serviceDevice.SetIds(m_param.Connection.UserId, m_param.Connection.AcdId);

					EvrovikClient.SystemIdentifier eSystem;
					EvrovikClient objEvrovik = m_objEvrovik;
					// The system the engine names wins; if it names none, the configured system
					// type is cast across by its numeric value.
					if (objEvrovik != null && objEvrovik.GetSystemIdentifier(out eSystem) && eSystem != EvrovikClient.SystemIdentifier.UnknownSystemVersion)
						m_ePbxType = eSystem == EvrovikClient.SystemIdentifier.HiPath4000 ? PbxTypes.Hipath4000 : PbxTypes.Hipath3000;
					else
						m_ePbxType = (PbxTypes)(int)m_param.Connection.PbxType;

					// The switch to the state wrapper happens only when TAPI fails to connect
					// because the wrapper has no object. After that, the first condition is false,
					// so later logons go straight to the state wrapper.
					if (m_objMergedWrapper == m_objMergedTapiWrapper && !m_objMergedTapiWrapper.Connect(m_ePbxType)
						&& m_objMergedTapiWrapper.State == CMergedWrapper.States.NoObjectFromDll)
					{
						// without the TapiWrapper object the calls are followed at the phone
						m_objMergedWrapper = m_objMergedStateWrapper;
					}
					// With the state wrapper, the wrapper goes into service and
					// StateConnectionService starts accepting calls. With TAPI, the device side
					// connects later in DoTapiConnected.
					if (m_objMergedWrapper == m_objMergedStateWrapper)
					{
						m_objMergedStateWrapper.DoInService(true);
						m_serviceStateConnection.SetIsConnected(true);
					}
					break;

				case EvrovikClient.CommunicationState.Initializing:
				case EvrovikClient.CommunicationState.InProgressInitHandshake:
				case EvrovikClient.CommunicationState.HfaLoginRequest:
				case EvrovikClient.CommunicationState.ProcessingMobilityRequest:
				case EvrovikClient.CommunicationState.NoError:
					// Intermediate states only update the info item with the name of the state.
					InfoItems.Add("evrovik", ComponentStates.Ok, string.Format(l_sConnecting, info.Status.ToString()));
					break;

				default:
					// Every other state, such as a rejected logon or a lost connection, ends the
					// logon: TAPI stops, state-wrapper calls end, and the phone and sound services
					// disconnect. The info item carries the cause that Evrovik_StatusChanged
					// looked up.
					InfoItems.Add("evrovik", ComponentStates.Error, string.Format(l_sLoggedOff, info.Status.ToString()), info.TcCause.ToString());
					m_objMergedTapiWrapper.Stopp();
					m_objMergedStateWrapper.DoInService(false);
					m_serviceStateConnection.SetIsConnected(false);
					m_servicePhone.Disconnect();
					m_serviceSound.SetIsConnected(false);
					IsConnected = false;
					break;
			}
		}

		/// <summary>
		/// A display line of the phone; the lines shown are those after the phone's offset.
		/// </summary>
		private void DoDisplayChanged(DisplayChangedInfo info)
		{
			int iLine = info.DisplayLine - m_param.HfaDevice.DisplayLinesOffset;
			if (iLine < 0 || iLine >= m_servicePhone.DisplayLinesCount)
				return;
			m_servicePhone.ChangeDisplay(iLine, info.Text, true);
			// The first two lines are also kept without their first character. DisplayLine1 is
			// what the RingerRequest handler passes as the caller's name.
			if (iLine == 0)
				m_servicePhone.DisplayLine1 = m_servicePhone.DisplayLines[0].Substring(1);
			else if (iLine == 1)
				m_servicePhone.DisplayLine2 = m_servicePhone.DisplayLines[1].Substring(1);
		}

		private void DoTapiConnected(TapiConnectedInfo info)
		{
			// The connection service is told first, and then forwardings, device, parking and
			// message waiting follow.
			info.HiPathConnectionService.DoMergedTapiWrapperConnected();
			// The forwarding mode depends on the system type that DoStatusChanged stored before
			// TAPI was connected.
			if (m_ePbxType == PbxTypes.Hipath4000)
				m_managerForwards.SetConnectedToHp4000();
			else
				m_managerForwards.SetConnectedToHp3000();
			m_serviceDevice.SetIsConnected(true);
			m_managerParking.SetState(true);
			m_actionMessageWaiting.SetEnabledTo(true);
		}

		private void DoTapiDisconnected(TapiDisconnectedInfo info)
		{
			// Disconnect undoes each step of DoTapiConnected and also disables group pickup.
			info.HiPathConnectionService.DoMergedTapiWrapperDisconnected();
			m_managerForwards.SetDisconnected();
			m_serviceDevice.SetIsConnected(false);
			m_managerParking.SetState(false);
			m_actionGroupPickup.SetEnabledTo(false);
			m_actionMessageWaiting.SetEnabledTo(false);
		}

		/// <summary>
		/// The occupied park positions, one bit each (position 1 is bit 0), become the parked calls;
		/// invoking one unparks it.
		/// </summary>
		private void DoParkPositions(ParkPositionsInfo info)
		{
			// The list is rebuilt from scratch on each report.
			m_managerParking.CallRemoveAll();
			for (int iPos = 1; iPos <= 31; iPos++)
			{
				// Position n is bit n - 1. For example, a value of 5 (binary 101) gives parked
				// calls at positions 1 and 3; positions above 31 are not read.
				if ((info.iParkPositions & (1 << (iPos - 1))) == 0)
					continue;
				DevSvcParkingCall call = new DevSvcParkingCall(iPos);
				// Unparking uses the call's own number from the sender, not the loop variable.
				call.Invoked += delegate(object sender, EventArgs e) { m_objMergedTapiWrapper.CallUnpark(((DevSvcParkingCall)sender).Nr); };
				m_managerParking.CallAdd(call);
			}
			// Listeners are told once, after the whole list is rebuilt.
			m_managerParking.DoConnectionsRefreshed();
		}

		#endregion

		// ------------------------------------------------------------------
		#region Send: services to the engine and the wrapper

		private void DoSend(object objInfo)
		{
			// Copied once, so the whole item works with the same engine object even if Stopp
			// clears the field meanwhile.
			EvrovikClient objEvrovik = m_objEvrovik;
			if (objInfo is SetTapiFunctionInfo)
			{
				SetTapiFunctionInfo info = (SetTapiFunctionInfo)objInfo;
				// Call functions and call creation go to the active wrapper before the engine
				// check. The state wrapper turns them into hook, numpad and menu items queued
				// behind this one, and those are sent later in order.
				m_objMergedWrapper.SetFunction(info.TapiCallId, info.TapiCallFunctions, info.Param);
				return;
			}
			if (objInfo is CallCreateInfo)
			{
				m_objMergedWrapper.CallCreate(((CallCreateInfo)objInfo).Number);
				return;
			}
			// Without a connected engine, the remaining item types are dropped and only traced.
			if (objEvrovik == null || !objEvrovik.Connected)
			{
				if (Trace.Active)
					TW("DoSend - no engine, dropped: " + objInfo.ToString());
				return;
			}

			if (objInfo is SendNumpadKeyInfo)
			{
				int iKey = ((SendNumpadKeyInfo)objInfo).Number;
				// The key is narrowed to sbyte for the engine.
				objEvrovik.SendNumPad((sbyte)iKey);
				// With the state wrapper, each digit sent is also added to the dialing leg, or
				// starts one, so the wrapper knows the dialed number.
				if (m_objMergedWrapper == m_objMergedStateWrapper)
					m_objMergedStateWrapper.DoNumPad((char)iKey);
			}
			else if (objInfo is SendMenuKeyInfo)
				objEvrovik.SendMenuKey(((SendMenuKeyInfo)objInfo).KeyNumber);
			else if (objInfo is SendFunctionKeyInfo)
			{
				SendFunctionKeyInfo info = (SendFunctionKeyInfo)objInfo;
				objEvrovik.SendFunctionKey((byte)info.ModuleNumber, (byte)info.KeyAdress, info.KeyState);
			}
			else if (objInfo is KeyInvokedInfo)
			{
				KeyInvokedInfo info = (KeyInvokedInfo)objInfo;
				// Col selects the module; Row + 1 turns the zero-based row back into the engine's
				// one-based key.
				objEvrovik.SendFunctionKey((byte)info.Col, (byte)(info.Row + 1), info.KeyState);
			}
			else if (objInfo is KeyPressedInfo)
				objEvrovik.SendAlphaKey(((KeyPressedInfo)objInfo).KeyChar, EvrovikClient.ModifierFlags.Alt);
			else if (objInfo is HookChangeInfo)
				SendHookState(objEvrovik, ((HookChangeInfo)objInfo).HookState);
			else if (objInfo is HookToogleInfo)
			{
				HookToogleInfo info = (HookToogleInfo)objInfo;
				SendHookState(objEvrovik, info.FirstHookState);
				// The send thread sleeps between the two hook changes, so every later item waits;
				// a negative delay counts as 0.
				Thread.Sleep(Math.Max(info.Delay, 0));
				SendHookState(objEvrovik, info.FirstHookState == EvrovikClient.HookState.OffHook ? EvrovikClient.HookState.OnHook : EvrovikClient.HookState.OffHook);
			}
			else if (objInfo is SetNumberOfActiveDssModulesInfo)
				objEvrovik.SetNumberOfDssModules(((SetNumberOfActiveDssModulesInfo)objInfo).NumberOfActiveDssModules);
			else if (objInfo is MuteMicrophoneInfo)
			{
				if (((MuteMicrophoneInfo)objInfo).Muted)
					objEvrovik.MuteCall();
				else
					objEvrovik.UnmuteCall();
			}
			// a key layer change is the phone's own view; nothing goes out
		}

		private void SendHookState(EvrovikClient objEvrovik, EvrovikClient.HookState eHookState)
		{
			objEvrovik.SendHookState(eHookState);
			// The state wrapper follows the hook from what is sent: off-hook with no ringing or
			// dialing leg starts a dialing leg, and on-hook ends every leg.
			if (m_objMergedWrapper == m_objMergedStateWrapper)
				m_objMergedStateWrapper.DoHook(eHookState == EvrovikClient.HookState.OffHook);
		}

		#endregion

		// ------------------------------------------------------------------
		#region Engine events

		/// <summary>
		/// A state that ends the logon is queued with its cause.
		/// </summary>
		private void Evrovik_StatusChanged(EvrovikClient.CommunicationState eStatus)
		{
			// Defaults are kept for states without a cause.
			EvrovikClient.TcCause eTcCause = EvrovikClient.TcCause.UNKNOWN;
			EvrovikClient.FailureReason eFailureReason = EvrovikClient.FailureReason.NoSpecificReason;
			// This runs on an engine thread, so the cause is looked up at once while the client is
			// still there.
			EvrovikClient objEvrovik = m_objEvrovik;
			if (objEvrovik != null)
			{
				// Only rejects, InActive and failure states have a cause to look up; the failure
				// reason goes into the item next to the cause.
				if (eStatus == EvrovikClient.CommunicationState.LogOnReject || eStatus == EvrovikClient.CommunicationState.MobilityLogOnReject)
					objEvrovik.GetLogonRejCause(out eTcCause);
				else if (eStatus == EvrovikClient.CommunicationState.InActive)
					objEvrovik.GetLogoffCause(out eTcCause);
				else if (eStatus == EvrovikClient.CommunicationState.ConnectionFailed || eStatus == EvrovikClient.CommunicationState.NetworkUnreachable)
					objEvrovik.GetFailureReason(out eFailureReason);
			}
			// Handled later by DoStatusChanged on the received pump thread.
			QueueReceivedEnque(new StatusChangedInfo(eStatus, eTcCause, eFailureReason));
		}

		/// <summary>
		/// The phone's red and green buttons of other parts take the hook.
		/// </summary>
		private void Messenger_Message(MediaTypes eMediaTypes, string sCommand, string sId, bool bTest, ref long lReceived, ref Messenger.MsgReturnResults eResult, Hashtable colhtRequest, ref Hashtable colhtResponse)
		{
			// Only phone messages are taken, only while logged on, and only if no other receiver
			// has claimed them already.
			if (eMediaTypes != MediaTypes.Phone || !IsConnected || lReceived > 0)
				return;
			switch (sCommand)
			{
				case "GreenButton_Click":
					// Raising lReceived claims the message. In a test call (bTest), the message is
					// only claimed and the hook does not change.
					lReceived += 1;
					if (!bTest)
						QueueSendEnque(new HookChangeInfo(EvrovikClient.HookState.OffHook));
					break;
				case "RedButton_Click":
					lReceived += 1;
					if (!bTest)
						QueueSendEnque(new HookChangeInfo(EvrovikClient.HookState.OnHook));
					break;
			}
		}

		#endregion

		private void TW(string sText)
		{
			// All trace output of the provider goes under one category.
			Trace.WriteLine(sText, "HFAPV");
		}
	}
}
