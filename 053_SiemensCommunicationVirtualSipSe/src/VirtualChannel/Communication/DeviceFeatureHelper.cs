/*
 * Converts the telephony core's device features (forwards, actions, indications, states and group
 * pickups) into remote-control objects, and builds the added, changed, removed and accepted events
 * for them. Every event carries the feature's Id in DeviceFeatureId, so a receiver can match it to
 * a feature it was sent before. The common fields of any feature are copied by the private Fill,
 * and ToRemoteDeviceAction adds the user and display-name fields on top of Fill. Both are generic
 * so they can fill a subclass such as ActionGroupPickup and return it as that type.
 * ToDeviceForward is the one conversion back into the core.
 */
using Siemens.Communication;
using Remote = Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.Platform.VirtualChannel.Communication
{
    /// <summary>
    /// Device features as the remote-control messages carry them, and the events of a feature.
    /// </summary>
    public static class DeviceFeatureHelper
    {
        public static Remote.DeviceForward ToRemoteDeviceForward(DeviceForward deviceForward)
        {
            // Fill copies the shared feature fields first; the forward-only fields are then set on
            // the same object.
            Remote.DeviceForward remoteForward = Fill(new Remote.DeviceForward(), deviceForward);
            remoteForward.Destination = deviceForward.Destination;
            // The mode travels as its enum member name, the string DeviceForwardModeHelper
            // produces.
            remoteForward.Mode = DeviceForwardModeHelper.ToRemoteDeviceForwardMode(deviceForward.Mode);
            remoteForward.NoAnswerTime = DeviceForward.NoAnswerTime;
            return remoteForward;
        }

        public static DeviceForward ToDeviceForward(Remote.DeviceForward remoteForward)
        {
            // The Id can only be given through the constructor. Tag and Parameters are not read
            // from the remote object, so a forward sent out and read back loses them.
            DeviceForward deviceForward = new DeviceForward(remoteForward.Id);
            // The mode string is parsed by member name; a null, empty or unknown name gives
            // Modes.None instead of an exception.
            deviceForward.Mode = DeviceForwardModeHelper.ToDeviceForwardMode(remoteForward.Mode);
            deviceForward.Destination = remoteForward.Destination;
            deviceForward.Checked = remoteForward.Checked;
            deviceForward.Enabled = remoteForward.Enabled;
            deviceForward.Text = remoteForward.Text;
            deviceForward.Description = remoteForward.Description;
            return deviceForward;
        }

        public static Remote.DeviceFeatureAddedEvent CreateDeviceFeatureAddedEvent(DeviceFeature deviceFeature)
        {
            Remote.DeviceFeatureAddedEvent evt = new Remote.DeviceFeatureAddedEvent();
            evt.DeviceFeatureId = deviceFeature.Id;
            evt.DeviceFeature = Fill(new Remote.DeviceFeature(), deviceFeature);
            return evt;
        }

        public static Remote.DeviceForwardAddedEvent CreateDeviceForwardAddedEvent(DeviceForward deviceForward)
        {
            Remote.DeviceForwardAddedEvent evt = new Remote.DeviceForwardAddedEvent();
            evt.DeviceFeatureId = deviceForward.Id;
            // The full forward is built with ToRemoteDeviceForward, so the added event carries
            // destination and mode as well as the shared fields.
            evt.DeviceForward = ToRemoteDeviceForward(deviceForward);
            return evt;
        }

        public static Remote.DeviceActionAddedEvent CreateDeviceActionAddedEvent(DeviceAction deviceAction)
        {
            Remote.DeviceActionAddedEvent evt = new Remote.DeviceActionAddedEvent();
            evt.DeviceFeatureId = deviceAction.Id;
            // Built through ToRemoteDeviceAction, not Fill alone, so the local and remote user
            // fields are included.
            evt.DeviceAction = ToRemoteDeviceAction(new Remote.DeviceAction(), deviceAction);
            return evt;
        }

        public static Remote.DeviceIndicationAddedEvent CreateDeviceIndicationAddedEvent(DeviceIndication deviceIndication)
        {
            Remote.DeviceIndicationAddedEvent evt = new Remote.DeviceIndicationAddedEvent();
            evt.DeviceFeatureId = deviceIndication.Id;
            evt.DeviceIndication = Fill(new Remote.DeviceIndication(), deviceIndication);
            return evt;
        }

        public static Remote.DeviceStateAddedEvent CreateDeviceStateAddedEvent(DeviceState deviceState)
        {
            Remote.DeviceStateAddedEvent evt = new Remote.DeviceStateAddedEvent();
            evt.DeviceFeatureId = deviceState.Id;
            evt.DeviceState = Fill(new Remote.DeviceState(), deviceState);
            return evt;
        }

        public static Remote.ActionGroupPickupAddedEvent CreateActionGroupPickupAddedEvent(ActionGroupPickup actionGroupPickup)
        {
            Remote.ActionGroupPickupAddedEvent evt = new Remote.ActionGroupPickupAddedEvent();
            evt.DeviceFeatureId = actionGroupPickup.Id;
            // An ActionGroupPickup is passed where a DeviceAction is expected. The generic
            // parameter keeps the result typed as Remote.ActionGroupPickup, so it fits the event
            // property.
            evt.ActionGroupPickup = ToRemoteDeviceAction(new Remote.ActionGroupPickup(), actionGroupPickup);
            return evt;
        }

        public static Remote.ActionGroupPickupChangedEvent CreateActionGroupPickupChangedEvent(ActionGroupPickup actionGroupPickup)
        {
            Remote.ActionGroupPickupChangedEvent evt = new Remote.ActionGroupPickupChangedEvent();
            evt.DeviceFeatureId = actionGroupPickup.Id;
            // Built exactly like the added event; a changed event resends the whole pickup, not
            // only the field that changed.
            evt.ActionGroupPickup = ToRemoteDeviceAction(new Remote.ActionGroupPickup(), actionGroupPickup);
            return evt;
        }

        public static Remote.ActionGroupPickupAcceptedEvent CreateActionGroupPickupAcceptedEvent(DeviceFeature actionGroupPickup, Call call)
        {
            Remote.ActionGroupPickupAcceptedEvent evt = new Remote.ActionGroupPickupAcceptedEvent();
            evt.DeviceFeatureId = actionGroupPickup.Id;
            // Only the feature's Id is read; the accepted call is converted by CallHelper and is
            // the event's payload.
            evt.Call = CallHelper.ToRemoteCall(call);
            return evt;
        }

        public static Remote.DeviceFeatureRemovedEvent CreateDeviceFeatureRemovedEvent(DeviceFeature deviceFeature)
        {
            Remote.DeviceFeatureRemovedEvent evt = new Remote.DeviceFeatureRemovedEvent();
            // A removal carries only the Id; no feature fields are sent.
            evt.DeviceFeatureId = deviceFeature.Id;
            return evt;
        }

        public static Remote.DeviceFeatureCheckedChangedEvent CreateDeviceFeatureCheckedChangedEvent(DeviceFeature deviceFeature)
        {
            Remote.DeviceFeatureCheckedChangedEvent evt = new Remote.DeviceFeatureCheckedChangedEvent();
            evt.DeviceFeatureId = deviceFeature.Id;
            // Like the other changed events below, this sends the Id and the single new value; the
            // feature's other fields are left unset.
            evt.Checked = deviceFeature.Checked;
            return evt;
        }

        public static Remote.DeviceFeatureDescriptionChangedEvent CreateDeviceFeatureDescriptionChangedEvent(DeviceFeature deviceFeature)
        {
            Remote.DeviceFeatureDescriptionChangedEvent evt = new Remote.DeviceFeatureDescriptionChangedEvent();
            evt.DeviceFeatureId = deviceFeature.Id;
            evt.Description = deviceFeature.Description;
            return evt;
        }

        public static Remote.DeviceFeatureEnabledChangedEvent CreateDeviceFeatureEnabledChangedEvent(DeviceFeature deviceFeature)
        {
            Remote.DeviceFeatureEnabledChangedEvent evt = new Remote.DeviceFeatureEnabledChangedEvent();
            evt.DeviceFeatureId = deviceFeature.Id;
            evt.Enabled = deviceFeature.Enabled;
            return evt;
        }

        public static Remote.DeviceFeatureTextChangedEvent CreateDeviceFeatureTextChangedEvent(DeviceFeature deviceFeature)
        {
            Remote.DeviceFeatureTextChangedEvent evt = new Remote.DeviceFeatureTextChangedEvent();
            evt.DeviceFeatureId = deviceFeature.Id;
            evt.Text = deviceFeature.Text;
            return evt;
        }

        public static Remote.DeviceForwardDestinationChangedEvent CreateDeviceForwardDestinationChangedEvent(DeviceForward deviceForward)
        {
            Remote.DeviceForwardDestinationChangedEvent evt = new Remote.DeviceForwardDestinationChangedEvent();
            evt.DeviceFeatureId = deviceForward.Id;
            evt.Destination = deviceForward.Destination;
            return evt;
        }

        public static Remote.DeviceForwardModeChangedEvent CreateDeviceForwardModeChangedEvent(DeviceForward deviceForward)
        {
            Remote.DeviceForwardModeChangedEvent evt = new Remote.DeviceForwardModeChangedEvent();
            evt.DeviceFeatureId = deviceForward.Id;
            // The new mode travels as its member name, the same form ToRemoteDeviceForward uses.
            evt.Mode = DeviceForwardModeHelper.ToRemoteDeviceForwardMode(deviceForward.Mode);
            return evt;
        }

        /// <summary>
        /// The action's fields are written into the object the caller passes in, and that same
        /// object is returned. Passing a new Remote.ActionGroupPickup gives back that type with the
        /// action fields set.
        /// </summary>
        private static T ToRemoteDeviceAction<T>(T remoteAction, DeviceAction deviceAction) where T : Remote.DeviceAction
        {
            // The return value is not needed here, because Fill writes into remoteAction itself.
            Fill(remoteAction, deviceAction);
            remoteAction.LocalUser = deviceAction.LocalUser;
            remoteAction.LocalDisplayName = deviceAction.LocalDisplayName;
            remoteAction.RemoteUser = deviceAction.RemoteUser;
            remoteAction.RemoteDisplayName = deviceAction.RemoteDisplayName;
            return remoteAction;
        }

        /// <summary>
        /// The shared copy for every feature type. It sets Id, Checked, Enabled, Text, Description,
        /// Tag and Parameters on the given object and returns it.
        /// </summary>
        private static T Fill<T>(T remoteFeature, DeviceFeature deviceFeature) where T : Remote.DeviceFeature
        {
            remoteFeature.Id = deviceFeature.Id;
            remoteFeature.Checked = deviceFeature.Checked;
            remoteFeature.Enabled = deviceFeature.Enabled;
            remoteFeature.Text = deviceFeature.Text;
            remoteFeature.Description = deviceFeature.Description;
            remoteFeature.Tag = deviceFeature.Tag;
            // Null parameters become an empty array, so the remote feature never gets a null
            // Parameters from this path.
            remoteFeature.Parameters = CommandParameterHelper.ToRemoteCommandParameterArray(deviceFeature.Parameters);
            return remoteFeature;
        }
    }
}
