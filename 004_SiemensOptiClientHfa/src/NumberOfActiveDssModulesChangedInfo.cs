namespace Siemens.OptiClient.Hfa
{
    /// <summary>
    /// This class implements the Set Number of active Dss Modules Send-Event Argument Type
    /// </summary>
    public class NumberOfActiveDssModulesChangedInfo
    {
        /// <summary>
        /// The value is stored as given, with no check against the number of modules installed.
        /// </summary>
        private int m_iNumberOfActiveDssModules;

        /// <summary>
        /// This carries a reported count, which sets it apart from SetNumberOfActiveDssModulesInfo,
        /// the request to change it.
        /// </summary>
        public NumberOfActiveDssModulesChangedInfo(int iNumberOfActiveDssModules)
        {
            m_iNumberOfActiveDssModules = iNumberOfActiveDssModules;
        }

        /// <summary>
        /// Returns the current Number of Active Dss Modules
        /// </summary>
        public int NumberOfActiveDssModulesChanged { get { return m_iNumberOfActiveDssModules; } }

        /// <summary>
        /// Returns the object as string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The class name is printed, so reports and requests of the count can be told apart in
            // logs.
            return "NumberOfActiveDssModulesChangedInfo - NumberOfActiveDssModules = " + m_iNumberOfActiveDssModules.ToString();
        }
    }
}
