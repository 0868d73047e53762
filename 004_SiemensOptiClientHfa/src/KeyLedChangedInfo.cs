namespace Siemens.OptiClient.Hfa
{
    using Siemens.OptiClient.PhoneService;

    /// <summary>
    /// This class implements the Change Key LED Send-Event Argument Type
    /// </summary>
    public class KeyLedChangedInfo
    {
        /// <summary>
        /// The column and row use the same key addressing as KeyInvokedInfo.
        /// </summary>
        private int m_iCol;
        private int m_iRow;
        private LedBlinkMode m_eBlinkMode;

        /// <summary>
        /// The parameters come in column-then-row order, the same as KeyInvokedInfo and
        /// KeyTextChangedInfo.
        /// </summary>
        public KeyLedChangedInfo(int iCol, int iRow, LedBlinkMode eBlinkMode)
        {
            m_iCol = iCol;
            m_iRow = iRow;
            // The blink mode is stored without any check.
            m_eBlinkMode = eBlinkMode;
        }

        /// <summary>
        /// Returns the column of the key to be changed. Column 0 is the right most column on the terminal. Column 1 is optional column on the second add-on module.
        /// </summary>
        public int Col { get { return m_iCol; } }

        /// <summary>
        /// Returns the row of the key to be changed. Row 0 is the bottom row on the terminal. Row 1 is the optional second row on the terminals keypad module.
        /// Row 2 is the optional row on the first add-on module.
        /// Row 3 is the optional second row on the first extension module.
        /// Row 4 is the optional row on the second add-on module.
        /// </summary>
        public int Row { get { return m_iRow; } }

        /// <summary>
        /// Returns LedModeOff, LedModeFlash, LedModeOn or LedModeSpecial
        /// </summary>
        public LedBlinkMode BlinkMode { get { return m_eBlinkMode; } }

        /// <summary>
        /// Returns the object as string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The blink mode prints by its enum name.
            return ("KeyLedChangedInfo"
                + " - Col = " + m_iCol.ToString()
                + " - Row = " + m_iRow.ToString()
                + " - BlinkMode = " + m_eBlinkMode.ToString());
        }
    }
}
