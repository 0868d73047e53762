/*
 * Extends NotificationPanel with the SmartWebCollaboration data that a web collaboration
 * notification is about. The constructor hands the eleven shared layout and date arguments to the
 * base constructor and stores collabData.
 */
using System.Drawing;
using Siemens.OptiClient.ConferenceService;

namespace Siemens.OptiClient.PhoneControls
{
    public class WebCollaborationNotificationPanel : NotificationPanel
    {
        /// <summary>
        /// Public and mutable, so code holding the panel reads the collaboration data straight from
        /// this field.
        /// </summary>
        public SmartWebCollaboration collabData;
        public WebCollaborationNotificationPanel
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
            SmartWebCollaboration collabData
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
            this.collabData = collabData;
        }
    }
}
