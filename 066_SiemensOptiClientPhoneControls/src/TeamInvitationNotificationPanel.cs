/*
 * Extends NotificationPanel with the content of a team invitation: captions and positions for an
 * accept control, a decline control and a take-my-calls checkbox, plus the UCTeamMemberInvitation
 * it refers to. The constructor passes the eleven shared layout and date arguments to the base
 * constructor and copies the remaining seven into public fields.
 */
using System.Drawing;
using Siemens.OptiClient.Base.Contacts;

namespace Siemens.OptiClient.PhoneControls
{
    public class TeamInvitationNotificationPanel : NotificationPanel
    {
        /// <summary>
        /// Each caption is paired with a Point for its position, as with the base panel's title and
        /// text fields. All of them are public and can be changed after construction.
        /// </summary>
        public string accept;
        public Point acceptLocation;
        public string decline;
        public Point declineLocation;
        public string checkboxTakeMyCalls;
        public Point checkboxTakeMyCallsLocation;
        public UCTeamMemberInvitation teamMemberInvitation;

        public TeamInvitationNotificationPanel
            (
            string notificationKey,
            string title,
            Point titleLocation,
            System.Drawing.Image image,
            Point imageLocation,
            Size imageSize,
            string text1,
            Point text1Location,
            string text2,
            Point text2Location,
            string dateTime,
            string accept,
            Point acceptLocation,
            string decline,
            Point declineLocation,
            string checkboxTakeMyCalls,
            Point checkboxTakeMyCallsLocation,
            UCTeamMemberInvitation teamMemberInvitation
            )

            : base
            (
            notificationKey,
            title,
            titleLocation,
            image,
            imageLocation,
            imageSize,
            text1,
            text1Location,
            text2,
            text2Location,
            dateTime
            )
        {
            this.accept = accept;
            this.acceptLocation = acceptLocation;
            this.decline = decline;
            this.declineLocation = declineLocation;
            this.checkboxTakeMyCalls = checkboxTakeMyCalls;
            this.checkboxTakeMyCallsLocation = checkboxTakeMyCallsLocation;
            this.teamMemberInvitation = teamMemberInvitation;
        }
    }
}
