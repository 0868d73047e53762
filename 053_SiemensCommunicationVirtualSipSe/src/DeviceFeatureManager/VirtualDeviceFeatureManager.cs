/*
 * Keeps a local collection of device features in step with a remote feature manager reached
 * through DeviceFeatureManagerDelegate. Local changes to forwards (add, remove, checked,
 * destination, mode) and feature invocations go out as task objects, which report back through the
 * TaskExecutionListener methods. Changes reported by the remote side arrive through the
 * IDeviceFeatureManagerEventListener callbacks. These wrap the remote objects in Virtual* types
 * and store them with base.Add, so the Add override below is bypassed. Forwards get three change
 * handlers attached when they are stored, and these are detached on Remove or on the remote
 * removal event.
 */
using Siemens.Communication.VirtualSipServiceProvider.Tasks;
using Exception = System.Exception;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.Platform.VirtualChannel.Communication;
using Siemens.UCSolutions.Sdk.Osc.Common.Scheduling;
using System;
using System.Collections.Generic;

namespace Siemens.Communication.VirtualSipServiceProvider.DeviceFeatureManager
{
    internal class VirtualDeviceFeatureManager : Siemens.Communication.DeviceFeatureManager, IDeviceFeatureManagerEventListener, TaskExecutionListener
    {
        /// <summary>
        /// Source of remote events, registered with this instance as listener in the constructor;
        /// it is not used anywhere else in this class.
        /// </summary>
        private DeviceFeatureManagerDelegate deviceFeatureManager;
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// Any exception from the factory or from registration is logged and swallowed, so
        /// construction itself never fails; the instance is then not registered as a listener.
        /// </summary>
        public VirtualDeviceFeatureManager()
        {
            try
            {
                deviceFeatureManager = DeviceFeatureManagerDelegateFactory.getInstance();
                deviceFeatureManager.addDeviceFeatureManagerEventListener(this);
            }
            catch (Exception e)
            {
                log.Error("DeviceFeatureManager Factory Error!", e);
            }
        }


        /// <summary>
        /// For a forward whose id is not yet present, runs an AddDeviceForwardTask for the caller's
        /// object and stores a VirtualDeviceForward built from a remote copy of it, not the item
        /// itself. A forward whose id is already present is ignored without any message. Every
        /// other feature type is stored directly.
        /// </summary>
        public override void Add(DeviceFeature item)
        {
            DeviceForward deviceForward = item as DeviceForward;
            if (deviceForward != null)
            {
                if (this[deviceForward.Id] == null)
                {
                    new AddDeviceForwardTask(deviceForward, this).run();
                    // do not add two device feature with the same id, in order to avoid DeviceFeatureAddedEvent from Server
                    VirtualDeviceForward virtualDeviceForward = new VirtualDeviceForward(deviceForward.Id, DeviceFeatureHelper.ToRemoteDeviceForward(deviceForward));
                    base.Add(virtualDeviceForward);
                    // Handlers are attached to the stored wrapper, so later edits made on it are
                    // sent to the remote side as tasks; edits on the original item passed to Add
                    // are not.
                    virtualDeviceForward.CheckedChanged += new EventHandler(deviceForward_CheckedChanged);
                    virtualDeviceForward.DestinationChanged += new EventHandler(deviceForward_DestinationChanged);
                    virtualDeviceForward.ModeChanged += new EventHandler(deviceForward_ModeChanged);
                }
            }
            else
            {
                base.Add(item);
            }
        }

        /// <summary>
        /// For forwards, runs RemoveDeviceForwardTask by id and detaches the change handlers so no
        /// further edits are sent, but the entry stays until OnDeviceFeatureRemoved. Other features
        /// are removed at once.
        /// </summary>
        public override void Remove(DeviceFeature item)
        {
            DeviceForward deviceForward = item as DeviceForward;
            if (deviceForward != null)
            {
                new RemoveDeviceForwardTask(item.Id, this).run();
                deviceForward.CheckedChanged -= new EventHandler(deviceForward_CheckedChanged);
                deviceForward.DestinationChanged -= new EventHandler(deviceForward_DestinationChanged);
                deviceForward.ModeChanged -= new EventHandler(deviceForward_ModeChanged);
                // do not remove device feature from DeviceFeature Key Collection here. because it will be removed by the event "DeviceFeatureRemovedEvent" from Server
            }
            else
            {
                base.Remove(item);
            }
        }

