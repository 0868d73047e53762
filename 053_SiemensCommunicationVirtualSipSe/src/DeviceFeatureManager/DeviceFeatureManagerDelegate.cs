/*
 * Bridges device-feature operations between local callers and the remote-control layer. Each
 * operation, such as toggling a feature's checked state, invoking a feature, or adding, editing or
 * removing a device forward, validates its arguments, builds a remote request and hands it to the
 * inherited sendRequest. Each operation has three public overloads: one with default
 * RequestParams, a blocking one that waits for the reply, and a callback one that returns at once.
 * Incoming DeviceFeatureEvent events are dispatched by type to the single listener stored by
 * addDeviceFeatureManagerEventListener, which must be called before any event reaches that
 * listener.
 */
using System;
using Siemens.UCSolutions.Sdk.Osc.Communication.Request;
using Siemens.UCSolutions.Sdk.Osc.Common;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.RemoteControlObjects;
using DeviceFeature = Siemens.Communication.DeviceFeature;
using DeviceForward = Siemens.Communication.DeviceForward;

namespace Siemens.Communication.VirtualSipServiceProvider.DeviceFeatureManager
{
    /// <summary>
    /// Acts as the base-class delegate for device features and as the SDK event handler that its
    /// own subscription calls back into.
    /// </summary>
    internal class DeviceFeatureManagerDelegate : AbstractDelegate, IDeviceFeatureManagerDelegate, Siemens.UCSolutions.Sdk.Osc.Common.EventHandler
    {
        #region Local Data

        /// <summary>
        /// Shared by all instances and used only to warn about events that no branch in handleEvent
        /// recognises.
        /// </summary>
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        /// <summary>
        /// Holds only one listener at a time; null means incoming events are ignored.
        /// </summary>
        IDeviceFeatureManagerEventListener listener = null;
        /// <summary>
        /// Set by addDeviceFeatureManagerEventListener so that
        /// removeDeviceFeatureManagerEventListener can cancel the same subscription.
        /// </summary>
        Siemens.UCSolutions.Sdk.Osc.Common.Subscription subscription;

        #endregion Local Data

        #region Protected Functions and Methods

        /// <summary>
        /// Tells the base class which event group this delegate handles, the same type that
        /// addDeviceFeatureManagerEventListener subscribes to.
        /// </summary>
        protected override Type getEventGroupType()
        {
            return (typeof(Siemens.OptiClient.RemoteControlObjects.DeviceFeatureEvent));
        }

        #endregion Protected Functions and Methods

        #region Public Functions and Methods

        /// <summary>
        /// Casts the event to the first type in this chain that it matches and calls the matching
        /// listener method. If a type could match more than one test, the order of the tests
        /// decides which branch runs.
        /// </summary>
        public void handleEvent(Siemens.OptiClient.RemoteControlObjects.Event evt)
        {
            // With no listener registered, events are dropped without logging.
            if (listener != null) {
                if (evt is ActionGroupPickupAddedEvent) {
                    listener.OnActionGroupPickupAdded(evt as ActionGroupPickupAddedEvent);
                } else if (evt is DeviceForwardAddedEvent) {
                    listener.OnDeviceForwardAdded(evt as DeviceForwardAddedEvent);
                } else if (evt is DeviceActionAddedEvent) {
                    listener.OnDeviceActionAdded(evt as DeviceActionAddedEvent);
                } else if (evt is DeviceIndicationAddedEvent) {
                    listener.OnDeviceIndicationAdded(evt as DeviceIndicationAddedEvent);
                } else if (evt is DeviceStateAddedEvent) {
                    listener.OnDeviceStateAdded(evt as DeviceStateAddedEvent);
                } else if (evt is DeviceFeatureAddedEvent) {
                    listener.OnDeviceFeatureAdded(evt as DeviceFeatureAddedEvent);
                } else if (evt is DeviceFeatureRemovedEvent) {
                    listener.OnDeviceFeatureRemoved(evt as DeviceFeatureRemovedEvent);
                } else if (evt is DeviceFeatureCheckedChangedEvent) {
                    listener.OnDeviceFeatureCheckedChanged(evt as DeviceFeatureCheckedChangedEvent);
                } else if (evt is DeviceFeatureDescriptionChangedEvent) {
                    listener.OnDeviceFeatureDescriptionChanged(evt as DeviceFeatureDescriptionChangedEvent);
                } else if (evt is DeviceFeatureEnabledChangedEvent) {
                    listener.OnDeviceFeatureEnabledChanged(evt as DeviceFeatureEnabledChangedEvent);
                } else if (evt is DeviceFeatureTextChangedEvent) {
                    listener.OnDeviceFeatureTextChanged(evt as DeviceFeatureTextChangedEvent);
                } else if (evt is ActionGroupPickupAcceptedEvent) {
                    listener.OnActionGroupPickupAccepted(evt as ActionGroupPickupAcceptedEvent);
                } else if (evt is ActionGroupPickupChangedEvent) {
                    listener.OnActionGroupPickupChanged(evt as ActionGroupPickupChangedEvent);
                } else if (evt is DeviceForwardDestinationChangedEvent) {
                    listener.OnDeviceForwardDestinationChanged(evt as DeviceForwardDestinationChangedEvent);
                } else if (evt is DeviceForwardModeChangedEvent) {
                    listener.OnDeviceForwardModeChanged(evt as DeviceForwardModeChangedEvent);
                } else {
                    log.Warn("Received unknown Event: " + evt.ToString());
                }
            }
        }

