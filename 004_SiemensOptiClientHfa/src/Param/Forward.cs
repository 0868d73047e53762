namespace Siemens.OptiClient.Hfa.Param
{
    using Siemens.OptiClient.Common;
    using Siemens.OptiClient.DeviceService.Forwards;
    using Siemens.OptiClient.Serialization;

    /// <summary>
    /// Represents a forward (mode and destination).
    /// </summary>
    public class Forward
    {
        /// <summary>
        /// This holds a local copy of the device forward's checked state. It is kept up to date
        /// only while a device forward is attached through SetForward.
        /// </summary>
        private bool m_bChecked;
        private Siemens.OptiClient.DeviceService.Forwards.Forward m_forward;
        /// <summary>
        /// The empty defaults are kept when a serializer uses the empty constructor and leaves
        /// properties unset.
        /// </summary>
        private string m_sText = "";
        private string m_sDestination = "";
        private string m_sMode = "";

        /// <summary>
        /// Empty constructor required by serialization/deserialization.
        /// </summary>
        public Forward()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Forward(Siemens.OptiClient.DeviceService.Forwards.Forward forward)
        {
            // The destination, mode and text are copied once here, so later changes on the device
            // forward do not reach these fields. Only Checked is tracked through the event. A null
            // forward throws here, before SetForward is reached.
            m_sDestination = forward.Destination;
            m_sMode = forward.Mode;
            m_sText = forward.Text;
            // The copied Checked value starts as false and is updated only when the device raises
            // CheckedChanged.
            SetForward(forward);
        }

        /// <summary>
        /// Type of the forward.
        /// </summary>
        [Serialize (StorageRelevancy.Session)]
        public string Type
        {
            get
            {
                return m_sMode;
            }
            // The serialized Type is stored in m_sMode and comes from forward.Mode.
            set { m_sMode = value; }
        }

        /// <summary>
        /// Destination (number) of the forward.
        /// </summary>
        [Serialize (StorageRelevancy.Session)]
        public string Destination
        {
            get
            {
                return m_sDestination;
            }
            set { m_sDestination = value; }
        }

        /// <summary>
        /// Initial activation state (valid after connect) of forward.
        /// This is for internal usage only, the real status is
        /// maintained in our DeviceService and only used inside this
        /// plug-in. In addition it is never read, because it will be overwritten
        /// by an update from the device.
        /// </summary>
        [Serialize (StorageRelevancy.Session)]
        public bool Checked
        {
            get
            {
                return m_bChecked;
            }
            set { m_bChecked = value; }
        }

        /// <summary>
        /// Fallback text (label) if no resource for csp information.
        /// </summary>
        [Serialize (StorageRelevancy.Session)]
        public string Text
        {
            get {  return m_sText; }
            set { m_sText = value; }
        }

        /// <summary>
        /// Returns a reference to our device forward object.
        /// </summary>
        public Siemens.OptiClient.DeviceService.Forwards.Forward DeviceForward
        {
            get
            {
                return m_forward;
            }
        }

        /// <summary>
        /// Stores a reference to our device forward object and register handlers.
        /// </summary>
        /// <param name="forward">The forward to set.</param>
        internal void SetForward(Siemens.OptiClient.DeviceService.Forwards.Forward forward)
        {
            // Setting the same forward again returns early, so the handler is never subscribed
            // twice.
            if (m_forward == forward)
            {
                return;
            }

            // The handler is detached from the old forward first, so it no longer writes into this
            // object.
            if (m_forward != null)
            {
                m_forward.CheckedChanged -= forward_CheckedChanged;
            }

            m_forward = forward;

            // Passing null detaches the forward without attaching a new one, and DeviceForward
            // then returns null.
            if (m_forward != null)
            {
                m_forward.CheckedChanged += forward_CheckedChanged;
            }
        }

        /// <summary>
        /// event handler for checked state.
        /// </summary>
        private void forward_CheckedChanged(object sender, System.EventArgs e)
        {
            // This reads m_forward rather than sender. It matches only because SetForward removes
            // the handler from any forward it replaces.
            m_bChecked = m_forward.Checked;
        }
    }
}