        /// <summary>
        /// Turns a local Checked change into a CheckedChangedTask with the feature's id and new
        /// value; a sender that is not a DeviceFeature is ignored.
        /// </summary>
        private void deviceForward_CheckedChanged(object sender, EventArgs e)
        {
            DeviceFeature deviceFeature = sender as DeviceFeature;
            if (deviceFeature != null)
            {
                new CheckedChangedTask(deviceFeature.Id, deviceFeature.Checked, this).run();
            }
        }

        /// <summary>
        /// A null item is ignored entirely and not passed to the base; otherwise the
        /// InvokeDeviceFeatureTask runs before the base handler.
        /// </summary>
        protected override void OnFeatureInvoked(DeviceFeature item)
        {
            if (item != null)
            {
                new InvokeDeviceFeatureTask(item, this).run();
                base.OnFeatureInvoked(item);
            }
        }

        /// <summary>
        /// Implement interface IDeviceFeatureManagerEventListener
        /// </summary>
        public void OnDeviceFeatureAdded(DeviceFeatureAddedEvent deviceFeatureAddedEvent)
        {
            // Like the other add callbacks except OnDeviceForwardAdded, this one does no
            // duplicate-id check of its own before calling base.Add.
            base.Add(new VirtualDeviceFeature(deviceFeatureAddedEvent.DeviceFeatureId, deviceFeatureAddedEvent.DeviceFeature));
        }

        /// <summary>
        /// Implement interface IDeviceFeatureManagerEventListener
        /// </summary>

        public void OnActionGroupPickupAdded(ActionGroupPickupAddedEvent actionGroupPickupAddedEvent)
        {
            base.Add(new VirtualActionGroupPickup(actionGroupPickupAddedEvent.ActionGroupPickup));
        }

        /// <summary>
        /// Implement interface IDeviceFeatureManagerEventListener
        /// </summary>
        public void OnDeviceActionAdded(DeviceActionAddedEvent deviceActionAddedEvent)
        {
            base.Add(new VirtualDeviceAction(deviceActionAddedEvent.DeviceFeatureId, deviceActionAddedEvent.DeviceAction));
        }

        /// <summary>
        /// Implement interface IDeviceFeatureManagerEventListener
        /// </summary>
        public void OnDeviceIndicationAdded(DeviceIndicationAddedEvent deviceIndicationAddedEvent)
        {
            base.Add(new VirtualDeviceIndication(deviceIndicationAddedEvent.DeviceFeatureId, deviceIndicationAddedEvent.DeviceIndication));
        }

        /// <summary>
        /// Implement interface IDeviceFeatureManagerEventListener
        /// </summary>
        public void OnDeviceForwardAdded(DeviceForwardAddedEvent deviceForwardAddedEvent)
        {
            // Skips ids that are already present, for example when Add above has already stored a
            // wrapper for that id.
            if (this[deviceForwardAddedEvent.DeviceFeatureId] == null)
            {
                VirtualDeviceForward virtualDeviceForward = new VirtualDeviceForward(deviceForwardAddedEvent.DeviceFeatureId, deviceForwardAddedEvent.DeviceForward);
                base.Add(virtualDeviceForward);
                // Assigned on every newly stored forward, so the most recently added forward's
                // NoAnswerTime is the value that remains.
                DeviceForward.NoAnswerTime = deviceForwardAddedEvent.DeviceForward.NoAnswerTime;
                virtualDeviceForward.CheckedChanged += new EventHandler(deviceForward_CheckedChanged);
                virtualDeviceForward.DestinationChanged += new EventHandler(deviceForward_DestinationChanged);
                virtualDeviceForward.ModeChanged += new EventHandler(deviceForward_ModeChanged);
            }
        }

        /// <summary>
        /// Sends the forward's new Destination to the remote side as a DestinationChangedTask;
        /// senders that are not forwards are ignored.
        /// </summary>
        private void deviceForward_DestinationChanged(object sender, EventArgs e)
        {
            DeviceForward deviceForward = sender as DeviceForward;
            if (deviceForward != null)
            {
                new DestinationChangedTask(deviceForward.Id, deviceForward.Destination, this).run();
            }
        }

