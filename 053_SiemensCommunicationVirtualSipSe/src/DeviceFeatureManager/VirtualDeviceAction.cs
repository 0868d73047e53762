/*
 * Presents a remote DeviceAction object as a local DeviceAction. Every property reads from and
 * writes to the wrapped remote object. Setters for Enabled, Checked, Text and Description write
 * only when the value differs and then raise the matching change notification. Tag is written
 * through without a notification, and the user and display-name properties are read-only views of
 * the remote object.
 */
using Siemens.Platform.VirtualChannel.Communication;

namespace Siemens.Communication.VirtualSipServiceProvider.DeviceFeatureManager
{
    internal class VirtualDeviceAction : DeviceAction
    {
        #region Local Data

        private Siemens.OptiClient.RemoteControlObjects.DeviceAction _remoteDeviceAction;

        #endregion Local Data

        #region Constructors

        /// <summary>
        /// The id is handed to the base constructor, but the Id property below reads the remote
        /// object's Id rather than this argument. Parameters are converted once, at construction.
        /// </summary>
        public VirtualDeviceAction(string id, Siemens.OptiClient.RemoteControlObjects.DeviceAction remoteDeviceAction) : base(id)
        {
            _remoteDeviceAction = remoteDeviceAction;
            Parameters = CommandParameterHelper.ToCommandParameterArray(_remoteDeviceAction.Parameters);
        }

        #endregion Constructors

        #region Public Properties

        public override string Id
        {
            get
            {
                return _remoteDeviceAction.Id;
            }
        }

        public override bool Enabled
        {
            set
            {
                // An equal value returns early, so OnEnabledChanged fires only for a real change.
                if (_remoteDeviceAction.Enabled == value) {
                    return;
                }

                _remoteDeviceAction.Enabled = value;
                OnEnabledChanged();
            }

            get
            {
                return _remoteDeviceAction.Enabled;
            }
        }

        public override bool Checked
        {
            set
            {
                if (_remoteDeviceAction.Checked == value) {
                    return;
                }

                _remoteDeviceAction.Checked = value;
                OnCheckedChanged();
            }

            get
            {
                return _remoteDeviceAction.Checked;
            }
        }

        public override string Text
        {
            set
            {
                // Uses string equality, so assigning the same text again raises no OnTextChanged.
                if (_remoteDeviceAction.Text == value) {
                    return;
                }

                _remoteDeviceAction.Text = value;
                OnTextChanged();
            }

            get
            {
                return _remoteDeviceAction.Text;
            }
        }

        public override string Description
        {
            set
            {
                if (_remoteDeviceAction.Description == value) {
                    return;
                }

                _remoteDeviceAction.Description = value;
                OnDescriptionChanged();
            }

            get
            {
                return _remoteDeviceAction.Description;
            }
        }

        public override string Tag
        {
            set
            {
                // Tag changes raise no event, unlike the other writable properties.
                _remoteDeviceAction.Tag = value;
            }
            get
            {
                return _remoteDeviceAction.Tag;
            }
        }

        /// <summary>
        /// Read-only; its value comes straight from the remote object on each read.
        /// </summary>
        public override string LocalUser
        {
            get
            {
                return _remoteDeviceAction.LocalUser;
            }
        }

        public override string LocalDisplayName
        {
            get
            {
                return _remoteDeviceAction.LocalDisplayName;
            }
        }

        public override string RemoteUser
        {
            get
            {
                return _remoteDeviceAction.RemoteUser;
            }
        }

        public override string RemoteDisplayName
        {
            get
            {
                return _remoteDeviceAction.RemoteDisplayName;
            }
        }

        #endregion Public Properties
    }
}
