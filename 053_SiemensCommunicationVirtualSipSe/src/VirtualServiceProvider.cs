using System;
using Siemens.Communication.ErrorHandling;
using Siemens.Communication.SipServiceProvider.Parameters;
using Siemens.Communication.VirtualSipServiceProvider.SipService;
using Siemens.Communication.VirtualSipServiceProvider.Tasks;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.SIPFunctional;
using Siemens.Platform.VirtualChannel.Communication;
using Siemens.UCSolutions.Sdk.Osc.Common.Scheduling;
using Remote = Siemens.OptiClient.RemoteControlObjects;
using SipActions = Siemens.Communication.SipServiceProvider;
using LineParameter = Siemens.Communication.SipServiceProvider.Parameters.Line;

namespace Siemens.Communication.VirtualSipServiceProvider
{
    /// <summary>
    /// The SIP service provider of a client on a virtual desktop: the phone is the softphone on
    /// the user's machine, reached over the virtual channel. Its lifecycle goes there as requests;
    /// its state, lines, calls and features are mirrored from the softphone's events.
    /// </summary>
    public class VirtualServiceProvider : ISimultaneousRingServiceProvider, ISipServiceEventListener, TaskExecutionListener
    {
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// Milliseconds between two pings; the softphone ends when three of its 10 s ticks pass
        /// without one.
        /// </summary>
        private const int PingInterval = 10000;

        private SIPFunctionalParameters _functionalParameters;
        private Parameter _parameters = new SipServiceProviderParameters();
        private ServiceProviderState _state = ServiceProviderState.None;
        private string _stateText = "";
        private LineConditions _userState = LineConditions.Idle;
        private Error _error;
        private CallManager.VirtualCallManager _callManager;
        private LineManager.VirtualLineManager _lineManager;
        private DeviceFeatureManager.VirtualDeviceFeatureManager _deviceFeatureManager;
        private SipServiceDelegate _sipService;
        private System.Threading.Timer _pingTimer;

        public event EventHandler StateChanged;
        public event EventHandler StateTextChanged;
        public event EventHandler UserStateChanged;

        public VirtualServiceProvider(SIPFunctionalParameters functionalParameters)
        {
            _functionalParameters = functionalParameters;
            _callManager = new CallManager.VirtualCallManager();
            _lineManager = new LineManager.VirtualLineManager();
            _deviceFeatureManager = new DeviceFeatureManager.VirtualDeviceFeatureManager();
            try
            {
                _sipService = SipServiceDelegateFactory.getInstance();
                _sipService.addSipServiceEventListener(this);
            }
            catch (Exception e)
            {
                log.Error("SipService Delegate Factory Error!", e);
            }
        }

        #region IServiceProvider
        public string Id
        {
            get { return "VirtualSipServiceProvider"; }
        }

        public ServiceProviderState State
        {
            get { return _state; }
        }

        public string StateText
        {
            get { return _stateText; }
        }

        /// <summary>
        /// What the user's calls show to others, as the softphone reports it.
        /// </summary>
        public LineConditions UserState
        {
            get { return _userState; }
        }

        public Error Error
        {
            get { return _error; }
        }

        public Siemens.Communication.CallManager CallManager
        {
            get { return _callManager; }
        }

        public Siemens.Communication.LineManager LineManager
        {
            get { return _lineManager; }
        }

        public Siemens.Communication.DeviceFeatureManager DeviceFeatureManager
        {
            get { return _deviceFeatureManager; }
        }

        public Parameter Parameters
        {
            get { return _parameters; }
            set { _parameters = value ?? new SipServiceProviderParameters(); }
        }

        /// <summary>
        /// Hands the parameters to the softphone, which initializes its provider with them; waits
        /// for its answer, so a register that follows finds it initialized.
        /// </summary>
        public void Initialize()
        {
            Remote.InitializeSipServiceRequest request = new Remote.InitializeSipServiceRequest();
            try
            {
                request.parameters = ToRemoteParameters(_parameters as SipServiceProviderParameters ?? new SipServiceProviderParameters(), _functionalParameters);
                _sipService.Initialize(request).awaitReply();
                ServiceProviderManager.Add(this);
                _pingTimer = new System.Threading.Timer(Ping, null, 0, PingInterval);
            }
            catch (Exception e)
            {
                log.Error("Initialize failed", e);
                _error = new Error(ErrorLevel.Error, ErrorTreatments.Retry, e.Message);
                SetState(ServiceProviderState.Failed);
            }
        }

