namespace Siemens.OptiClient.Hfa
{
    using Elmerio.MelvaLix;

    /// <summary>
    /// This class implements the Change System Small Remote Site Send-Event Argument Type
    /// </summary>
    public class SystemChangedInfo
    {
        private EvrovikClient.SmallRemoteSiteSystems m_eSmallRemoteSiteSystems;

        public SystemChangedInfo(EvrovikClient.SmallRemoteSiteSystems eSmallRemoteSiteSystems)
        {
            m_eSmallRemoteSiteSystems = eSmallRemoteSiteSystems;
        }

        /// <summary>
        /// Returns the Small Remote Site Systems[SmallRemoteSiteXpBase, SmallRemoteSiteUpn, SmallRemoteSiteOptiPointBusiness ]
        /// </summary>
        public EvrovikClient.SmallRemoteSiteSystems SmallRemoteSiteSystems { get { return m_eSmallRemoteSiteSystems; } }

        /// <summary>
        /// Returns the Object as String
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // base.ToString() prints the full type name before the system value.
            return base.ToString() + " - SmallRemoteSiteSystems = " + m_eSmallRemoteSiteSystems.ToString();
        }
    }
}
