/*
 * Local DeviceIndication backed entirely by a wrapped remote DeviceIndication: reads go to the
 * remote object, and setters write to it and raise the matching change notification only when the
 * value really changes.
 */
using Siemens.OptiClient.RemoteControlObjects;
using System;

namespace Siemens.Communication.VirtualSipServiceProvider.DeviceFeatureManager
{
    internal class VirtualDeviceIndication : DeviceIndication
    {
        /// <summary>
        /// Holds all the state behind the overridden properties.
        /// </summary>
        private Siemens.OptiClient.RemoteControlObjects.DeviceIndication _remoteDeviceIndication;

        /// <summary>
        /// Parameters is assigned only here, from the remote parameters; the id argument goes to
        /// the base while Id reads the remote object.
        /// </summary>
        public VirtualDeviceIndication(String id, Siemens.OptiClient.RemoteControlObjects.DeviceIndication remoteDeviceIndication)
            : base(id)
        {
            _remoteDeviceIndication = remoteDeviceIndication;
            Parameters = Siemens.Platform.VirtualChannel.Communication.CommandParameterHelper.ToCommandParameterArray(_remoteDeviceIndication.Parameters);
        }

        public override string Id
        {
            get { return _remoteDeviceIndication.Id; }
        }

        /// <summary>
        /// Every setter returns early on an equal value, so assigning the current Enabled, Checked,
        /// Text or Description raises no event.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return _remoteDeviceIndication.Enabled;
            }
            set
            {
                if (_remoteDeviceIndication.Enabled == value)
                {
                    return;
                }

                _remoteDeviceIndication.Enabled = value;
                OnEnabledChanged();
            }
        }

        public override bool Checked
        {
            get
            {
                return _remoteDeviceIndication.Checked;
            }
            set
            {
                if (_remoteDeviceIndication.Checked == value)
                {
                    return;
                }

                _remoteDeviceIndication.Checked = value;
                OnCheckedChanged();
            }
        }

        public override string Text
        {
            get
            {
                return _remoteDeviceIndication.Text;
            }
            set
            {
                if (_remoteDeviceIndication.Text == value)
                {
                    return;
                }

                _remoteDeviceIndication.Text = value;
                OnTextChanged();
            }
        }

        public override string Description
        {
            get
            {
                return _remoteDeviceIndication.Description;
            }
            set
            {
                if (_remoteDeviceIndication.Description == value)
                {
                    return;
                }

                _remoteDeviceIndication.Description = value;
                OnDescriptionChanged();
            }
        }

        /// <summary>
        /// Tag is the exception: it is always written and never notified.
        /// </summary>
        public override string Tag
        {
            get
            {
                return _remoteDeviceIndication.Tag;
            }
            set
            {
                _remoteDeviceIndication.Tag = value;
            }
        }
    }
}
