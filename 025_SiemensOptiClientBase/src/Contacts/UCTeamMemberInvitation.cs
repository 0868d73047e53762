/*
 * Carries an invitation to join a team with a full name, team id and team name that cannot change
 * after construction. UCTeamMemberInvitationEventArgs wraps one invitation as event data.
 */
using System;

namespace Siemens.OptiClient.Base.Contacts
{
    /// <summary>
    /// Encapsulates an invitation to join a team.
    /// </summary>
    public class UCTeamMemberInvitation
    {
        string m_sFullName;
        string m_sTeamId;
        string m_sTeamName;

        public UCTeamMemberInvitation(string fullName, string teamId, string teamName)
        {
            // The team id is checked before the team name, so if both are null or empty the
            // exception message names teamId.
            if (String.IsNullOrEmpty(teamId))
            {
                throw new ArgumentException("teamId cannot be null or empty");
            }
            if (String.IsNullOrEmpty(teamName))
            {
                throw new ArgumentException("teamName cannot be null or empty");
            }
            // The full name is not validated and may be null or empty.
            m_sFullName = fullName;
            m_sTeamId = teamId;
            m_sTeamName = teamName;
        }

        public string FullName
        {
            get { return m_sFullName; }
        }

        public string TeamId
        {
            get { return m_sTeamId; }
        }

        public string TeamName
        {
            get { return m_sTeamName; }
        }
    }

    public class UCTeamMemberInvitationEventArgs : EventArgs
    {
        private readonly UCTeamMemberInvitation m_ucTeamMemberInvitation;

        public UCTeamMemberInvitationEventArgs(UCTeamMemberInvitation teamMemberInvitation)
        {
            // The invitation is stored unchecked; a null passed here is returned as null by the
            // property.
            m_ucTeamMemberInvitation = teamMemberInvitation;
        }

        public UCTeamMemberInvitation UCTeamMemberInvitation
        {
            get { return m_ucTeamMemberInvitation; }
        }
    }
}
