namespace Siemens.OptiClient.Hfa
{
    /// <summary>
    /// Event argument class for TapiConnected events.
    /// </summary>
    public class TapiConnectedInfo
    {
        /// <summary>
        /// The field holds the connection service that raised the event, and it is never replaced
        /// after construction.
        /// </summary>
        private Siemens.OptiClient.Hfa.Audio.HfaConnectionService m_connectionService;

        /// <summary>
        /// Constructor.
        /// </summary>
        public TapiConnectedInfo(Siemens.OptiClient.Hfa.Audio.HfaConnectionService connectionService)
        {
            m_connectionService = connectionService;
        }

        /// <summary>
        /// Returns the HiPath connection service instance.
        /// </summary>
        public Siemens.OptiClient.Hfa.Audio.HfaConnectionService HiPathConnectionService { get { return m_connectionService; } }

        /// <summary>
        /// Returns the object as string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Only the class name is returned; the service instance is not printed.
            return "TapiConnectedInfo";
        }
    }
}