        /// <summary>
        /// Replaces any earlier listener. Every call also subscribes again and keeps only the
        /// newest subscription in the field.
        /// </summary>
        public void addDeviceFeatureManagerEventListener(IDeviceFeatureManagerEventListener listener)
        {
            if (listener == null) {
                throw new ArgumentNullException("DeviceFeature Manager Listener must not be null.");
            }

            this.listener = listener;
            this.subscription = subscribe(typeof(Siemens.OptiClient.RemoteControlObjects.DeviceFeatureEvent), this);
        }

        /// <summary>
        /// The argument is checked only for null and is not compared with the stored listener, so
        /// any non-null value clears whatever listener is registered.
        /// </summary>
        public void removeDeviceFeatureManagerEventListener(IDeviceFeatureManagerEventListener listener)
        {
            if (listener == null) {
                throw new ArgumentNullException("DeviceFeature Manager Listener must not be null.");
            }

            this.listener = null;
            if (subscription != null) {
                unsubscribe(subscription);
            }
        }

        /// <summary>
        /// Wraps a non-null callback listener in a DeviceFeatureManagerCallbackHandler so that
        /// replies reach it; with a null listener the request is sent without a reply handler.
        /// Returns the handle so that the blocking overloads can wait on it.
        /// </summary>
        private RequestHandle sendDeviceFeatureManagerRequest(Siemens.OptiClient.RemoteControlObjects.Request req,
                                                              IDeviceFeatureManagerCallbackListener listener,
                                                              Siemens.UCSolutions.Sdk.Osc.Communication.Request.RequestParams reqParams)
        {
            RequestHandle handle;
            if (listener != null) {
                handle = sendRequest(req, new DeviceFeatureManagerCallbackHandler(listener), reqParams);
            } else {
                handle = sendRequest(req, reqParams);
            }
            return handle;
        }

        #region Interface IDeviceFeatureManagerDelegate

        /// <summary>
        /// Uses fresh default RequestParams and blocks until the reply arrives.
        /// </summary>
        public void CheckedChanged(string featureId, bool deviceFeatureChecked)
        {
            this.CheckedChanged(featureId, deviceFeatureChecked, new RequestParams());
        }

        public void CheckedChanged(string featureId, bool deviceFeatureChecked, RequestParams reqParams)
        {
            // Passes no callback listener and waits on the returned handle, so the caller is held
            // until the remote side replies.
            CheckedChangedAsync(featureId, deviceFeatureChecked, null, reqParams).awaitReply();
        }

        public void CheckedChanged(string featureId, bool deviceFeatureChecked, IDeviceFeatureManagerCallbackListener listener, RequestParams reqParams)
        {
            // Discards the handle and returns at once; the outcome reaches the caller only through
            // the callback listener.
            CheckedChangedAsync(featureId, deviceFeatureChecked, listener, reqParams);
        }

