namespace Siemens.OptiClient.Hfa
{
    using Elmerio.MelvaLix;

    /// <summary>
    /// This class implements the Change Hook Send-Event Argument Type
    /// </summary>
    public class HookChangeInfo
    {
        /// <summary>
        /// The value is set once and never changed, and no ToString override is given.
        /// </summary>
        private EvrovikClient.HookState m_eHookState;

        public HookChangeInfo(EvrovikClient.HookState eHookState)
        {
            m_eHookState = eHookState;
        }

        /// <summary>
        /// Returns the new hook state, HookOn or HookOff
        /// </summary>
        public EvrovikClient.HookState HookState { get { return m_eHookState; } }
    }
}
