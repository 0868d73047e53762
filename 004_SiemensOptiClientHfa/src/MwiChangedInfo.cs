namespace Siemens.OptiClient.Hfa
{
    /// <summary>
    /// This class implements the Change MWI (Message Waiting Indication Send-Event Argument Type
    /// </summary>
    public class MwiChangedInfo
    {
        /// <summary>
        /// The value is set once and never changed.
        /// </summary>
        private bool m_bChecked;

        public MwiChangedInfo(bool bChecked)
        {
            m_bChecked = bChecked;
        }

        /// <summary>
        /// True means the message waiting indication is on.
        /// </summary>
        public bool Checked { get { return m_bChecked; } }

        /// <summary>
        /// Returns the object as string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Only the indication state is printed.
            return "MwiChangedInfo - Checked = " + m_bChecked.ToString();
        }
    }
}
