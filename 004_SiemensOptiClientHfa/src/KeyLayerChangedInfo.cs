namespace Siemens.OptiClient.Hfa
{
    /// <summary>
    /// This class implements the Change Keylayer Send-Event Argument Type
    /// </summary>
    public class KeyLayerChangedInfo
    {
        /// <summary>
        /// The column and layer are stored as given, so values outside 0 and 1 are not rejected.
        /// </summary>
        private int m_iCol;
        private int m_iLayer;

        public KeyLayerChangedInfo(int iCol, int iLayer)
        {
            m_iCol = iCol;
            m_iLayer = iLayer;
        }

        /// <summary>
        /// Returns the applicable keymodule column 0,1
        /// </summary>
        public int Col { get { return m_iCol; } }

        /// <summary>
        /// Returns the function key layer 0,1 for normal, alternate
        /// </summary>
        public int Layer { get { return m_iLayer; } }

        /// <summary>
        /// Returns the object as string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Only column and layer are printed.
            return "KeyLayerChangedInfo" + " - Col = " + m_iCol.ToString() + " - Layer = " + m_iLayer.ToString();
        }
    }
}
