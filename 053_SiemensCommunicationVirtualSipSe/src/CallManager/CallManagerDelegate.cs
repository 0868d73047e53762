using System;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.UCSolutions.Sdk.Osc.Common;
using Subscription = Siemens.UCSolutions.Sdk.Osc.Common.Subscription;
using Siemens.UCSolutions.Sdk.Osc.Communication.Request;
using Siemens.Platform.VirtualChannel.Communication;

namespace Siemens.Communication.VirtualSipServiceProvider.CallManager
{
    /// <summary>
    /// Internal Delegate class for sending call manager controlling <see cref="Siemens.UCSolutions.Sdk.Osc.Communication.Request.Request"/>s for the <see cref="Siemens.UCSolutions.Sdk.Osc.Communication.CallManager.CallManagerServiceProvider"/>.
    /// </summary>
    internal partial class CallManagerDelegate : AbstractDelegate, ICallManagerDelegate, Siemens.UCSolutions.Sdk.Osc.Common.EventHandler
    {

        /// <summary>
        /// Shared by every instance; warnings for event types with no branch in handleEvent go
        /// here.
        /// </summary>
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        /// <summary>
        /// Holds at most one listener; a second add replaces the first rather than adding to it.
        /// </summary>
        private ICallManagerEventListener listener = null;
        /// <summary>
        /// Handle returned by the base subscribe, kept so remove can hand the same object back to
        /// unsubscribe.
        /// </summary>
        private Subscription subscription = null;

        /// <summary>
        /// Names CallEvent as the event group this delegate serves, the same type it subscribes to
        /// in addCallManagerEventListener.
        /// </summary>
        protected override Type getEventGroupType()
        {
            return typeof(CallEvent);
        }

        /// <summary>
        /// Receives events from the base subscription and forwards each to the one matching
        /// listener method. Events arriving while no listener is set are dropped without logging.
        /// </summary>
        public void handleEvent(Siemens.OptiClient.RemoteControlObjects.Event evt)
        {
            if (listener != null)
            {
                // Each branch tests one concrete event type; if two of these types were related by
                // inheritance, the earlier branch would take the event, so order matters when
                // adding types.
                if (evt is CallAddedEvent)
                {
                    listener.OnCallAdded(evt as CallAddedEvent);
                }
                else if (evt is CallRemovedEvent)
                {
                    listener.OnCallRemoved(evt as CallRemovedEvent);
                }
                else if (evt is CallStateChangedEvent)
                {
                    listener.OnCallStateChanged(evt as CallStateChangedEvent);
                }
                else if (evt is CallModesChangedEvent)
                {
                    listener.OnCallModesChanged(evt as CallModesChangedEvent);
                }
                else if (evt is CallCommandsChangedEvent)
                {
                    listener.OnCallCommandsChanged(evt as CallCommandsChangedEvent);
                }
                else if (evt is CallDestinationURIChangedEvent)
                {
                    listener.OnCallDestinationURIChanged(evt as CallDestinationURIChangedEvent);
                }
                else if (evt is CallMediaHandlerChangedEvent)
                {
                    listener.OnCallMediaHandlerChanged(evt as CallMediaHandlerChangedEvent);
                }
                else if (evt is CallMediaHandlerMediaDirectionsChangedEvent)
                {
                    listener.OnCallMediaHandlerMediaDirectionsChanged(evt as CallMediaHandlerMediaDirectionsChangedEvent);
                }
                else if (evt is CallMediaHandlerSecureChangedEvent)
                {
                    listener.OnCallMediaHandlerSecureChanged(evt as CallMediaHandlerSecureChangedEvent);
                }
                else if (evt is CallMediaTypesChangedEvent)
                {
                    listener.OnCallMediaTypesChanged(evt as CallMediaTypesChangedEvent);
                }
                else if (evt is CallRemoteURIChangedEvent)
                {
                    listener.OnCallRemoteURIChanged(evt as CallRemoteURIChangedEvent);
                }
                else if (evt is CallVideoCallAcceptedChangedEvent)
                {
                    listener.OnCallVideoCallAcceptedChanged(evt as CallVideoCallAcceptedChangedEvent);
                }
				else if (evt is CallCommandInvokedEvent)
				{
					listener.OnCallCommandInvoked(evt as CallCommandInvokedEvent);
				}
                else if (evt is CallCommandEnabledChangedEvent)
                {
                    listener.OnCallCommandEnabledChanged(evt as CallCommandEnabledChangedEvent);
                }
                else if (evt is CallIdChangedEvent)
                {
                    listener.OnCallIdChanged(evt as CallIdChangedEvent);
                }
                else
                {
                    // An event type with no branch is only logged, so a new event type needs both
                    // a branch here and a method on ICallManagerEventListener.
                    log.Warn("Received unknown Event: " + evt.ToString());
                }

            }
        }

