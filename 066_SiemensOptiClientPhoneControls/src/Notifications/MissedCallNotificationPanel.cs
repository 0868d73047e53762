/*
 * Extends NotificationPanel with the contact, record id and redirect media type behind a
 * missed-call notification. All layout and text arguments pass through to the base constructor,
 * and the three extra values are kept in public fields.
 */
using System.Drawing;
using Siemens.OptiClient.Base.Contacts;

namespace Siemens.OptiClient.PhoneControls.Notifications
{
  public class MissedCallNotificationPanel : NotificationPanel
  {
    /// <summary>
    /// This Contact is the Base.Contacts type, not the MSGraphContact one.
    /// </summary>
    public Contact contact;
    public string recordId;
    public string redirectMediaType = "";

    public MissedCallNotificationPanel(string notificationKey, string title,
      Point titleLocation, Image image, Point imageLocation, Size imageSize,
      string text1, Point text1Location, string text2, Point text2Location,
      string dateTime, Contact contact, string redirectMediaType, string recordId)
      : base(notificationKey, title, titleLocation, image, imageLocation, imageSize, text1,
      text1Location, text2, text2Location, dateTime)
    {
      this.contact = contact;
      // The constructor overwrites the empty default, so a null argument leaves redirectMediaType
      // null.
      this.redirectMediaType = redirectMediaType;
      this.recordId = recordId;
    }
  }
}
