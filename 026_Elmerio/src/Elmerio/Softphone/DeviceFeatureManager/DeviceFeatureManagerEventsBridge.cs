/*
 * Relays changes in a device feature manager to remote-control clients as published events. The
 * constructor subscribes to the manager's feature-added and feature-removed events. When a feature
 * is added, its runtime type picks both the event that DeviceFeatureHelper builds and the set of
 * change handlers attached to it. When a feature is removed, the matching handlers are detached
 * before a removed event is built. Each change handler checks the sender's type and builds an
 * event through DeviceFeatureHelper, then hands it to publishEvent from the base class. Each On...
 * method wraps that work in a try block and only logs what it catches.
 */
using System;
using Siemens.Communication;
using Siemens.OptiClient.RemoteControlAdapter;
using Siemens.Platform.VirtualChannel.Communication;
using Siemens.Diagnostics.Logging;

namespace Elmerio.Softphone.DeviceFeatureManager
{
    /// <summary>
    /// The two instance fields marked NonSerialized are left out of serialization, so a
    /// deserialized copy holds null for both references.
    /// </summary>
    [Serializable]
    public class DeviceFeatureManagerEventsBridge : AbstractEventToRemoteControlEventBridge
    {
        /// <summary>
        /// Static, so one logger is shared by all bridges and is never part of the serialized
        /// state.
        /// </summary>
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();
        /// <summary>
        /// The manager whose FeatureAdded and FeatureRemoved events the constructor subscribed to.
        /// </summary>
        [NonSerialized] private Siemens.Communication.DeviceFeatureManager _deviceFeatureManager;
        [NonSerialized] private RemoteControlService _remoteControlService;

        #region AbstractEventToRemoteControlEventBridge overrides

        /// <summary>
        /// Fixed identifier handed to the base class for this bridge.
        /// </summary>
        protected override string getServiceIdentifier()
        {
            return "DeviceFeatureManagerEventsBridge";
        }

        #endregion
        
        public DeviceFeatureManagerEventsBridge(RemoteControlService remoteControlService,
                                                Siemens.Communication.DeviceFeatureManager deviceFeatureManager)
        {
            _deviceFeatureManager = deviceFeatureManager;
            _remoteControlService = remoteControlService;

            // With a null manager the bridge is still built but attaches no handlers, so nothing
            // reaches it through the manager's events.
            if(_deviceFeatureManager != null)
            {
                _deviceFeatureManager.FeatureAdded += DeviceFeatureManager_FeatureAdded;
                _deviceFeatureManager.FeatureRemoved += DeviceFeatureManager_FeatureRemoved;  
            }
        }

        private void DeviceFeatureManager_FeatureAdded(object sender, DeviceFeatureEventArgs e)
        {       
            OnFeatureAdded(e.Feature);
        }
        
        /// <summary>
        /// The first matching type test wins. A feature that is, say, both a DeviceForward and a
        /// DeviceAction gets only the DeviceForward event and handlers, so reordering the branches
        /// changes what is published and which handlers are attached.
        /// </summary>
        private void OnFeatureAdded(DeviceFeature deviceFeature)
        {
            try
            {
                // Every branch below assigns this, so publishEvent always receives whatever the
                // helper returned.
                Siemens.OptiClient.RemoteControlObjects.DeviceFeatureEvent deviceFeatureEvent = null;

                if (deviceFeature is ActionGroupPickup)
                {
                    // The event is built before the handlers are attached. If the helper throws,
                    // registration is skipped, nothing is published and the catch only logs the
                    // failure.
                    deviceFeatureEvent = DeviceFeatureHelper.CreateActionGroupPickupAddedEvent(deviceFeature as ActionGroupPickup);
                    RegisterEventsForActionGroupPickup(deviceFeature as ActionGroupPickup);
                }
                else if (deviceFeature is DeviceForward)
                {
                    deviceFeatureEvent = DeviceFeatureHelper.CreateDeviceForwardAddedEvent(deviceFeature as DeviceForward);
                    RegisterEventsForDeviceForward(deviceFeature as DeviceForward);
                }
                else if (deviceFeature is DeviceAction)
                {
                    deviceFeatureEvent = DeviceFeatureHelper.CreateDeviceActionAddedEvent(deviceFeature as DeviceAction);
                    RegisterEvents(deviceFeature);
                }
                else if (deviceFeature is DeviceIndication)
                {       
                    deviceFeatureEvent = DeviceFeatureHelper.CreateDeviceIndicationAddedEvent(deviceFeature as DeviceIndication);
                    RegisterEvents(deviceFeature);
                }
                else if (deviceFeature is DeviceState)
                {       
                    deviceFeatureEvent = DeviceFeatureHelper.CreateDeviceStateAddedEvent(deviceFeature as DeviceState);
                    RegisterEvents(deviceFeature);
                }
                else
                {
                    // Fallback for any other feature type. A null feature also ends up here,
                    // because every "is" test above is false for null. Either the helper or
                    // RegisterEvents then fails on it, and the exception is logged instead of
                    // published.
                    deviceFeatureEvent = DeviceFeatureHelper.CreateDeviceFeatureAddedEvent(deviceFeature);
                    RegisterEvents(deviceFeature);
                }            
                
                // Published only after the handlers are attached, so changes raised from this
                // point on are relayed after the added event.
                publishEvent(deviceFeatureEvent);
            }
            catch (Exception ex)
            {
                log.Error("Unexpected exception processing OnFeatureAdded Event: " + ex);
            }
        }