        /// <summary>
        /// Validates before anything is sent, so a bad featureId throws in the caller's thread and
        /// no request goes out. A null id gives ArgumentNullException, while an empty id gives
        /// ArgumentException.
        /// </summary>
        private RequestHandle CheckedChangedAsync(string featureId, bool deviceFeatureChecked, IDeviceFeatureManagerCallbackListener listener, RequestParams reqParams)
        {
            if (String.IsNullOrEmpty(featureId)) {
                if (featureId == null) {
                    throw new ArgumentNullException("FeatureId must not be null.");
                } else {
                    throw new ArgumentException("FeatureId must not be empty.");
                }
            }

            var req = new DeviceFeatureCheckedChangedRequest();
            req.FeatureId = featureId;
            req.Checked = deviceFeatureChecked;

            return sendDeviceFeatureManagerRequest(req, listener, reqParams);
        }

        /// <summary>
        /// Uses default RequestParams and waits for the reply.
        /// </summary>
        public void InvokeDeviceFeature(DeviceFeature deviceFeature)
        {
            this.InvokeDeviceFeature(deviceFeature, new RequestParams());
        }

        public void InvokeDeviceFeature(DeviceFeature deviceFeature, RequestParams reqParams)
        {
            InvokeDeviceFeatureAsync(deviceFeature, null, reqParams).awaitReply();
        }

        public void InvokeDeviceFeature(DeviceFeature deviceFeature, IDeviceFeatureManagerCallbackListener listener, RequestParams reqParams)
        {
            InvokeDeviceFeatureAsync(deviceFeature, listener, reqParams);
        }

        /// <summary>
        /// Only the feature's Id and its converted Parameters go into the request; the feature's
        /// other properties are not sent.
        /// </summary>
        private RequestHandle InvokeDeviceFeatureAsync(DeviceFeature deviceFeature, IDeviceFeatureManagerCallbackListener listener, RequestParams reqParams)
        {
            if (deviceFeature == null) {
                throw new ArgumentNullException("DeviceFeature must not be null.");
            }

            var req = new InvokeDeviceFeatureRequest();
            req.FeatureId = deviceFeature.Id;
            // Converts the local command parameters into the remote parameter array that the
            // request carries.
            req.Parameters = Siemens.Platform.VirtualChannel.Communication.CommandParameterHelper.ToRemoteCommandParameterArray(deviceFeature.Parameters);

            return sendDeviceFeatureManagerRequest(req, listener, reqParams);
        }

        public void AddDeviceForward(DeviceForward deviceForward)
        {
            this.AddDeviceForward(deviceForward, new RequestParams());
        }

        public void AddDeviceForward(DeviceForward deviceForward, RequestParams reqParams)
        {
            AddDeviceForwardAsync(deviceForward, null, reqParams).awaitReply();
        }

        public void AddDeviceForward(DeviceForward deviceForward, IDeviceFeatureManagerCallbackListener listener, RequestParams reqParams)
        {
            AddDeviceForwardAsync(deviceForward, listener, reqParams);
        }

        /// <summary>
        /// The request carries the forward's Id as FeatureId and also the whole forward converted
        /// to its remote form.
        /// </summary>
        private RequestHandle AddDeviceForwardAsync(DeviceForward deviceForward, IDeviceFeatureManagerCallbackListener listener, RequestParams reqParams)
        {
            if (deviceForward == null) {
                throw new ArgumentNullException("DeviceForward must not be null.");
            }

            var req = new AddDeviceForwardRequest();
            req.FeatureId = deviceForward.Id;
            req.DeviceForward = Siemens.Platform.VirtualChannel.Communication.DeviceFeatureHelper.ToRemoteDeviceForward(deviceForward);

            return sendDeviceFeatureManagerRequest(req, listener, reqParams);
        }

        public void DestinationChanged(string featureId, string destination)
        {
            this.DestinationChanged(featureId, destination, new RequestParams());
        }

        public void DestinationChanged(string featureId, string destination, RequestParams reqParams)
        {
            DestinationChangedAsync(featureId, destination, null, reqParams).awaitReply();
        }

