using System;
using System.Drawing;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// A notification of the notification centre: what its row shows (title, picture, two lines
    /// of text, each with its place) and when it happened. NotificationManager keeps the panels by
    /// their key; the dialog builds a NewNotification row from each.
    /// </summary>
    public class NotificationPanel
    {
        private readonly string m_notificationKey;
        private readonly string m_title;
        private readonly Point m_titleLocation;
        private readonly Image m_image;
        private readonly Point m_imageLocation;
        private readonly Size m_imageSize;
        private readonly string m_text1;
        private readonly Point m_text1Location;
        private string m_text2;
        private readonly Point m_text2Location;
        private string m_dateTime;

        /// <summary>
        /// dateTime is a date and time text DateTime.Parse reads, e.g. DateTime.Now.ToString().
        /// </summary>
        public NotificationPanel(string notificationKey, string title, Point titleLocation, Image image, Point imageLocation, Size imageSize,
            string text1, Point text1Location, string text2, Point text2Location, string dateTime)
        {
            m_notificationKey = notificationKey;
            m_title = title;
            m_titleLocation = titleLocation;
            m_image = image;
            m_imageLocation = imageLocation;
            m_imageSize = imageSize;
            m_text1 = text1 ?? "";
            m_text1Location = text1Location;
            m_text2 = text2 ?? "";
            m_text2Location = text2Location;
            m_dateTime = dateTime;
        }

        public string NotificationKey { get { return m_notificationKey; } }
        public string Title { get { return m_title; } }
        public Point TitleLocation { get { return m_titleLocation; } }
        public Image Image { get { return m_image; } }
        public Point ImageLocation { get { return m_imageLocation; } }
        public Size ImageSize { get { return m_imageSize; } }
        public string Text1 { get { return m_text1; } }
        public Point Text1Location { get { return m_text1Location; } }
        public string Text2 { get { return m_text2; } }
        public Point Text2Location { get { return m_text2Location; } }

        public string DateTime
        {
            get { return m_dateTime; }
            set { m_dateTime = value; }
        }

        /// <summary>
        /// The notification happened again now.
        /// </summary>
        public void UpdateDateAndTime()
        {
            m_dateTime = System.DateTime.Now.ToString();
        }

        /// <summary>
        /// A newer message replaces the second line and the time.
        /// </summary>
        public void UpdateMessage(string message)
        {
            m_text2 = message ?? "";
            UpdateDateAndTime();
        }
    }

    /// <summary>
    /// A chat message: a click opens the conversation (Id) in the messenger view.
    /// </summary>
    public class ChatNotificationPanel : NotificationPanel
    {
        public string link;
        public string Id;
        public string companyDepartment;

        public ChatNotificationPanel(string notificationKey, string title, Point titleLocation, Image image, Point imageLocation, Size imageSize,
            string text1, Point text1Location, string text2, Point text2Location, string dateTime, string link, string id, string companyDepartment)
            : base(notificationKey, title, titleLocation, image, imageLocation, imageSize, text1, text1Location, text2, text2Location, dateTime)
        {
            this.link = link;
            this.Id = id;
            this.companyDepartment = companyDepartment;
        }
    }
}
