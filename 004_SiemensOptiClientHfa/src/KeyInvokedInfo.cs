namespace Siemens.OptiClient.Hfa
{
    using Elmerio.MelvaLix;

    /// <summary>
    /// This class implements the Invoke Key Send-Event Argument Type
    /// </summary>
    public class KeyInvokedInfo
    {
        /// <summary>
        /// The column and row address a key; both are stored without a range check.
        /// </summary>
        private int m_iCol;
        private int m_iRow;
        private EvrovikClient.KeyState m_eKeyState;

        /// <summary>
        /// The parameters come in column-then-row order, so a caller passing row first swaps the
        /// key position without any error.
        /// </summary>
        public KeyInvokedInfo(int iCol, int iRow, EvrovikClient.KeyState eKeyState)
        {
            m_iCol = iCol;
            m_iRow = iRow;
            m_eKeyState = eKeyState;
        }

        /// <summary>
        /// Returns the column of the key to be invoked. Column 0 is the right most column on the terminal.
        /// Column 1 is optional column on the second add-on module.
        /// </summary>
        public int Col { get { return m_iCol; } }

        /// <summary>
        /// Returns the row of the key to be invoked. Row 0 is the bottom row on the terminal. Row 1 is the optional second row on the terminals keypad module.
        /// Row 2 is the optional row on the first add-on module. Row 3 is the optional second row on the first extension module.
        /// Row 4 is the optional row on the second add-on module.
        /// </summary>
        public int Row { get { return m_iRow; } }

        /// <summary>
        /// The state of the key press is carried through unchanged from the caller.
        /// </summary>
        public EvrovikClient.KeyState KeyState { get { return m_eKeyState; } }

        /// <summary>
        /// Returns the object as string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The output follows the same column, row, state order as the constructor.
            return "KeyInvokedInfo"
                + " - Col = " + m_iCol.ToString()
                + " - Row = " + m_iRow.ToString()
                + " - KeyState = " + m_eKeyState.ToString();
        }
    }
}
