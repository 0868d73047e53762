namespace Siemens.OptiClient.Hfa
{
    /// <summary>
    /// This class implements the Parkposition reply
    /// </summary>
    public class ParkResultInfo
    {
        /// <summary>
        /// The position is stored as given, with no check.
        /// </summary>
        private int m_iPosition;

        public ParkResultInfo(int iPosition)
        {
            m_iPosition = iPosition;
        }

        /// <summary>
        /// Returns the Position
        /// </summary>
        public int Position { get { return m_iPosition; } }
    }
}
