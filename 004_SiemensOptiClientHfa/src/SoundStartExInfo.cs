namespace Siemens.OptiClient.Hfa
{
    /// <summary>
    /// This class implements the Sound Start Ex Send-Event Argument Type
    /// </summary>
    public class SoundStartExInfo
    {
        private int m_iSrc;
        private int m_iType;
        private string m_sSoundInfo;

        /// <summary>
        /// Source, type and info are stored as given, with no check and no ToString.
        /// </summary>
        public SoundStartExInfo(int iSrc, int iType, string sSoundInfo) 
        {
            m_iSrc = iSrc;
            m_iType = iType;
            m_sSoundInfo = sSoundInfo;
        }

        public int Src { get { return m_iSrc; } }
        public int Type { get { return m_iType; } }
        public string SoundInfo { get { return m_sSoundInfo; } }
    }
}
