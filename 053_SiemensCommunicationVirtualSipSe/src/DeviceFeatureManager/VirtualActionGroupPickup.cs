/*
 * Presents a remote ActionGroupPickup object as a local ActionGroupPickup. Every property reads
 * from and writes to the wrapped remote object rather than keeping its own copy. Setters for
 * Enabled, Checked, Text and Description raise the matching change notification only when the
 * value really changes, so setting the same value twice raises nothing. Tag changes raise no
 * event, and UpdateActionGroupPickup refreshes the user and display names without raising any
 * events.
 */
using Siemens.Platform.VirtualChannel.Communication;

namespace Siemens.Communication.VirtualSipServiceProvider.DeviceFeatureManager
{
    internal class VirtualActionGroupPickup : ActionGroupPickup
    {
        #region Constructors

        public VirtualActionGroupPickup(Siemens.OptiClient.RemoteControlObjects.ActionGroupPickup remoteActionGroupPickup)
        {
            _remoteActionGroupPickup = remoteActionGroupPickup;
            // Parameters are converted once here, so later changes to the remote object's
            // parameters are not reflected in this property.
            Parameters = CommandParameterHelper.ToCommandParameterArray(_remoteActionGroupPickup.Parameters);
        }

        #endregion Constructors

        #region Public Properties

        public override string Id
        {
            get
            {
                return _remoteActionGroupPickup.Id;
            }
        }

        public override bool Enabled
        {
            set
            {
                // Returning early on an equal value keeps OnEnabledChanged from firing for a no-op
                // assignment.
                if (_remoteActionGroupPickup.Enabled == value) {
                    return;
                }

                _remoteActionGroupPickup.Enabled = value;
                OnEnabledChanged();
            }

            get
            {
                return _remoteActionGroupPickup.Enabled;
            }
        }

        public override bool Checked
        {
            set
            {
                if (_remoteActionGroupPickup.Checked == value) {
                    return;
                }

                _remoteActionGroupPickup.Checked = value;
                OnCheckedChanged();
            }

            get
            {
                return _remoteActionGroupPickup.Checked;
            }
        }

        public override string Text
        {
            set
            {
                // Unlike the Enabled and Checked setters, this setter returns silently when no
                // remote object is wrapped.
                if ((_remoteActionGroupPickup == null) || _remoteActionGroupPickup.Text == value) {
                    return;
                }

                _remoteActionGroupPickup.Text = value;
                OnTextChanged();
            }

            get
            {
                return _remoteActionGroupPickup.Text;
            }
        }

        public override string Description
        {
            set
            {
                if ((_remoteActionGroupPickup == null) || _remoteActionGroupPickup.Description == value) {
                    return;
                }

                _remoteActionGroupPickup.Description = value;
                OnDescriptionChanged();
            }

            get
            {
                return _remoteActionGroupPickup.Description;
            }
        }

        public override string Tag
        {
            set
            {
                // Written straight through, with no equality check and no change notification.
                _remoteActionGroupPickup.Tag = value;
            }
            get
            {
                return _remoteActionGroupPickup.Tag;
            }
        }

        public override string LocalUser
        {
            get
            {
                return _remoteActionGroupPickup.LocalUser;
            }
        }

        public override string LocalDisplayName
        {
            get
            {
                return _remoteActionGroupPickup.LocalDisplayName;
            }
        }

        public override string RemoteUser
        {
            get
            {
                return _remoteActionGroupPickup.RemoteUser;
            }
        }

        public override string RemoteDisplayName
        {
            get
            {
                return _remoteActionGroupPickup.RemoteDisplayName;
            }
        }

        #endregion Public Properties

        #region Package-Level Trigger Functions

        /// <summary>
        /// Exposes the base class's OnCallAccepted to other code in the assembly so that it can
        /// raise the event for this pickup.
        /// </summary>
        internal void TriggerOnCallAccepted(Call call)
        {
            OnCallAccepted(call);
        }

        /// <summary>
        /// Copies only the four user and display-name fields from the newer remote object. Id,
        /// state, text and parameters stay as they were, and no change event is raised.
        /// </summary>
        internal void UpdateActionGroupPickup(Siemens.OptiClient.RemoteControlObjects.ActionGroupPickup remoteActionGroupPickup)
        {
            _remoteActionGroupPickup.LocalUser = remoteActionGroupPickup.LocalUser;
            _remoteActionGroupPickup.LocalDisplayName = remoteActionGroupPickup.LocalDisplayName;
            _remoteActionGroupPickup.RemoteUser = remoteActionGroupPickup.RemoteUser;
            _remoteActionGroupPickup.RemoteDisplayName = remoteActionGroupPickup.RemoteDisplayName;
        }

        #endregion Package-Level Trigger Functions

        #region Private fields

        private Siemens.OptiClient.RemoteControlObjects.ActionGroupPickup _remoteActionGroupPickup;

        #endregion Private fields
    }
}