        /// <summary>
        /// Sends the forward's new Mode to the remote side as a ModeChangedTask.
        /// </summary>
        private void deviceForward_ModeChanged(object sender, EventArgs e)
        {
            DeviceForward deviceForward = sender as DeviceForward;
            if (deviceForward != null)
            {
                new ModeChangedTask(deviceForward.Id, deviceForward.Mode, this).run();
            }
        }

        /// <summary>
        /// Implement interface IDeviceFeatureManagerEventListener
        /// </summary>
        public void OnDeviceStateAdded(DeviceStateAddedEvent deviceStateAddedEvent)
        {
            base.Add(new VirtualDeviceState(deviceStateAddedEvent.DeviceFeatureId, deviceStateAddedEvent.DeviceState));
        }

        /// <summary>
        /// Implement interface IDeviceFeatureManagerEventListener
        /// </summary>
        public void OnDeviceFeatureRemoved(DeviceFeatureRemovedEvent deviceFeatureRemovedEvent)
        {
            // This is where forwards passed to Remove actually leave the collection; the lookup is
            // by id, and handlers are detached only after the removal.
            DeviceFeature deviceFeature = this[deviceFeatureRemovedEvent.DeviceFeatureId];
            base.Remove(deviceFeature);
            DeviceForward deviceForward = deviceFeature as DeviceForward;
            if (deviceForward != null)
            {
                deviceForward.CheckedChanged -= new EventHandler(deviceForward_CheckedChanged);
                deviceForward.DestinationChanged -= new EventHandler(deviceForward_DestinationChanged);
                deviceForward.ModeChanged -= new EventHandler(deviceForward_ModeChanged);
            }
        }

        /// <summary>
        /// Implement interface IDeviceFeatureManagerEventListener
        /// </summary>
        public void OnDeviceFeatureCheckedChanged(DeviceFeatureCheckedChangedEvent deviceFeatureCheckedChangedEvent)
        {
            DeviceFeature deviceFeature = this[deviceFeatureCheckedChangedEvent.DeviceFeatureId];
            if (deviceFeature != null)
            {
                // On a VirtualDeviceForward, a differing value raises CheckedChanged, which
                // deviceForward_CheckedChanged turns into a CheckedChangedTask; an equal value
                // raises nothing.
                deviceFeature.Checked = deviceFeatureCheckedChangedEvent.Checked;
            }
            else
            {
                // Unknown ids are only logged and no feature is created for them, the same as in
                // the other change callbacks below.
                log.Error("OnDeviceFeatureCheckedChanged Error. Cannot find the DeviceFeature <" + deviceFeatureCheckedChangedEvent.DeviceFeatureId + ">!");
            }
        }

        /// <summary>
        /// Implement interface IDeviceFeatureManagerEventListener
        /// </summary>
        public void OnDeviceFeatureDescriptionChanged(DeviceFeatureDescriptionChangedEvent deviceFeatureDescriptionChangedEvent)
        {
            DeviceFeature deviceFeature = this[deviceFeatureDescriptionChangedEvent.DeviceFeatureId];
            if (deviceFeature != null)
            {
                deviceFeature.Description = deviceFeatureDescriptionChangedEvent.Description;
            }
            else
            {
                log.Error("OnDeviceFeatureDescriptionChanged Error. Cannot find the DeviceFeature <" + deviceFeatureDescriptionChangedEvent.DeviceFeatureId + ">!");
            }
        }

        /// <summary>
        /// Implement interface IDeviceFeatureManagerEventListener
        /// </summary>
        public void OnDeviceFeatureEnabledChanged(DeviceFeatureEnabledChangedEvent deviceFeatureEnabledChangedEvent)
        {
            DeviceFeature deviceFeature = this[deviceFeatureEnabledChangedEvent.DeviceFeatureId];
            if (deviceFeature != null)
            {
                deviceFeature.Enabled = deviceFeatureEnabledChangedEvent.Enabled;
            }
            else
            {
                log.Error("OnDeviceFeatureEnabledChanged Error. Cannot find the DeviceFeature <" + deviceFeatureEnabledChangedEvent.DeviceFeatureId + ">!");
            }
        }

