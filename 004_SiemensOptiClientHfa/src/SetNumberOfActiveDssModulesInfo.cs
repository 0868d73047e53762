namespace Siemens.OptiClient.Hfa
{

    /// <summary>
    /// This class implements the Set Number of active Dss Modules Send-Event Argument Type
    /// </summary>
    public class SetNumberOfActiveDssModulesInfo
    {
        /// <summary>
        /// The value is stored as given, with no check.
        /// </summary>
        private int m_iNumberOfActiveDssModules;

        public SetNumberOfActiveDssModulesInfo(int iNumberOfActiveDssModules)
        {
            m_iNumberOfActiveDssModules = iNumberOfActiveDssModules;
        }

        /// <summary>
        /// Returns the new Number of Active Dss Modules
        /// </summary>
        public int NumberOfActiveDssModules { get { return m_iNumberOfActiveDssModules; } }

        /// <summary>
        /// Returns the object as string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The class name is printed, so requests can be told apart from the reports sent by
            // NumberOfActiveDssModulesChangedInfo.
            return "SetNumberOfActiveDssModulesInfo - NumberOfActiveDssModules = " + m_iNumberOfActiveDssModules.ToString();
        }
    }
}
