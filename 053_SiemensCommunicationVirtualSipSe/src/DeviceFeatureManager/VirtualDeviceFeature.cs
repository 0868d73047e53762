/*
 * Presents a remote-control device feature as a platform DeviceFeature by forwarding every
 * property to the wrapped remote object, which holds all of the state. The setters for Enabled,
 * Checked, Text and Description write only when the new value differs, and then raise the matching
 * change notification, so writing the same value twice fires one notification at most. Tag is
 * passed through with no check and no notification.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.Platform.VirtualChannel.Communication;

namespace Siemens.Communication.VirtualSipServiceProvider.DeviceFeatureManager
{
    class VirtualDeviceFeature : DeviceFeature
    {
        private Siemens.OptiClient.RemoteControlObjects.DeviceFeature _remoteDeviceFeature;

        public VirtualDeviceFeature(string id, Siemens.OptiClient.RemoteControlObjects.DeviceFeature remoteDeviceFeature)
            : base(id)
        {
            _remoteDeviceFeature = remoteDeviceFeature;

            // The remote object is read at once, so a null remoteDeviceFeature throws here, during
            // construction.
            this.Parameters = CommandParameterHelper.ToCommandParameterArray(_remoteDeviceFeature.Parameters);
        }

        public override string Id
        {
            // The id given to the constructor goes to the base class, but this getter reports the
            // remote object's Id.
            get { return _remoteDeviceFeature.Id; }
        }

        public override bool Enabled
        {
            get { return _remoteDeviceFeature.Enabled; }
            set
            {
                if (_remoteDeviceFeature.Enabled == value)
                {
                    return;
                }

                _remoteDeviceFeature.Enabled = value;

                OnEnabledChanged();
            }
        }

        public override bool Checked
        {
            get { return _remoteDeviceFeature.Checked; }
            set
            {
                if (_remoteDeviceFeature.Checked == value)
                {
                    return;
                }

                _remoteDeviceFeature.Checked = value;

                OnCheckedChanged();
            }
        }

        public override string Text
        {
            get { return _remoteDeviceFeature.Text; }
            set
            {
                if (_remoteDeviceFeature.Text == value)
                {
                    return;
                }

                _remoteDeviceFeature.Text = value;

                OnTextChanged();
            }
        }

        public override string Description
        {
            get { return _remoteDeviceFeature.Description; }
            set
            {
                if (_remoteDeviceFeature.Description == value)
                {
                    return;
                }

                _remoteDeviceFeature.Description = value;

                OnDescriptionChanged();
            }
        }

        public override string Tag
        {
            get { return _remoteDeviceFeature.Tag; }
            set { _remoteDeviceFeature.Tag = value; }
        }
    }
}