        /// <summary>
        /// Rejects null. Calling this twice subscribes twice and keeps only the latest subscription
        /// handle, so the first subscription can no longer be removed through this class.
        /// </summary>
        public void addCallManagerEventListener(ICallManagerEventListener listener)
        {
            if (listener == null)
                throw new System.ArgumentNullException("Call Manager Listener must not be null.");
            this.listener = listener;
            // The listener is set before subscribing so an event delivered during subscribe
            // already finds it.
            this.subscription = base.subscribe(typeof(CallEvent), this);
        }

        /// <summary>
        /// The argument is only null-checked; whichever listener is currently set is cleared, even
        /// if a different one is passed.
        /// </summary>
        public void removeCallManagerEventListener(ICallManagerEventListener listener)
        {
            if (listener == null)
                throw new System.ArgumentNullException("Call Manager Listener must not be null.");
            // Clearing the listener first makes handleEvent ignore any event that still arrives
            // before unsubscribe takes effect.
            this.listener = null;
            // The subscription field is not reset, so a later remove passes the same handle to
            // unsubscribe again.
            if (this.subscription != null)
                base.unsubscribe(this.subscription);
        }

        /// <summary>
        /// Shared send path: a callback handler wraps the listener only when one is given; with
        /// null the request goes out with no callback.
        /// </summary>
        private RequestHandle sendCallManagerRequest(Siemens.OptiClient.RemoteControlObjects.Request req, ICallManagerCallbackListener listener, RequestParams reqParams)
        {
            RequestHandle result;
            if (listener != null)
                result = base.sendRequest(req, new CallManagerCallbackHandler(listener), reqParams);
            else
                result = base.sendRequest(req, reqParams);
            return result;
        }

        /// <summary>
        ///  (Synchronously) / (Asynchronously) Accept the call if possible.
        /// </summary>
        /// 
        /// <param name="reqParams">the <c>RequestParams</c> instance, holding additional parameter for the asynchronous execution and reply handling.</param>
        /// 
        /// <remarks>
        /// The call must not be a conversation. After calling this method <c> GetState </c> should return ConnectedCallState. If the  call is not possible an NotPossibleException will be thrown or an appropriate RequestProcessingException will be delivered to the callback listener.
        /// </remarks>
        ///
        /// <seealso cref="Siemens.UCSolutions.Sdk.Osc.Client.CallState"/>
        /// <seealso cref="Siemens.UCSolutions.Sdk.Osc.Common.RequestParams"/>
        /// <seealso cref="Siemens.UCSolutions.Sdk.Osc.CallManager.CallCallbackListener"/>
        public void AcceptCall(RequestParams reqParams)
        {
            // Blocks by awaiting the reply of the request sent without a callback listener.
            this.AcceptCallAsync(null, reqParams).awaitReply();
        }