        private void DeviceFeatureManager_FeatureRemoved(object sender, DeviceFeatureEventArgs e)
        {
            OnFeatureRemoved(e.Feature);
        }
        
        /// <summary>
        /// The branches here must mirror those in OnFeatureAdded so that every handler attached
        /// there is detached again. The four plain feature kinds all used RegisterEvents, so the
        /// single else branch covers them. This method is public and can also be called directly,
        /// without the manager's event.
        /// </summary>
        public void OnFeatureRemoved(DeviceFeature deviceFeature)
        {
            try
            {
                if (deviceFeature is ActionGroupPickup)
                {
                    UnRegisterEventsForActionGroupPickup(deviceFeature as ActionGroupPickup);
                }
                else if (deviceFeature is DeviceForward)
                {
                    UnRegisterEventsForDeviceForward(deviceFeature as DeviceForward);
                }
                else
                {                 
                    UnRegisterEvents(deviceFeature);
                }

                // Reached only if unregistering succeeded. An exception there is logged, and no
                // removed event goes out.
                Siemens.OptiClient.RemoteControlObjects.DeviceFeatureRemovedEvent deviceFeatureRemovedEvent = DeviceFeatureHelper.CreateDeviceFeatureRemovedEvent(deviceFeature);
                publishEvent(deviceFeatureRemovedEvent);
            }
            catch (Exception ex)
            {
                log.Error("Unexpected exception processing OnFeatureRemoved Event: " + ex);
            }
        }

        #region Registration and Unregistration

        /// <summary>
        /// The four change events common to every feature, each routed to a handler that publishes
        /// one event per change.
        /// </summary>
        private void RegisterEvents(DeviceFeature deviceFeature)
        {
            deviceFeature.CheckedChanged += DeviceFeature_CheckedChanged;
            deviceFeature.DescriptionChanged += DeviceFeature_DescriptionChanged;
            deviceFeature.EnabledChanged += DeviceFeature_EnabledChanged;
            deviceFeature.TextChanged += DeviceFeature_TextChanged;
        }

        /// <summary>
        /// Besides Accepted, this attaches a second CheckedChanged handler on top of the one from
        /// RegisterEvents. A single checked change on a pickup therefore publishes both a
        /// DeviceFeatureCheckedChangedEvent and an ActionGroupPickupChangedEvent.
        /// </summary>
        private void RegisterEventsForActionGroupPickup(ActionGroupPickup actionGroupPickup)
        {
            RegisterEvents(actionGroupPickup);
            actionGroupPickup.Accepted += DeviceFeature_ActionGroupPickupAccepted;
            ((DeviceFeature)actionGroupPickup).CheckedChanged += DeviceFeature_ActionGroupPickupCheckedChanged;
        }

        /// <summary>
        /// Adds the forward-specific destination and mode events on top of the four common ones.
        /// </summary>
        private void RegisterEventsForDeviceForward(DeviceForward deviceForward)
        {
            RegisterEvents(deviceForward);
            deviceForward.DestinationChanged += DeviceFeature_DeviceForwardDestinationChanged;
            deviceForward.ModeChanged += DeviceFeature_DeviceForwardModeChanged;
        }