        /// <summary>
        /// Implement interface IDeviceFeatureManagerEventListener
        /// </summary>
        public void OnDeviceFeatureTextChanged(DeviceFeatureTextChangedEvent deviceFeatureTextChangedEvent)
        {
            DeviceFeature deviceFeature = this[deviceFeatureTextChangedEvent.DeviceFeatureId];
            if (deviceFeature != null)
            {
                deviceFeature.Text = deviceFeatureTextChangedEvent.Text;
            }
            else
            {
                log.Error("OnDeviceFeatureTextChanged Error. Cannot find the DeviceFeature <" + deviceFeatureTextChangedEvent.DeviceFeatureId + ">!");
            }
        }

        /// <summary>
        /// Implement interface IDeviceFeatureManagerEventListener
        /// </summary>
        public void OnActionGroupPickupAccepted(ActionGroupPickupAcceptedEvent actionGroupPickupAcceptedEvent)
        {
            // The as-cast yields null both for an unknown id and for a feature of another type, so
            // both cases end in the error log.
            VirtualActionGroupPickup actionGroupPickup = this[actionGroupPickupAcceptedEvent.DeviceFeatureId] as VirtualActionGroupPickup;
            if (actionGroupPickup != null)
            {
                // The remote call is converted with CallHelper before the wrapper raises its
                // accepted notification.
                actionGroupPickup.TriggerOnCallAccepted(CallHelper.ToCommunicationCall(actionGroupPickupAcceptedEvent.Call));
            }
            else
            {
                log.Error("OnActionGroupPickupAccepted Error. Cannot find the DeviceFeature <" + actionGroupPickupAcceptedEvent.DeviceFeatureId + ">!");
            }
        }

        /// <summary>
        /// Implement interface IDeviceFeatureManagerEventListener
        /// </summary>
        public void OnActionGroupPickupChanged(ActionGroupPickupChangedEvent actionGroupPickupChangedEvent)
        {
            VirtualActionGroupPickup actionGroupPickup = this[actionGroupPickupChangedEvent.DeviceFeatureId] as VirtualActionGroupPickup;
            // Unlike the other change callbacks, a missing or mismatched id is ignored here
            // without logging.
            if (actionGroupPickup != null)
            {
                actionGroupPickup.UpdateActionGroupPickup(actionGroupPickupChangedEvent.ActionGroupPickup);
            }
        }

        /// <summary>
        /// Implement interface IDeviceFeatureManagerEventListener
        /// </summary>
        public void OnDeviceForwardDestinationChanged(DeviceForwardDestinationChangedEvent deviceForwardDestinationChangedEvent)
        {
            DeviceForward deviceForward = this[deviceForwardDestinationChangedEvent.DeviceFeatureId] as DeviceForward;
            if (deviceForward != null)
            {
                // On a VirtualDeviceForward, a new value raises DestinationChanged, which in turn
                // runs a DestinationChangedTask.
                deviceForward.Destination = deviceForwardDestinationChangedEvent.Destination;
            }
            else
            {
                log.Error("OnDeviceForwardDestinationChanged Error. Cannot find the DeviceFeature <" + deviceForwardDestinationChangedEvent.DeviceFeatureId + ">!");
            }
        }

        /// <summary>
        /// Implement interface IDeviceFeatureManagerEventListener
        /// </summary>
        public void OnDeviceForwardModeChanged(DeviceForwardModeChangedEvent deviceForwardModeChangedEvent)
        {
            DeviceForward deviceForward = this[deviceForwardModeChangedEvent.DeviceFeatureId] as DeviceForward;
            if (deviceForward != null)
            {
                // The remote mode is converted to DeviceForward.Modes; a VirtualDeviceForward
                // converts it back for storage and raises ModeChanged only if it differs.
                deviceForward.Mode = DeviceForwardModeHelper.ToDeviceForwardMode(deviceForwardModeChangedEvent.Mode);
            }
            else
            {
                log.Error("OnDeviceForwardModeChanged Error. Cannot find the DeviceFeature <" + deviceForwardModeChangedEvent.DeviceFeatureId + ">!");
            }
        }

        /// <summary>
        /// Receives the outcome of each task created with this instance as listener; since all
        /// three callbacks only log, a failed task leaves the local collection unchanged.
        /// </summary>
        public void onExecutionFailed(Exception e)
        {
            log.Error("onExecutionFailed", e);
        }

        public void onExecutionStopped(int attempts)
        {
            log.Warn("onExecutionStopped, attempts=" + attempts);
        }

        public void onExecutionSucceeded(Object result)
        {
            log.Debug("onExecutionSucceeded, result=" + result);
        }
    }
}