        public void Register()
        {
            new InvokeRegisterTask(this).run();
        }

        public void UnRegister()
        {
            new InvokeUnRegisterTask(false, this).run();
        }

        public void UnInitialize()
        {
            new InvokeUnInitializeTask(this).run();
            ServiceProviderManager.Remove(this);
            if (_pingTimer != null)
                _pingTimer.Dispose();
        }

        public void AutoAcceptNextCall()
        {
            new InvokeAutoAcceptNextCallTask(this).run();
        }

        /// <summary>
        /// True while registered and either idle or with a call that another call may wait on.
        /// </summary>
        public bool CanHandleOneMoreCall()
        {
            return _state == ServiceProviderState.Registered && (_callManager.Calls.Length == 0 || _deviceFeatureManager[DeviceState.Features.SecondCallWaiting.ToString()] == null
                || _deviceFeatureManager[DeviceState.Features.SecondCallWaiting.ToString()].Checked);
        }
        #endregion

        #region ISipServiceEventListener
        public void OnStateChanged(Remote.SipServiceProviderStateChangedEvent sipServiceChangedEvent)
        {
            SetState((ServiceProviderState)(int)sipServiceChangedEvent.State);
        }

        public void OnStateTextChanged(Remote.SipServiceProviderStateTextChangedEvent sipServiceChangedEvent)
        {
            _stateText = sipServiceChangedEvent.StateText ?? "";
            if (StateTextChanged != null)
                StateTextChanged(this, EventArgs.Empty);
        }

