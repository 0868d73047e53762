/*
 * Runs a SIP phone for the shared communication interfaces. Initialize reads
 * SipServiceProviderParameters, starts the SipEngine and fills the line and device feature
 * managers; Register asks each own SipLine to register, and OnLineStateChanged turns the states of
 * all own lines into the provider state (Registered, Failed or UnRegistered). OnIncomingSession
 * applies do not disturb, forwards, call waiting and auto answer before a new SipCall rings.
 * OnCallStateChanged and forward changes both end in UpdateConditions, which recomputes what each
 * line and the user show from the calls in the shared CallManager. The nested managers turn
 * invoking a line or feature into a preferred line, a toggle or a dialled access code.
 */
using System;
using System.Collections.Generic;
using Elmerio.Sip;
using Siemens.Communication.ErrorHandling;
using Siemens.Communication.Messaging;
using Siemens.Diagnostics;
using Siemens.Runtime;
using LineParameter = Siemens.Communication.SipServiceProvider.Parameters.Line;
using LineType = Siemens.Communication.SipServiceProvider.Parameters.LineType;
using SipServiceProviderParameters = Siemens.Communication.SipServiceProvider.Parameters.SipServiceProviderParameters;

namespace Siemens.Communication.SipServiceProvider
{
    /// <summary>
    /// The SIP phone: its lines register at the registrar, calls go over SIP dialogs, and the
    /// device features (forwards, do not disturb, call waiting, the switch's access codes) act on
    /// the calls. Initialize builds lines and features from the Parameters, Register registers the
    /// lines; UnRegister and UnInitialize undo that. The SIP stack reports on its own thread, so
    /// the events of the provider, its calls and lines come from there.
    /// </summary>
    public class ServiceProvider : ISimultaneousRingServiceProvider, IAudioServiceProvider, IVideoServiceProvider
    {
        /// <summary>
        /// Category of the state transition lines SetState writes to the trace.
        /// </summary>
        private const string TraceCategory = "SSIPP";

        private ServiceProviderState _state = ServiceProviderState.None;
        private string _stateText = "";
        private LineConditions _userState = LineConditions.Idle;
        private Error _error;
        /// <summary>
        /// Never null: the Parameters setter swaps null for a fresh default set.
        /// </summary>
        private Parameter _parameters = new SipServiceProviderParameters();
        private CallManager _callManager = new CallManager();
        private AudioDeviceManager _audioDeviceManager = new AudioDeviceManager();
        private VideoDeviceManager _videoDeviceManager = new VideoDeviceManager();
        /// <summary>
        /// Read by CreateVideo for each new video handler, so changes reach only calls created
        /// afterwards.
        /// </summary>
        private bool _videoActivationSupport;
        /// <summary>
        /// One-shot: CreateVideo clears it after the next video handler is built.
        /// </summary>
        private bool _inactiveVideoNextCall;
        /// <summary>
        /// Kept across calls; CreateVideo gives every new call's window this visibility.
        /// </summary>
        private bool _showRemoteVideo = true;
        private SipLineManager _lineManager;
        private SipDeviceFeatureManager _deviceFeatureManager;
        private SipEngine _engine;
        /// <summary>
        /// Null while the dial plan is disabled; ToDialString then sends numbers as dialled.
        /// </summary>
        private E164AdressTranslator _translator;
        /// <summary>
        /// One-shot: OnIncomingSession clears it when it answers a call.
        /// </summary>
        private bool _autoAcceptNextCall;

        public event EventHandler StateChanged;
        public event EventHandler StateTextChanged;
        public event EventHandler UserStateChanged;

        public ServiceProvider()
        {
            // Both managers need this provider, so they are built here and exist, empty, before
            // Initialize.
            _lineManager = new SipLineManager(this);
            _deviceFeatureManager = new SipDeviceFeatureManager(this);
        }

