namespace Siemens.OptiClient.Hfa
{
    using Elmerio.MelvaLix;

    /// <summary>
    /// This class implements the The Disable Local Time Send-Event Argument Type
    /// </summary>
    public class DisableLocalTimeChangedInfo
    {
        /// <summary>
        /// Only the access mode is carried, with no row or column, unlike the enable counterpart.
        /// </summary>
        private EvrovikClient.WindowAccessMode m_eWindowAccess;

        public DisableLocalTimeChangedInfo(EvrovikClient.WindowAccessMode eWindowAccess)
        {
            m_eWindowAccess = eWindowAccess;
        }

        /// <summary>
        /// Returns value AccessReadWrite if D800/D400 Telephone can belegt. When the optiClient is open on a Display Slot on a Terminal at the same time, set Enable Windows Mode to operate the Terminal
        /// </summary>
        public EvrovikClient.WindowAccessMode WindowAccess { get { return m_eWindowAccess; } }

        /// <summary>
        /// Returns the object as string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The access mode is printed by its enum name.
            return "DisableLocalTimeChangedInfo" + " - WindowAccess = " + m_eWindowAccess.ToString();
        }
    }
}