        /// <summary>
        /// Must stay in step with RegisterEvents; a handler added there but not removed here keeps
        /// publishing changes for a removed feature.
        /// </summary>
        private void UnRegisterEvents(DeviceFeature deviceFeature)
        {            
            deviceFeature.CheckedChanged -= DeviceFeature_CheckedChanged;
            deviceFeature.DescriptionChanged -= DeviceFeature_DescriptionChanged;
            deviceFeature.EnabledChanged -= DeviceFeature_EnabledChanged;
            deviceFeature.TextChanged -= DeviceFeature_TextChanged;
        }

        /// <summary>
        /// Detaches both CheckedChanged handlers attached to the pickup, the common one through
        /// UnRegisterEvents and the pickup-specific one directly.
        /// </summary>
        private void UnRegisterEventsForActionGroupPickup(ActionGroupPickup actionGroupPickup)
        {
            UnRegisterEvents(actionGroupPickup);
            actionGroupPickup.Accepted -= DeviceFeature_ActionGroupPickupAccepted;
            ((DeviceFeature)actionGroupPickup).CheckedChanged -= DeviceFeature_ActionGroupPickupCheckedChanged;
        }

        private void UnRegisterEventsForDeviceForward(DeviceForward deviceForward)
        {
            UnRegisterEvents(deviceForward);
            deviceForward.DestinationChanged -= DeviceFeature_DeviceForwardDestinationChanged;
            deviceForward.ModeChanged -= DeviceFeature_DeviceForwardModeChanged;
        }

        #endregion

        #region DeviceFeature events

        /// <summary>
        /// A sender that is not a DeviceFeature, including null, is ignored and nothing is
        /// published.
        /// </summary>
        private void DeviceFeature_CheckedChanged(object sender, EventArgs e)
        {
            if (sender is DeviceFeature)
            {
                OnCheckedChanged(sender as DeviceFeature);
            }
        }

        /// <summary>
        /// Builds the event from the feature passed in, so the helper sees the feature's state at
        /// the moment the change was raised.
        /// </summary>
        private void OnCheckedChanged(DeviceFeature deviceFeature)
        {
            try
            {
                Siemens.OptiClient.RemoteControlObjects.DeviceFeatureCheckedChangedEvent deviceFeatureEvent = DeviceFeatureHelper.CreateDeviceFeatureCheckedChangedEvent(deviceFeature);                
                publishEvent(deviceFeatureEvent);
            }
            catch (Exception ex)
            {
                log.Error("Unexpected exception processing OnCheckedChanged Event: " + ex);
            }
        }

        private void DeviceFeature_DescriptionChanged(object sender, EventArgs e)
        {
            if (sender is DeviceFeature)
            {
                OnDescriptionChanged(sender as DeviceFeature);
            }
        }

        private void OnDescriptionChanged(DeviceFeature deviceFeature)
        {
            try
            {
                Siemens.OptiClient.RemoteControlObjects.DeviceFeatureDescriptionChangedEvent deviceFeatureEvent = DeviceFeatureHelper.CreateDeviceFeatureDescriptionChangedEvent(deviceFeature);
                publishEvent(deviceFeatureEvent);
            }
            catch (Exception ex)
            {
                log.Error("Unexpected exception processing OnDescriptionChanged Event: " + ex);
            }
        }

        private void DeviceFeature_EnabledChanged(object sender, EventArgs e)
        {
            if (sender is DeviceFeature)
            {
                OnEnabledChanged(sender as DeviceFeature);
            }
        }

        private void OnEnabledChanged(DeviceFeature deviceFeature)
        {
            try
            {
                Siemens.OptiClient.RemoteControlObjects.DeviceFeatureEnabledChangedEvent deviceFeatureEvent = DeviceFeatureHelper.CreateDeviceFeatureEnabledChangedEvent(deviceFeature);
                publishEvent(deviceFeatureEvent);
            }
            catch (Exception ex)
            {
                log.Error("Unexpected exception processing OnEnabledChanged Event: " + ex);
            }
        }

        private void DeviceFeature_TextChanged(object sender, EventArgs e)
        {
            if (sender is DeviceFeature)
            {
                OnTextChanged(sender as DeviceFeature);
            }
        }

