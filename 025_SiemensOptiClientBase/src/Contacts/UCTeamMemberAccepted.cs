/*
 * Records a reply to a team invitation: the team id, whether it was accepted and whether calls are
 * taken, all fixed at construction. UCTeamMemberInvitationAcceptedEventArgs wraps one such reply
 * as event data.
 */
using System;

namespace Siemens.OptiClient.Base.Contacts
{
    public class UCTeamMemberAccepted
    {
        string m_sTeamId;
        bool m_sAccepted;
        bool m_sTakeMyCalls;

        public UCTeamMemberAccepted(string teamId, bool accepted, bool takeMyCalls)
        {
            // A null or empty team id throws ArgumentException before any field is set; both flags
            // accept either value.
            if (String.IsNullOrEmpty(teamId))
            {
                throw new ArgumentException("teamId cannot be null or empty");
            }
            m_sTeamId = teamId;
            m_sAccepted = accepted;
            m_sTakeMyCalls = takeMyCalls;
        }

        public string TeamId
        {
            get { return m_sTeamId; }
        }

        public bool Accepted
        {
            get { return m_sAccepted; }
        }

        /// <summary>
        /// Takes member's calles if true
        /// </summary>
        public bool TakeMyCalls
        {
            get { return m_sTakeMyCalls; }
        }
    }

    public class UCTeamMemberInvitationAcceptedEventArgs : EventArgs
    {
        private readonly UCTeamMemberAccepted m_ucTeamMemberInvitationAccepted;

        public UCTeamMemberInvitationAcceptedEventArgs(UCTeamMemberAccepted teamMemberInvitationAccepted)
        {
            // The reply is not checked, so a null passed here comes back as null from the
            // property.
            m_ucTeamMemberInvitationAccepted = teamMemberInvitationAccepted;
        }

        public UCTeamMemberAccepted UCTeamMemberInvitationAccepted
        {
            get { return m_ucTeamMemberInvitationAccepted; }
        }
    }
}
