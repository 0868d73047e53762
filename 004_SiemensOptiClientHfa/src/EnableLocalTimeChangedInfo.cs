namespace Siemens.OptiClient.Hfa
{
    using Elmerio.MelvaLix;

    /// <summary>
    /// This class implements the The Enable Local Time Changed Send-Event Argument Type
    /// </summary>
    public class EnableLocalTimeChangedInfo
    {
        private EvrovikClient.WindowAccessMode m_eWindowAccess;
        private int m_iRow;
        private int m_iColumn;

        /// <summary>
        /// Row and column are stored as given, with no check against the terminal layout.
        /// </summary>
        public EnableLocalTimeChangedInfo(EvrovikClient.WindowAccessMode eWindowAccess, int iRow, int iColumn)
        {
            m_eWindowAccess = eWindowAccess;
            m_iRow = iRow;
            m_iColumn = iColumn;
        }

        /// <summary>
        /// Returns value AccessReadWrite if D800/D400 Telephone can belegt. When the optiClient is open on a Display Slot on a Terminal at the same time, set Enable Windows Mode to operate the Terminal
        /// </summary>
        public EvrovikClient.WindowAccessMode WindowAccess { get { return m_eWindowAccess; } }

        /// <summary>
        /// Returns the terminal row
        /// </summary>
        public int Row { get { return m_iRow; } }

        /// <summary>
        /// Returns the Terminal column
        /// </summary>
        public int Column { get { return m_iColumn; } }

        /// <summary>
        /// Returns the object as string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // This reads the access mode through the property, which returns the same field.
            return ("EnableLocalTimeChangedInfo"
                + " - WindowAccess = " + this.WindowAccess.ToString()
                + " - Row = " + m_iRow.ToString()
                + " - Column = " + m_iColumn.ToString());
        }
    }
}
