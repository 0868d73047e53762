/*
 * Runs a local telephony engine process and drives it over one TCP socket, with XML commands
 * carried inside HTTP messages. Init starts the engine only if no process with its name is
 * running. Before the engine is started, the configuration setters write values into the XML
 * document held by the Xml base class, and SetConfiguration sends that whole document at once.
 * SetConfiguration needs the socket opened by Connect and must run before Start, because Start
 * (like Test) sets a static started flag that makes every configuration setter refuse. Runtime
 * commands go through ExecuteCommand, which sends a request and blocks on per-command events until
 * the receive loop signals them or a timeout expires. Incoming data is reassembled into HTTP
 * messages: replies release the waiting caller, and every other message is raised as a .NET event
 * on a thread-pool thread.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Net.Sockets;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml;
using System.Threading;
using System.Text;

using XML;
using HTTP;
using Response;

using Keycode;

namespace Elmerio.MelvaLix
{
    /// <summary>
    /// EvrovikClient relies on its Xml base class for the configuration document, SetXMLItem,
    /// SetXMLAttributes, XMLString, isConfigurationPossible and m_sLastError. Each instance owns
    /// its own socket and reassembly buffer. The started and process-active flags are static, so
    /// every instance in the process shares them, and one instance's Start blocks configuration
    /// writes on all the others.
    /// </summary>
    public class EvrovikClient : Xml
    {
        #region events
        #region constants
        // event names
        internal const string EV_DATAGRAMRECEIVED       = "DatagramReceived";
        internal const string EV_STATUSCHANGED          = "StatusChanged";
        internal const string EV_EVROVIKSTATUSCHANGED   = "EvrovikStatusChanged";
        internal const string EV_SOUNDREQUESTSTART      = "SoundRequstStart";
        internal const string EV_SOUNDREQUESTSTOP       = "SoundRequstStop";
        internal const string EV_NUMBEROFACTIVEDSSMODULESCHANGED = "NumberOfActiceModuleChanged";
        internal const string EV_ONCHANNELCHANGED       = "OnChannelChanged";
        internal const string EV_ONSYSTEMCHANGED        = "OnSystemChanged";
        internal const string EV_PSSPARAMETERSCHANGED   = "PssParametersChanged";
        internal const string EV_HEARTBEATRESPONSE      = "HeartbeatResponse";
        internal const string EV_APPSHARING             = "AppSharing";
        internal const string EV_AUDIOCHANNELPRESENCEDETECTED = "AudioChannelPresenceDetected";
        internal const string EV_DTMFDETECTED           = "DtmfDetected";
        internal const string EV_NOTIFY                 = "Notify";
        internal const string EV_RINGERREQUEST          = "RingerRequest";
        internal const string EV_SESSIONACTIVE          = "SessionActive";
        internal const string EV_SESSIONCLOSED          = "SessionClosed";
        internal const string EV_VOICEQUALITYTESTRESULT = "VoiceQualityTestResult";
        internal const string EV_VOLUMECHANGED          = "VolumeChanged";
        internal const string EV_SOUNDREQUESTSTARTEX    = "SoundRequestStartEx";
        internal const string EV_ONCREATEVOICERECORDINGFILE = "OnCreateVoiceRecordingFile";
        internal const string EV_ONSTARTVOICERECORDING = "OnStartRecording";
        internal const string EV_ONSTOPVOICERECORDING  = "OnStopVoiceRecording";
        internal const string EV_MUTEMICROPHONE           = "MuteMicrophone";
        internal const string EV_UNMUTEMICROPHONE         = "UnmuteMicrophone";
        internal const string EV_MUTEMICROPHONESTATEINFO   = "MuteMicrophoneStateInfo";
        internal const string EV_UNMUTEMICROPHONESTATEINFO = "UnmuteMicrophoneStateInfo";
        internal const string EV_DISABLELOCALTIME          = "DisableLocalTime";
        internal const string EV_ENABLELOCALTIME           = "EnableLocalTime";
        internal const string EV_INVERTDISPLAYLINE         = "InvertDisplayLine";
        internal const string EV_LABELCHANGED              = "LabelChanged";
        internal const string EV_LEDCHANGED                = "LedChanged";
        internal const string EV_SETDISPLAY                = "SetDisplay";
        internal const string EV_SETLOCALTIME              = "SetLocalTime";
        internal const string EV_SETTWOLINEDISPLAY         = "SetTwoLineDisplay";

        #endregion

        #region events
        /// <summary>
        /// The engine reports this state as an integer in StatusChanged messages, and the integer
        /// is cast with no range check, so an unlisted number still yields an enum value that
        /// matches no member. Some members below are aliases that share a value:
        /// InProgressInitHandshake and Connected are both 0x03. Two such names cannot both be case
        /// labels in one switch, and Enum.ToString on a shared value may return either name.
        /// </summary>
        public enum CommunicationState
        {
            UnknownState = 0xFF,
            Initializing = 0x00,
            SocketCreationError = 0x01,
            ConnectionFailed = 0x02,
            Connected = 0x03,
            LoggedIn = 0x04,
            LogOnReject = 0x05,
            LoggedOff = 0x06,
            NetworkUnreachable = 0x07,
            SecurityMismatch = 0x08,
            HfaLoginRequest = 0x09,
            HfaLogoffRequest = 0x0A,
            ProcessingMobilityRequest = 0x0B,
            AwaitingLogOffConForSmallRemoteSite = 0x0C,
            HfaARALoginRequest = 0x0D,
            MobilityLogOnReject = 0x0E,
            WaitingForUserInput = 0x0F,
            SystemNotSupported = 0x10,
            NoError = 0x80,
            H323Failed = 0x81,
            InvalidLicense = 0x82,
            InvalidSoundDevice = 0x83,
            SIPTimeout = 0x84,
            SIPRestartRequired = 0x85,
            H323Init = 0x86,
            Restart = 0x87,
            Suspend = 0x88,
            Shutdown = 0x89,
            Failure = 0x8A,
            // names of the HFA provider
            InitiatedUndefined = UnknownState,
            InProgressInitHandshake = Connected,
            LoggedOnAsOptiAgent = LoggedIn,
            /// <summary>
            /// LoggedOnAsOptiAgentWithDamage shares 0x81 with H323Failed, so code that tests for
            /// H323Failed also matches this name.
            /// </summary>
            LoggedOnAsOptiAgentWithDamage = H323Failed,
            InActive = LoggedOff
        }

        /// <summary>
        /// The handler receives the raw bytes that HandleReceivedData decoded from the base64
        /// parameter of a DatagramReceived message, not the encoded text.
        /// </summary>
        public delegate void DatagramReceivedEventHandler(byte[] byteBuffer);
        public delegate void StatusChangedEventHandler(CommunicationState status);

        
        /// <summary>
        /// This state arrives as an integer in EvrovikStatusChanged messages and is cast without
        /// checking. NoSystemResponse is -1, so the engine has to send a negative number to report
        /// it.
        /// </summary>
        public enum EvroVikState
        {
            NoSystemResponse = -1,
            Initialising = 0,
            Connected = 1,
            Running = 2,
            NetworkUnreachable = 3,
            Restarting = 4,
            Stopped = 5
        }
        public delegate void EvrovikStatusChangedEventHandler(EvroVikState evrovikstatus);

        public delegate void SoundRequestStartEventHandler(string soundUrl);
        public delegate void SoundRequestStopEventHandler();
        public delegate void NumberOfActiveDssModulesChangedEventHandler(int NumberOfActiveDssModulesChanged);
        public delegate void ChannelsChangedEventHandler(int inputChannels, int outputChannels);

        /// <summary>
        /// SmallRemoteSiteSystems is the first parameter of the SystemChanged indication, cast
        /// straight from the engine's integer, so 0 means CentralSystem and 1 means BranchSystem.
        /// </summary>
        public enum SmallRemoteSiteSystems
        {
            CentralSystem = 0,
            BranchSystem = 1
        }
        /// <summary>
        /// Members are numbered implicitly as 0, 1 and 2. FastConnect sends the number, and
        /// GetSystemIdentifier and the SystemChanged indication cast numbers back, so reordering or
        /// inserting members changes the values on the wire.
        /// </summary>
        public enum SystemIdentifier
        {
            UnknownSystemVersion = 0,
            HiPath3000_5000,
            HiPath4000
        }
        /// <summary>
        /// majorVersion and minorVersion are produced by char.Parse, so each must be exactly one
        /// character, for example "3". A two-character value such as "10" throws inside
        /// HandleReceivedData; the indication is then dropped and only the exception text reaches
        /// OnDataReceived.
        /// </summary>
        public delegate void SystemChangedEventHandler(SmallRemoteSiteSystems system, SystemIdentifier systemId, char majorVersion, char minorVersion);
        /// <summary>
        /// HandleReceivedData fills these eight arguments from message parameters 0 to 7 in this
        /// order. The four int fields go through int.Parse, and the four time strings are passed on
        /// unchanged.
        /// </summary>
        public delegate void PssParametersChangedEventHandler(int currentEncryption, int currentActivationTimeUtc, string currentUtcTimeString, string currentLocalTimeString, int futureEncryption, int futureActivationTimeUtc, string futureUtcTimeString, string futureLocalTimeString);

        public delegate void AppSharingEventHandler(string phoneNumber, string IpAddress);
        public delegate void HeartbeatResponseEventHandler(int sum);
        public delegate void AudioChannelPresenceDetectedEventHandler(short digit);
        public delegate void DtmfDetectedEventHandler(short digit);
        /// <summary>
        /// Notify receives this value cast from the engine's integer. A number outside 0 to 6 still
        /// reaches the handler as an unnamed OlaEvent value.
        /// </summary>
        public enum OlaEvent
        {
            OLA_EV_PASSWORD_NOT_CHANGED = 0,    //Password could not be changed because the IPDA Module penetration attempt was rejected due to an invalid system PIN.	
            OLA_EV_PASSWORD_CHANGED = 1,        //Password was changed successfully	
            OLA_EV_SOUNDCARD_PROBLEMS = 2,
            OLA_EV_SYSTEM_CHANGED = 3,          //Active system (Central/Remote) or type of remote system has changed (e.g. System switched to/from standby)	
            OLA_EV_NEW_CALLENTRY = 4,           //New call information available
            OLA_EV_MICROPHONE_MUTED = 5,
            OLA_EV_MICROPHONE_UNMUTED = 6
        }
        public delegate void NotifyEventHandler(OlaEvent wEvent);

        /// <summary>
        /// volume is the only parsed field and comes from parameter 4. callId, soundInfo,
        /// soundDevice and soundMixer are passed exactly as received.
        /// </summary>
        public delegate void RingerRequestEventHandler(string callId, string soundInfo, string soundDevice, string soundMixer, int volume);
        public delegate void SessionActiveEventHandler();
        public delegate void SessionClosedEventHandler();
        public delegate void VoiceQualityTestResultEventHandler(short digit);
        public delegate void VolumeChangedEventHandler(long volume);

        public delegate void SoundRequestStartExEventHandler(int src, int type, string soundInfo);

        public delegate void CreateVoiceRecordingFileEventHandler();
        public delegate void StartVoiceRecordingEventHandler();
        public delegate void StopVoiceRecordingEventHandler();

        public delegate void MuteMicrophoneEventHandler();
        public delegate void UnmuteMicrophoneEventHandler();
        public delegate void MuteMicrophoneStateInfoEventHandler(int inputChannels, int outputChannels);
        public delegate void UnmuteMicrophoneStateInfoEventHandler(int inputChannels, int outputChannels);

        public enum OlaService {
	        OlaServiceNone = 0,
	        OlaServiceAppSharing = 1	// Citrix Application Sharing
        }

        /// <summary>
        /// These numbers are what SetCodecList writes into the configuration and what GetCodecList
        /// casts back from the engine's reply. The values are not consecutive (0, 4, 8, 18), so
        /// code cannot enumerate codecs by counting from 0.
        /// </summary>
        public enum CodecType
        {
            CODEC_NONE = -1,
            CODEC_G711ulaw = 0,
            CODEC_G7231 = 4,
            CODEC_G711Alaw = 8,
            CODEC_G729ab = 18
        }

        /// <summary>
        /// SetCommunicationType writes this as its integer, so Hfa is stored as "0" and Tdm as "3".
        /// </summary>
        public enum CommunicationType
        {
            Hfa = 0,
            CtiIp = 1,
            CtiV24 = 2,
            Tdm = 3
        }

        /// <summary>
        /// The values are distinct powers of two, so members can be combined with | before calling
        /// SetUseCornetMessages, which sends the integer. For example, VolumeMessages |
        /// DisplayMessages is sent as "9". The type has no Flags attribute, so ToString on a
        /// combined value gives the number rather than the member names.
        /// </summary>
        public enum CornetMessagesToBeUsed
        {
            NoMessages = 0,
            VolumeMessages = 1,
            DeviceMessages = 2,
            ToneRingerMessages = 4,
            DisplayMessages = 8,
            KbMessages = 16,
            SdOptionMessages = 32,
            DssOptionMessages = 64,
            AudioFeatureMessages = 128
        }

        /// <summary>
        /// SetDssType writes the integer 1 or 3. The HFA names below share those numbers, so either
        /// spelling stores the same value.
        /// </summary>
        public enum DssType
        {
            DSS_set560T16 = 1,
            DSS_Spirit_with_EKL = 3,
            // names of the HFA provider
            HFA_EXTENSION_TYPE_OPTIPOINT_STANDARD = DSS_set560T16,
            HFA_EXTENSION_TYPE_OPTIPOINT_SPECIAL = DSS_Spirit_with_EKL
        }

        /// <summary>
        /// GetFailureReason casts the engine's numeric reply to this type and keeps
        /// NoSpecificReason (0) when the reply is empty.
        /// </summary>
        public enum FailureReason
        {
            NoSpecificReason = 0,
            NoSystemResponse = 1,
            H235Failure = 2
        }

        /// <summary>
        /// SendHookState sends this as "0" for OnHook or "1" for OffHook.
        /// </summary>
        public enum HookState
        {
            OnHook = 0,
            OffHook = 1
        }

        /// <summary>
        /// Values are not in ascending order and include 32, 48 and 176. GetRrjCause casts the
        /// engine's reply to this type and keeps UndefinedReason (39) when the reply is empty.
        /// </summary>
        public enum IpModuleMessageCause
        {
            SetupSuccessful = 0,
            SetupSuccessfulDmcIsAnnexDProtected = 32,
            SetupSuccessfulDmcIsAnnexDProtectedPayloadIsEncrypted = 48,
            CorrelationIdMismatchLocalProxy = 1,
            CorrelationIdMismatchRemoteProxy = 2,
            NoResourcesAvailableLocalProxy = 3,
            NoResourcesAvailableRemoteProxy = 4,
            DmcEqualMc = 5,
            CorrIDAlreadyInUseLocalProxy = 7,
            CorrIDAlreadyInUseRemoteProxy = 8,
            DmcCollision = 9,
            DmcRejectedDueToMissingOrInvalidPss = 33,
            NormalCallClearingLocalProxy = 176,
            NormalCallClearingRemoteProxy = 192,
            DmcReleaseLocalProxy = 13,
            DmcReleaseRemoteProxy = 14,
            MasterCallReleaseLocalProxy = 15,
            MasterCallReleaseRemoteProxy = 16,
            QosNotAvailableLocalProxy = 17,
            QosNotAvailableRemoteProxy = 18,
            NonVoiceDetectionLocalProxy = 19,
            NonVoiceDetectionRemoteProxy = 20,
            PauseAndRerouteLocalProxy = 21,
            PauseAndRerouteRemoteProxy = 22,
            CodecIncompatibleLocalProxy = 23,
            CodecIncompatibleRemoteProxy = 24,
            UndefinedLocalProxy = 25,
            UndefinedRemoteProxy = 26,
            TerminalNotMobile = 34,
            MissingLIN = 35,
            InvalidLIN = 36,
            MobileNumberBusy = 37,
            UndefinedReason = 39,
            NumberOfCallsExceeded = 28,
            UnrecognizedConnectionID = 29,
            FeatureNotSupported = 30
        }

        /// <summary>
        /// SendFunctionKey sends this as its third parameter, "0" for KeyUp or "1" for KeyDown.
        /// </summary>
        public enum KeyState
        {
            KeyUp = 0,
            KeyDown = 1
        }

        /// <summary>
        /// SendMenuKey sends the numbers 15 to 17. The HFA names differ only in letter case and
        /// share the same values.
        /// </summary>
        public enum MenuKey
        {
            PREVIOUS = 15,
            NEXT = 16,
            SELECT = 17,
            // names of the HFA provider
            Previous = PREVIOUS,
            Next = NEXT,
            Select = SELECT
        }

        public enum ModifierFlags
        {
            Alt = 0
        }

        public enum OlaAudioEvent
        {
            AudioRingerStart = 0,
            AudioRingerStop = 1,
            AudioEnableVolumeControl = 2,
            AudioDisableVolumeControl = 3,
            AudioRingerVolume = 4,
            AudioRingerSingleCycle = 5
        }

        /// <summary>
        /// InitializeOption sends the chosen option as its integer, for example OPTION_TYPE_BLF as
        /// "4".
        /// </summary>
        public enum OptionType
        {
            OPTION_TYPE_DSS = 1,
            OPTION_TYPE_CR = 2,
            OPTION_TYPE_SD = 3,
            OPTION_TYPE_BLF = 4,
            OPTION_TYPE_SA = 5,
            OPTION_TYPE_SM = 6,
            OPTION_TYPE_APM = 7
        }

        /// <summary>
        /// OptisetMemory, OptiPoint600 and HFA_PHONE_TYPE_OPTISET_ADVANCE all equal 9. Because
        /// SetDeviceType writes only the number, choosing any one of these three gives the same
        /// configuration.
        /// </summary>
        public enum PhoneId
        {
            OptisetEntry = 3,
            OptisetComfort = 8,
            OptisetMemory = 9,
            OptiPoint600 = 9,
            OptisetAdvanceChina = 26,
            HLB_VOP_CLIENT = 27,
            IPSpiritEntry = 29,
            IPSpiritEconomy = 30,
            IPSpiritStandard = 31,
            IPSpiritAdvanced = 32,
            IPSpiritEconomyWithEKL = 33,
            IPSpiritStandardWithEKL = 34,
            IPSpiritAdvancedWithEKL = 35,
            OpenStage20 = 43,
            OpenStage40 = 44,
            OpenStage60 = 45,
            OpenStage80 = 46,
            AcWinIP = 255,
            // names of the HFA provider
            HFA_PHONE_TYPE_OPTISET_COMFORT = OptisetComfort,
            HFA_PHONE_TYPE_OPTISET_ADVANCE = OptisetMemory,
            HFA_PHONE_TYPE_OPTISET_ADVANCE_CHINA = OptisetAdvanceChina,
            HFA_PHONE_TYPE_HLB_VOP_CLIENT = HLB_VOP_CLIENT,
            HFA_PHONE_TYPE_OPTIPOINT_ECONOMIC = IPSpiritEconomy,
            HFA_PHONE_TYPE_OPTIPOINT_ADVANCED = IPSpiritAdvanced,
            HFA_PHONE_TYPE_OPTIPOINT = IPSpiritStandardWithEKL,
            HFA_PHONE_TYPE_OPTIPOINT420 = IPSpiritAdvancedWithEKL
        }

        /// <summary>
        /// SetSimpleDialerOperationMode sends this as 0, 32 or 64.
        /// </summary>
        public enum SdOperationModes
        {
            NO_MODE = 0,
            API_2_INDICATION = 32,
            SD_HS_STATE_INDICATION = 64
        }

        /// <summary>
        /// SetCentralSystemSecurityMode and SetBranchSystemSecurityMode each write this as its
        /// integer, so the two systems can have different profiles.
        /// </summary>
        public enum SecurityProfile
        {
            None = 0,
            Reduced = 1,
            Full = 2
        }

        /// <summary>
        /// Written as 0 for TCP or 1 for TLS, separately for the main and the standby system.
        /// </summary>
        public enum SignallingTransportType
        {
            TCP = 0,
            TLS = 1
        }

        /// <summary>
        /// GetActiveControl keeps SC_Default when the engine returns an empty reply.
        /// SetCallMicrophoneVolume sends this value as its first parameter.
        /// </summary>
        public enum SoundControl
        {
            SC_Unknown = 0,
            SC_Default = 1,
            SC_Handset = 2,
            SC_Headset = 3
        }

        /// <summary>
        /// SetSpecialSoundDevice sends this as "0" or "1".
        /// </summary>
        public enum SpecialSoundDevice
        {
            DefaultSoundCard = 0,
            optiPointHandset = 1
        }

        public enum TCProtDiscriminator
        {
            TC_ProtDiscCorNetTC = 0,
            TC_ProtDiscCorNetTS = 1,
            TC_ProtDiscSymphonyAPI = 2,
            TC_ProtDiscCorNetT = 3,
            TC_ProtDiscE_DSS1 = 4,
            TC_ProtDiscNIx = 5,
            TC_ProtDiscSymphonyStimulus = 6,
            TC_ProtDiscSymphonyLogical = 7
        }

        /// <summary>
        /// GetLogoffCause and GetLogonRejCause cast the engine's reply to this type. Both start
        /// from UnknownTcCause (127), which UNKNOWN also names. The values are not in ascending
        /// order (192 sits between 51 and 65), so no range comparison can be used on them.
        /// </summary>
        public enum TcCause
        {
            UnexpectedDisconnect = 0,
            NoRemotePortAvailable = 1,
            ChannelRefusedByClient = 2,
            MaintenanceBusy = 16,
            NoPortAvail = 17,
            NoPortExtAvail = 19,
            ClientNotRegistered = 20,
            RejDueToLogoff = 21,
            RejDueToLogoffProgress = 22,
            RejDueToShutdown = 23,
            RejDueToDuplicateLogon = 24,
            RejDueToAlreadyLoggedOn = 25,
            RejDueToPinNotPresent = 26,
            RejDueToPasswordNotPresent = 27,
            RejDueToPasswordNotCorrect = 28,
            RejDueToInvalidLicense = 29,
            NormalLogoff = 32,
            ClientNotLoggedOn = 33,
            ClientLoggedOff = 34,
            ForcedClientLogoff = 35,
            TimeoutExpired = 36,
            OMCAction = 37,
            HfaMobileUserLoggedOn = 38,
            SwitchBackToCentralSystem = 39,
            NoBearerChannel = 40,
            NewLogonRequestedfromTheServer = 41,
            ForcedClientLogoffDueToAnIncorrectPreSharedSecret = 42,
            RejDueToInvalidPassword = 49,
            RejPasswordCouldNotBeChanged = 50,
            RejClientNotLoggedOn = 51,
            RejDueToMissingLIN = 192,
            RejDueToInvalidLIN = 65,
            RejDueToMobileTerminalBlocked = 66,
            RejDueToIncompatibleSecurityProfile = 67,
            RejDueToIncompatibleVersion = 79,
            UnknownTcCause = 127,
            CTI_Disconnected = 255,
            // name of the HFA provider
            UNKNOWN = UnknownTcCause
        }

        /// <summary>
        /// This is the fourth field of the GetTime reply. GetTime keeps TF_24hDayTimeFormat when
        /// the engine returns nothing.
        /// </summary>
        public enum TimeFormats
        {
            TF_12hDayTimeFormat = 0,
            TF_24hDayTimeFormat = 1
        }

        /// <summary>
        /// SetLocalTime indications deliver this value, cast from the fourth parameter of the
        /// message.
        /// </summary>
        public enum TimerMode
        {
            CallDurationTimer = 0,
            TimeOfDay12 = 1,
            TimeOfDay24 = 2,
            // names of the HFA provider
            Duration = CallDurationTimer,
            Time12 = TimeOfDay12,
            Time24 = TimeOfDay24
        }

        /// <summary>
        /// SetVpnMode writes this as its integer. ConfigureDefaults chooses VpnAuto, which is
        /// stored as "1".
        /// </summary>
        public enum VpnMode
        {
            VpnNone = 0,
            VpnAuto = 1,
            VpnManu = 2
        }

        /// <summary>
        /// Some members share values: CallDurationTimerWindowT0 and
        /// CallDurationTimerWindowStopTimer are both 1, and CallDurationTimerWindowActTimer and
        /// CallDurationTimerWindowKeepRunning are both 2. A DisableLocalTime or EnableLocalTime
        /// indication carrying 2 therefore matches both names, so handlers should compare numbers
        /// rather than depend on the name ToString returns.
        /// </summary>
        public enum WindowAccessMode
        {
            LocalTimeWindow = 0,
            CallDurationTimerWindowT0 = 1,
            CallDurationTimerWindowStopTimer = 1,
            CallDurationTimerWindowActTimer = 2,
            CallDurationTimerWindowKeepRunning = 2,
            CallDurationTimerNoWindow = 3,
            // names of the HFA provider: the time window, the call duration window shown from
            // zero, shown as it runs on, and the call duration counted without a window
            TimeUsrCol = LocalTimeWindow,
            DurationUsrRow = CallDurationTimerWindowT0,
            DurationUsrCol = CallDurationTimerWindowKeepRunning,
            DurationSeparate = CallDurationTimerNoWindow
        }

        #endregion

        #region events
        /// <summary>
        /// OnDataReceived uses this handler type. It receives every message body, the "wrong http"
        /// and HTTP error notices, unknown-event notes and exception texts that SendContentToCaller
        /// forwards.
        /// </summary>
        public delegate void TraceEventHandler(DataEventArgs e);
        public delegate void DisableLocalTimeEventHandler(WindowAccessMode windowAccess);
        public delegate void EnableLocalTimeEventHandler(WindowAccessMode windowAccess, int row, int column);
        public delegate void InvertDisplayLineEventHandler(int iLineNo);
        /// <summary>
        /// keyLabel reaches subscribers already decoded from base64 by OnLabelChanged. moduleNo and
        /// keyAddress are plain integers from the message.
        /// </summary>
        public delegate void LabelChangedEventHandler(int moduleNo, int keyAddress, string keyLabel);
        public delegate void LedChangedEventHandler(int moduleNo, int keyAddress, int cadence);
        /// <summary>
        /// sDisplayText reaches subscribers already decoded from base64 by OnSetDisplay or
        /// OnSetTwoLineDisplay.
        /// </summary>
        public delegate void SetDisplayEventHandler(int iLineNo, string sDisplayText);
        public delegate void SetLocalTimeEventHandler(int hour, int minute, int second, TimerMode tMode);
        public delegate void SetTwoLineDisplayEventHandler(int iLineNo, string sDisplayText);
        #endregion
        #endregion

        #region constants
        #region XML values
        /// <summary>
        /// Each path below addresses one element of the configuration document held by the Xml base
        /// class. Setters write plain values through SetXMLItem, and write port ranges and
        /// signalling addresses through SetXMLAttributes with an attribute index. Changing a path
        /// only works if the base class's document has an element at that path.
        /// </summary>
        private const string WAVE_IN = "Configuration/Sound/wavein";
        private const string WAVE_OUT = "Configuration/Sound/waveout";
        private const string MIXER = "Configuration/Sound/mixer";
        private const string ADDITIONAL_WAVE_OUT = "Configuration/Sound/additional-waveout";
        private const string ECHOCANCELLING_ENABLED = "Configuration/Sound/echocancelling-enabled";
        private const string ECHOCANCELLING_DELAY = "Configuration/Sound/echocancelling-delay";
        private const string ECHOCANCELLING_DYNAMIC_CHANGE = "Configuration/Sound/echocancelling-dynamic-change";

        private const string COMMUNICATION_TYPE = "Configuration/Communication/communication-type";
        private const string DEVICE_TYPE = "Configuration/Communication/Device/device-type";
        private const string DSS_TYPE = "Configuration/Communication/Device/dss-type";
        private const string NUMBER_OF_DSS_MODULES = "Configuration/Communication/Device/number-of-dss-modules";
        private const string USE_HP4K_MENU_STRUCTURE = "Configuration/Communication/Device/use-hp4k-menu-structure";

        private const string OWN_IP_ADDRESS = "Configuration/Communication/Communication-lan/own-ip-address";
        private const string ENABLE_DMC = "Configuration/Communication/Communication-lan/enable-dmc";
        private const string ENABLE_CYCLIC_TEST = "Configuration/Communication/Communication-lan/enable-cyclic-test";
        private const string CYCLIC_TEST_INTERVAL = "Configuration/Communication/Communication-lan/cyclic-test-interval";
        private const string PRODUCT_VERSION = "Configuration/Communication/Communication-lan/product-version";

        private const string CODECS_FIRST = "Configuration/Communication/Communication-lan/Codecs/first";
        private const string CODECS_SECOND = "Configuration/Communication/Communication-lan/Codecs/second";
        private const string CODECS_THIRD = "Configuration/Communication/Communication-lan/Codecs/third";
        private const string CODECS_FOURTH = "Configuration/Communication/Communication-lan/Codecs/fourth";

        private const string G711_PACKETLENGTH = "Configuration/Communication/Communication-lan/Codecs/g711/packetlength";
        private const string G723_PACKETLENGTH = "Configuration/Communication/Communication-lan/Codecs/g723/packetlength";
        private const string G729_PACKETLENGTH = "Configuration/Communication/Communication-lan/Codecs/g729/packetlength";

        private const string JITTERBUFFER = "Configuration/Communication/Communication-lan/Codecs/jitterbuffer";

        /// <summary>
        /// Each port-range element holds two attributes: index 0 is the lower bound and index 1 is
        /// the upper bound. SetCornetPorts, SetH245Ports and SetRtpPorts write them in that order.
        /// </summary>
        private const string PORT_RANGE_LOCAL_CORNET = "Configuration/Communication/Communication-lan/Port-ranges/local-cornet-range";
        private const string PORT_RANGE_H245 = "Configuration/Communication/Communication-lan/Port-ranges/h245-range";
        private const string PORT_RANGE_RTP = "Configuration/Communication/Communication-lan/Port-ranges/rtp-range";

        private const string CS_IPADDRESS = "Configuration/Communication/Communication-lan/Central-system/ipaddr";
        private const string CS_REMOTE_CORNET_PORT = "Configuration/Communication/Communication-lan/Central-system/remote-cornet-port";
        private const string CS_PHONE_NUMBER = "Configuration/Communication/Communication-lan/Central-system/phone-number";
        private const string CS_PASSWORD = "Configuration/Communication/Communication-lan/Central-system/password";
        private const string CS_LOCAL_ID_NUMBER = "Configuration/Communication/Communication-lan/Central-system/local-identification-number";
        private const string CS_EMERGENCY_NUMBER = "Configuration/Communication/Communication-lan/Central-system/emergency-number";
        private const string CS_HEADSET_PRESENT = "Configuration/Communication/Communication-lan/Central-system/headset-present";
        private const string CS_TELEWORKER = "Configuration/Communication/Communication-lan/Central-system/teleworker";
        private const string CS_GATEKEEPER_ID = "Configuration/Communication/Communication-lan/Central-system/Security/gatekeeper-id";
        private const string CS_SECURITY_MODE = "Configuration/Communication/Communication-lan/Central-system/Security/security-mode";
        private const string CS_SECURITY_TIMEWIN = "Configuration/Communication/Communication-lan/Central-system/Security/security-timewin";
        /// <summary>
        /// H225-signalling stores the signalling address at attribute index 0 and the port at index
        /// 1. The branch system uses the same layout.
        /// </summary>
        private const string CS_H225_SIGNALLING = "Configuration/Communication/Communication-lan/Central-system/H225-signalling";
        private const string CS_SIGNALLING_PROTOCOL = "Configuration/Communication/Communication-lan/Central-system/signalling-protocol";

        private const string BS_IPADDRESS = "Configuration/Communication/Communication-lan/Branch-system/ipaddr";
        private const string BS_REMOTE_CORNET_PORT = "Configuration/Communication/Communication-lan/Branch-system/remote-cornet-port";
        private const string BS_PHONE_NUMBER = "Configuration/Communication/Communication-lan/Branch-system/phone-number";
        private const string BS_PASSWORD = "Configuration/Communication/Communication-lan/Branch-system/password";
        private const string BS_LOCAL_ID_NUMBER = "Configuration/Communication/Communication-lan/Branch-system/local-identification-number";
        private const string BS_EMERGENCY_NUMBER = "Configuration/Communication/Communication-lan/Branch-system/emergency-number";
        private const string BS_GATEKEEPER_ID = "Configuration/Communication/Communication-lan/Branch-system/Security/gatekeeper-id";
        private const string BS_SECURITY_MODE = "Configuration/Communication/Communication-lan/Branch-system/Security/security-mode";
        private const string BS_SECURITY_TIMEWIN = "Configuration/Communication/Communication-lan/Branch-system/Security/security-timewin";
        private const string BS_H225_SIGNALLING = "Configuration/Communication/Communication-lan/Branch-system/H225-signalling";

        private const string ENABLE_SMALL_REMOTE_SITE = "Configuration/Communication/Communication-lan/Small-remote-site/enable-small-remote-site";
        private const string AUTOMATIC_SWITCHBACK = "Configuration/Communication/Communication-lan/Small-remote-site/automatic-switchback";
        private const string SWITCHBACK_TO_CENTRAL_RETRY_COUNT = "Configuration/Communication/Communication-lan/Small-remote-site/switchback-to-central-retry-count";
        private const string SWITCHBACK_TO_CENTRAL_RETRY_CYCLE = "Configuration/Communication/Communication-lan/Small-remote-site/switchback-to-central-retry-cycle";
        private const string SWITCH_TO_STANDBY_RETRY_COUNT = "Configuration/Communication/Communication-lan/Small-remote-site/switch-to-standby-retry-count";
        private const string SWITCH_TO_STANDBY_RETRY_CYCLE = "Configuration/Communication/Communication-lan/Small-remote-site/switch-to-standby-retry-cycle";

        private const string VPN_MODE = "Configuration/Communication/Communication-lan/Vpn/vpn-mode";
        private const string VPN_IP_ADDRESS = "Configuration/Communication/Communication-lan/Vpn/vpn-ip-address";

        private const string SIMCLIENT_LOCAL_IP_ADDRESS = "Configuration/Communication/Communication-lan/Simclient/local-ip-address";
        private const string SIMCLIENT_RECORD_PCM = "Configuration/Communication/Communication-lan/Simclient/record-pcm";

        private const string COM_CTI_IP_ADDRESS = "Configuration/Communication/Communication-cti-ip/ip-address";
        private const string COM_CTI_IP_USERNAME = "Configuration/Communication/Communication-cti-ip/username";
        private const string COM_CTI_IP_PASSWORD = "Configuration/Communication/Communication-cti-ip/passwort";
        private const string COM_CTI_V24_COMPORT = "Configuration/Communication/Communication-cti-v24/com-port";

        private const string SIPSEC2_HFASIGNALLINGTRANPORTTYPE = "Configuration/Sipsec2/hfaSignallingTransportType";
        private const string SIPSEC2_HFASIGNALLINGTRANPORTTYPESTANDBY = "Configuration/Sipsec2/hfaSignallingTransportTypeStandby";
        private const string SIPSEC2_CORNETTLSPORT = "Configuration/Sipsec2/corNetTcTlsPort";
        private const string SIPSEC2_CORNETTLSPORTSTANDBY = "Configuration/Sipsec2/corNetTcTlsPortStandby";
        private const string SIPSEC2_H225TLSPORT = "Configuration/Sipsec2/h225TlsPort";
        private const string SIPSEC2_H225TLSPORTSTANDBY = "Configuration/Sipsec2/h225TlsPortStandby";
        private const string SIPSEC2_CHECKSERVERCERTIFICATE = "Configuration/Sipsec2/checkServerCertificate";
        private const string SIPSEC2_CHECKSTANDBYSERVERCERTIFICATE = "Configuration/Sipsec2/checkStandbyServerCertificate";
        private const string SIPSEC2_CACERTIFICATE = "Configuration/Sipsec2/caCertificate";

        private const string ACWINMODE = "Configuration/AcWin/mode";
        
        private const string QOS_ENABLE_L2 = "Configuration/QOS/useLayer2";
        private const string QOS_ENABLE_L3 = "Configuration/QOS/useLayer3";
        private const string QOS_L3VOICEPRIOID = "Configuration/QOS/l3VoicePrioId";
        private const string QOS_L2VOICEPRIO ="Configuration/QOS/l2VoicePrio";
        private const string QOS_L3SIGPRIOID = "Configuration/QOS/l3SigPrioId";
        private const string QOS_L2SIGPRIO = "Configuration/QOS/l2SigPrio";

        #endregion

        // max receivebuffer
        private const int MAX_RCV_SIZE = 4096;

        // time out for responsed and binary result of evrovik
        private const int RESPONSE_TIMEOUT = 30000;
        /// <summary>
        /// RESPONSE_TIMEOUT and RESULT_TIMEOUT are in milliseconds and apply to the two waits in
        /// ExecuteCommand. A command that waits for both can block its caller for up to 30000 +
        /// 30000 = 60000 ms; one called with waitForResult false blocks for up to 30000 ms.
        /// </summary>
        private const int RESULT_TIMEOUT = 30000;

        // default name of evrovik server
        private const string EVROVIK_PROCESS_NAME = "evrovik";

        // default port of evrovik
        private const int EVROVIK_DEFAULT_PORT = 6763;

        // configfilename
        private const string CONFIG_FILENAME = "EvroVikDefConf.xml";
        #endregion

        #region variables
        /// <summary>
        /// m_sRcvString collects decoded text across receive callbacks until CheckHTTPResponse
        /// finds a complete HTTP message. Complete messages are cut from the front, and a partial
        /// remainder stays here until the next read adds the rest. Only CheckHTTPResponse reads or
        /// writes it.
        /// </summary>
        private string m_sRcvString = "";
        /// <summary>
        /// The same host and port are used for the TCP connection in Connect and the HTTP request
        /// in ExecuteCommand. When this instance launches the engine, the port is also passed to it
        /// after "-p".
        /// </summary>
        private string m_sHostIP = "";
        /// <summary>
        /// Assign the socket only through ClientSocket, whose setter closes the previous socket
        /// before storing the new one.
        /// </summary>
        private Socket m_ClientSocket = null;

        /// <summary>
        /// The receive buffer is allocated fresh for every read, so bytes past the received data
        /// are zero. CheckHTTPResponse depends on this when it trims '\0' from the decoded text.
        /// </summary>
        private byte[] m_byteRcvBuffer;
        private int m_iPort = 0;
        private string m_sPathEvrovikServer = "";

        /// <summary>
        /// m_EvrovikProcess stays null when a process with the engine's name was already running at
        /// construction, because Init then skips StartEvrovikServer.
        /// </summary>
        private Process m_EvrovikProcess = null;
        /// <summary>
        /// Only StartEvrovikServer reads this flag, and it runs inside Init. That is why the
        /// four-argument constructor assigns the flag before calling Init.
        /// </summary>
        private bool m_bEvrovikConsoleWindowVisible = true;

        /// <summary>
        /// m_sHTTPContent holds the body of the latest complete message. CheckHTTPResponse sets it,
        /// and HandleReceivedData and PrepareForResult read it right afterwards on the same receive
        /// thread.
        /// </summary>
        private string m_sHTTPContent = "";

        /// <summary>
        /// m_objUtils decodes the base64 texts of display and key-label indications before they are
        /// passed to subscribers.
        /// </summary>
        private Utils m_objUtils = new Utils();
        /// <summary>
        /// m_objResponse holds the per-command events and stored reply XML. Callers blocked in
        /// ExecuteCommand share it with the receive callback that signals them, and Init calls
        /// AddAll on it before any command is sent.
        /// </summary>
        private Response.Response m_objResponse = new Response.Response();
        private string m_sHTTPContentForResult = "";

        /// <summary>
        /// m_bEvrovikStarted is set to true when Start or Test succeeds. It is cleared by a
        /// successful StopEvrovik and by every Disconnect. checkEvrovikStarted reads it to refuse
        /// configuration writes while the engine is running.
        /// </summary>
        private static bool m_bEvrovikStarted = false;
        /// <summary>
        /// m_bEvrovikProcessActive is set to true only after StartEvrovikServer's Process.Start
        /// call returns true. When Init finds an engine already running, this flag keeps whatever
        /// value it had.
        /// </summary>
        private static bool m_bEvrovikProcessActive = false;

        /// <summary>
        /// SetConfiguration sets m_configured to its own result, and the parameterless Stop clears
        /// it. Stop(bool) leaves it unchanged.
        /// </summary>
        private bool m_configured = false;
        #endregion

        #region DLL
        /// <summary>
        /// OutputDebugString writes text to an attached debugger or a debug-output viewer. TraceOut
        /// and GetSpeakerVolume use it, and nothing is written to a file.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern Int32 OutputDebugString(String sTxt);
        #endregion

        #region evrovik events
        /// <summary>
        /// HandleReceivedData raises these events through delegate BeginInvoke, so handlers run on
        /// thread-pool threads, not on the subscriber's thread. Handlers for separate messages can
        /// overlap or finish out of order, and UI code must marshal back to its own thread.
        /// </summary>
        public event DatagramReceivedEventHandler         DatagramReceived;
        public event StatusChangedEventHandler            StatusChanged;

        public event EvrovikStatusChangedEventHandler     EvrovikStatusChanged;

        public event SoundRequestStartEventHandler        SoundRequestStart;
        public event SoundRequestStopEventHandler         SoundRequestStop;

        public event NumberOfActiveDssModulesChangedEventHandler NumberOfActiveDssModulesChanged;
        public event ChannelsChangedEventHandler          ChannelsChanged;

        public event SystemChangedEventHandler            SystemChanged;
        public event PssParametersChangedEventHandler     PssParametersChanged;

        public event AppSharingEventHandler               AppSharing;
        public event HeartbeatResponseEventHandler        HeartbeatResponse;
        public event AudioChannelPresenceDetectedEventHandler AudioChannelPresenceDetected;
        public event DtmfDetectedEventHandler             DtmfDetected;
        public event NotifyEventHandler                   Notify;
        public event RingerRequestEventHandler            RingerRequest;
        public event SessionActiveEventHandler            SessionActive;
        public event SessionClosedEventHandler            SessionClosed;
        public event VoiceQualityTestResultEventHandler   VoiceQualityTestResult;
        public event VolumeChangedEventHandler            VolumeChanged;
        public event SoundRequestStartExEventHandler      SoundRequestStartEx;
        public event CreateVoiceRecordingFileEventHandler CreateVoiceRecordingFileEvent;
        public event StartVoiceRecordingEventHandler      StartVoiceRecordingEvent;
        public event StopVoiceRecordingEventHandler       StopVoiceRecordingEvent;
        public event MuteMicrophoneEventHandler           MuteMicrophoneEvent;
        public event UnmuteMicrophoneEventHandler         UnmuteMicrophoneEvent;
        public event MuteMicrophoneStateInfoEventHandler   MuteMicrophoneStateInfoEvent;
        public event UnmuteMicrophoneStateInfoEventHandler UnmuteMicrophoneStateInfoEvent;
        /// <summary>
        /// Unlike the events above, OnDataReceived is raised synchronously on the socket callback
        /// thread by SendContentToCaller. A slow handler therefore holds up the processing of every
        /// later message.
        /// </summary>
        public event TraceEventHandler                    OnDataReceived;
        #endregion

        #region evrovik client server events
        /// <summary>
        /// These events come from messages that drive the phone's display, key labels, LEDs and
        /// clock. HandleReceivedData raises them the same asynchronous way as the other events.
        /// </summary>
        public event DisableLocalTimeEventHandler DisableLocalTime;
        public event EnableLocalTimeEventHandler  EnableLocalTime;
        public event InvertDisplayLineEventHandler InvertDisplayLine;
        public event LabelChangedEventHandler     LabelChanged;
        public event LedChangedEventHandler       LedChanged;
        public event SetDisplayEventHandler       SetDisplay;
        public event SetLocalTimeEventHandler     SetLocalTime;
        public event SetTwoLineDisplayEventHandler SetTwoLineDisplay;
        #endregion

        #region  evrovik event invokations
        /// <summary>
        /// Each On method checks for subscribers and then raises its event. All of them are
        /// protected virtual, so a subclass can override one to intercept a message, and it will
        /// run on the same thread-pool thread that BeginInvoke chose.
        /// </summary>
        protected virtual void OnDatagramReceived(byte[] byteBuffer)
        {
            // does evrovik server send a datagramm?
            if (DatagramReceived != null)
            {
                DatagramReceived(byteBuffer);
            }
        }

        protected virtual void OnStatusChanged(CommunicationState status)
        {
            // does evrovik server send a changed status?
            if (StatusChanged != null)
            {
                StatusChanged(status);
            }
        }

        protected virtual void OnEvrovikStatusChanged(EvroVikState status)
        {
            // does evrovik server send a changed evrovik status?
            if (EvrovikStatusChanged != null)
            {
                EvrovikStatusChanged(status);
            }
        }

        protected virtual void OnSoundRequestStart(string soundUrl)
        {
            // does evrovik server begins a sound request
            if (SoundRequestStart != null)
            {
                SoundRequestStart(soundUrl);
            }
        }

        protected virtual void OnSoundRequestStop()
        {
            // does evrovik server stops a sound request
            if (SoundRequestStop != null)
            {
                SoundRequestStop();
            }
        }

        protected virtual void OnNumberOfActiveDssModulesChanged(int NumberOfActiveDssModules)
        {
            // does evrovik server send a number of active DSS modules
            if (NumberOfActiveDssModulesChanged != null)
            {
                NumberOfActiveDssModulesChanged(NumberOfActiveDssModules);
            }
        }

        protected virtual void OnChannelsChanged(int inputChannels, int outputChannels)
        {
            // does evrovik sever send number of available in and output channels (with pss)
            if (ChannelsChanged != null)
            {
                ChannelsChanged(inputChannels, outputChannels);
            }
        }

        protected virtual void OnSystemChanged(SmallRemoteSiteSystems system, SystemIdentifier systemId, char majorVersion, char minorVersion)
        {
            // does evrovik server send system informantions
            if (SystemChanged != null)
            {
                SystemChanged(system, systemId, majorVersion, minorVersion);
            }
        }

        /// <summary>
        /// Raised with the eight values HandleReceivedData parsed from the PssParametersChanged
        /// message. The arguments keep the order of the delegate's signature.
        /// </summary>
        protected virtual void OnPssParameterChanged(int currentEncryption, int currentActivationTimeUtc, string currentUtcTimeString, string currentLocalTimeString, int futureEncryption, int futureActivationTimeUtc, string futureUtcTimeString, string futureLocalTimeString)
        {
            if (PssParametersChanged != null)
            {
                PssParametersChanged(currentEncryption, currentActivationTimeUtc, currentUtcTimeString, currentLocalTimeString, futureEncryption, futureActivationTimeUtc, futureUtcTimeString, futureLocalTimeString);
            }
        }

        protected virtual void OnAppSharing(string phoneNumber, string IpAddress)
        {
            if (AppSharing != null)
            {
                AppSharing(phoneNumber, IpAddress);
            }
        }

        protected virtual void OnHeartbeatResponse(int sum)
        {
            if (HeartbeatResponse != null)
            {
                HeartbeatResponse(sum);
            }
        }

        protected virtual void OnAudioChannelPresenceDetected(short digit)
        {
            if (AudioChannelPresenceDetected != null)
            {
                AudioChannelPresenceDetected(digit);
            }
        }

        protected virtual void OnDtmfDetected(short digit)
        {
            if (DtmfDetected != null)
            {
                DtmfDetected(digit);
            }
        }

        protected virtual void OnNotify(OlaEvent wEvent)
        {
            if (Notify != null)
            {
                Notify(wEvent);
            }
        }

        protected virtual void OnRingerRequest(string callId, string soundInfo, string soundDevice, string soundMixer, int volume)
        {
            if (RingerRequest != null)
            {
                RingerRequest(callId, soundInfo, soundDevice, soundMixer, volume);
            }
        }

        protected virtual void OnSessionActive()
        {
            if (SessionActive != null)
            {
                SessionActive();
            }
        }

        protected virtual void OnSessionClosed()
        {
            if (SessionClosed != null)
            {
                SessionClosed();
            }
        }

        protected virtual void OnVoiceQualityTestResult(short digit)
        {
            if (VoiceQualityTestResult != null)
            {
                VoiceQualityTestResult(digit);
            }
        }

        protected virtual void OnVolumeChanged(long volume)
        {
            if (VolumeChanged != null)
            {
                VolumeChanged(volume);
            }
        }

        protected virtual void OnSoundRequestStartEx(int src, int type, string soundInfo)
        {
            if (SoundRequestStartEx != null)
            {
                SoundRequestStartEx(src, type, soundInfo);
            }
        }

        protected virtual void OnCreateVoiceRecordingFile()
        {
            if (CreateVoiceRecordingFileEvent != null)
            {
                CreateVoiceRecordingFileEvent();
            }
        }

        protected virtual void OnStartVoiceRecording()
        {
            if (StartVoiceRecordingEvent != null)
            {
                StartVoiceRecordingEvent();
            }
        }

        protected virtual void OnStopVoiceRecording()
        {
            if (StopVoiceRecordingEvent != null)
            {
                StopVoiceRecordingEvent();
            }
        }
        protected virtual void OnMicrophoneMuted()
        {
            if (MuteMicrophoneEvent != null)
            {
                MuteMicrophoneEvent();
            }
        }

        protected virtual void OnMicrophoneUnmuted()
        {
            if (UnmuteMicrophoneEvent != null)
            {
                UnmuteMicrophoneEvent();
            }
        }

        protected virtual void OnMicrophoneMutedStateInfo(int inputChannels, int outputChannels)
        {
            if (MuteMicrophoneStateInfoEvent != null)
            {
                MuteMicrophoneStateInfoEvent(inputChannels, outputChannels);
            }
        }

        protected virtual void OnMicrophoneUnmutedStateInfo(int inputChannels, int outputChannels)
        {
            if (UnmuteMicrophoneStateInfoEvent != null)
            {
                UnmuteMicrophoneStateInfoEvent(inputChannels, outputChannels);
            }
        }
        #endregion

        #region evrovik client server events invokations
        /// <summary>
        /// The display text arrives base64-encoded and is decoded only when a handler is
        /// subscribed. Decoding runs inside the asynchronous call, outside the try block of
        /// HandleReceivedData, so an exception here is not reported through OnDataReceived.
        /// </summary>
        protected virtual void OnSetDisplay(int iLineNo, String displayText)
        {
            // does evrovik client server request to set the display text of a line of the IP Module
            if (SetDisplay != null)
            {
                string sDisplayText = m_objUtils.ConvertBase64StringToUniCode(displayText);
                SetDisplay(iLineNo, sDisplayText);
            }
        }

        protected virtual void OnDisableLocalTime(WindowAccessMode windowAccess)
        {
            // does evrovik client server request to disable the local time
            if (DisableLocalTime != null)
            {
                DisableLocalTime(windowAccess);
            }
        }
        protected virtual void OnEnableLocalTime(WindowAccessMode windowAccess, int row, int column)
        {
            // does evrovik client server request to enable the local time
            if (EnableLocalTime != null)
            {
                EnableLocalTime(windowAccess, row, column);
            }
        }

        /// <summary>
        /// Like OnSetDisplay, the label is decoded from base64 only when a subscriber exists, and
        /// any exception during decoding stays inside the asynchronous call.
        /// </summary>
        protected virtual void OnLabelChanged(int moduleNo, int keyAddress, String keyLabel)
        {
            // does evrovik client server request to change the labe of the keys
            if (LabelChanged != null)
            {
                string sLabelText;
                sLabelText = m_objUtils.ConvertBase64StringToUniCode(keyLabel);
                LabelChanged(moduleNo, keyAddress, sLabelText);
            }
        }

        protected virtual void OnLedChanged(int moduleNo, int keyAddress, int cadence)
        {
            // does evrovik client server request to change the LED of the keys
            if (LedChanged != null)
            {
                LedChanged(moduleNo, keyAddress, cadence);
            }
        }

        protected virtual void OnSetLocalTime(int hour, int minute, int second, TimerMode tMode)
        {
            // does evrovik client server request to change the time at the phone
            if (SetLocalTime != null)
            {
                SetLocalTime(hour, minute, second, tMode);
            }
        }

        /// <summary>
        /// Uses the same base64 decoding as OnSetDisplay but raises SetTwoLineDisplay, which is fed
        /// by a separate message name.
        /// </summary>
        protected virtual void OnSetTwoLineDisplay(int lineNo, String displayText)
        {
            // does evrovik client server request to set the display text of a line of the IP Module
            if (SetTwoLineDisplay != null)
            {
                string sDisplayText = m_objUtils.ConvertBase64StringToUniCode(displayText);
                SetTwoLineDisplay(lineNo, sDisplayText);
            }
        }

        protected virtual void OnInvertDisplayLine(int lineNo)
        {
            if (InvertDisplayLine != null)
            {
                InvertDisplayLine(lineNo);
            }
        }
        #endregion

        #region constructor
        /// <summary>
        /// Every constructor calls base(true) and then Init. Init throws when the engine path is
        /// empty or names no existing file, and launches the engine when no process with its name
        /// is running.
        /// </summary>
        public EvrovikClient(string sPathEvrovikServer, string sHostIP, int iPort)
            : base(true)
        {
            Init(sPathEvrovikServer, sHostIP, iPort);
        }

        /// <summary>
        /// The visibility flag is assigned before Init, because Init may start the engine and that
        /// start reads the flag.
        /// </summary>
        public EvrovikClient(string sPathEvrovikServer, string sHostIP, int iPort, bool bEvrovikVisible)
            : base(true)
        {
            m_bEvrovikConsoleWindowVisible = bEvrovikVisible;
            Init(sPathEvrovikServer, sHostIP, iPort);
        }

        /// <summary>
        /// Uses EVROVIK_DEFAULT_PORT (6763) for both the socket and the "-p" argument given to a
        /// newly started engine.
        /// </summary>
        public EvrovikClient(string sPathEvrovikServer, string sHostIP)
            : base(true)
        {
            Init(sPathEvrovikServer, sHostIP, EVROVIK_DEFAULT_PORT);
        }
        #endregion

        #region properties
        /// <summary>
        /// Reports Socket.Connected, which reflects the socket state as of its last send or receive
        /// rather than probing the engine. It returns false before Connect has run and whenever no
        /// socket is set.
        /// </summary>
        public bool Connected
        {
            get
            {
                if (m_ClientSocket != null)
                {
                    if (m_ClientSocket.Connected)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Most methods clear m_sLastError when they start, so LastError must be read right after
        /// the call that failed, before the next call overwrites it.
        /// </summary>
        public string LastError
        {
            get { return m_sLastError; }
        }

        /// <summary>
        /// The setter closes any previous socket before storing the new one and ignores errors from
        /// Close. This way a retried Connect never leaves an older socket open through this field.
        /// </summary>
        internal Socket ClientSocket
        {
            get { return m_ClientSocket; }
            set
            {
                if (m_ClientSocket != null)
                {
                    try
                    {
                        m_ClientSocket.Close();
                    }
                    catch { }
                }
                m_ClientSocket = value;                
            }
        }

        public string PathEvrovikServer
        {
            get { return m_sPathEvrovikServer; }
        }

        /// <summary>
        /// Reads the static flag, so the value is shared by all instances in the process.
        /// </summary>
        public static bool isEvrovikProcessActive
        {
            get { return m_bEvrovikProcessActive; }
        }

        private static bool isEvrovikStarted
        {
            get { return m_bEvrovikStarted; }
        }
        #endregion

        #region public methods
        // set some defaults values...
        public bool ConfigureDefaults(string centralSystemIp, string centralSystemPhonenumber, string centralSystemPhonePassword)
        {
            // Writes a complete default configuration by calling the setters in order and returns
            // false at the first one that fails, keeping the writes already made. The three
            // arguments supply the central system address, number and password, and the central
            // address is reused for the branch system. Every other value is a fixed literal.
            m_sLastError = "";

            // When the engine is already started, checkEvrovikStarted has placed its message in
            // m_sLastError, and nothing is written.
            if (checkEvrovikStarted == true)
            { return false; }

            bool retval = true;

            retval = SetSoundDeviceWavein("USB-Audiogerät");
            if(retval == false) 
                return retval;

            retval = SetSoundDeviceWaveout("USB-Audiogerät      ");
            if(retval == false) 
                return retval;
            
            retval = SetSoundDeviceMixer("USB-Audiogerät");
            if(retval == false) 
                return retval;
            
            retval = SetAdditionalSpeakerDevice("SoundMAX HD Audio");
            if(retval == false) 
                return retval;
            
            retval = SetCommunicationType(CommunicationType.Hfa);
            if(retval == false) 
                return retval;

            retval = SetDeviceType(PhoneId.IPSpiritStandardWithEKL);
            if(retval == false) 
                return retval;
            
            retval = SetDssType(DssType.DSS_Spirit_with_EKL);
            if(retval == false) 
                return retval;

            retval = UseHP4MenuStructure(false);
            if(retval == false) return retval;

            retval = SetOwnIPAddress("");
            if(retval == false) return retval;

            retval = EnableDmc(true);
            if(retval == false) return retval;

            retval = EnableCyclicTest(true);
            if(retval == false) return retval;

            retval = SetCyclicTestInterval(30);
            if(retval == false) return retval;

            retval = SetProductVersion("6.0.0.0");
            if(retval == false) return retval;

            // codec list
            ArrayList codecList = new ArrayList();
            CodecType inCodec = CodecType.CODEC_G711Alaw;
            codecList.Add(inCodec);
            inCodec = CodecType.CODEC_G711ulaw;
            codecList.Add(inCodec);
            inCodec = CodecType.CODEC_G7231;
            codecList.Add(inCodec);
            inCodec = CodecType.CODEC_G729ab;
            codecList.Add(inCodec);

            // The fixed packet lengths fall inside the accepted ranges: 20 is within 10..60, 1
            // within 1..2 and 2 within 1..6. A default outside its range would make
            // ConfigureDefaults return false at that step.
            retval = SetG711PacketLength(20);
            if(retval == false) return retval;

            retval = SetG723PacketLength(1);
            if(retval == false) return retval;

            retval = SetG729PacketLength(2);
            if(retval == false) return retval;

            if(retval == false) return retval;

            // 60 is within the jitter buffer range of 20 to 190 that SetJitterBufferSize checks.
            retval = SetJitterBufferSize(60);
            if(retval == false) return retval;

            // Writes the local CorNet range as 0 (attribute 0) to 7000 (attribute 1).
            retval = SetCornetPorts(0, 7000);
            if(retval == false) return retval;

            retval = SetH245Ports(12000, 12100);
            if(retval == false) return retval;

            retval = SetRtpPorts(29100, 29131);
            if(retval == false) return retval;

            retval = SetCentralSystemIpAddress(centralSystemIp);
            if(retval == false) return retval;

            retval = SetCentralSystemRemoteCorNetTcPort(4060);
            if(retval == false) return retval;

            retval = SetCentralSystemPhoneNumber(centralSystemPhonenumber);
            if(retval == false) return retval;

            retval = SetCentralSystemPhonePassword(centralSystemPhonePassword);
            if(retval == false) return retval;

            retval = SetCentralSystemLocalIdentificationNumber("");
            if(retval == false) return retval;

            retval = SetCentralSystemEmergencyNumber("");
            if(retval == false) return retval;

            retval = EnableHeadsetPresent(false);
            if(retval == false) return retval;

            retval = EnableTeleworker(false);
            if(retval == false) return retval;

            retval = SetCentralSystemGatekeeperId("1");
            if(retval == false) return retval;

            retval = SetCentralSystemSecurityMode(SecurityProfile.None);
            if(retval == false) return retval;

            retval = SetCentralSystemSecurityTimeWin(240);
            if(retval == false) return retval;

            retval = SetCentralSystemSignallingAddress("auto", 1720);
            if(retval == false) return retval;

            // The branch system receives the same address as the central system, taken from the
            // first argument.
            retval = SetBranchSystemIpAddress(centralSystemIp);
            if(retval == false) return retval;

            retval = SetBranchSystemRemoteCorNetTcPort(4060);
            if(retval == false) return retval;

            retval = SetBranchSystemPhoneNumber("127");
            if(retval == false) return retval;

            retval = SetBranchSystemPhonePassword("123456");
            if(retval == false) return retval;

            retval = SetBranchSystemLocalIdentificationNumber("");
            if(retval == false) return retval;

            retval = SetBranchSystemEmergencyNumber("");
            if(retval == false) return retval;

            retval = SetBranchSystemGatekeeperId("1");
            if(retval == false) return retval;

            retval = SetBranchSystemSecurityMode(SecurityProfile.None);
            if(retval == false) return retval;

            retval = SetBranchSystemSecurityTimeWin(240);
            if(retval == false) return retval;

            retval = SetBranchSystemSignallingAddress("auto", 1720);
            if(retval == false) return retval;

            retval = SetSwitchToStandbyRetryCount(3);
            if(retval == false) return retval;

            retval = SetSwitchbackToCentralRetryCount(3);
            if(retval == false) return retval;

            retval = SetVpnMode(VpnMode.VpnAuto);
            if(retval == false) return retval;

            if(retval == false) return retval;

            // The results of EnableSipSec2ServerCertificate, SetSipSec2CornetTlsPort,
            // SetSipSec2H225TlsPort and SetSipSec2CACertificate are not assigned to retval, so a
            // failure in any of them does not stop the sequence or change the result.
            EnableSipSec2ServerCertificate(false);

            retval = SetSipSec2HfaSignallingTransportType(SignallingTransportType.TLS);
            if (retval == false)
                return retval;

            SetSipSec2CornetTlsPort(4061);
            SetSipSec2H225TlsPort(1500);

            SetSipSec2CACertificate("");

            // SetUseCornetMessages is a live command sent to the engine, not a configuration
            // write. This step therefore fails unless Connect has opened the socket. It is also
            // the only step here that the started flag does not block.
            retval = SetUseCornetMessages(CornetMessagesToBeUsed.ToneRingerMessages);
            if (retval == false)
                return retval;

            retval = SetOptiPointIpAddress("192.168.115.51");
            if (retval == false)
                return retval;

            retval = SetOptiPointUsername("127");
            if (retval == false)
                return retval;

            retval = SetOptiPointPassword("123456");
            if (retval == false)
                return retval;

            retval = EnableAcWinMode(false);
            if (retval == false)
                return retval;

            // These six calls do not change retval. It still holds the true from EnableAcWinMode,
            // which had to succeed to reach this point, so the method returns true whatever these
            // calls return.
            EnableSmallRemoteSite(true);
            EnableAutomaticSwitchback(true);
            SetSwitchbackToCentralRetryCount(3);
            SetSwitchbackToCentralRetryCycle(20);
            SetSwitchToStandbyRetryCount(3);
            SetSwitchToStandbyRetryCycle(20);

            return retval;
        }

        /// <summary>
        /// Returns the outcome of the last SetConfiguration. The parameterless Stop resets it to
        /// false.
        /// </summary>
        public bool IsConfigured()
        {
            return m_configured;
        }
         

        /// <summary>
        /// Passes through the base-class flag that SetConfiguration checks before sending anything.
        /// </summary>
        public bool IsConfigurationPossible()
        {
            return this.isConfigurationPossible;
        }
        
        // configures mixer device
        public bool SetSoundDeviceMixer(string mixer)
        {
            // All configuration setters follow this pattern: return false while the static started
            // flag is set, otherwise write one value into the base document. Nothing reaches the
            // engine until SetConfiguration sends the whole document.
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(MIXER, mixer);
        }

        // configures wavein device
        public bool SetSoundDeviceWavein(string waveIn)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(WAVE_IN, waveIn);
        }

        // configures waveout device
        public bool SetSoundDeviceWaveout(string waveOut)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(WAVE_OUT, waveOut);
        }

        // configures additional waveout device
        public bool SetAdditionalSpeakerDevice(string waveOut)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(ADDITIONAL_WAVE_OUT, waveOut);
        }

        /// <summary>
        /// The enum is stored as its number, so CtiIp is written as "1".
        /// </summary>
        public bool SetCommunicationType(CommunicationType type)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            int iTemp = (int)type;
            return SetXMLItem(COMMUNICATION_TYPE, iTemp.ToString());
        }

        public bool SetDeviceType(PhoneId phoneId)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            int iTemp = (int)phoneId;
            return SetXMLItem(DEVICE_TYPE, iTemp.ToString());
        }

        public bool SetDssType(DssType dssModuleType)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            int iTemp = (int)dssModuleType;
            return SetXMLItem(DSS_TYPE, iTemp.ToString());
        }

        /// <summary>
        /// Before the engine starts, this writes the module count into the configuration. Once the
        /// engine is running, it sends the live SetNumberOfActiveDssModules command instead, so the
        /// method works in both phases.
        /// </summary>
        public bool SetNumberOfDssModules(int numberOfDssModules)
        {
            if (checkEvrovikStarted == true)
            { return this.SetNumberOfActiveDssModules(numberOfDssModules); }

            return SetXMLItem(NUMBER_OF_DSS_MODULES, numberOfDssModules.ToString());
        }

        public bool UseHP4MenuStructure(bool enable)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            // bool.ToString().ToLower() stores "true" or "false". Every setter here that takes a
            // bool uses this form.
            return SetXMLItem(USE_HP4K_MENU_STRUCTURE, enable.ToString().ToLower());
        }

        public bool SetOwnIPAddress(string ownIPAddress)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(OWN_IP_ADDRESS, ownIPAddress);
        }

        public bool EnableDmc(bool enable)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(ENABLE_DMC, enable.ToString().ToLower());
        }

        public bool EnableCyclicTest(bool enable)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(ENABLE_CYCLIC_TEST, enable.ToString().ToLower());
        }

        public bool SetCyclicTestInterval(uint interval)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(CYCLIC_TEST_INTERVAL, interval.ToString());
        }

        public bool SetVendorInformation(string vendor, string product, string version)
        {
            return false;
        }

        public bool SetProductVersion(string version)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(PRODUCT_VERSION, version);
        }

        /// <summary>
        /// Accepts one to four codecs and writes the i-th entry to the first, second, third or
        /// fourth element. Entries past the list's end are not written, so positions not covered
        /// keep their earlier values. For example, [CODEC_G711Alaw, CODEC_G729ab] writes "8" to
        /// first and "18" to second. A null list throws at Count.
        /// </summary>
        public bool SetCodecList(ArrayList codecList)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            if (codecList.Count < 1 || codecList.Count > 4)
            {
                m_sLastError = "codeclist lower 1 or greater than 4.";
                return false;
            }

            for (int i = 0; i < codecList.Count; i++)
            {
                string sTagName = "";

                switch (i)
                {
                    case 0:
                        sTagName = CODECS_FIRST;
                        break;
                    case 1:
                        sTagName = CODECS_SECOND;
                        break;
                    case 2:
                        sTagName = CODECS_THIRD;
                        break;
                    case 3:
                        sTagName = CODECS_FOURTH;
                        break;
                }

                // (int)codecList[i] unboxes the element. A boxed CodecType or int unboxes to int,
                // but a long or string entry throws InvalidCastException, which this method does
                // not catch. A failed write stops the loop and keeps the earlier positions.
                bool bRetVal = SetXMLItem(sTagName, ((int)codecList[i]).ToString());
                if (bRetVal == false)
                { return false; }
            }

            return true;
        }

        public bool SetG711PacketLength(uint packetLength)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            // The accepted range is 10 to 60 inclusive. A value of 5 or 70 sets m_sLastError and
            // returns false without writing. The uint parameter rules out negative input.
            if (packetLength < 10 || packetLength > 60)
            {
                m_sLastError = "packetLength is lower 10 or greater 60";
                return false;
            }

            return SetXMLItem(G711_PACKETLENGTH, packetLength.ToString());
        }

        public bool SetG723PacketLength(uint packetLength)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            // The G.723 length is limited to 1 or 2, so 3 is rejected with m_sLastError set.
            if (packetLength < 1 || packetLength > 2)
            {
                m_sLastError = "packetLength is lower 1 or greater 2";
                return false;
            }

            return SetXMLItem(G723_PACKETLENGTH, packetLength.ToString());
        }

        public bool SetG729PacketLength(uint packetLength)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            // The G.729 length must be between 1 and 6 inclusive.
            if (packetLength < 1 || packetLength > 6)
            {
                m_sLastError = "packetLength is lower 1 or greater 6";
                return false;
            }

            return SetXMLItem(G729_PACKETLENGTH, packetLength.ToString());
        }

        public bool SetJitterBufferSize(uint jitterBufferSize)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            // The jitter buffer size must be between 20 and 190 inclusive. Both bounds pass, and
            // 19 or 191 are rejected.
            if (jitterBufferSize < 20 || jitterBufferSize > 190)
            {
                m_sLastError = "jitterBufferSize is lower 20 or greater 190";
                return false;
            }

            return SetXMLItem(JITTERBUFFER, jitterBufferSize.ToString());
        }

        public bool SetCornetPorts(int portFrom, int portTo)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            // The lower bound goes to attribute 0 and the upper to attribute 1. If the first write
            // fails, the second is not attempted and the upper bound keeps its earlier value.
            bool bRetVal = SetXMLAttributes(PORT_RANGE_LOCAL_CORNET, 0, portFrom.ToString());
            if (bRetVal == false)
            { return false; }

            bRetVal = SetXMLAttributes(PORT_RANGE_LOCAL_CORNET, 1, portTo.ToString());
            if (bRetVal == false)
            { return false; }

            return true;
        }

        /// <summary>
        /// The long port values are written as their decimal text, in the same two-attribute layout
        /// as the CorNet range.
        /// </summary>
        public bool SetH245Ports(long portFrom, long portTo)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            bool bRetVal = SetXMLAttributes(PORT_RANGE_H245, 0, portFrom.ToString());
            if (bRetVal == false)
            { return false; }
            return SetXMLAttributes(PORT_RANGE_H245, 1, portTo.ToString());
        }

        public bool SetRtpPorts(long portFrom, long portTo)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            bool bRetVal = SetXMLAttributes(PORT_RANGE_RTP, 0, portFrom.ToString());
            if (bRetVal == false)
            { return false; }
            return SetXMLAttributes(PORT_RANGE_RTP, 1, portTo.ToString());
        }

        public bool SetCentralSystemIpAddress(string ipAddress)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(CS_IPADDRESS, ipAddress);
        }

        public bool SetCentralSystemRemoteCorNetTcPort(int port)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(CS_REMOTE_CORNET_PORT, port.ToString());
        }

        public bool SetCentralSystemPhoneNumber(string phoneNumber)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(CS_PHONE_NUMBER, phoneNumber);
        }

        public bool SetCentralSystemPhonePassword(string password)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(CS_PASSWORD, password);
        }

        public bool SetCentralSystemLocalIdentificationNumber(string LIN)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(CS_LOCAL_ID_NUMBER, LIN);
        }

        public bool SetCentralSystemEmergencyNumber(string emergencyNumber)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(CS_EMERGENCY_NUMBER, emergencyNumber);
        }

        public bool EnableHeadsetPresent(bool enable)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(CS_HEADSET_PRESENT, enable.ToString().ToLower());
        }

        public bool EnableTeleworker(bool enable)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(CS_TELEWORKER, enable.ToString().ToLower());
        }

        public bool SetCentralSystemGatekeeperId(string id)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(CS_GATEKEEPER_ID, id);
        }

        public bool SetCentralSystemSecurityMode(SecurityProfile mode)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            int iTemp = (int)mode;
            return SetXMLItem(CS_SECURITY_MODE, iTemp.ToString());
        }

        public bool SetCentralSystemSecurityTimeWin(uint timeWin)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(CS_SECURITY_TIMEWIN, timeWin.ToString());
        }

        /// <summary>
        /// The address is written as given, so a literal word such as the "auto" used by
        /// ConfigureDefaults is stored unchanged at attribute 0, and the port at attribute 1.
        /// </summary>
        public bool SetCentralSystemSignallingAddress(string H225SignallingAddress, int H225SignallingPort)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            bool bRetVal = SetXMLAttributes(CS_H225_SIGNALLING, 0, H225SignallingAddress);
            if (bRetVal == false)
            { return false; }
            return SetXMLAttributes(CS_H225_SIGNALLING, 1, H225SignallingPort.ToString());
        }

        public bool SetCentralSystemSignallingProtocol(int signallingProtocol)
        {
            if (checkEvrovikStarted == true)
            { return false; }
            // A negative protocol returns false here, but unlike the other range checks it leaves
            // m_sLastError empty.
            if (signallingProtocol < 0)
            { return false; }

            return SetXMLItem(CS_SIGNALLING_PROTOCOL, signallingProtocol.ToString());
        }

        public bool SetBranchSystemIpAddress(string ipAddress)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(BS_IPADDRESS, ipAddress);
        }

        public bool SetBranchSystemRemoteCorNetTcPort(int port)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(BS_REMOTE_CORNET_PORT, port.ToString());
        }

        public bool SetBranchSystemPhoneNumber(string phoneNumber)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(BS_PHONE_NUMBER, phoneNumber);
        }

        public bool SetBranchSystemPhonePassword(string password)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(BS_PASSWORD, password);
        }

        public bool SetBranchSystemLocalIdentificationNumber(string LIN)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(BS_LOCAL_ID_NUMBER, LIN);
        }

        public bool SetBranchSystemEmergencyNumber(string emergencyNumber)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(BS_EMERGENCY_NUMBER, emergencyNumber);
        }

        public bool SetBranchSystemGatekeeperId(string id)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(BS_GATEKEEPER_ID, id);
        }

        public bool SetBranchSystemSecurityMode(SecurityProfile mode)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            int iTemp = (int)mode;
            return SetXMLItem(BS_SECURITY_MODE, iTemp.ToString());
        }

        public bool SetBranchSystemSecurityTimeWin(uint timeWin)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(BS_SECURITY_TIMEWIN, timeWin.ToString());
        }

        public bool SetBranchSystemSignallingAddress(string H225SignallingAddress, int H225SignallingPort)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            bool bRetVal = SetXMLAttributes(BS_H225_SIGNALLING, 0, H225SignallingAddress);
            if (bRetVal == false)
            { return false; }
            return SetXMLAttributes(BS_H225_SIGNALLING, 1, H225SignallingPort.ToString());
        }

        public bool EnableSmallRemoteSite(bool enable)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(ENABLE_SMALL_REMOTE_SITE, enable.ToString().ToLower());
        }

        public bool EnableAutomaticSwitchback(bool enable)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(AUTOMATIC_SWITCHBACK, enable.ToString().ToLower());
        }

        public bool SetSwitchbackToCentralRetryCount(uint retries)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(SWITCHBACK_TO_CENTRAL_RETRY_COUNT, retries.ToString());
        }

        public bool SetSwitchbackToCentralRetryCycle(uint cycle)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(SWITCHBACK_TO_CENTRAL_RETRY_CYCLE, cycle.ToString());
        }

        public bool SetSwitchToStandbyRetryCount(uint retries)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(SWITCH_TO_STANDBY_RETRY_COUNT, retries.ToString());
        }

        public bool SetSwitchToStandbyRetryCycle(uint cycle)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(SWITCH_TO_STANDBY_RETRY_CYCLE, cycle.ToString());
        }

        public bool SetVpnMode(VpnMode mode)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            int iTemp = (int)mode;
            return SetXMLItem(VPN_MODE, iTemp.ToString());
        }

        public bool SetVpnIpAddress(string ipAddress)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(VPN_IP_ADDRESS, ipAddress);
        }

        // configures simclient
        public bool SetSimClientInformation(string simClientIp)
        {
            // Writes the local address used by the Simclient section of the configuration.
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(SIMCLIENT_LOCAL_IP_ADDRESS, simClientIp);

        }

        public bool RecordPcm(bool bRecord)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(SIMCLIENT_RECORD_PCM, bRecord.ToString().ToLower());
        }

        public bool SetOptiPointIpAddress(string optiPointIpAddress)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(COM_CTI_IP_ADDRESS, optiPointIpAddress);
        }

        public bool SetOptiPointUsername(string userName)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(COM_CTI_IP_USERNAME, userName);
        }

        public bool SetOptiPointPassword(string password)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(COM_CTI_IP_PASSWORD, password);
        }

        public bool SetComPort(int comPort)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(COM_CTI_V24_COMPORT, comPort.ToString());
        }

        // configures qos
        public bool SetQoSInformation(bool bQoSL2On, bool bQoSL3On, short wQoSL3VoicePrioId, short wQoSL2VoicePrio, short wQoSL3SigPrioId, short wQoSL2SigPrio)
        {
            // Writes the six QoS values through the private helpers in this fixed order and stops
            // at the first failure. The short priority arguments widen to int before being
            // written.
            if (checkEvrovikStarted == true)
            { return false; }

            bool bRetVal = enableQosL2(bQoSL2On);
            if (bRetVal == false)
            { return bRetVal; }
            bRetVal = enableQosL3(bQoSL3On);
            if (bRetVal == false)
            { return bRetVal; }
            bRetVal = setL3VoicePrioId(wQoSL3VoicePrioId);
            if (bRetVal == false)
            { return bRetVal; }
            bRetVal = setL2VoicePrio(wQoSL2VoicePrio);
            if (bRetVal == false)
            { return bRetVal; }
            bRetVal = setL3SigPrioId(wQoSL3SigPrioId);
            if (bRetVal == false)
            { return bRetVal; }
            bRetVal = setL2SigPrio(wQoSL2SigPrio);

            return bRetVal;
        }

        public bool SetSipSec2HfaSignallingTransportType(SignallingTransportType type)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(SIPSEC2_HFASIGNALLINGTRANPORTTYPE, ((int)type).ToString());
        }

        public bool SetSipSec2HfaSignallingTransportTypeStandby(SignallingTransportType type)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(SIPSEC2_HFASIGNALLINGTRANPORTTYPESTANDBY, ((int)type).ToString());
        }

        public bool SetSipSec2CornetTlsPort(int port)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(SIPSEC2_CORNETTLSPORT, port.ToString());
        }

        public bool SetSipSec2CornetTlsPortStandby(int port)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(SIPSEC2_CORNETTLSPORTSTANDBY, port.ToString());
        }

        public bool SetSipSec2H225TlsPort(int port)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(SIPSEC2_H225TLSPORT, port.ToString());
        }

        public bool SetSipSec2H225TlsPortStandby(int port)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(SIPSEC2_H225TLSPORTSTANDBY, port.ToString());
        }

        public bool EnableSipSec2ServerCertificate(bool enable)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(SIPSEC2_CHECKSERVERCERTIFICATE, enable.ToString().ToLower());
        }

        public bool EnableSipSec2StandbyServerCertificate(bool enable)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(SIPSEC2_CHECKSTANDBYSERVERCERTIFICATE, enable.ToString().ToLower());
        }

        public bool SetSipSec2CACertificate(string certificate)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            // Trim removes surrounding whitespace before the write. A null certificate throws
            // NullReferenceException here, which this method does not catch.
            certificate = certificate.Trim();

            return SetXMLItem(SIPSEC2_CACERTIFICATE, certificate);
        }

        public bool EnableAcWinMode(bool enable)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(ACWINMODE, enable.ToString().ToLower());
        }

        // connect with the evrovik server
        public bool Connect()
        {
            // Makes up to 10 attempts, each with a new IPv4 TCP socket. A successful attempt
            // stores the socket as ClientSocket, allocates the receive buffer and starts the
            // receive loop. An exception, such as the engine refusing while it is still starting,
            // is recorded and followed by a 1000 ms pause. Ten refused attempts therefore cost at
            // least about 10 seconds before the method returns false.
            m_sLastError = "";
            bool bRetVal = true;

            for (int i = 0; i < 10; i++)
            {
                try
                {
                    Socket client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                    // perform the connection
                    client.Connect(m_sHostIP, m_iPort);

                    // check is connected
                    if (client.Connected == true)
                    {
                        // set client handle
                        ClientSocket = client;

                        // set new receive buffer
                        m_byteRcvBuffer = new byte[MAX_RCV_SIZE];

                        // start the receiving...
                        bool bStarted = StartReceive();
                        // error during connection?
                        if (bStarted == false)
                        {
                            // When StartReceive fails, the attempt counts as failed. The loop then
                            // tries again with another new socket, which the ClientSocket setter
                            // will use to replace and close this one.
                            bRetVal = false;
                            // i is zero-based, so the message for the third attempt reads "after 3
                            // retries".
                            m_sLastError = "Connect: StartReceive failed after " + (i + 1).ToString() + " retries...";
                            TraceOut(m_sLastError);
                            Thread.Sleep(1000);
                        }
                        else
                        {
                            bRetVal = true;
                            TraceOut("Connect: StartReceive Ok.");
                            break;
                        }

                    }
                }
                catch (Exception ex)
                {
                    // ex.ToString() includes the exception type and stack trace, not just the
                    // message.
                    m_sLastError = ex.ToString();
                    TraceOut("Connect: Exception: " + m_sLastError);
                    bRetVal = false;
                    Thread.Sleep(1000);
                }
            }

            // Clears the error on success, so messages left by earlier failed attempts are not
            // reported.
            if (bRetVal == true)
            { m_sLastError = ""; }

            return bRetVal;
        }

        public bool SetConfiguration()
        {
            // Sends the whole configuration document held by the base class to the engine as a
            // single command. This needs an open socket and must happen before Start, because
            // Start sets the flag that makes this method refuse.
            m_sLastError = "";

            // The flag comes from the Xml base class; the error text names EvroVikDefConf.xml in
            // the execution folder.
            if (isConfigurationPossible == false)
            {
                m_sLastError = "Configuration is not possible. The EvroVikDefConf.xml -file in the execution folder does not exists";
                return false;
            }

            if (checkEvrovikStarted == true)
            { return false; }

            bool bRetVal = true;

            try
            {
                // command with out result
                Xml pTempXML = new Xml();

                // The base document's XMLString is loaded into a separate Xml object.
                // ExecuteCommand then reads the command name and the result from that object
                // instead of the base document.
                pTempXML.LoadXML(XMLString);
                string sResult = "";
                bRetVal = ExecuteCommand(pTempXML, ref sResult);
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                bRetVal = false;
            }

            // m_configured always follows the latest attempt, so a failure here clears an earlier
            // success.
            m_configured = bRetVal;

            return bRetVal;
        }


        public bool EnableAdditionalSpeaker(bool enable)
        {
            m_sLastError = "";
            // The runtime commands below share one pattern: create a container with a command name
            // and a parameter count, fill the parameters by index, then call ExecuteCommand.
            // Unlike the configuration setters, they do not check the started flag, and they reach
            // the engine immediately.
            Xml pXML = CreateXMLCommand("EnableAdditionalSpeaker", 1);
            if (pXML == null)
            { return false; }

            bool bRetVal = true;

            try
            {
                // Fills the one parameter slot requested from CreateXMLCommand with "true" or
                // "false".
                pXML.SetParam(enable.ToString().ToLower(), 0);

                string sResult = "";
                bRetVal = ExecuteCommand(pXML, ref sResult);
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                bRetVal = false;
            }

            return bRetVal;
        }

        public bool FastConnect(SystemIdentifier sysid)
        {
            m_sLastError = "";
            Xml pXML = CreateXMLCommand("FastConnect", 1);
            if (pXML == null)
            { return false; }

            bool bRetVal = true;

            try
            {
                // The identifier is sent as its number, so HiPath4000 goes out as "2".
                pXML.SetParam(((int)sysid).ToString(), 0);

                string sResult = "";
                bRetVal = ExecuteCommand(pXML, ref sResult);
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                bRetVal = false;
            }

            return bRetVal;
        }

        public bool GetActiveControl(out SoundControl control)
        {
            control = SoundControl.SC_Default;

            m_sLastError = "";
            // Returns true with control left at SC_Default when the engine returns an empty
            // result. A non-numeric result returns false with m_sLastError still empty.
            Xml pXML = CreateXMLCommand("GetActiveControl", 0);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult);
                if (bRetVal == true)
                {
                    // is there any result?
                    if (sResult.Length > 0)
                    {
                        // Utils.IsNumeric is checked before int.Parse, so bad text leads to a
                        // plain false instead of an exception. The same guard appears in the other
                        // Get methods.
                        if (Utils.IsNumeric(sResult) == false)
                        { return false; }
                        control = (SoundControl)int.Parse(sResult);
                    }
                }
                else
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool GetCodecList(out ArrayList codecList)
        {
            codecList = null;

            m_sLastError = "";
            // Splits the result on ';' and parses up to four codec numbers; any further fields are
            // ignored. "8;18" gives [CODEC_G711Alaw, CODEC_G729ab]. An empty result returns true
            // with codecList still null, so callers must check for null.
            Xml pXML = CreateXMLCommand("GetCodecList", 0);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult);
                if (bRetVal == true)
                {
                    // is there any result?
                    if (sResult.Length > 0)
                    {
                        string[] resultParams = sResult.Split(';');
                        if (resultParams.Length < 1)
                            return false;
                        if (Utils.IsNumeric(resultParams[0]) == false)
                        { return false; }
                        codecList = new ArrayList();
                        codecList.Add((CodecType)int.Parse(resultParams[0]));


                        // The list exists once the first field is parsed. If a later field is not
                        // numeric, the method returns false, but the out list still holds the
                        // codecs parsed before it.
                        if (resultParams.Length > 1)
                        {
                            if (Utils.IsNumeric(resultParams[1]) == false)
                            { return false; }
                            codecList.Add((CodecType)int.Parse(resultParams[1]));
                        }
                        if (resultParams.Length > 2)
                        {
                            if (Utils.IsNumeric(resultParams[2]) == false)
                            { return false; }
                            codecList.Add((CodecType)int.Parse(resultParams[2]));
                        }
                        if (resultParams.Length > 3)
                        {
                            if (Utils.IsNumeric(resultParams[3]) == false)
                            { return false; }
                            codecList.Add((CodecType)int.Parse(resultParams[3]));
                        }

                    }
                }
                else
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool GetFailureReason(out FailureReason reason)
        {
            reason = FailureReason.NoSpecificReason;

            m_sLastError = "";
            // Same result handling as GetActiveControl, cast to FailureReason.
            Xml pXML = CreateXMLCommand("GetFailureReason", 0);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult);
                if (bRetVal == true)
                {
                    // is there any result?
                    if (sResult.Length > 0)
                    {
                        if (Utils.IsNumeric(sResult) == false)
                        { return false; }
                        reason = (FailureReason)int.Parse(sResult);
                    }
                }
                else
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool GetLogoffCause(out TcCause cause)
        {
            cause = TcCause.UnknownTcCause;

            m_sLastError = "";
            // An empty reply returns true with cause left at UnknownTcCause. A non-numeric reply
            // returns false.
            Xml pXML = CreateXMLCommand("GetLogoffCause", 0);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult);
                if (bRetVal == true)
                {
                    // is there any result?
                    if (sResult.Length > 0)
                    {
                        if (Utils.IsNumeric(sResult) == false)
                        { return false; }
                        cause = (TcCause)int.Parse(sResult);
                    }
                }
                else
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool GetLogonRejCause(out TcCause cause)
        {
            cause = TcCause.UnknownTcCause;

            m_sLastError = "";
            // Same parsing as GetLogoffCause, but for the logon-reject cause.
            Xml pXML = CreateXMLCommand("GetLogonRejCause", 0);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult);
                if (bRetVal == true)
                {
                    // is there any result?
                    if (sResult.Length > 0)
                    {
                        if (Utils.IsNumeric(sResult) == false)
                        { return false; }
                        cause = (TcCause)int.Parse(sResult);
                    }
                }
                else
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool GetNumberOfActiveDssModules(out int NumberOfActiveDssModules)
        {
            NumberOfActiveDssModules = 0;

            m_sLastError = "";
            // Unlike its siblings, this method does not skip an empty result: the zero assignment
            // is followed by the same numeric check and int.Parse that a non-empty result goes
            // through.
            Xml pXML = CreateXMLCommand("GetNumberOfActiveDssModules", 0);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult);
                if (bRetVal == true)
                {
                    // is there any result?
                    if (sResult.Length < 1)
                    { NumberOfActiveDssModules = 0; }
                    if (Utils.IsNumeric(sResult) == false)
                    { return false; }
                    NumberOfActiveDssModules = int.Parse(sResult);
                }
                else
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool GetRrjCause(out IpModuleMessageCause cause)
        {
            cause = IpModuleMessageCause.UndefinedReason;

            m_sLastError = "";
            // Starts from UndefinedReason (39) and replaces it only when the engine returns a
            // numeric result.
            Xml pXML = CreateXMLCommand("GetRrjCause", 0);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult);
                if (bRetVal == true)
                {
                    // is there any result?
                    if (sResult.Length > 0)
                    {
                        if (Utils.IsNumeric(sResult) == false)
                        { return false; }
                        cause = (IpModuleMessageCause)int.Parse(sResult);
                    }
                }
                else
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool GetSystemIdentifier(out SystemIdentifier identifier)
        {
            identifier = SystemIdentifier.UnknownSystemVersion;

            m_sLastError = "";
            Xml pXML = CreateXMLCommand("GetSystemIdentifier", 0);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                string sResult = "";
                // Passing true explicitly makes this call behave like the two-argument overload,
                // which also waits for the result.
                bool bRetVal = ExecuteCommand(pXML, ref sResult, true);
                if (bRetVal == true)
                {
                    // is there any result?
                    if (sResult.Length < 1)
                    { identifier = SystemIdentifier.UnknownSystemVersion; }
                    if (Utils.IsNumeric(sResult) == false)
                    { return false; }
                    identifier = (SystemIdentifier)int.Parse(sResult);
                }
                else
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool GetSystemVersion(out int major, out int minor)
        {
            major = 0;
            minor = 0;

            m_sLastError = "";
            // Expects "major;minor". "3;1" gives major 3 and minor 1. Fewer than two fields, or a
            // non-numeric field, returns false and leaves both outputs at 0.
            Xml pXML = CreateXMLCommand("GetSystemVersion", 0);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult);
                if (bRetVal == true)
                {
                    // is there any result?
                    if (sResult.Length > 0)
                    {
                        string[] values = sResult.Split(';');
                        if (values.Length < 2)
                        { return false; }
                        if (Utils.IsNumeric(values[0]) == false)
                        { return false; }
                        if (Utils.IsNumeric(values[1]) == false)
                        { return false; }
                        major = int.Parse(values[0]);
                        minor = int.Parse(values[1]);
                    }
                }
                else
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool GetTime(out short hour, out short minute, out short second, out TimeFormats timeFormat)
        {
            hour = 0;
            minute = 0;
            second = 0;
            timeFormat = TimeFormats.TF_24hDayTimeFormat;

            m_sLastError = "";
            // Expects four ';'-separated numbers. "14;5;30;1" gives hour 14, minute 5, second 30
            // and TF_24hDayTimeFormat. A field larger than short can hold makes short.Parse throw,
            // which the catch turns into false.
            Xml pXML = CreateXMLCommand("GetTime", 0);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult);
                if (bRetVal == true)
                {
                    // is there any result?
                    if (sResult.Length > 0)
                    {
                        string[] values = sResult.Split(';');
                        if (values.Length < 4)
                        { return false; }
                        if (Utils.IsNumeric(values[0]) == false)
                        { return false; }
                        if (Utils.IsNumeric(values[1]) == false)
                        { return false; }
                        if (Utils.IsNumeric(values[2]) == false)
                        { return false; }
                        if (Utils.IsNumeric(values[3]) == false)
                        { return false; }
                        hour = short.Parse(values[0]);
                        minute = short.Parse(values[1]);
                        second = short.Parse(values[2]);
                        timeFormat = (TimeFormats)int.Parse(values[3]);
                    }
                }
                else
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        /// <summary>
        /// The result string is passed through unparsed and may be empty when the engine returns
        /// nothing.
        /// </summary>
        public bool GetVersionInfo(out string versionInfo)
        {
            versionInfo = "";

            m_sLastError = "";
            Xml pXML = CreateXMLCommand("GetVersionInfo", 0);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult);
                if (bRetVal == true)
                {
                    versionInfo = sResult;
                }
                else
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool HeartbeatRequest(int value1, int value2)
        {
            m_sLastError = "";
            // Waits only for the response, not the result. HeartbeatResponse messages from the
            // engine are raised as a separate event, independent of this call's return value.
            Xml pXML = CreateXMLCommand("HeartbeatRequest", 2);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                pXML.SetParam(value1.ToString(), 0);
                pXML.SetParam(value2.ToString(), 1);

                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, false);
                if (bRetVal == false)
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool InitializeOption(OptionType option)
        {
            m_sLastError = "";
            // The option is sent as its enum number in the single parameter.
            Xml pXML = CreateXMLCommand("InitializeOption", 1);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                pXML.SetParam(((int)option).ToString(), 0);

                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult);
                if (bRetVal == false)
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool isCallActive(out bool bIsActive)
        {
            bIsActive = false;

            m_sLastError = "";
            // Called with waitForResult false, so the result is read from the stored reply as soon
            // as the response arrives. Boolean.Parse accepts "true" or "false" in any letter case.
            // Empty or other text throws FormatException, which the catch turns into false with
            // the exception text in m_sLastError.
            Xml pXML = CreateXMLCommand("isCallActive", 0);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, false);
                if (bRetVal == false)
                { return false; }
                bIsActive = System.Boolean.Parse(sResult.ToLower());

            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool LanguageId(out short languageId)
        {
            languageId = 0;
            m_sLastError = "";
            // short.Parse runs without the IsNumeric guard the other getters use, so a non-numeric
            // result throws and is reported as false with the exception text.
            Xml pXML = CreateXMLCommand("LanguageId", 0);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, false);
                if (bRetVal == false)
                { return false; }
                languageId = short.Parse(sResult);
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }


        public bool MuteCall()
        {
            m_sLastError = "";
            Xml pXML = CreateXMLCommand("MuteCall", 0);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, false);
                if (bRetVal == false)
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool SendCorNetTSMessage(byte[] datagram, ref int count)
        {
            m_sLastError = "";
            // Parameter 0 is the datagram in base64, and parameter 1 is its length in bytes before
            // encoding. A 5-byte datagram sends 8 base64 characters and "5". count is changed only
            // after a successful, parseable reply. A null datagram makes ToBase64String throw,
            // which the catch handles.
            Xml pXML = CreateXMLCommand("SendCorNetTs", 2);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                String sTemp = System.Convert.ToBase64String(datagram);
                pXML.SetParam(sTemp, 0);
                pXML.SetParam(datagram.Length.ToString(), 1);
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, true);
                if (bRetVal == false)
                { return false; }

                count = int.Parse(sResult);
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool SendCorNetTMessage(byte[] datagram, ref int count)
        {
            m_sLastError = "";
            // Sends the same two parameters as SendCorNetTSMessage but waits only for the response
            // before parsing count from the result.
            Xml pXML = CreateXMLCommand("SendCorNetT", 2);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                String sTemp = System.Convert.ToBase64String(datagram);
                pXML.SetParam(sTemp, 0);
                pXML.SetParam(datagram.Length.ToString(), 1);
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, false);
                if (bRetVal == false)
                { return false; }

                count = int.Parse(sResult);
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool SendDTMFCommand(short wDTMFCommand, short wDTMFDuration)
        {
            m_sLastError = "";
            // Both values go out as decimal text in the order command, then duration.
            Xml pXML = CreateXMLCommand("SendDTMFCommand", 2);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                pXML.SetParam(wDTMFCommand.ToString(), 0);
                pXML.SetParam(wDTMFDuration.ToString(), 1);

                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, false);
                if (bRetVal == false)
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }


        public bool SetCallMicrophoneVolume(SoundControl soundControl, int relVolume)
        {
            m_sLastError = "";

            // Checks the 0..100 range before building the command, so an out-of-range value never
            // reaches the engine.
            if (relVolume < 0 || relVolume > 100)
            {
                m_sLastError = "relVolume is lower 0 or greater than 100";
                return false;
            }
            Xml pXML = CreateXMLCommand("SetMCallMicrophoneVolume", 2);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                pXML.SetParam(((int)soundControl).ToString(), 0);
                pXML.SetParam(relVolume.ToString(), 1);

                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, false);
                if (bRetVal == false)
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }


        public bool SetHeadsetState(bool connected)
        {
            m_sLastError = "";
            // Sends "true" or "false" as the single parameter.
            Xml pXML = CreateXMLCommand("SetHeadSetState", 1);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                pXML.SetParam(connected.ToString().ToLower(), 0);

                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, false);
                if (bRetVal == false)
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool SetLicenseInformation(string licenseInformation)
        {
            m_sLastError = "";
            // The license text is sent as given, with no checking or trimming.
            Xml pXML = CreateXMLCommand("SetLicenseInformation", 1);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                pXML.SetParam(licenseInformation, 0);

                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, false);
                if (bRetVal == false)
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool SetNotificationVolume(int volume)
        {
            m_sLastError = "";
            Xml pXML = CreateXMLCommand("SetNotificationVolume", 1);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                pXML.SetParam(volume.ToString(), 0);

                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, false);
                if (bRetVal == false)
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool SetSimpleDialerOperationMode(SdOperationModes mode)
        {
            m_sLastError = "";
            // The mode is sent as 0, 32 or 64.
            Xml pXML = CreateXMLCommand("SetSimpleDialerOperationMode", 1);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                pXML.SetParam(((int)mode).ToString(), 0);

                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, false);
                if (bRetVal == false)
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool SetSpecialSoundDevice(SpecialSoundDevice device)
        {
            m_sLastError = "";
            Xml pXML = CreateXMLCommand("SetSpecialSoundDevice", 1);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                pXML.SetParam(((int)device).ToString(), 0);

                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, false);
                if (bRetVal == false)
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        // starts the communication
        public bool Start()
        {
            // connect with phone
            if (Connected == false)
            {
                // Connects only when no connected socket exists. A failed Connect ends Start, and
                // its message stays in LastError.
                bool bRetVal = Connect();
                if (bRetVal == false)
                { return false; }
            }

            // start communication
            return StartEvrovik();
        }

        // stops the evrovik communication
        public bool Stop()
        {
            // Always attempts both steps: stop the engine, then disconnect. It returns false if
            // stopping failed, and otherwise returns the disconnect result. m_configured is
            // cleared either way, so a later restart needs SetConfiguration again.
            string sErrorText = "";

            // stop evrovik communication
            bool bRetValSoft = StopEvrovik(false);
            if (bRetValSoft == false)
            { sErrorText = "(StopEvrovik:) " + m_sLastError; }

            // disconnect from evrovik
            bool bRetValDisc = Disconnect();
            if (bRetValDisc == false)
            {
                if (sErrorText.Length > 0)
                { sErrorText = sErrorText + " "; }
                sErrorText = sErrorText + "(Disconnect:) " + m_sLastError;
            }

            m_configured = false;

            // error during stopping communcation?
            if (bRetValSoft == false)
            { return false; }

            return bRetValDisc;
        }

        public bool Stop(bool bSuspendFromSystem)
        {
            // Sends only the Stop command with the suspend flag. The socket stays open and
            // m_configured is kept. A successful stop clears the started flag, so configuration
            // setters work again.
            string sErrorText = "";

            // stop evrovik communication
            bool bRetValSoft = StopEvrovik(bSuspendFromSystem);
            if (bRetValSoft == false)
            { sErrorText = "(StopEvrovik:) " + m_sLastError; }

            return bRetValSoft;
        }

        public bool StopRinger()
        {
            m_sLastError = "";
            // Waits only for the response. No result value is read.
            Xml pXML = CreateXMLCommand("StopRinger", 0);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, false);
                if (bRetVal == false)
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool UnmuteCall()
        {
            m_sLastError = "";
            Xml pXML = CreateXMLCommand("UnmuteCall", 0);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, false);
                if (bRetVal == false)
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool UseSpeakerOnly(bool useSpeakerOnly)
        {
            m_sLastError = "";
            // Sends "true" or "false" as the single parameter.
            Xml pXML = CreateXMLCommand("UseSpeakerOnly", 1);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                pXML.SetParam(useSpeakerOnly.ToString().ToLower(), 0);

                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, false);
                if (bRetVal == false)
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool SendFunctionKey(byte moduleNo, byte keyAddress, KeyState keyState)
        {
            m_sLastError = "";
            // Module number, key address and key state are sent as decimal text in that order.
            // These SetParam calls sit outside the try block, so an exception from them reaches
            // the caller instead of becoming false.
            Xml pXML = CreateXMLCommand("SendFunctionKey", 3);
            if (pXML == null)
            { return false; }

            int iTemp = (int)keyState;
            pXML.SetParam(moduleNo.ToString(), 0);
            pXML.SetParam(keyAddress.ToString(), 1);
            pXML.SetParam(iTemp.ToString(), 2);

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult);
                if (bRetVal == false)
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;

        }

        public bool SendMenuKey(MenuKey menuKey)
        {
            m_sLastError = "";
            // The key is sent as 15, 16 or 17.
            Xml pXML = CreateXMLCommand("SendMenuKey", 1);
            if (pXML == null)
            { return false; }

            int iTemp = (int)menuKey;
            pXML.SetParam(iTemp.ToString(), 0);

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult);
                if (bRetVal == false)
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool SendNumPad(sbyte key)
        {

            m_sLastError = "";
            // The sbyte is sent in signed decimal form, so -1 goes out as "-1".
            Xml pXML = CreateXMLCommand("SendNumPad", 1);
            if (pXML == null)
            { return false; }

            pXML.SetParam(key.ToString(), 0);

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult);
                if (bRetVal == false)
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool SetUseCornetMessages(CornetMessagesToBeUsed messages)
        {
            m_sLastError = "";
            // Sends the message mask as one integer, so combined flags reach the engine as a
            // single number.
            Xml pXML = CreateXMLCommand("SetUseCornetMessages", 1);
            if (pXML == null)
            { return false; }

            pXML.SetParam (((int)messages).ToString(), 0);

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult);
                if (bRetVal == false)
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool SendAlphaKey(byte keyboardKey, ModifierFlags flags)
        {
            m_sLastError = "";
            // Translates the byte through Keycode.mapKeyToKeycode before sending. Its tables are
            // prepared by the initKeyCodes call in Init, which every constructor runs.
            Xml pXML = CreateXMLCommand("SendAlphaKey", 1);
            if (pXML == null)
            { return false; }

            byte myByte = keyboardKey;
            int myFlags = 0;

            if (myFlags > 0)
                myByte = Keycode.Keycode.mapAltKeyToKeycode(myByte);

            myByte = Keycode.Keycode.mapKeyToKeycode(myByte);
            pXML.SetParam(myByte.ToString(), 0);
            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult);
                if (bRetVal == false)
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool SendHookState(HookState hookState)
        {
            m_sLastError = "";
            // OffHook is sent as "1" and OnHook as "0".
            Xml pXML = CreateXMLCommand("SendHookState", 1);
            if (pXML == null)
            { return false; }

            int tempHookState = (int)hookState;

            string myString = tempHookState.ToString();
            pXML.SetParam(myString, 0);

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult);
                if (bRetVal == false)
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool SendIpPhonInitData()
        {
            m_sLastError = "";
            // Has no parameters and waits for the result.
            Xml pXML = CreateXMLCommand("SendIpPhoneInitData", 0);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, true);
                if (bRetVal == false)
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool ConfigureEchoCancelling(bool bActive, int resynctime, bool bDynamicChange)
        {
            // Works in both phases. While the engine runs, it sends the three values as a live
            // command; before that, it writes them into the configuration document. In both
            // branches the booleans go out in bool.ToString form, "True" or "False".
            if (this.checkEvrovikStarted == true)        // this is DLL internal
            {
                // Clears the message checkEvrovikStarted placed in m_sLastError, because in this
                // branch a started engine is not an error.
                m_sLastError = "";
                Xml pXML = CreateXMLCommand("ConfigureEchoCancelling", 3);
                if (pXML == null)
                { return false; }

                pXML.SetParam(bActive.ToString(), 0);
                pXML.SetParam(resynctime.ToString(), 1);
                pXML.SetParam(bDynamicChange.ToString(), 2);

                // execute the command
                try
                {
                    string sResult = "";
                    bool bRetVal = ExecuteCommand(pXML, ref sResult, true);
                    if (bRetVal == false)
                    { return false; }
                }
                catch (Exception ex)
                {
                    m_sLastError = ex.ToString();
                    return false;
                }

                return true;
            }
            else        // this is config file
            {
                // Three separate writes are made in order. A failure stops the sequence and keeps
                // the writes already made.
                bool bRetVal = this.SetXMLItem(ECHOCANCELLING_ENABLED, bActive.ToString());
                if (bRetVal == false)
                { return false; }

                bRetVal = this.SetXMLItem(ECHOCANCELLING_DELAY, resynctime.ToString());
                if (bRetVal == false)
                { return false; }

                bRetVal = this.SetXMLItem(ECHOCANCELLING_DYNAMIC_CHANGE, bDynamicChange.ToString());
                if (bRetVal == false)
                { return false; }

                return true;
            }
        }

        public bool ChangeSoundDevices(string wavein, string waveout, string mixer, string additionalWavout)
        {
            m_sLastError = "";
            // Sends the four device names, as parameters 0 to 3, while the engine runs. The
            // matching configuration setters are refused once the engine is started.
            Xml pXML = CreateXMLCommand("ChangeSoundDevices", 4);
            if (pXML == null)
            { return false; }

            pXML.SetParam(wavein, 0);
            pXML.SetParam(waveout, 1);
            pXML.SetParam(mixer, 2);
            pXML.SetParam(additionalWavout, 3);

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, true);
                if (bRetVal == false)
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool SetSpeakerVolume(int volume)
        {
            m_sLastError = "";
            Xml pXML = CreateXMLCommand("SetSpeakerVolume", 1);
            if (pXML == null)
            { return false; }

            // Accepts 0 to 10000 inclusive. The check comes after the command object is built but
            // before anything is sent, so a value of 10001 sends nothing.
            if (volume < 0 || volume > 10000)
            {
                m_sLastError = "argument out is of range (0..10000).";
                return false;
            }

            try
            {
                pXML.SetParam(volume.ToString(), 0);

                // execute the command
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, true);
                if (bRetVal == false)
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool GetSpeakerVolume(out int volume)
        {
            volume = 0;

            m_sLastError = "";
            // int.TryParse sets volume to 0 when the result is not a number, and the method then
            // returns false with m_sLastError empty. The raw result is also written to the debug
            // output.
            Xml pXML = CreateXMLCommand("GetSpeakerVolume", 1);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult);
                //debug
                OutputDebugString("EvroVikClient::::GetSpeakerVolume sResult: " + sResult);
                if (bRetVal == true)
                {
                    bool bSuccess = int.TryParse(sResult, out volume);
                    if (!bSuccess)
                        return false;
                }
                else
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool SetAdditionalSpeakerVolume(int volume)
        {
            m_sLastError = "";
            Xml pXML = CreateXMLCommand("SetAdditionalSpeakerVolume", 1);
            if (pXML == null)
            { return false; }

            // Uses the same 0..10000 range as SetSpeakerVolume.
            if (volume < 0 || volume > 10000)
            {
                m_sLastError = "argument out is of range (0..10000).";
                return false;
            }

            try
            {
                pXML.SetParam(volume.ToString(), 0);

                // execute the command
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, true);
                if (bRetVal == false)
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        public bool SendWaveFile(string fileName)
        {
            m_sLastError = "";
            Xml pXML = CreateXMLCommand("SendWaveFile", 1);
            if (pXML == null)
            { return false; }

            pXML.SetParam(fileName, 0);

            bool retVal = true;

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, true);
                if (bRetVal == false)
                { return false; }

                // Success requires the result to be exactly "1". "0", an empty string or any other
                // text returns false while m_sLastError stays empty, so LastError alone cannot
                // tell a refusal from success.
                retVal = (sResult == "1") ? true : false;
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return retVal;
        }

        public bool CreateVoiceRecordingFile(string fileName)
        {
            m_sLastError = "";
            Xml pXML = CreateXMLCommand("CreateVoiceRecordingFile", 1);
            if (pXML == null)
            { return false; }

            pXML.SetParam(fileName, 0);

            bool retVal = true;

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, true);
                if (bRetVal == false)
                { return false; }

                // Uses the same rule: only a result of exactly "1" counts as success.
                retVal = (sResult == "1") ? true : false;
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return retVal;
        }

        public bool StartVoiceRecording()
        {
            m_sLastError = "";
            Xml pXML = CreateXMLCommand("StartVoiceRecording", 0);
            if (pXML == null)
            { return false; }

            bool retVal = true;

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, true);
                if (bRetVal == false)
                { return false; }

                // Uses the same "1"-only success rule as the other voice-recording commands.
                retVal = (sResult == "1") ? true : false;
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return retVal;
        }

        public bool StopVoiceRecording()
        {
            m_sLastError = "";
            Xml pXML = CreateXMLCommand("StopVoiceRecording", 0);
            if (pXML == null)
            { return false; }

            bool retVal = true;

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, true);
                if (bRetVal == false)
                { return false; }

                // Uses the same "1"-only success rule as StartVoiceRecording.
                retVal = (sResult == "1") ? true : false;
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return retVal;
        }

        public bool IsVoiceRecordingActive()
        {
            m_sLastError = "";
            Xml pXML = CreateXMLCommand("IsVoiceRecordingActive", 0);
            if (pXML == null)
            { return false; }

            bool retVal = true;

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, true);
                if (bRetVal == false)
                { return false; }

                // A false return covers both "not active" and a failed call. After a failed
                // ExecuteCommand, m_sLastError is non-empty; for an inactive recording it stays
                // empty.
                retVal = (sResult == "1") ? true : false;
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return retVal;
        }

        public bool SetVoiceRecordingBeep(string beepFile)
        {
            m_sLastError = "";
            Xml pXML = CreateXMLCommand("SetVoiceRecordingBeep", 1);
            if (pXML == null)
            { return false; }

            pXML.SetParam(beepFile, 0);

            bool retVal = true;

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, true);
                if (bRetVal == false)
                { return false; }

                // The beep file name is sent as given, and success again requires a result of "1".
                retVal = (sResult == "1") ? true : false;
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return retVal;
        }

        public bool SetSipSec1Parameters(byte[] pss, long activationTime, bool useEncryption)
        {
            m_sLastError = "";
            Xml pXML = CreateXMLCommand("SetSipSec1Parameters", 3);
            if (pXML == null)
            { return false; }

            string sTemp = System.Convert.ToBase64String(pss);
            // The third parameter sent is the negation of useEncryption, so passing true sends
            // "false" and passing false sends "true".
            useEncryption = !useEncryption;
            pXML.SetParam(sTemp, 0);
            pXML.SetParam(activationTime.ToString(), 1);
            pXML.SetParam(useEncryption.ToString().ToLower(), 2);

            bool retVal = true;

            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, true);
                if (bRetVal == false)
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return retVal;
        }


        #endregion

        #region private methods
        private bool ExecuteCommand(Xml xml, ref string sResult)
        {
            // The two-argument form always waits for both the response and the result.
            return this.ExecuteCommand(xml, ref sResult, true);
        }

        // executes a command
        private bool ExecuteCommand(Xml xml, ref string sResult, bool waitForResult)
        {
            // Sends one command and blocks until the reply arrives or a timeout expires. The
            // command name read from the XML keys the events and the stored reply in
            // m_objResponse. Because of that key, two overlapping calls of the same command on one
            // instance share the same events.
            m_sLastError = "";

            // init result
            sResult = "";

            // get command descriptor
            string sCommand = xml.GetCommand(xml.XMLString);

            // make http request
            HTTP.Http http = new HTTP.Http(m_sHostIP, m_iPort);
            // Declares UTF-8 in the header, and SendData(string) encodes the request the same way.
            http.ContentType = "text/plain; charset=UTF-8";
            string sRequest = http.MakeHTTPRequest(xml.XMLString);

            // init response events
            bool bRes = m_objResponse.ResetEvents(sCommand);

            // send data to evrovik server
            int iRetVal = SendData(sRequest);
            // SendData returns -1 on an exception and the byte count otherwise. The check treats
            // both 0 and -1 as failure.
            if (iRetVal < 1)
            {
                m_sLastError = "could not send request";
                return false;
            }

            // The events were reset before the send because the receive thread's PrepareForResult
            // signals these same per-command events, and a reply can arrive before SendData
            // returns. Resetting after the send could wipe that signal.
            bRes = m_objResponse.WaitResponseEvent(sCommand, RESPONSE_TIMEOUT);
            if (bRes == false)
            {
                m_sLastError = "Timeout, server not answered";
                return false;
            }

            // PrepareForResult sets the result and response events from the same message, so when
            // the reply arrives both waits pass. The second wait only adds time when the result
            // has not yet been signalled.
            if (waitForResult == true)
            {
                bRes = m_objResponse.WaitResultEvent(sCommand, RESULT_TIMEOUT);
                if (bRes == false)
                {
                    m_sLastError = "Timeout, no result received";
                    return false;
                }
            }

            // The result is taken from the reply XML that m_objResponse stored for this command,
            // not from the request object's own content.
            try
            {
                // get result
                sResult = xml.GetResult(m_objResponse.getXmlString(sCommand));
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            // all done
            return true;
        }

        // create xml object containing basic commands
        private Xml CreateXMLCommand(string sCommand, int args)
        {
            // Returns null when the container cannot be created. Callers then return false with
            // m_sLastError already cleared, so LastError is empty.
            Xml pXML = new Xml();
            bool bRetVal = pXML.CreateXMLCommandContainer(sCommand, args);
            if (bRetVal == false)
            { return null; }

            return pXML;
        }

        public bool Test()
        {
            m_sLastError = "";
            // A successful Test sets the static started flag, just as Start does, so after it
            // every configuration setter refuses.
            Xml pXML = CreateXMLCommand("Test", 0);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult);
                if (bRetVal == true)
                { m_bEvrovikStarted = true; }
                return bRetVal;
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }
        }

        // starts the evrovik server
        private bool StartEvrovik()
        {
            // Sends "Start" and waits for both response and result. Only success sets the started
            // flag.
            m_sLastError = "";
            Xml pXML = CreateXMLCommand("Start", 0);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult, true);
                if (bRetVal == true)
                { m_bEvrovikStarted = true; }
                return bRetVal;
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }
        }

        // stops the evrovik communication
        private bool StopEvrovik(bool bSuspendFromSystem)
        {
            // The suspend flag goes out as "true" or "false". Only a successful call clears the
            // started flag.
            m_sLastError = "";

            Xml pXML = CreateXMLCommand("Stop", 1);
            if (pXML == null)
            { return false; }
            bool bRetVal = true;

            // execute the command
            try
            {
                pXML.SetParam(bSuspendFromSystem.ToString().ToLower(), 0);

                string sResult = "";
                bRetVal = ExecuteCommand(pXML, ref sResult, true);
                if (bRetVal == true)
                { m_bEvrovikStarted = false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return bRetVal;
        }

        // init
        private void Init(string sPathEvrovikServer, string sHostIP, int iPort)
        {
            // are the parameters valid?
            if (sPathEvrovikServer.Length < 1)
            { throw new Exception("evrovik server path not setted"); }
            // A null path has already thrown NullReferenceException at the Length check above.
            // File.Exists returns false for a directory, so the path must name the engine's
            // executable file.
            if (File.Exists(sPathEvrovikServer) == false)
            { throw new Exception("path of evrovik server does not exists"); }

            // set parameters
            m_sPathEvrovikServer = sPathEvrovikServer;
            // The host is not validated here. An unreachable or malformed host fails later in
            // Connect.
            m_sHostIP = sHostIP;
            m_iPort = iPort;

            // is there any evrovik server?
            Process[] processes = Process.GetProcessesByName(EVROVIK_PROCESS_NAME);
            // The engine is started only when no process named "evrovik" is running. An engine
            // that is already running is reused as it is, even if it listens on a different port.
            if (processes.Length < 1)
            {
                // start evrovik server
                StartEvrovikServer(m_sPathEvrovikServer);
            }

            // init keycodes
            Keycode.Keycode.initKeyCodes();
            // AddAll runs once per instance, before any command can be sent, so m_objResponse is
            // populated before the first ExecuteCommand uses it.
            m_objResponse.AddAll();
        }

        // start evrovik server
        private bool StartEvrovikServer(string sPath)
        {
            // Resets the shared active flag first, so it stays false unless this start succeeds.
            m_bEvrovikProcessActive = false;

            m_sLastError = "";

            try
            {
                m_EvrovikProcess = new Process();
                m_EvrovikProcess.StartInfo.FileName = sPath;
                // The port is passed on the command line, so port 6763 gives "-p 6763".
                string sArgs = "-p " + m_iPort.ToString();
                m_EvrovikProcess.StartInfo.Arguments = sArgs;
                m_EvrovikProcess.StartInfo.Verb = "Open";
                m_EvrovikProcess.StartInfo.CreateNoWindow = true;

                if (m_bEvrovikConsoleWindowVisible == true)
                {  m_EvrovikProcess.StartInfo.WindowStyle = ProcessWindowStyle.Normal; }
                else
                { m_EvrovikProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden; }

                bool bRetVal = m_EvrovikProcess.Start();
                // Waits 2000 ms after launching so the engine has time to open its port before
                // Connect's first attempt. Init ignores this method's return value, so a failed
                // launch only shows up as Connect failures later.
                System.Threading.Thread.Sleep(2000);

                if (bRetVal == true)
                {
                    m_bEvrovikProcessActive = true;
                }
            }
            catch (Win32Exception w)
            {
                // Native codes 2 and 5 are the Windows errors for a missing file and denied
                // access. Any other code returns false with m_sLastError empty, because it was
                // cleared at the start of the method.
                if (w.NativeErrorCode == 2)
                { m_sLastError = w.Message + ". Check the path."; }
                else if (w.NativeErrorCode == 5)
                { m_sLastError = w.Message + ". You do not have permission."; }

                return false;
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        private void Dispose()
        {
            // Called from the receive callback when the connection drops. It closes the socket and
            // clears the started flag through Disconnect.
            Disconnect();
        }
        #endregion

        #region receive function
        private bool StartReceive()
        {
            m_sLastError = "";

            bool bRetVal = true;

            // start asynchronous receive
            try
            {
                // Posts a single asynchronous read of up to MAX_RCV_SIZE bytes. OnReceive posts
                // the next read only after handling the current one, so at most one read is
                // pending at a time.
                ClientSocket.BeginReceive(m_byteRcvBuffer, 0, m_byteRcvBuffer.Length, SocketFlags.None, new AsyncCallback(OnReceive), ClientSocket);
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                bRetVal = false;
            }

            return bRetVal;
        }

        private void OnReceive(IAsyncResult ar)
        {
            int iSize = 0;

            try
            {
                // successfully received something...?
                iSize = ClientSocket.EndReceive(ar);
            }
            catch
            {
                // error occured
                iSize = -1;
            }

            // EndReceive returns 0 when the engine closes the connection, and an exception is
            // mapped to -1. Both end the loop through Dispose, and the client does not reconnect
            // by itself.
            if (iSize <= 0)
            {
                // halt communication
                Dispose();
                return;
            }

            // check HTTP headers...
            CheckHTTPResponse(iSize);

            // continue receive...
            try
            {
                // A new zeroed buffer is allocated before the next read so that bytes from this
                // read cannot appear in the next decode.
                m_byteRcvBuffer = new byte[MAX_RCV_SIZE];
                ClientSocket.BeginReceive(m_byteRcvBuffer, 0, m_byteRcvBuffer.Length, SocketFlags.None, new AsyncCallback(OnReceive), ClientSocket);
            }
            catch
            {
                // halt communication
                Dispose();
                return;
            }
        }

        // checks a HTTP response...
        private void CheckHTTPResponse(int iSize)
        {
            if (iSize <= 0)
            { return; }

            // The whole buffer is decoded as ASCII and the '\0' padding is trimmed. Because the
            // buffer was freshly zeroed, 300 received bytes add 300 characters here, not 4096.
            m_sRcvString = m_sRcvString + System.Text.Encoding.ASCII.GetString(m_byteRcvBuffer).Trim(new char[] { '\0' });

            Http pHttp = new Http();
            bool bHttpComplete = false;

            // Loops because one read can contain several messages. Each complete message is
            // handled and cut from the front; any other state ends the loop and leaves the
            // remainder for the next read.
            while (bHttpComplete == false)
            {
                // is it already a full HTTP response ?
                Http.enumHttpComplete eComplete = pHttp.IsHTTPResponseComplete(m_sRcvString);
                switch (eComplete)
                {
                    // A malformed buffer is reported as "wrong http" and discarded completely,
                    // including any following data in the same buffer.
                    case Http.enumHttpComplete.wrongHttp:
                        this.SendContentToCaller("wrong http");
                        m_sRcvString = "";
                        break;

                    case Http.enumHttpComplete.complete:
                        m_sHTTPContent = pHttp.HTTPContent;

                        // An HTTP error reply is only passed to OnDataReceived. No response event
                        // is set, so a caller waiting on that command sees a timeout.
                        if (pHttp.IsResponseError() == true)
                        { this.SendContentToCaller("HTTP Response Error\r\n" + pHttp.HTTPContent); }
                        else
                        {
                            this.SendContentToCaller(m_sHTTPContent);
                            this.HandleReceivedData();
                        }

                        // CompleteHTTPSize characters are removed. For example, 500 buffered
                        // characters holding a 320-character message leave 180 for the next loop
                        // pass.
                        m_sRcvString = m_sRcvString.Substring(pHttp.CompleteHTTPSize);
                        break;

                    default:
                        bHttpComplete = true;
                        break;
                }
            }
        }

        // handles the received command.
        // note: all indication messages (event) are handled here.
        //       all responses messages are handled in the response.class
        private void HandleReceivedData()
        {
            try
            {
                Xml pXML = new Xml();
                // The command name decides the route: reply names known to m_objResponse release a
                // waiting ExecuteCommand, and every other name is handled as an indication below.
                string command = pXML.GetCommand(m_sHTTPContent);

                // Is it a response message?
                bool isResponseMessage = m_objResponse.isCommand(command);
                // Replies return here without raising an event. The blocked caller receives the
                // data through m_objResponse instead.
                if (isResponseMessage == true)
                {
                    // unblock response thread
                    this.PrepareForResult(command);
                    return;
                }

                string sTemp;
                string sTemp2;
                string sTemp3;
                string sTemp4;
                string sTemp5;
                string sTemp6;
                string sTemp7;
                string sTemp8;
                // evrovik client server indication messages...
                switch (command)
                {
                    #region events from evrovik client server to the DLL
                    #region SetDisplay
                    case EV_SETDISPLAY:
                        sTemp = pXML.GetParam(0);                       // line
                        sTemp2 = pXML.GetParam(1);                      // displaytext
                        // Parsing happens here, inside the try block, so a non-numeric line number
                        // ends up in the catch below and is reported. Only the decoding and
                        // handler call run asynchronously.
                        new SetDisplayEventHandler(OnSetDisplay).BeginInvoke(int.Parse(sTemp), sTemp2, null, null);
                        break;
                    #endregion

                    #region DatagramReceived
                    case EV_DATAGRAMRECEIVED:
                        sTemp = pXML.GetParam(0);                       // datagramm
                        // Invalid base64 makes FromBase64String throw FormatException, which the
                        // catch reports and which drops the datagram.
                        byte[] datagram = System.Convert.FromBase64String(sTemp);
                        new DatagramReceivedEventHandler(OnDatagramReceived).BeginInvoke(datagram, null, null);
                        break;
                    #endregion

                    #region DisableLocalTime
                    case EV_DISABLELOCALTIME:
                        sTemp = pXML.GetParam(0);                       // WindowAccessMode
                        new DisableLocalTimeEventHandler(OnDisableLocalTime).BeginInvoke((WindowAccessMode)int.Parse(sTemp), null, null);
                        break;
                    #endregion

                    #region EnableLocalTime
                    case EV_ENABLELOCALTIME:
                        sTemp = pXML.GetParam(0);                       // WindowAccessMode
                        sTemp2 = pXML.GetParam(1);                      // row
                        sTemp3 = pXML.GetParam(2);                      // column
                        // Row and column are parsed with int.Parse, and the window mode is cast
                        // from the first parameter without a range check.
                        new EnableLocalTimeEventHandler(OnEnableLocalTime).BeginInvoke((WindowAccessMode)int.Parse(sTemp), int.Parse(sTemp2), int.Parse(sTemp3), null, null);
                        break;
                    #endregion

                    #region LabelChanged
                    case EV_LABELCHANGED:
                        sTemp = pXML.GetParam(0);                       // module
                        sTemp2 = pXML.GetParam(1);                      // address
                        sTemp3 = pXML.GetParam(2);                      // keyLabel
                        new LabelChangedEventHandler(OnLabelChanged).BeginInvoke(int.Parse(sTemp), int.Parse(sTemp2), sTemp3, null, null);
                        break;
                    #endregion

                    #region LedChanged
                    case EV_LEDCHANGED:
                        sTemp = pXML.GetParam(0);                       // module
                        sTemp2 = pXML.GetParam(1);                      // address
                        sTemp3 = pXML.GetParam(2);                      // cadence
                        new LedChangedEventHandler(OnLedChanged).BeginInvoke(int.Parse(sTemp), int.Parse(sTemp2), int.Parse(sTemp3), null, null);
                        break;
                    #endregion

                    #region SetLocalTime
                    case EV_SETLOCALTIME:
                        sTemp = pXML.GetParam(0);                       // hour
                        sTemp2 = pXML.GetParam(1);                      // minute
                        sTemp3 = pXML.GetParam(2);                      // second
                        sTemp4 = pXML.GetParam(3);                      // timermode
                        // The fourth parameter is cast to TimerMode. Values 0 to 2 match named
                        // members, and other numbers pass through unnamed.
                        new SetLocalTimeEventHandler(OnSetLocalTime).BeginInvoke(int.Parse(sTemp), int.Parse(sTemp2), int.Parse(sTemp3), (TimerMode)int.Parse(sTemp4), null, null);
                        break;
                    #endregion

                    #region SetTwoLineDisplay
                    case EV_SETTWOLINEDISPLAY:
                        sTemp = pXML.GetParam(0);                       // line
                        sTemp2 = pXML.GetParam(1);                      // displaytext
                        new SetTwoLineDisplayEventHandler(OnSetTwoLineDisplay).BeginInvoke(int.Parse(sTemp), sTemp2, null, null);
                        break;
                    #endregion

                    #region InvertDisplayLine
                    case EV_INVERTDISPLAYLINE:
                        sTemp = pXML.GetParam(0);                       // line
                        new InvertDisplayLineEventHandler(OnInvertDisplayLine).BeginInvoke(int.Parse(sTemp), null, null);
                        break;                    
                    #endregion
                    #endregion

                    #region events from evrovik server to the DLL
                    #region StatusChanged
                    case EV_STATUSCHANGED:
                        sTemp = pXML.GetParam(0);                       // status
                        // The status integer is cast without checking, so the handler can receive
                        // a value no CommunicationState member names.
                        new StatusChangedEventHandler(OnStatusChanged).BeginInvoke((CommunicationState)int.Parse(sTemp), null, null);
                        break;
                    #endregion

                    #region StatusChanged
                    case EV_EVROVIKSTATUSCHANGED:
                        sTemp = pXML.GetParam(0);                       // status
                        new EvrovikStatusChangedEventHandler(OnEvrovikStatusChanged).BeginInvoke((EvroVikState)int.Parse(sTemp), null, null);
                        break;
                    #endregion

                    #region SoundRequestStart
                    case EV_SOUNDREQUESTSTART:
                        sTemp = pXML.GetParam(0);                       // soundUrl
                        new SoundRequestStartEventHandler(OnSoundRequestStart).BeginInvoke(sTemp, null, null);
                        break;
                    #endregion

                    #region SoundRequestStop
                    case EV_SOUNDREQUESTSTOP:
                        new SoundRequestStopEventHandler(OnSoundRequestStop).BeginInvoke(null, null);
                        break;
                    #endregion

                    #region NumberOfActiveDssModulesChanged
                    case EV_NUMBEROFACTIVEDSSMODULESCHANGED:
                        sTemp = pXML.GetParam(0);                       // NumberOfActiveDssModulesChanged
                        // The count is parsed as a plain int and passed on without a range check.
                        new NumberOfActiveDssModulesChangedEventHandler(OnNumberOfActiveDssModulesChanged).BeginInvoke(int.Parse(sTemp), null, null);
                        break;
                    #endregion

                    #region channels changed with pss event from server
                    case EV_ONCHANNELCHANGED:
                        sTemp = pXML.GetParam(0);                       // inputChannels
                        sTemp2 = pXML.GetParam(1);                      // outputChannels
                        new ChannelsChangedEventHandler(OnChannelsChanged).BeginInvoke(int.Parse(sTemp), int.Parse(sTemp2), null, null);
                        break;
                    #endregion

                    #region system changed event from server
                    case EV_ONSYSTEMCHANGED:
                        sTemp = pXML.GetParam(0);                       // system
                        sTemp2 = pXML.GetParam(1);                      // systemId
                        sTemp3 = pXML.GetParam(2);                      // majorVersion
                        sTemp4 = pXML.GetParam(3);                      // minorVersion
                        // Both version parameters must be exactly one character each for
                        // char.Parse; otherwise the indication is dropped and the exception is
                        // reported.
                        new SystemChangedEventHandler(OnSystemChanged).BeginInvoke((SmallRemoteSiteSystems)int.Parse(sTemp), (SystemIdentifier)int.Parse(sTemp2), char.Parse(sTemp3), char.Parse(sTemp4), null, null);
                        break;
                    #endregion

                    #region sip  sec1 pss parameter changed event from server
                    case EV_PSSPARAMETERSCHANGED:
                        sTemp = pXML.GetParam(0);                       // currentEncryption
                        sTemp2 = pXML.GetParam(1);                      // currentActivationTimeUtc
                        sTemp3 = pXML.GetParam(2);                      // currentUtcTimeString
                        sTemp4 = pXML.GetParam(3);                      // currentLocalTimeString
                        sTemp5 = pXML.GetParam(4);                      // futureEncryption
                        sTemp6 = pXML.GetParam(5);                      // futureActivationTimeUtc
                        sTemp7 = pXML.GetParam(6);                      // futureUtcTimeString
                        sTemp8 = pXML.GetParam(7);                      // futureLocalTimeString
                        // Parameters 0, 1, 4 and 5 are parsed as int. The time strings at 2, 3, 6
                        // and 7 are passed through unchanged.
                        new PssParametersChangedEventHandler(OnPssParameterChanged).BeginInvoke(int.Parse(sTemp), int.Parse(sTemp2), sTemp3, sTemp4, int.Parse(sTemp5), int.Parse(sTemp6), sTemp7, sTemp8, null, null);
                        break;
                    #endregion

                    #region application sharing
                    case EV_APPSHARING:
                        sTemp = pXML.GetParam(0);                       // phoneNumber
                        sTemp2 = pXML.GetParam(1);                      // ipAddress
                        new AppSharingEventHandler(OnAppSharing).BeginInvoke(sTemp , sTemp2, null, null);
                        break;
                    #endregion

                    #region heartbeat response
                    case EV_HEARTBEATRESPONSE:
                        sTemp = pXML.GetParam(0);                       // sum
                        new HeartbeatResponseEventHandler(OnHeartbeatResponse).BeginInvoke(int.Parse(sTemp), null, null);
                        break;
                    #endregion

                    #region audio channel presence
                    case EV_AUDIOCHANNELPRESENCEDETECTED:
                        sTemp = pXML.GetParam(0);                       // digit
                        new AudioChannelPresenceDetectedEventHandler(OnAudioChannelPresenceDetected).BeginInvoke(short.Parse(sTemp), null, null);
                        break;
                    #endregion

                    #region dtmf digit
                    case EV_DTMFDETECTED:
                        sTemp = pXML.GetParam(0);                       // digit
                        new DtmfDetectedEventHandler(OnDtmfDetected).BeginInvoke(short.Parse(sTemp), null, null);
                        break;
                    #endregion

                    #region notify
                    case EV_NOTIFY:
                        sTemp = pXML.GetParam(0);                       // event
                        new NotifyEventHandler(OnNotify).BeginInvoke((OlaEvent)int.Parse(sTemp), null, null);
                        break;
                    #endregion

                    #region ringer request
                    case EV_RINGERREQUEST:
                        sTemp = pXML.GetParam(0);                       // callId
                        sTemp2 = pXML.GetParam(1);                      // soundInfo
                        sTemp3 = pXML.GetParam(2);                      // soundDevice
                        sTemp4 = pXML.GetParam(3);                      // soundMixer
                        sTemp5 = pXML.GetParam(4);                      // volume
                        // Only the fifth parameter is parsed. The four strings reach the handler
                        // exactly as received.
                        new RingerRequestEventHandler(OnRingerRequest).BeginInvoke(sTemp, sTemp2, sTemp3, sTemp4, int.Parse(sTemp5), null, null);
                        break;
                    #endregion

                    #region session active
                    case EV_SESSIONACTIVE:
                        new SessionActiveEventHandler(OnSessionActive).BeginInvoke(null, null);
                        break;
                    #endregion

                    #region session closed
                    case EV_SESSIONCLOSED:
                        new SessionClosedEventHandler(OnSessionClosed).BeginInvoke(null, null);
                        break;
                    #endregion

                    #region voice quality test result
                    case EV_VOICEQUALITYTESTRESULT:
                        sTemp = pXML.GetParam(0);                       // digit
                        new VoiceQualityTestResultEventHandler(OnVoiceQualityTestResult).BeginInvoke(short.Parse(sTemp), null, null);
                        break;
                    #endregion

                    #region volume changed
                    case EV_VOLUMECHANGED:
                        sTemp = pXML.GetParam(0);                       // volume
                        // The volume is parsed as long, matching the delegate's parameter type.
                        new VolumeChangedEventHandler(OnVolumeChanged).BeginInvoke(long.Parse(sTemp), null, null);
                        break;
                    #endregion

                    #region soundrequestex
                    case EV_SOUNDREQUESTSTARTEX:
                        sTemp = pXML.GetParam(0);                       // src
                        sTemp2 = pXML.GetParam(1);                      // type
                        sTemp3 = pXML.GetParam(2);                      // soundInfo
                        // Source and type are parsed as int, and soundInfo is passed unchanged.
                        new SoundRequestStartExEventHandler(OnSoundRequestStartEx).BeginInvoke(int.Parse(sTemp), int.Parse(sTemp2), sTemp3, null, null);
                        break;
                    #endregion

                    #region Create Voice recording file
                    case EV_ONCREATEVOICERECORDINGFILE:
                        new CreateVoiceRecordingFileEventHandler(OnCreateVoiceRecordingFile).BeginInvoke(null, null);
                        break;
                    #endregion

                    #region Start Voice recording
                    case EV_ONSTARTVOICERECORDING:
                        new StartVoiceRecordingEventHandler(OnStartVoiceRecording).BeginInvoke(null, null);
                        break;
                    #endregion

                    #region Stop Voice recording
                    case EV_ONSTOPVOICERECORDING:
                        new StopVoiceRecordingEventHandler(OnStopVoiceRecording).BeginInvoke(null, null);
                        break;
                    #endregion

                    #region Microphone muted
                    case EV_MUTEMICROPHONE:
                        new MuteMicrophoneEventHandler(OnMicrophoneMuted).BeginInvoke(null, null);
                        break;
                    #endregion

                    #region Microphone unmuted
                    case EV_UNMUTEMICROPHONE:
                        new UnmuteMicrophoneEventHandler(OnMicrophoneUnmuted).BeginInvoke(null, null);
                        break;
                    #endregion

                    #region Microphone muted state info
                    case EV_MUTEMICROPHONESTATEINFO:
                        sTemp = pXML.GetParam(0);
                        sTemp2 = pXML.GetParam(1);
                        // Both channel counts are parsed as int before the asynchronous call.
                        new MuteMicrophoneStateInfoEventHandler(OnMicrophoneMutedStateInfo).BeginInvoke(int.Parse(sTemp), int.Parse(sTemp2), null, null);
                        break;
                    #endregion

                    #region Microphone unmuted state info
                    case EV_UNMUTEMICROPHONESTATEINFO:
                        sTemp = pXML.GetParam(0);
                        sTemp2 = pXML.GetParam(1);
                        new UnmuteMicrophoneStateInfoEventHandler(OnMicrophoneUnmutedStateInfo).BeginInvoke(int.Parse(sTemp), int.Parse(sTemp2), null, null);
                        break;
                    #endregion
                    #endregion

                    // Names not listed above are reported through OnDataReceived and otherwise
                    // ignored.
                    default:
                        SendContentToCaller("<unknown EVENT>: " + command);
                        break;
                }
            }
            catch (Exception ex)
            {
                SendContentToCaller(ex.ToString());
            }
        }

        /// <summary>
        /// Passes the same reply content to both event setters. The response event, which every
        /// ExecuteCommand waits on, is set second, after the result setter has already been given
        /// the content.
        /// </summary>
        private void PrepareForResult(string command)
        {
            // store XML content
            m_sHTTPContentForResult = m_sHTTPContent;

            // unblock response result
            m_objResponse.SetResultEvents(command, m_sHTTPContent);
            m_objResponse.SetResponseEvents(command, m_sHTTPContent);
        }

        // sends the HTTP content (optional) to the caller.
        // note: this can be used for trace...
        private void SendContentToCaller(string sContent)
        {
            // Runs synchronously on the calling thread, which is the socket callback thread for
            // every caller in this class.
            if (OnDataReceived != null)
            {
                DataEventArgs eArgs = new DataEventArgs(sContent);
                OnDataReceived(eArgs);
            }
        }
        #endregion

        #region disconnect
        /// <summary>
        /// Shuts the socket down in both directions, then closes it. With no socket set, Shutdown
        /// throws NullReferenceException, which is caught and gives false. The field keeps the
        /// closed socket, so Connected afterwards reports false rather than the field becoming
        /// null.
        /// </summary>
        private bool Disconnect()
        {
            bool bRetVal = true;

            m_sLastError = "";

            // shutdown socket
            try
            {
                ClientSocket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                bRetVal = false;
            }

            // close socket
            try
            {
                if (ClientSocket != null)
                { ClientSocket.Close(); }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                bRetVal = false;
            }

            // m_bEvrovikStarted is static, so this flag is shared by every EvrovikClient in the
            // process.
            m_bEvrovikStarted = false;

            return bRetVal;
        }
        #endregion

        // marked as private because there are only real DSS modules in reality
        private bool SetNumberOfActiveDssModules(int NumberOfActiveDssModules)
        {
            // Sends the count to the running engine. SetNumberOfDssModules calls this once the
            // started flag is set.
            m_sLastError = "";
            Xml pXML = CreateXMLCommand("SetNumberOfActiveDssModules", 1);
            if (pXML == null)
            { return false; }

            // execute the command
            try
            {
                pXML.SetParam(NumberOfActiveDssModules.ToString(), 0);

                string sResult = "";
                bool bRetVal = ExecuteCommand(pXML, ref sResult);
                if (bRetVal == false)
                { return false; }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                return false;
            }

            return true;
        }

        #region qos
        /// <summary>
        /// The QoS helpers follow the same rule as the public setters: refuse while started,
        /// otherwise write one value. SetQoSInformation calls all six in a fixed order.
        /// </summary>
        private bool enableQosL2(bool enable)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(QOS_ENABLE_L2, enable.ToString().ToLower());
        }

        private bool enableQosL3(bool enable)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(QOS_ENABLE_L3, enable.ToString().ToLower());
        }

        private bool setL3VoicePrioId(int l3VoicePrioId)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(QOS_L3VOICEPRIOID, l3VoicePrioId.ToString());
        }

        private bool setL2VoicePrio(int l2VoicePrio)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(QOS_L2VOICEPRIO, l2VoicePrio.ToString());
        }

        private bool setL3SigPrioId(int l3SigPrioId)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(QOS_L3SIGPRIOID, l3SigPrioId.ToString());
        }

        private bool setL2SigPrio(int l2SigPrio)
        {
            if (checkEvrovikStarted == true)
            { return false; }

            return SetXMLItem(QOS_L2SIGPRIO, l2SigPrio.ToString());
        }
        #endregion

        private bool checkEvrovikStarted
        {
            get
            {
                // This getter has a side effect: when the flag is set, it writes "Evrovik server
                // is already started." into m_sLastError. Every setter that checks it therefore
                // leaves that message in LastError when it refuses.
                bool val = isEvrovikStarted;
                if (val == true)
                { m_sLastError = "Evrovik server is already started."; }
                return val;
            }
        }

        string TraceOut(string sTxt)
        {
            string sDebugTrace = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString();
            // Joins the current date and long time, the Windows Forms product name and the
            // bracketed text, with no space before the product name. The returned string has no
            // trailing newline; only the text written to the debug output gets one.
            sDebugTrace = sDebugTrace + System.Windows.Forms.Application.ProductName + " [" + sTxt + "]";

            OutputDebugString(sDebugTrace + "\n");
            return sDebugTrace;
        }


        #region CAPI functions

        internal virtual int SendData(byte[] byteBuffer)
        {
            m_sLastError = "";

            int iRetVal;
            try
            {
                // Socket.Send on this blocking socket returns the number of bytes sent. Any
                // exception, including one from a missing socket, is turned into -1 with the text
                // in m_sLastError.
                iRetVal = ClientSocket.Send(byteBuffer);
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                iRetVal = -1;
            }

            return iRetVal;
        }

        internal virtual int SendData(string sData)
        {
            m_sLastError = "";

            byte[] byteBuffer;
            int iRetVal = 0;

            try
            {
                // The request is encoded as UTF-8, matching the charset the request header declares.
                byteBuffer = System.Text.Encoding.UTF8.GetBytes(sData);
                // Returns whatever the byte overload returns, so ExecuteCommand sees either the
                // byte count or -1.
                iRetVal = SendData(byteBuffer);
            }
            catch (Exception ex)
            {
                m_sLastError = ex.ToString();
                iRetVal = -1;
            }

            return iRetVal;
        }
        #endregion
    }
}
