namespace Siemens.OptiClient.Hfa
{
    /// <summary>
    /// Event argument class for HfaDisconnected events.
    /// </summary>
    public class TapiDisconnectedInfo
    {
        /// <summary>
        /// The field holds the connection service that raised the event, and it is never replaced
        /// after construction.
        /// </summary>
        private Siemens.OptiClient.Hfa.Audio.HfaConnectionService m_connectionService;

        /// <summary>
        /// Constructor.
        /// </summary>
        public TapiDisconnectedInfo(Siemens.OptiClient.Hfa.Audio.HfaConnectionService connectionService)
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
            return "TapiDisconnectedInfo";
        }
    }
}
