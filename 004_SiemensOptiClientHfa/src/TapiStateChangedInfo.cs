namespace Siemens.OptiClient.Hfa
{
    /// <summary>
    /// Event argument class for Tapi state changed events.
    /// </summary>
    public class TapiStateChangedInfo
    {
        /// <summary>
        /// The value is set once and never changed.
        /// </summary>
        private bool m_bConnected;

        /// <summary>
        /// Constructor.
        /// </summary>
        public TapiStateChangedInfo(bool bConnected)
        {
            // True means connected, false means not connected.
            m_bConnected = bConnected;
        }

        /// <summary>
        /// Returns the current connection state.
        /// </summary>
        public bool Connected { get { return m_bConnected; } }
    }
}
