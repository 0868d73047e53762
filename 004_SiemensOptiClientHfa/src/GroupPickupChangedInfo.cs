namespace Siemens.OptiClient.Hfa
{
    /// <summary>
    /// Event argument class for group pickup changed events.
    /// </summary>
    public class GroupPickupChangedInfo
    {
        /// <summary>
        /// The value is set once and never changed.
        /// </summary>
        private bool m_bEnabled;

        /// <summary>
        /// Constructor.
        /// </summary>
        public GroupPickupChangedInfo(bool bEnabled)
        {
            m_bEnabled = bEnabled;
        }

        /// <summary>
        /// Returns the enable state of the command "Group pickup".
        /// </summary>
        public bool Enabled { get { return m_bEnabled; } }
    }
}
