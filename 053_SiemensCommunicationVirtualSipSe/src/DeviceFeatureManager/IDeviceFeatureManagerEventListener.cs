/*
 * Receives device feature events, with one method per event type. Additions come as a general
 * feature event and as separate events for action, indication, forward, state and group pickup
 * features. Removal is a single event, and later changes arrive as per-property notifications for
 * checked state, description, enabled state, text, group pickup and forward destination or mode.
 */
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.Communication.VirtualSipServiceProvider.DeviceFeatureManager
{
    internal interface IDeviceFeatureManagerEventListener
    {
        /// <summary>
        /// Kept separate from the specialized Added methods below, so an implementer must handle
        /// each addition kind it cares about.
        /// </summary>
        void OnDeviceFeatureAdded(DeviceFeatureAddedEvent deviceFeatureAddedEvent);

        void OnActionGroupPickupAdded(ActionGroupPickupAddedEvent actionGroupPickupAddedEvent);

        void OnDeviceActionAdded(DeviceActionAddedEvent deviceActionAddedEvent);

        void OnDeviceIndicationAdded(DeviceIndicationAddedEvent deviceIndicationAddedEvent);

        void OnDeviceForwardAdded(DeviceForwardAddedEvent deviceForwardAddedEvent);

        void OnDeviceStateAdded(DeviceStateAddedEvent deviceStateAddedEvent);

        void OnDeviceFeatureRemoved(DeviceFeatureRemovedEvent deviceFeatureRemovedEvent);

        void OnDeviceFeatureCheckedChanged(DeviceFeatureCheckedChangedEvent deviceFeatureCheckedChangedEvent);

        void OnDeviceFeatureDescriptionChanged(DeviceFeatureDescriptionChangedEvent deviceFeatureDescriptionChangedEvent);

        void OnDeviceFeatureEnabledChanged(DeviceFeatureEnabledChangedEvent deviceFeatureEnabledChangedEvent);

        void OnDeviceFeatureTextChanged(DeviceFeatureTextChangedEvent deviceFeatureTextChangedEvent);

        void OnActionGroupPickupAccepted(ActionGroupPickupAcceptedEvent actionGroupPickupAcceptedEvent);

        void OnActionGroupPickupChanged(ActionGroupPickupChangedEvent actionGroupPickupChangedEvent);

        /// <summary>
        /// The forward-specific changes cover destination and mode, which match the
        /// onDestinationChanged and onModeChanged request callbacks.
        /// </summary>
        void OnDeviceForwardDestinationChanged(DeviceForwardDestinationChangedEvent deviceForwardDestinationChangedEvent);

        void OnDeviceForwardModeChanged(DeviceForwardModeChangedEvent deviceForwardModeChangedEvent);
    }
}
