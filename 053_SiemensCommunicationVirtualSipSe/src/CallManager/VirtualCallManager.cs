/*
 * Keeps the local call list in step with the remote call manager. On construction it fetches the
 * shared CallManagerDelegate and registers itself as event listener, and each remote event then
 * arrives in one of the On handlers. A handler looks up the affected call by Id, casts it to
 * VirtualCall, and forwards the new value through that call's internal Set method. That method
 * converts the value and raises the change notification. Events that are null or name a call not
 * in the list are ignored.
 */
using System;
using Exception = System.Exception;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.Communication.VirtualSipServiceProvider.Tasks;
using Siemens.UCSolutions.Sdk.Osc.Common.Scheduling;
using Siemens.Platform.VirtualChannel.Communication;
using Siemens.UCSolutions.Sdk.Osc.Common;
using Siemens.Diagnostics.Logging;

namespace Siemens.Communication.VirtualSipServiceProvider.CallManager
{
    class VirtualCallManager : Siemens.Communication.CallManager, ICallManagerEventListener, TaskExecutionListener
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// Holds the delegate after registration, and stays null when the factory call fails.
        /// </summary>
        private CallManagerDelegate callManager;

        public VirtualCallManager()
        {
            try
            {
                // Registration happens only here. If getInstance or addCallManagerEventListener
                // throws, the error is logged and this manager receives no remote events.
                callManager = CallManagerDelegateFactory.getInstance();
                callManager.addCallManagerEventListener(this);
            }
            catch (Exception ex)
            {
                log.Error("CallManager Factory Error!", ex);
            }            
        }

        public override void Clear()
        {
            base.Clear();
        }

        /// <summary>
        /// Hides the base indexer but returns the same lookup. The handlers below use it to find
        /// calls by Id and then check the result for null.
        /// </summary>
        new public Call this[string id]
        {
            get
            {
                return base[id];
            }
        }

        /// <summary>
        /// Both the event and its call must be present. The remote call is wrapped in a new
        /// VirtualCall, which builds its commands and media handlers immediately, and added to the
        /// list.
        /// </summary>
        public void OnCallAdded(CallAddedEvent callAddedEvent)
        {
            if (callAddedEvent != null && callAddedEvent.call != null)
            {
                log.Info("OnCallAdded:"+callAddedEvent.call.Id.ToString());
                Add(new VirtualCall(callAddedEvent.call));
            }
        }

        public void OnCallRemoved(CallRemovedEvent callRemovedEvent)
        {
            if (callRemovedEvent != null)
            {
                // Unlike the other handlers, the call is removed as a plain Call, without the
                // VirtualCall cast.
                Call removedCall = this[callRemovedEvent.callId];
                if (removedCall != null)
                {
                    Remove(removedCall);
                }
            }
        }

        public void OnCallStateChanged(CallStateChangedEvent callStateChangedEvent)
        {
            if (callStateChangedEvent != null)
            {
                // This pattern repeats in each handler below. The lookup is followed by an as
                // cast, so a call that is not a VirtualCall is skipped just like a missing one.
                VirtualCall changedCall = this[callStateChangedEvent.callId] as VirtualCall;
                if (changedCall != null)
                {
                    changedCall.SetCallState(callStateChangedEvent.state);
                }
            }
        }

        public void OnCallIdChanged(CallIdChangedEvent callIdChangedEvent)
        {
            if (callIdChangedEvent != null)
            {
                VirtualCall changedCall = this[callIdChangedEvent.callId] as VirtualCall;
                if (changedCall != null)
                {
                    // The call is found by its old Id in callId and then renamed to newid through
                    // SetCallId. That updates both the remote object and base.Id, so later events
                    // must use the new Id.
                    changedCall.SetCallId(callIdChangedEvent.newid);
                }
            }
        }

        public void OnCallModesChanged(CallModesChangedEvent callModesChangedEvent)
        {
            if (callModesChangedEvent != null)
            {
                VirtualCall changedCall = this[callModesChangedEvent.callId] as VirtualCall;
                if (changedCall != null)
                {
                    changedCall.SetCallModes(CallModeHelper.ToCallModes(callModesChangedEvent.modes));
                }
            }
        }

        public void OnCallCommandsChanged(CallCommandsChangedEvent callCommandsChangedEvent)
        {
            if (callCommandsChangedEvent != null)
            {
                VirtualCall changedCall = this[callCommandsChangedEvent.callId] as VirtualCall;
                if (changedCall != null)
                {
                    // Passes the remote array through, and the call replaces its commands entirely
                    // rather than merging them.
                    changedCall.SetCallCommands(callCommandsChangedEvent.commands);
                }
            }
        }

        public void OnCallDestinationURIChanged(CallDestinationURIChangedEvent callDestinationURIChangedEvent)
        {
            if (callDestinationURIChangedEvent != null)
            {
                VirtualCall changedCall = this[callDestinationURIChangedEvent.callId] as VirtualCall;
                if (changedCall != null)
                {
                    changedCall.SetDestinationUri(UriHelper.ToUri(callDestinationURIChangedEvent.DestinationUri));
                }
            }
        }

