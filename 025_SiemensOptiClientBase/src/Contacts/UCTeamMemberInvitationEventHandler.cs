/*
 * The handler signature for events whose payload is a UCTeamMemberInvitationEventArgs.
 */
namespace Siemens.OptiClient.Base.Contacts
{
    public delegate void UCTeamMemberInvitationEventHandler(object sender, UCTeamMemberInvitationEventArgs e);
}