        #region Properties
        public string Id
        {
            get { return "SipServiceProvider"; }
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
        /// What the user's calls show to others: idle, ringing, connected, held, forwarded...
        /// </summary>
        public LineConditions UserState
        {
            get { return _userState; }
        }

        public Error Error
        {
            get { return _error; }
        }

        public CallManager CallManager
        {
            get { return _callManager; }
        }

        public LineManager LineManager
        {
            get { return _lineManager; }
        }

        public DeviceFeatureManager DeviceFeatureManager
        {
            get { return _deviceFeatureManager; }
        }

        public AudioDeviceManager AudioDeviceManager
        {
            get { return _audioDeviceManager; }
        }

        /// <summary>
        /// SipServiceProviderParameters; they take effect with the next Initialize.
        /// </summary>
        public Parameter Parameters
        {
            get { return _parameters; }
            // Null is replaced by defaults, so SipParameters and Initialize never see null.
            set { _parameters = value ?? new SipServiceProviderParameters(); }
        }

        internal SipEngine Engine
        {
            get { return _engine; }
        }

        private SipServiceProviderParameters SipParameters
        {
            // If Parameters holds another Parameter type, each read yields a new default object,
            // so nothing set on the result is kept.
            get { return _parameters as SipServiceProviderParameters ?? new SipServiceProviderParameters(); }
        }

        /// <summary>
        /// Connected calls offer no blind transfer (TransferTo).
        /// </summary>
        internal bool BlindTransferDisabled
        {
            get { return SipParameters.Services.BlindTransferDisabled; }
        }

        /// <summary>
        /// The line outgoing calls take: the preferred one, else the primary one, else the first.
        /// </summary>
        internal SipLine OutgoingLine
        {
            // Example: lines A (no flags), B (Primary), C (PreferedOutgoing) in that order; A is
            // taken first, B replaces it as primary, and C is returned at once. Without any
            // SipLine the result is null.
            get
            {
                SipLine result = null;
                foreach (Line line in _lineManager.Lines)
                {
                    SipLine sipLine = line as SipLine;
                    if (sipLine == null)
                        continue;
                    if ((sipLine.LineModes & LineModes.PreferedOutgoing) != 0)
                        return sipLine;
                    if (result == null || ((sipLine.LineModes & LineModes.Primary) != 0 && (result.LineModes & LineModes.Primary) == 0))
                        result = sipLine;
                }
                return result;
            }
        }
        #endregion

        #region Lifecycle
        /// <summary>
        /// Starts the SIP stack and adds the lines and features the parameters name.
        /// </summary>
        public void Initialize()
        {
            // A non-null _engine marks the provider as initialized; Register, UnRegister and
            // UnInitialize test it the same way, so repeated calls are no-ops.
            if (_engine != null)
                return;

            // The parameters are read only here; later changes take effect after UnInitialize and
            // Initialize.
            SipServiceProviderParameters parameters = SipParameters;
            SetState(ServiceProviderState.Initializing);
            _error = null;
            _engine = new SipEngine(parameters.Local.Host, parameters.Local.Port);
            // Only country code, area code, access code and the international and long distance
            // prefixes reach the translator.
            _translator = parameters.Dialplan.Enabled
                ? new E164AdressTranslator(parameters.Dialplan.CountryCode, parameters.Dialplan.AreaCode, parameters.Dialplan.AccessCode, parameters.Dialplan.PrefixInternational, parameters.Dialplan.PrefixLongDistance)
                : null;

            foreach (LineParameter lineParameter in parameters.Lines)
            {
                // Station lines wrap a SipLine built with true; Secondary lines become
                // SipKeysetLine; Primary and any other type become a plain SipLine built with
                // false.
                if (lineParameter.Type == LineType.Station)
                    _lineManager.Add(new StationLine(new SipLine(this, lineParameter, true)));
                else if (lineParameter.Type == LineType.Secondary)
                    _lineManager.Add(new SipKeysetLine(this, lineParameter));
                else
                    _lineManager.Add(new SipLine(this, lineParameter, false));
            }
            // Each Add goes through SipDeviceFeatureManager, which hooks the forward's events and
            // recomputes the line conditions.
            foreach (DeviceForward forward in parameters.Forwards)
                _deviceFeatureManager.Add(forward);
            foreach (DeviceState.Features feature in parameters.EnabledStates)
            {
                // The state is named by the enum name, which is what GetState looks it up by; the
                // text falls back to that name when no translation exists.
                DeviceState state = new DeviceState(feature.ToString());
                state.Text = Lng.GetString("SipServiceProvider", "State." + feature, feature.ToString());
                _deviceFeatureManager.Add(state);
            }
            foreach (DeviceFeature action in parameters.Actions)
                _deviceFeatureManager.Add(action);

            // Listed globally before the Initialized state is announced, so StateChanged handlers
            // already find it in ServiceProviderManager.
            ServiceProviderManager.Add(this);
            SetState(ServiceProviderState.Initialized);
        }

        /// <summary>
        /// Registers every line of the user; Registered follows when all are.
        /// </summary>
        public void Register()
        {
            if (_engine == null)
                return;

            List<SipLine> lines = OwnLines();
            // With no SipLine the provider fails at once instead of staying in Registering.
            if (lines.Count == 0)
            {
                Fail(Lng.GetString("SipServiceProvider", "NoLine", "No line is configured."));
                return;
            }
            // The state must be Registering before the lines start, because OnLineStateChanged
            // ignores line reports in any other state.
            SetState(ServiceProviderState.Registering);
            foreach (SipLine line in lines)
                line.Register();
        }

        public void UnRegister()
        {
            if (_engine == null)
                return;

            SetState(ServiceProviderState.UnRegistering);
            foreach (SipLine line in OwnLines())
                line.UnRegister();
            // Checked here too so that, when every own line is already Unregistered, the state
            // moves to UnRegistered immediately.
            OnLineStateChanged();
        }

        /// <summary>
        /// Ends the calls, removes lines and features and stops the SIP stack.
        /// </summary>
        public void UnInitialize()
        {
            if (_engine == null)
                return;

            SetState(ServiceProviderState.UnInitializing);
            // Every call in the CallManager must be a SipCall, or the cast throws.
            foreach (Call call in _callManager.Calls)
            {
                ((SipCall)call).Session.Terminate();
                ((SipCall)call).SetState(CallState.Disconnected, DisconnectReason.LocalCleared);
            }
            foreach (SipLine line in OwnLines())
                line.UnRegister();
            // LineManager.Lines returns a copy, so removing lines while iterating is allowed.
            foreach (Line line in _lineManager.Lines)
                _lineManager.Remove(line);
            // Removing through SipDeviceFeatureManager unhooks each forward's events.
            foreach (DeviceFeature feature in _deviceFeatureManager.Features)
                _deviceFeatureManager.Remove(feature);
            // The engine goes only after calls end and lines unregister; then _engine is cleared,
            // marking the provider as uninitialized.
            _engine.Dispose();
            _engine = null;
            ServiceProviderManager.Remove(this);
            SetState(ServiceProviderState.UnInitialized);
        }

        /// <summary>
        /// The next incoming call is answered at once.
        /// </summary>
        public void AutoAcceptNextCall()
        {
            _autoAcceptNextCall = true;
        }

        /// <summary>
        /// True while registered and either idle or with call waiting not switched off.
        /// </summary>
        public bool CanHandleOneMoreCall()
        {
            DeviceState callWaiting = GetState(DeviceState.Features.SecondCallWaiting);
            // Example: registered with one call; no SecondCallWaiting state gives true, that state
            // present but unchecked gives false. Outside Registered the answer is always false.
            return _state == ServiceProviderState.Registered
                && (_callManager.Calls.Length == 0 || callWaiting == null || callWaiting.Checked);
        }
        #endregion

        #region Video
        public VideoDeviceManager VideoDeviceManager
        {
            get { return _videoDeviceManager; }
        }

        /// <summary>
        /// Calls made and taken while it is set carry video besides audio.
        /// </summary>
        public bool SupportVideoCall { get; set; }

        /// <summary>
        /// Shows or hides the partners' pictures of the video calls; false when there is none.
        /// </summary>
        public bool ShowRemoteVideo(bool show)
        {
            // Stored even without video calls, so later calls start with this visibility.
            _showRemoteVideo = show;
            bool found = false;
            foreach (Call call in _callManager.Calls)
            {
                SipCall sipCall = call as SipCall;
                if (sipCall != null && sipCall.Video != null)
                {
                    sipCall.Video.VideoWindow.Visible = show;
                    found = true;
                }
            }
            // True when at least one call had video.
            return found;
        }

        /// <summary>
        /// Lets the video of new calls be switched on and off during the call.
        /// </summary>
        public void EnableVideoActivationSupport(bool enable)
        {
            _videoActivationSupport = enable;
        }

        /// <summary>
        /// The next call starts with its video switched off.
        /// </summary>
        public void SetInactiveVideoForTheNextCall(bool inactive)
        {
            _inactiveVideoNextCall = inactive;
        }
        #endregion

        #region Called by lines and calls
        /// <summary>
        /// The video of a new call with the partner; null while video calls are not supported.
        /// </summary>
        internal SipVideoMediaHandler CreateVideo(string partner)
        {
            // Without video support the call has audio only.
            if (!SupportVideoCall)
                return null;
            SipVideoMediaHandler video = new SipVideoMediaHandler(partner, _videoActivationSupport);
            video.ActivateVideo(!_inactiveVideoNextCall);
            // A new call follows the last ShowRemoteVideo setting.
            video.VideoWindow.Visible = _showRemoteVideo;
            _inactiveVideoNextCall = false;
            return video;
        }

        /// <summary>
        /// The number to send for a dialled one: international numbers through the dial plan.
        /// </summary>
        internal string ToDialString(string destination)
        {
            // The reduced form only decides and feeds the translation; otherwise the destination
            // is returned exactly as given, also when it starts with "+" but no dial plan is
            // enabled.
            string number = E164AdressTranslator.Reduce(destination, true, false);
            if (_translator != null && number.StartsWith("+"))
                return _translator.ToLocalAdress(number);
            return destination;
        }

        internal void OnLineStateChanged()
        {
            List<SipLine> lines = OwnLines();
            // Checks run in order: all lines registered wins, else any failed line fails the
            // provider; Fail leaves Registering, so later reports cannot fail it twice.
            if (_state == ServiceProviderState.Registering && lines.TrueForAll(delegate(SipLine line) { return line.State == LineState.Registered; }))
                SetState(ServiceProviderState.Registered);
            else if (_state == ServiceProviderState.Registering && lines.Exists(delegate(SipLine line) { return line.State == LineState.Failed; }))
                Fail(Lng.GetString("SipServiceProvider", "RegisterFailed", "A line could not register."));
            else if (_state == ServiceProviderState.UnRegistering && lines.TrueForAll(delegate(SipLine line) { return line.State == LineState.Unregistered; }))
                SetState(ServiceProviderState.UnRegistered);
        }

        /// <summary>
        /// An INVITE for a line: refused while do not disturb is on, forwarded by a checked
        /// forward, refused when busy without call waiting; else the call rings.
        /// </summary>
        internal void OnIncomingSession(SipLine line, SipSession session)
        {
            // Example: with one call already connected, an unconditional forward wins over a busy
            // forward; with no forward and call waiting unchecked the INVITE gets 486. Do not
            // disturb outranks all of these.
            DeviceState doNotDisturb = GetState(DeviceState.Features.DoNotDisturb);
            DeviceState callWaiting = GetState(DeviceState.Features.SecondCallWaiting);
            bool busy = _callManager.Calls.Length > 0;

            if (doNotDisturb != null && doNotDisturb.Checked)
            {
                session.Reject(486, "Busy Here");
                return;
            }
            // The busy forward is considered only when a call exists.
            DeviceForward forward = GetForward(DeviceForward.Modes.Unconditional) ?? (busy ? GetForward(DeviceForward.Modes.Busy) : null);
            if (forward != null)
            {
                session.Redirect(forward.Destination);
                return;
            }
            // When no SecondCallWaiting state is enabled, a second call is allowed to ring.
            if (busy && callWaiting != null && !callWaiting.Checked)
            {
                session.Reject(486, "Busy Here");
                return;
            }

            SipCall call = new SipCall(this, line, session, Direction.Incoming, new Uri(session.Remote, ""));
            // Marks the call as waiting behind an existing one.
            if (busy)
                call.Reason = CallReason.CallWaiting;
            // The call joins the CallManager before it turns Alerting, so the conditions computed
            // for that state count it.
            _callManager.Add(call);
            call.SetState(CallState.Alerting, DisconnectReason.None);
            session.Ring();

            var autoAnswer = SipParameters.AutoAnswer;
            // The one-shot flag answers any caller; configured auto answer answers all callers
            // when no address is set, else only a remote user equal to it. Either way the flag is
            // cleared.
            if (_autoAcceptNextCall || (autoAnswer.Enabled && (string.IsNullOrEmpty(autoAnswer.Adress) || autoAnswer.Adress == call.RemoteUri.User)))
            {
                _autoAcceptNextCall = false;
                call.CommandCollection[SipCall.Accept].Invoke();
                return;
            }
            // Only reached for calls that were not auto-answered.
            forward = GetForward(DeviceForward.Modes.NoAnswer);
            if (forward != null)
            {
                // The destination is captured now, so changing the forward while the call rings
                // does not change where it goes.
                string destination = forward.Destination;
                // Runs later on the SIP thread; NoAnswerTime is multiplied by 1000 for the delay
                // Post takes, and a call answered or ended by then stays untouched.
                _engine.Post(delegate
                {
                    if (call.State != CallState.Alerting)
                        return;
                    session.Redirect(destination);
                    call.SetState(CallState.Disconnected, DisconnectReason.ForwardNoAnswer);
                }, DeviceForward.NoAnswerTime * 1000);
            }
        }

        /// <summary>
        /// Updates what the lines and the user show, and lets a disconnected call go.
        /// </summary>
        internal void OnCallStateChanged(SipCall call)
        {
            // Removed before the conditions are recomputed, so the ended call no longer counts.
            if (call.State == CallState.Disconnected)
                _callManager.Remove(call);
            UpdateConditions();
        }

        internal void UpdateConditions()
        {
            // Counts only forwards GetForward accepts: checked, of that mode and with a
            // destination.
            bool forwarded = GetForward(DeviceForward.Modes.Unconditional) != null
                || GetForward(DeviceForward.Modes.Busy) != null
                || GetForward(DeviceForward.Modes.NoAnswer) != null;
            // The user state covers all calls; each line below sees only its own calls.
            LineConditions userState = ConditionsOf(_callManager.Calls, forwarded);

            foreach (SipLine line in OwnLines())
                line.SetConditions(ConditionsOf(Array.FindAll(_callManager.Calls, delegate(Call call) { return call.Line == line; }), forwarded), forwarded);
            // UserStateChanged fires only on a real change.
            if (_userState != userState)
            {
                _userState = userState;
                if (UserStateChanged != null)
                    UserStateChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Dials an access code or server of a feature on the outgoing line (on the SIP thread, so
        /// a pickup sees its call connect).
        /// </summary>
        internal void Dial(IDialAction action)
        {
            SipLine line = OutgoingLine;
            // Without an outgoing line nothing is dialled.
            SipCall call = line == null ? null : line.PlaceCall(action.Destination);
            GroupPickup pickup = action as GroupPickup;
            // Only a pickup needs to watch its call.
            if (call == null || pickup == null)
                return;

            call.Reason = CallReason.PickUp;
            // Declared before the delegate so it can unsubscribe itself.
            EventHandler handler = null;
            handler = delegate
            {
                if (call.State == CallState.Connected)
                    pickup.CallAccepted(call);
                // The handler stays until the call connects or ends, so the pickup is told at most
                // once.
                if (call.State == CallState.Connected || call.State == CallState.Disconnected)
                    call.StateChanged -= handler;
            };
            call.StateChanged += handler;
        }
        #endregion

        #region Private methods
        private static LineConditions ConditionsOf(Call[] calls, bool forwarded)
        {
            // Example: one Alerting and one Held call give Ringing and Held; a call in a state not
            // listed adds nothing.
            LineConditions conditions = LineConditions.None;
            foreach (Call call in calls)
            {
                switch (call.State)
                {
                    case CallState.Alerting:
                        conditions |= LineConditions.Ringing;
                        break;
                    case CallState.WaitOutgoing:
                    case CallState.WaitRingback:
                        conditions |= LineConditions.RemoteRinging;
                        break;
                    case CallState.Connected:
                        conditions |= LineConditions.Connected;
                        break;
                    case CallState.Held:
                        conditions |= LineConditions.Held;
                        break;
                    case CallState.RemotelyOnHold:
                        conditions |= LineConditions.RemoteHeld;
                        break;
                }
            }
            // No counted call means Idle; Forwarded is added even then.
            if (conditions == LineConditions.None)
                conditions = LineConditions.Idle;
            return forwarded ? conditions | LineConditions.Forwarded : conditions;
        }

        private List<SipLine> OwnLines()
        {
            List<SipLine> lines = new List<SipLine>();
            foreach (Line line in _lineManager.Lines)
            {
                if (line is SipLine)
                    lines.Add((SipLine)line);
            }
            return lines;
        }

        private DeviceState GetState(DeviceState.Features feature)
        {
            // Finds the DeviceState Initialize named after the feature; null when that state was
            // not enabled.
            return _deviceFeatureManager[feature.ToString()] as DeviceState;
        }

        private DeviceForward GetForward(DeviceForward.Modes mode)
        {
            foreach (DeviceFeature feature in _deviceFeatureManager.Features)
            {
                DeviceForward forward = feature as DeviceForward;
                // The first matching forward in feature order wins.
                if (forward != null && forward.Checked && forward.Mode == mode && forward.Destination.Length > 0)
                    return forward;
            }
            return null;
        }

        private void Fail(string text)
        {
            // The error is set before the state changes, because StateTextOf(Failed) returns its
            // text.
            _error = new Error(ErrorLevel.Error, ErrorTreatments.User | ErrorTreatments.Retry, text);
            Messenger.Post(this, new Message(text, MessageType.Error, null));
            SetState(ServiceProviderState.Failed);
        }

        private void SetState(ServiceProviderState state)
        {
            // The trace shows the numeric enum values of the old and new state.
            if (Trace.Active)
                Trace.WriteLine("SIP service provider state " + (int)_state + " -> " + (int)state, TraceCategory);
            _state = state;
            // StateChanged fires on every call, even for an unchanged state.
            if (StateChanged != null)
                StateChanged(this, EventArgs.Empty);

            string text = StateTextOf(state);
            // StateTextChanged fires only when the text differs; with the default texts,
            // Initialized and UnRegistered both read "Not registered" and raise no text change
            // between them.
            if (_stateText != text)
            {
                _stateText = text;
                if (StateTextChanged != null)
                    StateTextChanged(this, EventArgs.Empty);
            }
        }

        private string StateTextOf(ServiceProviderState state)
        {
            switch (state)
            {
                case ServiceProviderState.Initializing:
                    return Lng.GetString("SipServiceProvider", "Initializing", "Initializing...");
                case ServiceProviderState.Initialized:
                    return Lng.GetString("SipServiceProvider", "Initialized", "Not registered");
                case ServiceProviderState.Registering:
                    return Lng.GetString("SipServiceProvider", "Registering", "Registering...");
                case ServiceProviderState.Registered:
                    return Lng.GetString("SipServiceProvider", "Registered", "Registered");
                case ServiceProviderState.UnRegistering:
                    return Lng.GetString("SipServiceProvider", "UnRegistering", "Unregistering...");
                case ServiceProviderState.UnRegistered:
                    return Lng.GetString("SipServiceProvider", "UnRegistered", "Not registered");
                case ServiceProviderState.Failed:
                    // After a failure the state text is the error's text.
                    return _error != null ? _error.Text : "";
                default:
                    return "";
            }
        }
        #endregion

        /// <summary>
        /// Seizing a line makes it the one outgoing calls take.
        /// </summary>
        private class SipLineManager : LineManager
        {
            private ServiceProvider _provider;

            public SipLineManager(ServiceProvider provider)
            {
                _provider = provider;
            }

            protected override void OnLineInvoked(Line line)
            {
                // The invoked line gains PreferedOutgoing and every other SipLine loses it, so
                // OutgoingLine returns the invoked line afterwards.
                foreach (Line other in Lines)
                {
                    if (other is SipLine)
                        other.LineModes = other == line ? other.LineModes | LineModes.PreferedOutgoing : other.LineModes & ~LineModes.PreferedOutgoing;
                }
            }
        }

        /// <summary>
        /// Invoking a forward or a state switches it; invoking an action dials it. Forwards
        /// switched on or off change what the lines show.
        /// </summary>
        private class SipDeviceFeatureManager : DeviceFeatureManager
        {
            private ServiceProvider _provider;

            public SipDeviceFeatureManager(ServiceProvider provider)
            {
                _provider = provider;
            }

            public override void Add(DeviceFeature item)
            {
                // After the base adds the feature, a forward's checked, destination and mode
                // changes all recompute the line conditions.
                base.Add(item);
                if (item is DeviceForward)
                {
                    item.CheckedChanged += Forward_Changed;
                    ((DeviceForward)item).DestinationChanged += Forward_Changed;
                    ((DeviceForward)item).ModeChanged += Forward_Changed;
                    _provider.UpdateConditions();
                }
            }

            public override void Remove(DeviceFeature item)
            {
                // Unhooked symmetrically so a removed forward no longer triggers UpdateConditions.
                base.Remove(item);
                if (item is DeviceForward)
                {
                    item.CheckedChanged -= Forward_Changed;
                    ((DeviceForward)item).DestinationChanged -= Forward_Changed;
                    ((DeviceForward)item).ModeChanged -= Forward_Changed;
                    _provider.UpdateConditions();
                }
            }

            protected override void OnFeatureInvoked(DeviceFeature item)
            {
                // Dial actions run on the SIP thread and only while an engine exists; forwards and
                // states simply toggle Checked.
                if (item is IDialAction && _provider.Engine != null)
                    _provider.Engine.Post(delegate { _provider.Dial((IDialAction)item); });
                else if (item is DeviceForward || item is DeviceState)
                    item.Checked = !item.Checked;
            }

            /// <summary>
            /// Any change to a forward can alter the Forwarded condition of lines and user.
            /// </summary>
            private void Forward_Changed(object sender, EventArgs e)
            {
                _provider.UpdateConditions();
            }
        }
    }
}
