/*
 * The handler signature for events whose payload is a UCTeamMemberInvitationAcceptedEventArgs.
 */
namespace Siemens.OptiClient.Base.Contacts
{
    public delegate void UCTeamMemberInvitationAcceptedEventHandler(object sender, UCTeamMemberInvitationAcceptedEventArgs e);
}
