/*
 * Forwards call activity from a call manager to remote-control clients as XML events. The
 * constructor subscribes to the manager's added, removed and state-changed events. Each added call
 * then gets handlers for its own property events and for the events of its media handlers, and
 * these are detached again when the call is removed. Every handler turns its source object into an
 * event through CallHelper and hands it to publishEvent, which writes it to each registered
 * channel. Each forwarding step swallows its exceptions, so a failure drops that one event without
 * reaching the code that raised it.
 */
using Siemens.Communication;
using Siemens.OptiClient.RemoteControlAdapter;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.Platform.VirtualChannel.Communication;
using System;
using Call = Siemens.Communication.Call;

namespace Elmerio.Softphone.CallManager
{
    [Serializable()]
    public class CallManagerEventsBridge : AbstractEventToRemoteControlEventBridge
    {
        /// <summary>
        /// Returns a constant name and takes no input; the abstract base requires every bridge to
        /// supply this hook.
        /// </summary>
        protected override string getServiceIdentifier()
        {
            return "CallManagerEventsBridge";
        }

        /// <summary>
        /// Excluded from serialization, so this reference is null in a deserialized instance; it is
        /// set only by the constructor.
        /// </summary>
        [NonSerialized()]
        private Siemens.Communication.CallManager _callManager;

        [NonSerialized()]
        private RemoteControlService _remoteControlService;

        /// <summary>
        /// Subscribes only to manager-level events, and with a null manager the bridge publishes
        /// nothing. Calls that already exist when the bridge is built get no per-call handlers,
        /// because RegisterEvents runs only on the CallAdded path.
        /// </summary>
        public CallManagerEventsBridge(RemoteControlService remoteControlService, Siemens.Communication.CallManager callManager)
        {
            _callManager = callManager;

            _remoteControlService = remoteControlService;

            if (_callManager != null)
            {
                _callManager.CallAdded += CallManager_CallAdded;
                _callManager.CallRemoved += CallManager_CallRemoved;
                _callManager.CallStateChanged += CallManager_CallStateChanged;
            }
        }

        private void CallManager_CallAdded(object sender, CallEventArgs e)
        {
            OnCallAdded(e.Call);
        }
        /// <summary>
        /// Per-call handlers are attached before the event is built, so a failure while creating or
        /// publishing the event still leaves the call watched. If RegisterEvents itself throws, the
        /// added event is not published.
        /// </summary>
        private void OnCallAdded(Call call)
        {
            try
            {
                RegisterEvents(call);

                CallAddedEvent callAddedEvent = CallHelper.CreateCallAddedEvent(call);

                publishEvent(callAddedEvent);
            }
            catch
            {
            }
        }

        private void CallManager_CallRemoved(object sender, CallEventArgs e)
        {
            OnCallRemoved(e.Call);
        }
        /// <summary>
        /// Detaches the per-call and media-handler handlers before publishing, mirroring
        /// OnCallAdded. If detaching throws, the removed event is not published.
        /// </summary>
        public void OnCallRemoved(Call call)
        {
            try
            {
                UnRegisterEvents(call);

                CallRemovedEvent callRemovedEvent = CallHelper.CreateCallRemovedEvent(call);

                publishEvent(callRemovedEvent);
            }
            catch
            {
            }
        }