        public void OnCallMediaHandlerChanged(CallMediaHandlerChangedEvent callMediaHandlerChangedEvent)
        {
            if (callMediaHandlerChangedEvent != null)
            {
                VirtualCall changedCall = this[callMediaHandlerChangedEvent.callId] as VirtualCall;
                if (changedCall != null)
                {
                    // The full handler list is reconciled, so types absent from the event are
                    // removed from the call.
                    changedCall.SetMediaHandlers(callMediaHandlerChangedEvent.mediaHandler);
                }
            }
        }

        public void OnCallMediaHandlerMediaDirectionsChanged(CallMediaHandlerMediaDirectionsChangedEvent callMediaHandlerMediaDirectionsChangedEvent)
        {
            if (callMediaHandlerMediaDirectionsChangedEvent != null)
            {
                VirtualCall changedCall = this[callMediaHandlerMediaDirectionsChangedEvent.callId] as VirtualCall;
                if (changedCall != null)
                {
                    // Only an existing handler of the event's type is updated; no handler is
                    // created when none exists.
                    IMediaHandler media = changedCall.GetMediaHandler(callMediaHandlerMediaDirectionsChangedEvent.Type);
                    if (media != null)
                    {
                        // The event's directions value is cast numerically onto the local
                        // MediaDirections enum.
                        media.MediaDirections = (MediaDirections)callMediaHandlerMediaDirectionsChangedEvent.MediaDirections;
                    }
                }
            }
        }

        public void OnCallMediaHandlerSecureChanged(CallMediaHandlerSecureChangedEvent callMediaHandlerSecureChangedEvent)
        {
            if (callMediaHandlerSecureChangedEvent != null)
            {
                VirtualCall changedCall = this[callMediaHandlerSecureChangedEvent.callId] as VirtualCall;
                if (changedCall != null)
                {
                    IMediaHandler media = changedCall.GetMediaHandler(callMediaHandlerSecureChangedEvent.Type);
                    if (media != null)
                    {
                        media.Secure = callMediaHandlerSecureChangedEvent.Secure;
                    }
                }
            }
        }

        public void OnCallMediaTypesChanged(CallMediaTypesChangedEvent callMediaTypesChangedEvent)
        {
            if (callMediaTypesChangedEvent != null)
            {
                VirtualCall changedCall = this[callMediaTypesChangedEvent.callId] as VirtualCall;
                if (changedCall != null)
                {
                    changedCall.SetMediaTypes(MediaTypeHelper.ToMediaTypes(callMediaTypesChangedEvent.mediaTypes));
                }
            }
        }

        public void OnCallRemoteURIChanged(CallRemoteURIChangedEvent callRemoteURIChangedEvent)
        {
            if (callRemoteURIChangedEvent != null)
            {
                VirtualCall changedCall = this[callRemoteURIChangedEvent.callId] as VirtualCall;
                if (changedCall != null)
                {
                    changedCall.SetRemoteUri(UriHelper.ToUri(callRemoteURIChangedEvent.RemoteUri));
                }
            }
        }

        public void OnCallVideoCallAcceptedChanged(CallVideoCallAcceptedChangedEvent callVideoCallAcceptedChangedEvent)
        {
            if (callVideoCallAcceptedChangedEvent != null)
            {
                VirtualCall changedCall = this[callVideoCallAcceptedChangedEvent.callId] as VirtualCall;
                if (changedCall != null)
                {
                    changedCall.SetVideoCallAccepted(callVideoCallAcceptedChangedEvent.videoCallAccepted, callVideoCallAcceptedChangedEvent.description);
                }
            }
        }

        public void OnCallCommandInvoked(CallCommandInvokedEvent callCommandInvokedEvent)
        {
            if (callCommandInvokedEvent != null)
            {
                VirtualCall changedCall = this[callCommandInvokedEvent.callId] as VirtualCall;
                if (changedCall != null)
                {
                    // FireCommandInvoked raises the call's CommandInvoked event only when it has
                    // subscribers.
                    changedCall.FireCommandInvoked(callCommandInvokedEvent.commandId);
                }
            }
        }

        public void OnCallCommandEnabledChanged(CallCommandEnabledChangedEvent callCommandEnabledChangedEvent)
        {
            if (callCommandEnabledChangedEvent != null)
            {
                VirtualCall changedCall = this[callCommandEnabledChangedEvent.callId] as VirtualCall;
                if (changedCall != null)
                {
                    changedCall.SetCommandEnabled(callCommandEnabledChangedEvent.commandId, callCommandEnabledChangedEvent.Enabled);
                }
            }
        }

        /// <summary>
        /// The TaskExecutionListener callbacks have empty bodies, so task outcomes reported here
        /// have no effect.
        /// </summary>
        public void onExecutionFailed(Exception e)
        {
        }

        public void onExecutionStopped(int attempts)
        {
        }

        public void onExecutionSucceeded(Object result)
        {
        }
    }
}
