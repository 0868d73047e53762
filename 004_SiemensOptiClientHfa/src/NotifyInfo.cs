namespace Siemens.OptiClient.Hfa
{
    using Elmerio.MelvaLix;

    /// <summary>
    /// This class implements the Notify Event Send-Event Argument Type
    /// </summary>
    public class NotifyInfo
    {
        /// <summary>
        /// The event value is kept as the wrapper's enum and passed on unchanged.
        /// </summary>
        private EvrovikClient.OlaEvent m_eEvent;

        public NotifyInfo(EvrovikClient.OlaEvent eEvent)
        {
            m_eEvent = eEvent;
        }

        /// <summary>
        /// Returns an OTP-Command event as a hexadecimal value
        /// </summary>
        public EvrovikClient.OlaEvent Event { get { return m_eEvent; } }
    }
}
