/*
 * Local DeviceForward that holds none of its own state: every property reads and writes the
 * wrapped remote DeviceForward. Setters compare against the current remote value first and raise
 * the matching change notification only when it differs. This is what lets
 * VirtualDeviceFeatureManager forward real edits as tasks without repeats.
 */
using Siemens.OptiClient.RemoteControlObjects;
using System;

namespace Siemens.Communication.VirtualSipServiceProvider.DeviceFeatureManager
{
    internal class VirtualDeviceForward : DeviceForward
    {
        /// <summary>
        /// Backing store for Id, Enabled, Checked, Text, Description, Tag and Mode.
        /// </summary>
        private Siemens.OptiClient.RemoteControlObjects.DeviceForward _remoteDeviceForward;

        /// <summary>
        /// The id goes to the base constructor, yet Id below reads the remote object's Id.
        /// Parameters is assigned only here, from the remote object's parameters.
        /// </summary>
        public VirtualDeviceForward(String id, Siemens.OptiClient.RemoteControlObjects.DeviceForward remoteDeviceState)
            : base(id)
        {
            _remoteDeviceForward = remoteDeviceState;
            Parameters = Siemens.Platform.VirtualChannel.Communication.CommandParameterHelper.ToCommandParameterArray(_remoteDeviceForward.Parameters);
        }

        public override string Id
        {
            get { return _remoteDeviceForward.Id; }
        }

        public override bool Enabled
        {
            get
            {
                return _remoteDeviceForward.Enabled;
            }
            set
            {
                if (_remoteDeviceForward.Enabled == value)
                {
                    return;
                }

                _remoteDeviceForward.Enabled = value;
                OnEnabledChanged();
            }
        }

        /// <summary>
        /// Raising CheckedChanged here is what the manager listens to, so assigning an equal value
        /// sends nothing to the remote side.
        /// </summary>
        public override bool Checked
        {
            get
            {
                return _remoteDeviceForward.Checked;
            }
            set
            {
                if (_remoteDeviceForward.Checked == value)
                {
                    return;
                }

                _remoteDeviceForward.Checked = value;
                OnCheckedChanged();
            }
        }

        public override string Text
        {
            get
            {
                return _remoteDeviceForward.Text;
            }
            set
            {
                if (_remoteDeviceForward.Text == value)
                {
                    return;
                }

                _remoteDeviceForward.Text = value;
                OnTextChanged();
            }
        }

        public override string Description
        {
            get
            {
                return _remoteDeviceForward.Description;
            }
            set
            {
                if (_remoteDeviceForward.Description == value)
                {
                    return;
                }

                _remoteDeviceForward.Description = value;
                OnDescriptionChanged();
            }
        }

        /// <summary>
        /// Tag is written through without any comparison and raises no notification.
        /// </summary>
        public override string Tag
        {
            get
            {
                return _remoteDeviceForward.Tag;
            }
            set
            {
                _remoteDeviceForward.Tag = value;
            }
        }

        /// <summary>
        /// The getter converts the stored remote mode on each read. The setter compares through
        /// that getter, so the check is done in DeviceForward.Modes, and it converts the value back
        /// before storing.
        /// </summary>
        public override DeviceForward.Modes Mode
        {
            get
            {
                return Siemens.Platform.VirtualChannel.Communication.DeviceForwardModeHelper.ToDeviceForwardMode(_remoteDeviceForward.Mode);
            }
            set
            {
                if (Mode == value)
                {
                    return;
                }
                _remoteDeviceForward.Mode = Siemens.Platform.VirtualChannel.Communication.DeviceForwardModeHelper.ToRemoteDeviceForwardMode(value);
                OnModeChanged();
            }
        }

        /// <summary>
        /// A string equal to the current destination returns early, so DestinationChanged is raised
        /// only for an actual change.
        /// </summary>
        public override string Destination
        {
            get
            {
                return _remoteDeviceForward.Destination;
            }
            set
            {
                if (_remoteDeviceForward.Destination == value)
                {
                    return;
                }
                _remoteDeviceForward.Destination = value;
                OnDestinationChanged();
            }
        }
    }
}