        /// <summary>
        /// Like the other change handlers, a failure while building or publishing is logged here
        /// and never reaches the component that raised the event.
        /// </summary>
        private void OnTextChanged(DeviceFeature deviceFeature)
        {
            try
            {
                Siemens.OptiClient.RemoteControlObjects.DeviceFeatureTextChangedEvent deviceFeatureEvent = DeviceFeatureHelper.CreateDeviceFeatureTextChangedEvent(deviceFeature);
                publishEvent(deviceFeatureEvent);
            }
            catch (Exception ex)
            {
                log.Error("Unexpected exception processing OnTextChanged Event: " + ex);
            }
        }

        #endregion

        #region ActionGroupPickup events

        /// <summary>
        /// Passes the picked-up call from the event arguments along with the pickup feature, so the
        /// published event can carry both.
        /// </summary>
        private void DeviceFeature_ActionGroupPickupAccepted(object sender, CallEventArgs e)
        {
            if (sender is ActionGroupPickup)
            {
                OnActionGroupPickupAccepted(sender as ActionGroupPickup, e.Call);
            }
        }

        private void OnActionGroupPickupAccepted(ActionGroupPickup actionGroupPickup, Call call)
        {
            try
            {
                Siemens.OptiClient.RemoteControlObjects.ActionGroupPickupAcceptedEvent actionGroupPickuppEvent = DeviceFeatureHelper.CreateActionGroupPickupAcceptedEvent((DeviceFeature)actionGroupPickup, call);                
                publishEvent(actionGroupPickuppEvent);
            }
            catch (Exception ex)
            {
                log.Error("Unexpected exception processing OnActionGroupPickupAccepted Event: " + ex);
            }
        }

        private void DeviceFeature_ActionGroupPickupCheckedChanged(object sender, EventArgs e)
        {
            if (sender is ActionGroupPickup)
            {
                OnActionGroupPickupCheckedChanged(sender as ActionGroupPickup);
            }
        }

        /// <summary>
        /// Runs in addition to OnCheckedChanged for the same checked change on a pickup.
        /// </summary>
        private void OnActionGroupPickupCheckedChanged(ActionGroupPickup actionGroupPickup)
        {
            try
            {
                Siemens.OptiClient.RemoteControlObjects.ActionGroupPickupChangedEvent actionGroupPickupChangedEvent = DeviceFeatureHelper.CreateActionGroupPickupChangedEvent(actionGroupPickup);
                publishEvent(actionGroupPickupChangedEvent);
            }
            catch (Exception ex)
            {
                log.Error("Unexpected exception processing OnActionGroupPickupAccepted Event: " + ex);
            }
        }

        #endregion

        #region DeviceForward events

        /// <summary>
        /// The sender check filters out anything that is not a DeviceForward before the
        /// forward-specific helper is called.
        /// </summary>
        private void DeviceFeature_DeviceForwardDestinationChanged(object sender, EventArgs e)
        {
            if (sender is DeviceForward)
            {
                OnDeviceForwardDestinationChanged(sender as DeviceForward);
            }
        }

        private void OnDeviceForwardDestinationChanged(DeviceForward deviceForward)
        {
            try
            {
                Siemens.OptiClient.RemoteControlObjects.DeviceForwardDestinationChangedEvent deviceForwardDestinationChangedEvent = DeviceFeatureHelper.CreateDeviceForwardDestinationChangedEvent(deviceForward);
                publishEvent(deviceForwardDestinationChangedEvent);
            }
            catch (Exception ex)
            {
                log.Error("Unexpected exception processing OnDeviceForwardDestinationChanged Event: " + ex);
            }
        }

        private void DeviceFeature_DeviceForwardModeChanged(object sender, EventArgs e)
        {
            if (sender is DeviceForward)
            {
                OnDeviceForwardModeChanged(sender as DeviceForward);
            }
        }
        
        /// <summary>
        /// Publishes the forward's mode change; its counterpart for destination changes works the
        /// same way.
        /// </summary>
        private void OnDeviceForwardModeChanged(DeviceForward deviceForward)
        {
            try
            {
                Siemens.OptiClient.RemoteControlObjects.DeviceForwardModeChangedEvent deviceForwardModeChangedEvent = DeviceFeatureHelper.CreateDeviceForwardModeChangedEvent(deviceForward);
                publishEvent(deviceForwardModeChangedEvent);
            }
            catch (Exception ex)
            {
                log.Error("Unexpected exception processing OnDeviceForwardModeChanged Event: " + ex);
            }
        }

        #endregion
    }
}