        private void CallManager_CallStateChanged(object sender, CallEventArgs e)
        {
            OnCallStateChanged(e.Call);
        }
        /// <summary>
        /// A state change only publishes an event and does not touch subscriptions, which change
        /// only when calls are added or removed.
        /// </summary>
        private void OnCallStateChanged(Call call)
        {
            try
            {
                CallStateChangedEvent callStateChangedEvent = CallHelper.CreateCallStateChangedEvent(call);

                publishEvent(callStateChangedEvent);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Must stay in step with UnRegisterEvents: each handler attached here needs a matching
        /// removal there, or a removed call keeps raising events into this bridge. Attaching to the
        /// same call twice, for example if CallAdded is raised twice for it, makes each change
        /// publish twice.
        /// </summary>
        private void RegisterEvents(Call call)
        {
            call.IdChanged += Call_IdChanged;
            call.CallModesChanged += Call_CallModesChanged;
            call.CommandsChanged += Call_CommandsChanged;
            call.DestinationUriChanged += Call_DestinationUriChanged;
            call.MediaHandlerChanged += Call_MediaHandlerChanged;
            call.MediaTypesChanged += Call_MediaTypesChanged;
            call.RemoteUriChanged += Call_RemoteUriChanged;
            call.VideoCallAcceptedChanged += Call_VideoCallAcceptedChanged;

            // Media handlers raise their own events, so they are subscribed separately. Only the
            // handlers present now are covered; Call_MediaHandlerChanged refreshes the set later.
            RegisterMediaHandlerEvents(call);
        }
        private void UnRegisterEvents(Call call)
        {
            call.IdChanged -= Call_IdChanged;
            call.CallModesChanged -= Call_CallModesChanged;
            call.CommandsChanged -= Call_CommandsChanged;
            call.DestinationUriChanged -= Call_DestinationUriChanged;
            call.MediaHandlerChanged -= Call_MediaHandlerChanged;
            call.MediaTypesChanged -= Call_MediaTypesChanged;
            call.RemoteUriChanged -= Call_RemoteUriChanged;
            call.VideoCallAcceptedChanged -= Call_VideoCallAcceptedChanged;

            UnRegisterMediaHandlerEvents(call);
        }

        /// <summary>
        /// Walks the call's current MediaHandler collection. Handlers added to the call afterward
        /// are picked up only when Call_MediaHandlerChanged reruns this.
        /// </summary>
        private void RegisterMediaHandlerEvents(Call call)
        {
            foreach (IMediaHandler item in call.MediaHandler)
            {
                item.MediaDirectionsChanged += Call_MediaHandlerMediaDirectionsChanged;
                item.SecureChanged += Call_MediaHandlerSecureChanged;
            }
        }
        private void UnRegisterMediaHandlerEvents(Call call)
        {
            foreach (IMediaHandler item in call.MediaHandler)
            {
                item.MediaDirectionsChanged -= Call_MediaHandlerMediaDirectionsChanged;
                item.SecureChanged -= Call_MediaHandlerSecureChanged;
            }
        }

        /// <summary>
        /// Unlike the other call handlers, this one builds its event from the CallIdChangedArgs
        /// rather than from the call object.
        /// </summary>
        private void Call_IdChanged(object sender, CallIdChangedArgs e)
        {
            // Events whose sender is not a Call are ignored; each handler below uses the same
            // guard.
            if (sender is Call)
            {
                OnCallIdChanged(e);
            }
        }
        private void OnCallIdChanged(CallIdChangedArgs eventargs)
        {
            try
            {
                CallIdChangedEvent callIdChangedEvent = CallHelper.CreateCallIdChangedEvent(eventargs);

                publishEvent(callIdChangedEvent);
            }
            catch
            {
            }
        }

        private void Call_CallModesChanged(object sender, EventArgs e)
        {
            if (sender is Call)
            {
                OnCallModesChanged(sender as Call);
            }
        }
        private void OnCallModesChanged(Call call)
        {
            try
            {
                CallModesChangedEvent callModesChangedEvent = CallHelper.CreateCallModesChangedEvent(call);

                publishEvent(callModesChangedEvent);
            }
            catch
            {
            }
        }

        private void Call_CommandsChanged(object sender, EventArgs e)
        {
            if (sender is Call)
            {
                OnCallCommandsChanged(sender as Call);
            }
        }
        private void OnCallCommandsChanged(Call call)
        {
            try
            {
                CallCommandsChangedEvent callCommandsChangedEvent = CallHelper.CreateCallCommandsChangedEvent(call);

                publishEvent(callCommandsChangedEvent);
            }
            catch
            {
            }
        }

        private void Call_DestinationUriChanged(object sender, EventArgs e)
        {
            if (sender is Call)
            {
                OnCallDestinationUriChanged(sender as Call);
            }
        }
        private void OnCallDestinationUriChanged(Call call)
        {
            try
            {
                CallDestinationURIChangedEvent callDestinationURIChangedEvent = CallHelper.CreateCallDestinationURIChangedEvent(call);

                publishEvent(callDestinationURIChangedEvent);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Detaching before reattaching keeps a handler that stays in the collection subscribed
        /// once rather than twice. The refresh runs before publishing, so direction and secure
        /// changes from the new handlers are already forwarded when clients learn of the change.
        /// </summary>
        private void Call_MediaHandlerChanged(object sender, EventArgs e)
        {
            if (sender is Call call)
            {
                UnRegisterMediaHandlerEvents(call);
                RegisterMediaHandlerEvents(call);
                OnCallMediaHandlerChanged(call);
            }
        }
        private void OnCallMediaHandlerChanged(Call call)
        {
            try
            {
                CallMediaHandlerChangedEvent callMediaHandlerChangedEvent = CallHelper.CreateCallMediaHandlerChangedEvent(call);

                publishEvent(callMediaHandlerChangedEvent);
            }
            catch
            {
            }
        }

        private void Call_MediaHandlerMediaDirectionsChanged(object sender, EventArgs e)
        {
            if (sender is IMediaHandler)
            {
                OnCallMediaHandlerMediaDirectionsChanged(sender as IMediaHandler);
            }
        }
        /// <summary>
        /// Media handler events carry no call, so the owning call is looked up to get its Id. When
        /// no call is found, the event is dropped rather than published without an Id.
        /// </summary>
        private void OnCallMediaHandlerMediaDirectionsChanged(IMediaHandler mediaHandler)
        {
            try
            {
                Call call = FindCallByMediaHandler(mediaHandler);

                if (call != null)
                {
                    CallMediaHandlerMediaDirectionsChangedEvent callMediaHandlerMediaDirectionsChangedEvent = CallHelper.CreateCallMediaHandlerMediaDirectionsChangedEvent(call.Id, mediaHandler);

                    publishEvent(callMediaHandlerMediaDirectionsChangedEvent);
                }
            }
            catch
            {
            }
        }

        private void Call_MediaHandlerSecureChanged(object sender, EventArgs e)
        {
            if (sender is IMediaHandler)
            {
                OnCallMediaHandlerSecureChanged(sender as IMediaHandler);
            }
        }
        private void OnCallMediaHandlerSecureChanged(IMediaHandler mediaHandler)
        {
            try
            {
                Call call = FindCallByMediaHandler(mediaHandler);

                if (call != null)
                {
                    CallMediaHandlerSecureChangedEvent callMediaHandlerSecureChangedEvent = CallHelper.CreateCallMediaHandlerSecureChangedEvent(call.Id, mediaHandler);

                    publishEvent(callMediaHandlerSecureChangedEvent);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns null for a null handler or when there are no calls. With exactly one call, that
        /// call is returned without checking its handlers. With several calls, each call's handler
        /// list is scanned in order: for calls A and B where only B holds the handler, A's list is
        /// scanned first, then B's, and B is returned.
        /// </summary>
        private Call FindCallByMediaHandler(IMediaHandler mediaHandler)
        {
            if (mediaHandler != null)
            {
                //special case: Only one call is there and so, we used it
                if (_callManager.Calls.Length == 1)
                {
                    return _callManager.Calls[0];
                }

                //we find the call using the mediaHandler
                foreach (Call call in _callManager.Calls)
                {
                    foreach (IMediaHandler item in call.MediaHandler)
                    {
                        // The == operator on an interface type compares references, so only the
                        // same handler instance matches, not an equal one.
                        if (item == mediaHandler)
                        {
                            return call;
                        }
                    }
                }
            }

            return null;
        }

        private void Call_MediaTypesChanged(object sender, EventArgs e)
        {
            if (sender is Call)
            {
                OnCallMediaTypesChanged(sender as Call);
            }
        }
        private void OnCallMediaTypesChanged(Call call)
        {
            try
            {
                CallMediaTypesChangedEvent callMediaTypesChangedEvent = CallHelper.CreateCallMediaTypesChangedEvent(call);

                publishEvent(callMediaTypesChangedEvent);
            }
            catch
            {
            }
        }

        private void Call_RemoteUriChanged(object sender, EventArgs e)
        {
            if (sender is Call)
            {
                OnCallRemoteUriChanged(sender as Call);
            }
        }
        private void OnCallRemoteUriChanged(Call call)
        {
            try
            {
                CallRemoteURIChangedEvent callRemoteURIChangedEvent = CallHelper.CreateCallRemoteURIChangedEvent(call);

                publishEvent(callRemoteURIChangedEvent);
            }
            catch
            {

            }
        }

        private void Call_VideoCallAcceptedChanged(object sender, VideoCallEventArgs e)
        {
            if (sender is Call)
            {
                OnCallVideoCallAcceptedChanged(sender as Call, e);
            }
        }
        /// <summary>
        /// Besides IdChanged, this is the only forwarding step that takes a value from the event
        /// arguments: e.Success goes into the event together with the call.
        /// </summary>
        private void OnCallVideoCallAcceptedChanged(Call call, VideoCallEventArgs e)
        {
            try
            {
                CallVideoCallAcceptedChangedEvent callVideoCallAcceptedChangedEvent = CallHelper.CreateCallVideoCallAcceptedChangedEvent(call, e.Success);

                publishEvent(callVideoCallAcceptedChangedEvent);
            }
            catch
            {

            }
        }
    }
}