        /// <summary>
        ///  (Asynchronously) Accept the call if possible.
        /// </summary>
        /// 
        /// <param name="listener">the<see cref="Siemens.UCSolutions.Sdk.Osc.Communication.CallManager.CallManagerCallbackListener"/> instance receiving asynchronous calls back when the request has been received by the peer.</param>
        /// <param name="reqParams">the <c>RequestParams</c> instance, holding additional parameter for the asynchronous execution and reply handling.</param>
        ///
        /// <remarks>
        /// The call must not be a conversation. After calling this method <c> GetState </c> should return ConnectedCallState. If the  call is not possible an NotPossibleException will be thrown or an appropriate RequestProcessingException will be delivered to the callback listener.
        /// </remarks>
        ///
        /// <seealso cref="Siemens.UCSolutions.Sdk.Osc.Client.CallState"/>
        /// <seealso cref="Siemens.UCSolutions.Sdk.Osc.CallManager.CallManagerCallbackListener"/>
        /// <seealso cref="Siemens.UCSolutions.Sdk.Osc.Common.RequestParams"/>
        /// <seealso cref="Siemens.UCSolutions.Sdk.Osc.CallManager.CallCallbackListener"/>
        public void AcceptCall(ICallManagerCallbackListener listener, RequestParams reqParams)
        {
            // Fire-and-forget: the handle is discarded, so the result only reaches the caller
            // through the listener, if one is given.
            this.AcceptCallAsync(listener, reqParams);
        }

        private RequestHandle AcceptCallAsync(ICallManagerCallbackListener listener, RequestParams reqParams)
        {
            // The request carries no call id, so which call is accepted is left to the receiving
            // side.
            AcceptCallRequest request = new AcceptCallRequest();
            return this.sendCallManagerRequest(request, listener, reqParams);
        }

        /// <summary>
        ///  (Synchronously) Invokes the given command on call.
        /// </summary>
        /// 
        /// <param name="callId">The call Id.</param>
        /// <param name="commandId">The command Id, given in <see cref="Siemens.UCSolutions.Sdk.Osc.Client.ClientAccessCall.getCommands()"/>.</param>
        /// 
        /// <remarks>
        /// A command id can be obtained from the method <see cref="Siemens.UCSolutions.Sdk.Osc.Client.ClientAccessCall.getCommands()"/> and <see cref="Siemens.UCSolutions.Sdk.Osc.Client.ClientAccessCall.isCommandEnabled(CallCommand)"/>.
        /// </remarks>
        /// 
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.ExecutionFailedException"> indicates that the command could not be executed.</exception>
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.NotPossibleException">may be thrown if the object is currently not in the required state to perform this action. The callId and commandId are still valid. Calling this method at a later time may be successful.</exception>
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.RequestProcessingException">may be thrown in case an asynchronous request was not successfully processed.</exception>
        /// <exception cref="System.ArgumentException">is thrown if the callId or commandId is null or the commandId is empty.</exception>
        public void InvokeCallCommand(String callId, string commandId)
        {
            this.InvokeCallCommand(callId, commandId, null);
        }

        /// <summary>
        ///  (Synchronously) Invokes the given command on call.
        /// </summary>
        /// 
        /// <param name="callId">The call Id.</param>
        /// <param name="commandId">The command Id, given in <see cref="Siemens.UCSolutions.Sdk.Osc.Client.ClientAccessCall.getCommands()"/>.</param>
        /// <param name="parameters">The command parameter array.</param>
        /// 
        /// <remarks>
        /// A command id can be obtained from the method <see cref="Siemens.UCSolutions.Sdk.Osc.Client.ClientAccessCall.getCommands()"/> and <see cref="Siemens.UCSolutions.Sdk.Osc.Client.ClientAccessCall.isCommandEnabled(CallCommand)"/>.
        /// </remarks>
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.ExecutionFailedException"> indicates that the command could not be executed.</exception>
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.NotPossibleException">may be thrown if the object is currently not in the required state to perform this action. The callId and commandId are still valid. Calling this method at a later time may be successful.</exception>
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.RequestProcessingException">may be thrown in case an asynchronous request was not successfully processed.</exception>
        /// <exception cref="System.ArgumentException">is thrown if the callId or commandId is null or the commandId is empty.</exception>
        public void InvokeCallCommand(String callId, string commandId, CallCommandParameter[] parameters)
        {
            // A fresh RequestParams is used, so the call runs with the defaults of that type.
            this.InvokeCallCommand(callId, commandId, parameters, new RequestParams());
        }

