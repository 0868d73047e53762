/*
 * Extends NotificationPanel with a TellMeWhenInfo value for the event being reported. The
 * constructor forwards the eleven shared layout and date arguments to the base constructor, then
 * stores tellMeWhenInfo.
 */
using System.Drawing;
using Siemens.OptiClient.TellMeWhenService;
using Siemens.OptiClient.PhoneControls;

namespace Siemens.OptiClient.PhoneControls
{
    public class TellMeWhenNotificationPanel : NotificationPanel
    {
        /// <summary>
        /// Public and only set by the constructor here; nothing in this class reads it, so other
        /// code reads it straight from the field.
        /// </summary>
        public TellMeWhenInfo tellMeWhenInfo;
        public TellMeWhenNotificationPanel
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
            TellMeWhenInfo tellMeWhenInfo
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
            this.tellMeWhenInfo = tellMeWhenInfo;
        }
    }
}
