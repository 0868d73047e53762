namespace Siemens.OptiClient.Hfa
{
    /// <summary>
    /// This class implements the Change Display Send-Event Argument Type"
    /// </summary>
    public class DisplayChangedInfo
    {
        private DisplayTypes m_eDisplayType;
        private string m_sText;
        private int m_iDisplayLine;

        /// <summary>
        /// When no type is given, the display is taken to be MultiLine.
        /// </summary>
        public DisplayChangedInfo(int iDisplayLine, string sText)
        {
            // The text is stored as given, so it may be null, and ToString then prints an empty
            // pair of quotes.
            m_sText = sText;
            m_iDisplayLine = iDisplayLine;
            m_eDisplayType = DisplayTypes.MultiLine;
        }

        public DisplayChangedInfo(int iDisplayLine, string sText, DisplayTypes eDisplayType)
        {
            m_sText = sText;
            m_iDisplayLine = iDisplayLine;
            m_eDisplayType = eDisplayType;
        }

        /// <summary>
        /// Returns the display line to be changed. Line 0 is the 1st line, line 1 is the optional 2nd line
        /// </summary>
        public int DisplayLine { get { return m_iDisplayLine; } }

        /// <summary>
        /// Returns the content of the display line
        /// </summary>
        public string Text { get { return m_sText; } }

        /// <summary>
        /// Returns TwoLine if display is two lines display and MultiLine if display is more than two lines
        /// </summary>
        public DisplayTypes DisplayType { get { return m_eDisplayType; } }

        /// <summary>
        /// Defines the DisplayChangedInfo DisplayTypes
        /// </summary>
        public enum DisplayTypes
        {
            /// <summary>
            /// TwoLine DisplayChangedInfo type
            /// </summary>
            TwoLine,
            /// <summary>
            /// MulitLine DisplayChangedInfo type
            /// </summary>
            MultiLine
        }

        /// <summary>
        /// Returns the object as string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The display type is left out of this string, so two events that differ only in type
            // log the same.
            return "DisplayChangedInfo" + " - DisplayLine = " + m_iDisplayLine.ToString() + " - Text = '" + m_sText + "'";
        }
    }
}
