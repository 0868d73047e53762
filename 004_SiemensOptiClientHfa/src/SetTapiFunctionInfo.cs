namespace Siemens.OptiClient.Hfa
{
    using Siemens.OptiClient.Hfa.Connection;

    /// <summary>
    /// This class implements the Set Tapi Function Send-Event Argument Type
    /// </summary>
    public class SetTapiFunctionInfo
    {
        private int m_iTapiCallId;
        private TapiCallFunctions m_efTapiCallFunctions;
        /// <summary>
        /// The empty default is always overwritten by the constructor, null included.
        /// </summary>
        private string m_sParam = "";

        public SetTapiFunctionInfo(int iTapiCallId, TapiCallFunctions efTapiCallFunctions, string sParam)
        {
            m_iTapiCallId = iTapiCallId;
            // The function value is passed on unchanged.
            m_efTapiCallFunctions = efTapiCallFunctions;
            m_sParam = sParam;
        }

        /// <summary>
        /// Returns the tapi call id
        /// </summary>
        public int TapiCallId { get { return m_iTapiCallId; } }

        /// <summary>
        /// Returns the the telephony query
        /// </summary>
        public TapiCallFunctions TapiCallFunctions { get { return m_efTapiCallFunctions; } }

        /// <summary>
        /// Returns the Param
        /// </summary>
        public string Param { get { return m_sParam; } }
    }
}