        /// <summary>
        /// (Synchronously) / (Asynchronously) Invokes the given command on call.
        /// </summary>
        /// <param name="callId">The call Id.</param>
        /// <param name="commandId">The command Id.</param>
        /// <param name="parameters">The command parameter array.</param>
        /// <param name="reqParams"> the <c>RequestParams</c> instance, holding additional parameter for the asynchronous execution and reply handling.</param>
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.ExecutionFailedException"> indicates that the command could not be executed.</exception>
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.NotPossibleException">may be thrown if the object is currently not in the required state to perform this action. </exception>
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.RequestProcessingException">may be thrown in case an asynchronous request was not successfully processed.</exception>
        /// <exception cref="System.ArgumentException">is thrown if the callId or commandId is null or the commandId is empty.</exception>
        public void InvokeCallCommand(String callId, string commandId, CallCommandParameter[] parameters, RequestParams reqParams)
        {
            // Blocks on the reply; with no listener, the outcome is only seen through awaitReply.
            this.InvokeCallCommandAsync(callId, commandId, parameters, null, reqParams).awaitReply();
        }

        /// <summary>
        ///  (Asynchronously) Invokes the given command on call.
        /// </summary>
        /// <param name="callId">The call Id.</param>
        /// <param name="commandId">The command Id.</param>
        /// <param name="parameters">The command parameter array.</param>
        /// <param name="listener">The <c>CallManagerCallbackListener</c> instance receiving asynchronous calls back when the request has been received by the peer.</param>
        /// <param name="reqParams"> the <c>RequestParams</c> instance, holding additional parameter for the asynchronous execution and reply handling.</param>
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.ExecutionFailedException"> indicates that the command could not be executed.</exception>
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.NotPossibleException">may be thrown if the object is currently not in the required state to perform this action. </exception>
        /// <exception cref="Siemens.UCSolutions.Sdk.Osc.Common.Exception.RequestProcessingException">may be thrown in case an asynchronous request was not successfully processed.</exception>
        /// <exception cref="System.ArgumentException">is thrown if the callId or commandId is null or the commandId is empty.</exception>
        public void InvokeCallCommand(String callId, string commandId, CallCommandParameter[] parameters, ICallManagerCallbackListener listener, RequestParams reqParams)
        {
            // Returns once the request is sent; the handle is dropped and the result only comes
            // through the listener.
            this.InvokeCallCommandAsync(callId, commandId, parameters, listener, reqParams);
        }

        private RequestHandle InvokeCallCommandAsync(String callId, string commandId, CallCommandParameter[] parameters, ICallManagerCallbackListener listener, RequestParams reqParams)
        {
            // Validation happens before any request is built, so invalid ids never reach the
            // remote side.
            if (callId == null)
                throw new System.ArgumentNullException("CallId must not be null.");
            // A null commandId gives ArgumentNullException and an empty one ArgumentException, so
            // callers can tell the two apart. An empty callId passes.
            if (String.IsNullOrEmpty(commandId))
            {
                if (commandId == null)
                    throw new System.ArgumentNullException("CommandId must not be null.");
                else
                    throw new System.ArgumentException("CommandId must not be empty.");
            }

            InvokeCallCommandRequest request = new InvokeCallCommandRequest();
            request.callId = callId;
            request.commandId = commandId;
            // The local parameters are converted to the remote parameter type before sending;
            // parameters may be null here.
            request.commandParams = CommandParameterHelper.ToRemoteCommandParameterArray(parameters);

            return this.sendCallManagerRequest(request, listener, reqParams);
        }
    }
}
