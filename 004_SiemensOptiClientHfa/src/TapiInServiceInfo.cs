namespace Siemens.OptiClient.Hfa
{
    /// <summary>
    /// Event argument class for InService events.
    /// </summary>
    public class TapiInServiceInfo
    {
        /// <summary>
        /// The value is set once and never changed.
        /// </summary>
        private bool m_bInService;

        /// <summary>
        /// Constructor.
        /// </summary>
        public TapiInServiceInfo(bool bInService)
        {
            m_bInService = bInService;
        }

        /// <summary>
        /// Returns if the connection is running.
        /// </summary>
        public bool InService { get { return m_bInService; } }
    }
}
