namespace Siemens.OptiClient.Hfa
{
    /// <summary>
    /// This class implements the Change Display Invert State Send-Event Argument Type
    /// </summary>
    public class DisplayInvertInfo
    {
        /// <summary>
        /// The line index is stored without a range check.
        /// </summary>
        private int m_iDisplayLine;

        public DisplayInvertInfo(int iDisplayLine)
        {
            m_iDisplayLine = iDisplayLine;
        }

        /// <summary>
        /// Returns the display line to be changed. Line 0 is the 1st line, line 1 is the optional 2nd line
        /// </summary>
        public int DisplayLine { get { return m_iDisplayLine; } }

        /// <summary>
        /// Returns the object as string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // This string holds only the line index.
            return "DisplayInvertInfo" + " - DisplayLine = " + m_iDisplayLine.ToString();
        }
    }
}
