namespace Siemens.OptiClient.Hfa
{
    using Elmerio.MelvaLix;

    /// <summary>
    /// This class implements the Toogle Hook Send-Event Argument Type
    /// </summary>
    public class HookToogleInfo
    {
        private EvrovikClient.HookState m_eHookState;
        private int m_iDelay;

        /// <summary>
        /// The parameter name shows that this is the state to enter first, before the hook toggles
        /// back after the delay.
        /// </summary>
        public HookToogleInfo(EvrovikClient.HookState eFirstHookState, int iDelay)
        {
            m_eHookState = eFirstHookState;
            // The delay is stored as given, so zero or a negative value reaches the handler
            // unchanged.
            m_iDelay = iDelay;
        }

        /// <summary>
        /// Returns the first hook state, HooOff or HookOn
        /// </summary>
        public EvrovikClient.HookState FirstHookState { get { return m_eHookState; } }

        /// <summary>
        /// Returns the wait time in millseconds to toggle back to the previous hook state
        /// </summary>
        public int Delay { get { return m_iDelay; } }
    }
}
