/*
 * Local DeviceState that holds no state of its own and defers every property to a wrapped remote
 * DeviceState. Setters write through and raise a change notification only when the new value
 * differs from the remote one.
 */
using Siemens.OptiClient.RemoteControlObjects;
using System;

namespace Siemens.Communication.VirtualSipServiceProvider.DeviceFeatureManager
{
    internal class VirtualDeviceState : DeviceState
    {
        /// <summary>
        /// Backing object for all the overridden properties.
        /// </summary>
        private Siemens.OptiClient.RemoteControlObjects.DeviceState _remoteDeviceState;

        /// <summary>
        /// The id argument only reaches the base constructor, because Id reads the remote object;
        /// Parameters is assigned once here from the remote parameters.
        /// </summary>
        public VirtualDeviceState(String id, Siemens.OptiClient.RemoteControlObjects.DeviceState remoteDeviceState)
            : base(id)
        {
            _remoteDeviceState = remoteDeviceState;
            Parameters = Siemens.Platform.VirtualChannel.Communication.CommandParameterHelper.ToCommandParameterArray(_remoteDeviceState.Parameters);
        }

        public override string Id
        {
            get { return _remoteDeviceState.Id; }
        }

        /// <summary>
        /// The Enabled, Checked, Text and Description setters follow one pattern: compare, return
        /// on equality, otherwise store remotely and then notify.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return _remoteDeviceState.Enabled;
            }
            set
            {
                if (_remoteDeviceState.Enabled == value)
                {
                    return;
                }

                _remoteDeviceState.Enabled = value;
                OnEnabledChanged();
            }
        }

        public override bool Checked
        {
            get
            {
                return _remoteDeviceState.Checked;
            }
            set
            {
                if (_remoteDeviceState.Checked == value)
                {
                    return;
                }

                _remoteDeviceState.Checked = value;
                OnCheckedChanged();
            }
        }

        public override string Text
        {
            get
            {
                return _remoteDeviceState.Text;
            }
            set
            {
                if (_remoteDeviceState.Text == value)
                {
                    return;
                }

                _remoteDeviceState.Text = value;
                OnTextChanged();
            }
        }

        public override string Description
        {
            get
            {
                return _remoteDeviceState.Description;
            }
            set
            {
                if (_remoteDeviceState.Description == value)
                {
                    return;
                }

                _remoteDeviceState.Description = value;
                OnDescriptionChanged();
            }
        }

        /// <summary>
        /// Tag has no equality check and no notification.
        /// </summary>
        public override string Tag
        {
            get
            {
                return _remoteDeviceState.Tag;
            }
            set
            {
                _remoteDeviceState.Tag = value;
            }
        }
    }
}
