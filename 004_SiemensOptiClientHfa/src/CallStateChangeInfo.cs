namespace Siemens.OptiClient.Hfa
{
    using Elmerio.OptiClient.HiPath.TapiWrapper;

    /// <summary>
    /// Event argument class for HiPath.CallStateChanged events.
    /// </summary>
    public class CallStateChangeInfo
    {
        /// <summary>
        /// The fields are set only in the constructor and never changed afterwards, so an instance
        /// stays fixed once it is raised.
        /// </summary>
        private int m_iCallLeg;
        private CallStates m_CallState = CallStates.Unknown;
        private Siemens.OptiClient.Hfa.Audio.TapiOrigin m_Origin = Siemens.OptiClient.Hfa.Audio.TapiOrigin.Unknown;
        /// <summary>
        /// The empty-string defaults never survive construction, because the constructor overwrites
        /// both numbers with whatever it is given, null included.
        /// </summary>
        private string m_sNumber = "";
        private string m_sInternationalNumber = "";

        /// <summary>
        /// Constructor.
        /// </summary>
        public CallStateChangeInfo(int iCallLeg, CallStates callState, Siemens.OptiClient.Hfa.Audio.TapiOrigin origin, string sNumber, string sInternationalNumber)
        {
            m_iCallLeg = iCallLeg;
            m_CallState = callState;
            m_Origin = origin;
            m_sNumber = sNumber;
            m_sInternationalNumber = sInternationalNumber;
        }

        /// <summary>
        /// Returns the call leg, for which the call state has changed.
        /// </summary>
        public int CallLeg { get { return m_iCallLeg; } }

        /// <summary>
        /// Returns the new call state.
        /// </summary>
        public CallStates CallState { get { return m_CallState; } }

        /// <summary>
        /// Returns the origin of the call state change.
        /// </summary>
        public Siemens.OptiClient.Hfa.Audio.TapiOrigin Origin { get { return m_Origin; } }

        /// <summary>
        /// Returns the number of the remote party.
        /// </summary>
        public string Number { get { return m_sNumber; } }

        /// <summary>
        /// Returns the internationalized number of the remote party.
        /// </summary>
        public string InternationalNumber { get { return m_sInternationalNumber; } }

        public override string ToString()
        {
            // Null numbers print as the word null, so a log line can tell a missing number apart
            // from an empty one.
            return ("CallStateChangeInfo"
                + " CallLeg: " + m_iCallLeg.ToString()
                + " - CallState = '" + m_CallState.ToString()
                + "' - Origin = '" + m_Origin.ToString()
                + "' - Number = '" + (m_sNumber ?? "null")
                + "' - Internationalnumber = '" + (m_sInternationalNumber ?? "null") + "'");
        }
    }
}
