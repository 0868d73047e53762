namespace Siemens.OptiClient.Hfa
{
    /// <summary>
    /// This class implements the Send Nummerick Key Send-Event Argument Type
    /// </summary>
    public class SendNumpadKeyInfo
    {
        /// <summary>
        /// The key value is stored without any check of its range.
        /// </summary>
        private int m_iNumber;

        public SendNumpadKeyInfo(int iNumber)
        {
            m_iNumber = iNumber;
        }

        /// <summary>
        /// Returns the number of the selected nummerick key
        /// </summary>
        public int Number { get { return m_iNumber; } }

        /// <summary>
        /// Returns the object as string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The value prints as a decimal number.
            return "SendNumpadKeyInfo" + " - Number = " + m_iNumber.ToString();
        }
    }
}