        public void OnUserStateChanged(Remote.SipServiceProviderUserStateChangedEvent sipServiceChangedEvent)
        {
            _userState = LineConditionHelper.ToLineConditions(sipServiceChangedEvent.UserState);
            if (UserStateChanged != null)
                UserStateChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The softphone records a call: told here as it is told there.
        /// </summary>
        public void OnVoiceRecordingStarted(Remote.VoiceRecordingStartedEvent voiceRecordingStartedEvent)
        {
            Messaging.Messenger.Post(this, new Messaging.Message("VR_STARTED", Messaging.MessageType.Moin, voiceRecordingStartedEvent.Filename));
        }

        /// <summary>
        /// A key of the softphone's machine (green, red) goes to the client's services.
        /// </summary>
        public void OnSendMessage(Remote.SendMessageSipServiceEvent sendMessageSipServiceEvent)
        {
            Siemens.OptiClient.Base.Messenger.SendMessage((Siemens.OptiClient.Base.MediaTypes)sendMessageSipServiceEvent.MediaTypes, sendMessageSipServiceEvent.Command, sendMessageSipServiceEvent.Id);
        }
        #endregion

        #region TaskExecutionListener
        public void onExecutionFailed(Exception e)
        {
            log.Error("onExecutionFailed", e);
        }

        public void onExecutionStopped(int attempts)
        {
            log.Warn("onExecutionStopped, attempts=" + attempts);
        }

        public void onExecutionSucceeded(object result)
        {
            log.Debug("onExecutionSucceeded, result=" + result);
        }
        #endregion

        /// <summary>
        /// Tells the softphone that its client is there.
        /// </summary>
        private void Ping(object state)
        {
            try
            {
                _sipService.sendRequest(new Remote.SendPingRequest(), null);
            }
            catch (Exception e)
            {
                log.Error("Ping failed", e);
            }
        }

        private void SetState(ServiceProviderState state)
        {
            _state = state;
            if (StateChanged != null)
                StateChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The provider's parameters as the softphone takes them: the first line is the primary
        /// one, further lines the keyset's; the audio schemas come from the plug-in's settings.
        /// </summary>
        private static Remote.SipServiceProviderParameters ToRemoteParameters(SipServiceProviderParameters p, SIPFunctionalParameters functional)
        {
            Remote.SipServiceProviderParameters r = new Remote.SipServiceProviderParameters();
            r.SignallingProtocol = p.SignallingProtocol;
            r.PrimaryLine = ToRemoteLine(p.Lines.Find(delegate(LineParameter line) { return line.Type == LineType.Primary; }) ?? new LineParameter());
            r.SecondaryLines = Array.ConvertAll(p.Lines.FindAll(delegate(LineParameter line) { return line.Type == LineType.Secondary; }).ToArray(), ToRemoteLine);
            r.Stations = Array.ConvertAll(p.Lines.FindAll(delegate(LineParameter line) { return line.Type == LineType.Station; }).ToArray(), ToRemoteLine);
            r.Keyset = r.SecondaryLines.Length > 0 || r.Stations.Length > 0;

            AudioParameters audio = p.GetAttachedParameter<AudioParameters>() ?? new AudioParameters();
            r.Audio = new Remote.SipAudioParameters { PrimaryAudioCodec = audio.PrimaryAudioCodec, SecondaryAudioCodec = audio.SecondaryAudioCodec, ThirdAudioCodec = audio.ThirdAudioCodec,
                JitterBufferSize = audio.JitterBufferSize, PacketLength = audio.PacketLength, MusicOnHold = audio.MusicOnHold };
            VideoParameters video = p.GetAttachedParameter<VideoParameters>();
            if (video != null)
                r.Video = new Remote.SipVideoParameters { PrimaryVideoCodec = video.PrimaryVideoCodec, SecondaryVideoCodec = video.SecondaryVideoCodec, DownloadBandwith = video.DownloadBandwith, UploadBandwidth = video.UploadBandwidth };

            r.Forwards = Array.ConvertAll(p.Forwards.ToArray(), DeviceFeatureHelper.ToRemoteDeviceForward);
            r.NoAnswerTime = DeviceForward.NoAnswerTime;
            Dialplan d = p.Dialplan;
            r.Dialplan = new Remote.SipDialplanParameters { Enabled = d.Enabled, AccessCode = d.AccessCode, AreaCode = d.AreaCode, CountryCode = d.CountryCode, PrefixInternational = d.PrefixInternational,
                PrefixLongDistance = d.PrefixLongDistance, PrefixSameArea = d.PrefixSameArea, TruncId = d.TruncId, TruncRange = d.TruncRange, CarrierInternational = d.CarrierInternational,
                CarrierLongDistance = d.CarrierLongDistance, CarrierSameArea = d.CarrierSameArea, Options = (int)d.Options };
            r.EnabledStates = new Remote.SipEnabledStates { SecondCallWaiting = p.EnabledStates.Contains(DeviceState.Features.SecondCallWaiting), DoNotDisturb = p.EnabledStates.Contains(DeviceState.Features.DoNotDisturb),
                Silence = p.EnabledStates.Contains(DeviceState.Features.Silence), SecondCallWithoutTone = p.EnabledStates.Contains(DeviceState.Features.SecondCallWithoutTone), NameDialing = p.EnabledStates.Contains(DeviceState.Features.NameDialing) };
            r.AutoAnswer = new Remote.SipAutoAnswerParameters { Enabled = p.AutoAnswer.Enabled, Adress = p.AutoAnswer.Adress };
            r.VoiceRecording = new Remote.SipVoiceRecordingParameters { Disabled = p.VoiceRecording.Disabled };
            r.Services = new Remote.SipServicesParameters { BlindTransferDisabled = p.Services.BlindTransferDisabled, DeflectCallDisabled = p.Services.DeflectCallDisabled, HuntGroupViaSipSubscription = p.Services.HuntGroupViaSipSubscription };
            HuntingGroup h = p.ServerFeatures.HuntingGroup;
            r.ServerFeatures = new Remote.SipServerFeatures { AutoReconnect = p.ServerFeatures.AutoReconnect,
                HuntingGroup = new Remote.SipHuntingGroup { AccessCodeStop = h.AccessCodeStop, AccessCodeBusy = h.AccessCodeBusy, AccessCodeLogin = h.AccessCodeLogin, AccessCodeLogoff = h.AccessCodeLogoff } };
            r.Local = ToRemoteHost(p.Local);
            r.SessionExpireTime = p.SessionExpireTime;
            r.TransactionTimer = p.TransactionTimer;
            r.TLSConnectivityCheckInterval = p.TLSConnectivityCheckInterval;
            r.PortRange = new Remote.SipPortRange { MinAudio = p.PortRange.MinAudio, MaxAudio = p.PortRange.MaxAudio, MinVideo = p.PortRange.MinVideo, MaxVideo = p.PortRange.MaxVideo };
            r.Qos = new Remote.SipQosParameters { Layer2 = ToRemoteQos(p.Qos.Layer2), Layer3 = ToRemoteQos(p.Qos.Layer3) };

            r.SipActions = new Remote.SipActionParameters();
            foreach (DeviceFeature action in p.Actions)
            {
                if (action is SipActions.GroupPickup)
                    r.SipActions.Pickupid = ((SipActions.GroupPickup)action).Destination;
                else if (action is SipActions.MessageWaiting)
                    r.SipActions.Userid = ((SipActions.MessageWaiting)action).UserId;
                else if (action is SipActions.ActionLargeConference)
                    r.SipActions.Server = ((SipActions.ActionLargeConference)action).Destination;
                else if (action is SipActions.ActionCallBack && ((SipActions.ActionCallBack)action).Type == ActionCallBack.CallBackType.SetForBusy)
                    r.SipActions.SetForBusyid = ((SipActions.ActionCallBack)action).Destination;
                else if (action is SipActions.ActionCallBack && ((SipActions.ActionCallBack)action).Type == ActionCallBack.CallBackType.SetForNoAnswer)
                    r.SipActions.SetForNoAnswerid = ((SipActions.ActionCallBack)action).Destination;
                else if (action is SipActions.ActionCallBack && ((SipActions.ActionCallBack)action).Type == ActionCallBack.CallBackType.ClearCall)
                    r.SipActions.Clearid = ((SipActions.ActionCallBack)action).Destination;
            }
            r.AudioSchemes = SoundServiceHelper.ToRemoteAudioSchemeArray(new System.Collections.Generic.List<Siemens.OptiClient.SoundService.Audio.Schema>(functional.Audio.Schemes).ToArray());
            return r;
        }

        private static Remote.SipLineParameters ToRemoteLine(LineParameter line)
        {
            return new Remote.SipLineParameters
            {
                User = line.User, DisplayName = line.DisplayName, Description = line.Description, Proxy = ToRemoteHost(line.Proxy), Registrar = ToRemoteHost(line.Registrar),
                Outbound = new Remote.SipOutboundParameters { Enabled = line.Outbound.Enabled, Domain = line.Outbound.Domain, Gateway = ToRemoteHost(line.Outbound.Gateway) },
                Authentification = new Remote.SipAuthentification { User = line.Authentification.User, Password = line.Authentification.Password, Realm = line.Authentification.Realm },
                RegistrationExpire = line.RegistrationExpire, HotLine = new Remote.SipHotLineParameters { Destination = line.HotLine.Destination, Delay = line.HotLine.Delay },
                ServerBasedForward = line.ServerBasedForward, LineModes = LineModeHelper.ToRemoteLineModes(line.LineModes), Type = (int)line.Type, IsPrivate = line.IsPrivate
            };
        }

        private static Remote.SipHost ToRemoteHost(Adress adress)
        {
            return adress == null ? null : new Remote.SipHost { Host = adress.Host, Port = adress.Port };
        }

        private static Remote.SipQosLayer ToRemoteQos(QosLayer layer)
        {
            return new Remote.SipQosLayer { Enabled = layer.Enabled, CallSignalling = layer.CallSignalling, VoicePayload = layer.VoicePayload };
        }
    }
}
