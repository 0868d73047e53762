namespace Siemens.OptiClient.Hfa
{
    /// <summary>
    /// This class implements the Parkpositions reply
    /// </summary>
    public class ParkPositionsInfo
    {
        /// <summary>
        /// The count is stored as given, with no check.
        /// </summary>
        private int m_iParkPositions;

        public ParkPositionsInfo(int iParkPositions)
        {
            m_iParkPositions = iParkPositions;
        }

        /// <summary>
        /// Returns the park positions
        /// </summary>
        public int iParkPositions { get { return m_iParkPositions; } }
    }
}
