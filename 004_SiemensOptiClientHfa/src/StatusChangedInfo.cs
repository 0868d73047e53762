namespace Siemens.OptiClient.Hfa
{
    using Elmerio.MelvaLix;

    /// <summary>
    /// This class implements the Status Event Changed Send-Event Argument Type
    /// </summary>
    public class StatusChangedInfo
    {
        private EvrovikClient.FailureReason m_eFailureReason;
        /// <summary>
        /// The defaults never survive construction, because the constructor assigns all three
        /// fields.
        /// </summary>
        private EvrovikClient.CommunicationState m_EvrovikStatus = EvrovikClient.CommunicationState.InitiatedUndefined;
        private EvrovikClient.TcCause m_eTcCause = EvrovikClient.TcCause.UNKNOWN;

        public StatusChangedInfo(EvrovikClient.CommunicationState Status, EvrovikClient.TcCause eTcCause, EvrovikClient.FailureReason eFailureReason)
        {
            m_EvrovikStatus = Status;
            m_eTcCause = eTcCause;
            m_eFailureReason = eFailureReason;
        }

        /// <summary>
        /// Returns the OTP connection state (
        ///     LinkOffset, 
        ///     InitiatedUndefined, 
        ///     InitiatedIpUnknown, 
        ///     InProgresPending, 
        ///     InProgresActive, 
        ///     InProgresUp, 
        ///     InProgressInitHandshake, 
        ///     Active, 
        ///     InActive) 
        /// ) of the phone service. 
        /// </summary>
        public EvrovikClient.CommunicationState Status { get { return m_EvrovikStatus; } }

        /// <summary>
        /// Returns details about the connection problems.UNKNOWN, UNREACHABLE, OUTTA_CHANNEL, DESTINATION_RESTRICTION, NORMAL_CLEARING, NETWORK_CONGESTION, BEARER_NOT_IMPLEMENTED, CODEC_SELECT_FAILURE, WRPC_TIMOUT_LOST, NO_ANSWER_FROM_USER, HOST_DOWN, CONNECTION_REFUSED, BAD_INFORMATION.
        /// </summary>
        public EvrovikClient.TcCause TcCause { get { return m_eTcCause; } }

        /// <summary>
        /// Returns details about the connection failures, which can be UDP: No response from server, UDPTIMEOUT: No routine from the server, WRPCTIMEOUT: No session from the server, DNS: UNA Server is not found to parse the UNA name, PROTOCOL_MISMATCH: Terminal and server use a different protocol. Check the IP address of the terminal and UNA Server.
        /// </summary>
        public EvrovikClient.FailureReason FailureReason { get { return m_eFailureReason; } }

        /// <summary>
        /// Returns the Object as String
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The cause is printed only for InProgressInitHandshake and InActive. The failure
            // reason is never printed.
            switch (m_EvrovikStatus)
            {
                case EvrovikClient.CommunicationState.InProgressInitHandshake:
                    // base.ToString() gives the full type name, which sets this apart from the
                    // classes that print a literal name.
                    return base.ToString() + " - CommunicationState = " + m_EvrovikStatus.ToString() + " - TcCause = " + m_eTcCause.ToString();
                case EvrovikClient.CommunicationState.InActive:
                    return base.ToString() + " - CommunicationState = " + m_EvrovikStatus.ToString() + " - TcCause = " + m_eTcCause.ToString();
                default:
                    return base.ToString() + " - CommunicationState = " + m_EvrovikStatus.ToString();
            }
        }
    }
}
