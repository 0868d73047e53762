namespace Siemens.OptiClient.Hfa
{

    /// <summary>
    /// This class implements the Change Key Text Send-Event Argument Type
    /// </summary>
    public class KeyTextChangedInfo
    {
        private int m_iCol;
        private int m_iRow;
        private string m_sText;

        /// <summary>
        /// The column and row use the same key addressing as KeyLedChangedInfo.
        /// </summary>
        public KeyTextChangedInfo(int iCol, int iRow, string sText)
        {
            m_iCol = iCol;
            m_iRow = iRow;
            // The text is trimmed of leading and trailing white space, so a label padded for the
            // display arrives without padding. A null text throws a NullReferenceException here.
            m_sText = sText.Trim();
        }

        /// <summary>
        /// Returns the column of the key to be changed. Column 0 is the right most column on the terminal. Column 1 is optional column on the second add-on module.
        /// </summary>
        public int Col { get { return m_iCol; } }

        /// <summary>
        /// Returns the row of the key to be changed. Row 0 is the bottom row on the terminal. Row 1 is the optional second row on the terminals keypad module. Row 2 is the optional row on the first add-on module. Row 3 is the optional second row on the first extension module. Row 4 is the optional row on the second add-on module.
        /// </summary>
        public int Row { get { return m_iRow; } }

        /// <summary>
        /// Returns the new text of the key
        /// </summary>
        public string Text { get { return m_sText; } }

        /// <summary>
        /// Returns the object as string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The text prints already trimmed, inside single quotes.
            return "KeyTextChangedInfo" + " - Col = " + m_iCol.ToString() + " -Row = " + m_iRow.ToString() + " - Text = '" + m_sText + "'";
        }
    }
}
