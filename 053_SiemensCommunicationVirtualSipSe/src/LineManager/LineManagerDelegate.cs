/*
 * Connects the line manager to the remote-control service. It subscribes to line events and hands
 * each one to one registered listener, and it builds and sends InvokeLine and MakeCall requests.
 * Each request has three public forms. The two forms without a callback listener wait for the
 * reply before returning. The form that takes a callback listener returns without waiting and lets
 * a LineManagerCallbackHandler deliver the result. Every form validates its arguments in a private
 * Async method, which then sends the request through sendLineManagerRequest.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.Platform.VirtualChannel.Communication;
using System;

namespace Siemens.Communication.VirtualSipServiceProvider.LineManager
{
    internal class LineManagerDelegate : Siemens.UCSolutions.Sdk.Osc.Common.AbstractDelegate, ILineManagerDelegate,
                                         Siemens.UCSolutions.Sdk.Osc.Common.EventHandler
    {
        private static Siemens.Diagnostics.Logging.ILogger log = Siemens.Diagnostics.Logging.LoggerFactory.GetCurrentClassLogger("UCSDK");

        /// <summary>
        /// Only one listener is kept, and registering another replaces it; while this is null,
        /// handleEvent drops every event.
        /// </summary>
        private ILineManagerEventListener listener = null;

        /// <summary>
        /// Handle of the latest LineEvent subscription; removeLineManagerEventListener needs it to
        /// unsubscribe.
        /// </summary>
        private Siemens.UCSolutions.Sdk.Osc.Common.Subscription subscription = null;


        /// <summary>
        /// Names LineEvent as this delegate's event group, the same type that
        /// addLineManagerEventListener subscribes to.
        /// </summary>
        protected override Type getEventGroupType()
        {
            return typeof(Siemens.OptiClient.RemoteControlObjects.LineEvent);
        }

        /// <summary>
        /// Dispatches by testing the event's runtime type in turn; the first test that matches
        /// picks the listener method, so no event reaches two listener methods.
        /// </summary>
        public void handleEvent(Siemens.OptiClient.RemoteControlObjects.Event evt)
        {
            if (listener != null)
            {
                if (evt is Siemens.OptiClient.RemoteControlObjects.LineAddedEvent)
                {
                    listener.OnLineAdded(evt as Siemens.OptiClient.RemoteControlObjects.LineAddedEvent);
                }
                else if (evt is Siemens.OptiClient.RemoteControlObjects.KeysetLineAddedEvent)
                {
                    listener.OnKeysetLineAdded(evt as Siemens.OptiClient.RemoteControlObjects.KeysetLineAddedEvent);
                }

                else if (evt is Siemens.OptiClient.RemoteControlObjects.StationLineAddedEvent)
                {
                    listener.OnStationLineAdded(evt as Siemens.OptiClient.RemoteControlObjects.StationLineAddedEvent);
                }

                else if (evt is Siemens.OptiClient.RemoteControlObjects.LineRemovedEvent)
                {
                    listener.OnLineRemoved(evt as Siemens.OptiClient.RemoteControlObjects.LineRemovedEvent);
                }

                else if (evt is Siemens.OptiClient.RemoteControlObjects.LineStateChangedEvent)
                {
                    listener.OnLineStateChanged(evt as Siemens.OptiClient.RemoteControlObjects.LineStateChangedEvent);
                }

                else if (evt is Siemens.OptiClient.RemoteControlObjects.LineDisplayNameChangedEvent)
                {
                    listener.OnLineDisplayNameChanged(
                        evt as Siemens.OptiClient.RemoteControlObjects.LineDisplayNameChangedEvent);
                }

                else if (evt is Siemens.OptiClient.RemoteControlObjects.LineConditionsChangedEvent)
                {
                    listener.OnLineConditionsChanged(
                        evt as Siemens.OptiClient.RemoteControlObjects.LineConditionsChangedEvent);
                }
                else if (evt is Siemens.OptiClient.RemoteControlObjects.LineModesChangedEvent)
                {
                    listener.OnLineModesChanged(
                        evt as Siemens.OptiClient.RemoteControlObjects.LineModesChangedEvent);
                }
                else if (evt is Siemens.OptiClient.RemoteControlObjects.LineForwardStateChangedEvent)
                {
                    listener.OnLineForwardStateChanged(
                        evt as Siemens.OptiClient.RemoteControlObjects.LineForwardStateChangedEvent);
                }
                else
                {
                    // Events of a type not listed above are logged and otherwise ignored.
                    log.Warn("Received unknown Event: " + evt.ToString());
                }
            }
        }


        public void addLineManagerEventListener(ILineManagerEventListener listener)
        {
            if (listener == null)
            {
                // A null listener is rejected before any state changes, so the current listener
                // and subscription stay as they were.
                throw new ArgumentNullException("Line Manager Listener must not be null.");
            }
            this.listener = listener;
            // Each call makes a new subscription and overwrites the stored handle, so only the
            // most recent subscription can be removed later.
            subscription = this.subscribe(typeof(Siemens.OptiClient.RemoteControlObjects.LineEvent), this);
        }

        public void removeLineManagerEventListener(ILineManagerEventListener listener)
        {
            if (listener == null)
            {
                throw new ArgumentNullException("Line Manager Listener must not be null.");
            }
            // The argument is only checked for null; the registered listener is cleared even when
            // it is not the one passed in.
            this.listener = null;
            if (subscription != null)
            {
                this.unsubscribe(subscription);
            }
        }

        /// <summary>
        /// Picks one of two sendRequest overloads. With a callback listener, the reply goes through
        /// a new LineManagerCallbackHandler. Without one, the request is sent with no handler, and
        /// the caller has only the returned handle, which the blocking forms use to wait.
        /// </summary>
        private Siemens.UCSolutions.Sdk.Osc.Communication.Request.RequestHandle sendLineManagerRequest(Siemens.OptiClient.RemoteControlObjects.Request req, ILineManagerCallbackListener listener, Siemens.UCSolutions.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            Siemens.UCSolutions.Sdk.Osc.Communication.Request.RequestHandle ret;
            if (listener != null)
            {
                // A new handler is made for each request, so each reply reaches the listener that
                // was given with its own request.
                ret = this.sendRequest(req, new LineManagerCallbackHandler(listener), reqParams);
            }
            else
            {
                ret = this.sendRequest(req, reqParams);
            }
            return ret;
        }

        public void InvokeLine(string lineId)
        {
            // The short form supplies a default RequestParams and blocks like the overload below.
            InvokeLine(lineId, new Siemens.UCSolutions.Sdk.Osc.Communication.Request.RequestParams());
        }

        public void InvokeLine(string lineId, Siemens.UCSolutions.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            // A null callback listener and awaitReply on the handle make this call return only
            // after the reply arrives.
            this.InvokeLineAsync(lineId, null, reqParams).awaitReply();
        }

        public void InvokeLine(string lineId, ILineManagerCallbackListener listener, Siemens.UCSolutions.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            // The handle is discarded, so this form does not wait. The caller learns the result
            // only through listener, and with a null listener the result is not delivered at all.
            this.InvokeLineAsync(lineId, listener, reqParams);
        }

        private Siemens.UCSolutions.Sdk.Osc.Communication.Request.RequestHandle InvokeLineAsync(string lineId, ILineManagerCallbackListener listener, Siemens.UCSolutions.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            // Null and empty are told apart: a null lineId gives ArgumentNullException and an
            // empty one gives ArgumentException. The check comes before the request is built, so
            // invalid input sends nothing.
            if (String.IsNullOrEmpty(lineId))
            {
                if (lineId == null)
                {
                    throw new ArgumentNullException("LineId must not be null.");
                }
                else
                {
                    throw new ArgumentException("LineId must not be empty.");
                }
            }
            InvokeLineRequest req = new InvokeLineRequest();
            req.LineId = lineId;
            return sendLineManagerRequest(req, listener, reqParams);
        }

        public void MakeCall(string lineId, string destination, MediaTypes mediaTypes)
        {
            // Default RequestParams again; this form blocks until the reply arrives.
            MakeCall(lineId, destination, mediaTypes, new Siemens.UCSolutions.Sdk.Osc.Communication.Request.RequestParams());
        }

        public void MakeCall(string lineId, string destination, MediaTypes mediaTypes, Siemens.UCSolutions.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.MakeCallAsync(lineId, destination, mediaTypes, null, reqParams).awaitReply();
        }

        public void MakeCall(string lineId, string destination, MediaTypes mediaTypes, ILineManagerCallbackListener listener, Siemens.UCSolutions.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            this.MakeCallAsync(lineId, destination, mediaTypes, listener, reqParams);
        }

        private Siemens.UCSolutions.Sdk.Osc.Communication.Request.RequestHandle MakeCallAsync(string lineId, string destination, MediaTypes mediaTypes, ILineManagerCallbackListener listener, Siemens.UCSolutions.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            if (String.IsNullOrEmpty(lineId))
            {
                if (lineId == null)
                {
                    throw new ArgumentNullException("LineId must not be null.");
                }
                else
                {
                    throw new ArgumentException("LineId must not be empty.");
                }
            }
            // Destination is checked after lineId, so when both are null the exception is the one
            // for lineId.
            if (String.IsNullOrEmpty(destination))
            {
                if (destination == null)
                {
                    throw new ArgumentNullException("Destination must not be null.");
                }
                else
                {
                    throw new ArgumentException("Destination must not be empty.");
                }
            }
            MakeCallRequest req = new MakeCallRequest();
            req.LineId = lineId;
            req.destination = destination;
            // mediaTypes is the only argument not validated; it is converted from the platform
            // enum to the remote enum here.
            req.mediaTypes = MediaTypeHelper.ToRemoteMediaTypes(mediaTypes);
            return this.sendLineManagerRequest(req, listener, reqParams);
        }

    }
}
