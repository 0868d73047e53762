/*
 * Extends NotificationPanel with a single public link string. The constructor forwards the key,
 * title, image, both text lines, their positions and the date string to the base constructor, then
 * stores link. NotificationManager treats one of these keyed "callhistory" as the call-history
 * entry.
 */
using System.Drawing;

namespace Siemens.OptiClient.PhoneControls
{
    public class NotificationPanelWithLink : NotificationPanel
    {
        public string link = "";
        public NotificationPanelWithLink
            (string notificationKey,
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
            string link)

            : base
            (notificationKey,
            title,
            titleLocation,
            image,
            imageLocation,
            imageSize,
            text1,
            text1Location,
            text2,
            text2Location,
            dateTime)
        {

            this.link = link;
        }
    }

}