        public void DestinationChanged(string featureId, string destination, IDeviceFeatureManagerCallbackListener listener, RequestParams reqParams)
        {
            DestinationChangedAsync(featureId, destination, listener, reqParams);
        }

        /// <summary>
        /// featureId is checked before destination. For example, featureId "" with destination null
        /// throws ArgumentException about FeatureId, not the destination error.
        /// </summary>
        private RequestHandle DestinationChangedAsync(string featureId, string destination, IDeviceFeatureManagerCallbackListener listener, RequestParams reqParams)
        {
            if (String.IsNullOrEmpty(featureId)) {
                if (featureId == null) {
                    throw new ArgumentNullException("FeatureId must not be null.");
                } else {
                    throw new ArgumentException("FeatureId must not be empty.");
                }
            }

            if (String.IsNullOrEmpty(destination)) {
                if (destination == null) {
                    throw new ArgumentNullException("Destination must not be null.");
                } else {
                    throw new ArgumentException("Destination must not be empty.");
                }
            }

            var req = new DeviceForwardDestinationChangedRequest();
            req.FeatureId = featureId;
            req.Destination = destination;

            return sendDeviceFeatureManagerRequest(req, listener, reqParams);
        }

        public void ModeChanged(string featureId, DeviceForward.Modes mode)
        {
            this.ModeChanged(featureId, mode, new RequestParams());
        }

        public void ModeChanged(string featureId, DeviceForward.Modes mode, RequestParams reqParams)
        {
            ModeChangedAsync(featureId, mode, null, reqParams).awaitReply();
        }

        public void ModeChanged(string featureId, DeviceForward.Modes mode, IDeviceFeatureManagerCallbackListener listener, RequestParams reqParams)
        {
            ModeChangedAsync(featureId, mode, listener, reqParams);
        }

        /// <summary>
        /// Only featureId is validated because mode is an enum value; it is mapped to the remote
        /// forward mode before sending.
        /// </summary>
        private RequestHandle ModeChangedAsync(string featureId, DeviceForward.Modes mode, IDeviceFeatureManagerCallbackListener listener, RequestParams reqParams)
        {
            if (String.IsNullOrEmpty(featureId)) {
                if (featureId == null) {
                    throw new ArgumentNullException("FeatureId must not be null.");
                } else {
                    throw new ArgumentException("FeatureId must not be empty.");
                }
            }

            var req = new DeviceForwardModeChangedRequest();
            req.FeatureId = featureId;
            // Translates the local DeviceForward.Modes value into its remote-control equivalent.
            req.Mode = Siemens.Platform.VirtualChannel.Communication.DeviceForwardModeHelper.ToRemoteDeviceForwardMode(mode);

            return sendDeviceFeatureManagerRequest(req, listener, reqParams);
        }

        public void RemoveDeviceForward(string featureId)
        {
            this.RemoveDeviceForward(featureId, new RequestParams());
        }

        public void RemoveDeviceForward(string featureId, RequestParams reqParams)
        {
            RemoveDeviceForwardAsync(featureId, null, reqParams).awaitReply();
        }

        public void RemoveDeviceForward(string featureId, IDeviceFeatureManagerCallbackListener listener, RequestParams reqParams)
        {
            RemoveDeviceForwardAsync(featureId, listener, reqParams);
        }

        /// <summary>
        /// The request carries only the id, so the remote side finds the forward to remove by
        /// featureId alone.
        /// </summary>
        private RequestHandle RemoveDeviceForwardAsync(string featureId, IDeviceFeatureManagerCallbackListener listener, RequestParams reqParams)
        {
            if (String.IsNullOrEmpty(featureId)) {
                if (featureId == null) {
                    throw new ArgumentNullException("FeatureId must not be null.");
                } else {
                    throw new ArgumentException("FeatureId must not be empty.");
                }
            }

            var req = new RemoveDeviceForwardRequest();
            req.FeatureId = featureId;

            return sendDeviceFeatureManagerRequest(req, listener, reqParams);
        }

        #endregion Interface IDeviceFeatureManagerDelegate
        #endregion Public functions and Methods
    }
}
