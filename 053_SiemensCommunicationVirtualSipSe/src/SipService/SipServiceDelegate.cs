/*
 * Bridges the SIP service operations to the request and event machinery inherited from
 * AbstractDelegate. Each outgoing operation builds a request object, fills its fields, passes it
 * to sendRequest and returns the RequestHandle; only sendSipServiceRequest can attach a callback
 * handler. Incoming SipServiceEvent events reach handleEvent through a subscription made when a
 * listener is added, and they are dispatched by concrete type to that single listener. A listener
 * must be added before any event is delivered, and removing it drops the listener and
 * unsubscribes.
 */
using System;
using AbstractDelegate = Siemens.UCSolutions.Sdk.Osc.Common.AbstractDelegate;
using EventHandler = Siemens.UCSolutions.Sdk.Osc.Common.EventHandler;
using Subscription = Siemens.UCSolutions.Sdk.Osc.Common.Subscription;
using RequestParams = Siemens.UCSolutions.Sdk.Osc.Communication.Request.RequestParams;
using RequestHandle = Siemens.UCSolutions.Sdk.Osc.Communication.Request.RequestHandle;
using CallbackListener = Siemens.UCSolutions.Sdk.Osc.Communication.Request.CallbackListener;

using Siemens.OptiClient.Base;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.Communication.VirtualSipServiceProvider.SipService
{
    using Siemens.Diagnostics.Logging;

    internal class SipServiceDelegate : AbstractDelegate, ISipServiceDelegate, EventHandler
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        /// <summary>
        /// Only one event listener is held, and adding another replaces it.
        /// </summary>
        private ISipServiceEventListener listener = null;

        /// <summary>
        /// Stores the handle returned by subscribe so that removeSipServiceEventListener can cancel
        /// it.
        /// </summary>
        private Subscription subscription = null;

        /**
         * {@inheritDoc}
         */
        protected override Type getEventGroupType() {
            return typeof(SipServiceEvent);
        }

        /**
         * {@inheritDoc}
         */
        public void handleEvent(Event evt) {
            // Events that arrive while no listener is set are dropped without logging, for example
            // after removeSipServiceEventListener.
            if (listener != null) {
                if (evt is SipServiceProviderStateChangedEvent) {
                    listener.OnStateChanged(evt as SipServiceProviderStateChangedEvent);
                }
                else if (evt is SipServiceProviderStateTextChangedEvent) {
                    listener.OnStateTextChanged(evt as SipServiceProviderStateTextChangedEvent);
                }
                else if (evt is SipServiceProviderUserStateChangedEvent) {
                    listener.OnUserStateChanged(evt as SipServiceProviderUserStateChangedEvent);
                }
                else if (evt is VoiceRecordingStartedEvent) {
                    listener.OnVoiceRecordingStarted(evt as VoiceRecordingStartedEvent);
                }
                else if (evt is SendMessageSipServiceEvent) {
                    listener.OnSendMessage(evt as SendMessageSipServiceEvent);
                }
                else {
                    // Event types other than the five handled above are only logged.
                    log.Warn("Received unknown Event: " + evt);
                }
            }
        }

        /**
         * {@inheritDoc}
         */
        public void addSipServiceEventListener(ISipServiceEventListener listener) {
            if(listener == null) {
                throw new ArgumentNullException("SipService Listener must not be null.");
            }
            
            this.listener = listener;
            // The delegate passes itself as the handler, so subscribed events come back through
            // handleEvent.
            subscription = subscribe(typeof(SipServiceEvent), (EventHandler)this);
        }

        /**
         * {@inheritDoc}
         */
        public void removeSipServiceEventListener(ISipServiceEventListener listener) {
            if(listener == null) {
                throw new ArgumentNullException("SipService Listener must not be null.");
            }
            
            // The argument only has to be non-null and is not compared with the stored listener,
            // so any non-null listener clears the current one.
            this.listener = null;
            
            // Covers removal before any add, when subscribe has never been called.
            if(subscription != null) {
                unsubscribe(subscription);
            }
        }

        /**
         * {@inheritDoc}
         */
        public RequestHandle sendSipServiceRequest(Request req, ISipServiceCallbackListener listener, RequestParams reqParams)
        {
            RequestHandle requestHandle;
            if (listener != null) {
                // With a listener, the reply goes to a new SipServiceCallbackHandler that wraps
                // it; without one, the request is sent with no callback.
                requestHandle = sendRequest(req, new SipServiceCallbackHandler(listener), reqParams);
            }
            else {
                requestHandle = sendRequest(req, reqParams);
            }
            return requestHandle;
        }

        /**
         * {@inheritDoc}
         */
        public RequestHandle Initialize(Request req)
        {
            // Sends the caller's request with default RequestParams and no callback handler.
            return sendRequest(req, new RequestParams());
        }

        /**
         * {@inheritDoc}
         */
        public RequestHandle UnInitialize()
        {
            // Passes null request params, unlike Initialize and SetSipFunctionalParameter, which
            // pass new RequestParams().
            return sendRequest(new UnInitializeSipServiceRequest(), null);
        }
        
        /**
         * {@inheritDoc}
         */
        public RequestHandle Register()
        {
            return sendRequest(new RegisterSipServiceRequest(), null);
        }

        /**
         * {@inheritDoc}
         */
        public RequestHandle UnRegister(bool shutdown)
        {
            UnRegisterSipServiceRequest request = new UnRegisterSipServiceRequest();
            // The caller's shutdown flag is copied onto the request before it is sent.
            request.shutdown = shutdown;
            return sendRequest(request, null);
        }
        
        /**
         * {@inheritDoc}
         */
        public RequestHandle SetSipFunctionalParameter(Request req)
        {
            return sendRequest(req, new RequestParams());
        }

        /**
         * {@inheritDoc}
         */
        public RequestHandle SendMessageRequest(MediaTypes mediaTypes, string command, string id)
        {
            SendMessageSipServiceRequest request = new SendMessageSipServiceRequest();
            // The enum is sent as its integer value.
            request.MediaTypes = (int)mediaTypes;
            request.Command = command;
            request.Id = id;

            return sendRequest(request, null);
        }

        /**
         * {@inheritDoc}
         */
        public RequestHandle SendAutoAcceptNextCallRequest()
        {
            AutoAcceptNextCallSipServiceRequest request = new AutoAcceptNextCallSipServiceRequest();
            
            return sendRequest(request, null);
        }
    }
}
