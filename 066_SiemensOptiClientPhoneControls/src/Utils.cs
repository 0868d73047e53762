using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Base.UserProfiles;
using Siemens.OptiClient.Plugins;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// Helpers shared by the phone controls: number and address tests, the umlaut variant of a
    /// search text, avatar images, form placement on the screen and the user's permissions.
    /// </summary>
    public class Utils
    {
        private static Utils _instance;
        private IUserProfiles _userProfiles;

        /// <summary>
        /// The emojis a chat text can hold; HtmlLabel shows each as a picture.
        /// </summary>
        public List<string> emojiList = new List<string>
        {
            "\U0001F600", "\U0001F603", "\U0001F604", "\U0001F609", "\U0001F60A", "\U0001F60D",
            "\U0001F61B", "\U0001F622", "\U0001F620", "\U0001F44D", "\U0001F44E", "\u2764"
        };

        private static readonly string[,] _umlauts = { { "ä", "ae" }, { "ö", "oe" }, { "ü", "ue" }, { "Ä", "Ae" }, { "Ö", "Oe" }, { "Ü", "Ue" }, { "ß", "ss" } };

        public static Utils getInstance()
        {
            if (_instance == null)
                _instance = new Utils();
            return _instance;
        }

        private IUserProfiles userProfiles
        {
            get
            {
                if (_userProfiles == null)
                    _userProfiles = PluginManager.GetService(typeof(IUserProfiles)) as IUserProfiles;
                return _userProfiles;
            }
        }

        #region Text
        /// <summary>
        /// A phone number: digits with the usual separators (+ / - ( ) . and blanks), at least one
        /// digit, e.g. "+49 (89) 722-1234".
        /// </summary>
        public bool IsPhoneNumber(string text)
        {
            if (string.IsNullOrEmpty(text))
                return false;
            return Regex.IsMatch(text.Trim(), @"^\+?[0-9 ()/.\-]*[0-9][0-9 ()/.\-]*$");
        }

        /// <summary>
        /// A SIP address: "sip:user@host" or "user@host".
        /// </summary>
        public bool IsSIPURI(string text)
        {
            if (string.IsNullOrEmpty(text))
                return false;
            return Regex.IsMatch(text.Trim(), @"^(sips?:)?[^@\s:]+@[^@\s]+$", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// The digits of the text, e.g. "+49 (89) 12" gives "498912".
        /// </summary>
        public string getOnlyNumbers(string text)
        {
            if (text == null)
                return "";
            return new string(text.Where(char.IsDigit).ToArray());
        }

        public bool IsThereUmlaut(string text)
        {
            if (string.IsNullOrEmpty(text))
                return false;
            for (int i = 0; i < _umlauts.GetLength(0); i++)
            {
                if (text.Contains(_umlauts[i, 0]))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The text as it is written without umlauts, e.g. "Müller" gives "Mueller".
        /// </summary>
        public string RemoveUmlaut(string text)
        {
            StringBuilder sb = new StringBuilder(text);
            for (int i = 0; i < _umlauts.GetLength(0); i++)
                sb.Replace(_umlauts[i, 0], _umlauts[i, 1]);
            return sb.ToString();
        }
        #endregion

        #region Contacts
        /// <summary>
        /// The participant of the contact that has this chat address, null when none has.
        /// </summary>
        public Participant GetParticipantByImAddress(string imAddress)
        {
            foreach (Contact contact in ContactManager.Contacts.Items)
            {
                foreach (CommAddr commAddr in contact.CommAddrs)
                {
                    if (commAddr.Format != null && commAddr.Format.ToLower() == "xmp"
                        && string.Equals(commAddr.UserValue, imAddress, StringComparison.OrdinalIgnoreCase))
                        return new Participant(contact);
                }
            }
            return null;
        }

        /// <summary>
        /// The handy contacts are the department the profile names; they are searched in the
        /// directory when the server did not send them.
        /// </summary>
        public bool IsToSearchContacts()
        {
            Dictionary<string, IList<Contact>> contacts = UCHandyContacts.getInstance().Contacts;
            return userProfiles != null && !string.IsNullOrEmpty(userProfiles.HandyContacts)
                && (contacts == null || contacts.Count == 0);
        }

        /// <summary>
        /// The contacts of the profile's department from the directory, under the department's
        /// name; they become the handy contacts.
        /// </summary>
        public Dictionary<string, IList<Contact>> GetHandyContacts()
        {
            Dictionary<string, IList<Contact>> dict = new Dictionary<string, IList<Contact>>();
            DirectoryService.DirectoryService directory = PluginManager.GetService(typeof(DirectoryService.DirectoryService)) as DirectoryService.DirectoryService;
            if (directory != null && directory.IsConnected && userProfiles != null && !string.IsNullOrEmpty(userProfiles.HandyContacts))
            {
                IList<Contact> contacts = directory.SearchByDepartment(userProfiles.HandyContacts, 101, false);
                if (contacts != null && contacts.Count > 0)
                {
                    dict.Add(userProfiles.HandyContacts, contacts);
                    UCHandyContacts.getInstance().Contacts = dict;
                }
            }
            return dict;
        }
        #endregion

        #region Images
        /// <summary>
        /// The image cut to a circle on a transparent ground.
        /// </summary>
        public Image OvalImage(Image image)
        {
            if (image == null)
                return null;
            Bitmap bitmap = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (GraphicsPath path = new GraphicsPath())
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                path.AddEllipse(0, 0, image.Width - 1, image.Height - 1);
                g.SetClip(path);
                g.DrawImage(image, 0, 0, image.Width, image.Height);
            }
            return bitmap;
        }

        /// <summary>
        /// The image in grey, as shown for a contact that is offline.
        /// </summary>
        public Image DisabledImage(Image image)
        {
            if (image == null)
                return null;
            Bitmap bitmap = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                ControlPaint.DrawImageDisabled(g, image, 0, 0, Color.Transparent);
            }
            return bitmap;
        }

        /// <summary>
        /// Up to four images side by side in a round picture: one fills it, two split it in
        /// halves, three or four in quarters.
        /// </summary>
        public Image CreateMosaic(List<Image> images)
        {
            const int size = 64;
            Bitmap bitmap = new Bitmap(size, size, PixelFormat.Format32bppArgb);
            List<Image> list = images == null ? new List<Image>() : images.Where(i => i != null).Take(4).ToList();
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.LightGray);
                for (int i = 0; i < list.Count; i++)
                {
                    Rectangle rect;
                    if (list.Count == 1)
                        rect = new Rectangle(0, 0, size, size);
                    else if (list.Count == 2)
                        rect = new Rectangle(i * size / 2, 0, size / 2, size);
                    else
                        rect = new Rectangle((i % 2) * size / 2, (i / 2) * size / 2, size / 2, size / 2);
                    g.DrawImage(list[i], rect);
                }
            }
            return OvalImage(bitmap);
        }

        /// <summary>
        /// The mosaic of the pictures of these contacts (by external id); with bOnlyWithImage
        /// contacts without a picture are left out.
        /// </summary>
        public Image MosaicImageByContactId(List<string> contactIds, bool bOnlyWithImage)
        {
            List<Image> images = new List<Image>();
            foreach (string id in contactIds)
            {
                Contact contact = ContactManager.Contacts.GetItemByExternalId(id);
                Image image = contact == null ? null : contact.Image;
                if (image != null)
                    images.Add(image);
                else if (!bOnlyWithImage)
                    images.Add(Properties.Resources.ContactPicture);
            }
            return CreateMosaic(images);
        }
        #endregion

        #region Forms
        /// <summary>
        /// Moves the form into the working area of its screen; with bAllVisible the whole form,
        /// else its top left corner.
        /// </summary>
        public void fixFormLocation(Form form, bool bAllVisible)
        {
            Rectangle area = Screen.FromPoint(form.Location).WorkingArea;
            int width = bAllVisible ? form.Width : 1;
            int height = bAllVisible ? form.Height : 1;
            int x = Math.Max(area.Left, Math.Min(form.Left, area.Right - width));
            int y = Math.Max(area.Top, Math.Min(form.Top, area.Bottom - height));
            form.Location = new Point(x, y);
        }

        /// <summary>
        /// Keyboard users reach the control and its children with the tab key when the profile
        /// asks for accessibility.
        /// </summary>
        public void EnableAccessibility(Control control)
        {
            if (!IsKeyBoardNavigationEnabled())
                return;
            control.TabStop = true;
            foreach (Control child in control.Controls)
            {
                if (string.IsNullOrEmpty(child.AccessibleName))
                    child.AccessibleName = child.Text;
            }
        }

        public bool IsKeyBoardNavigationEnabled()
        {
            return userProfiles != null && userProfiles.EnableAccessibility;
        }
        #endregion

        #region Versions and permissions
        /// <summary>
        /// The version of the server's web client as a number of major and minor version, e.g.
        /// "V11.2.0" gives 112; 0 when it is not known.
        /// </summary>
        private int WebClientVersion()
        {
            string version = userProfiles == null ? null : userProfiles.GetWebClientVersion();
            if (string.IsNullOrEmpty(version))
                return 0;
            Match m = Regex.Match(version, @"(\d+)\.(\d+)(?:\.(\d+))?");
            if (!m.Success)
                return 0;
            return int.Parse(m.Groups[1].Value) * 100 + int.Parse(m.Groups[2].Value) * 10
                + (m.Groups[3].Success ? Math.Min(9, int.Parse(m.Groups[3].Value)) : 0);
        }

        public bool IsUCV11OrHigher()
        {
            return WebClientVersion() >= 1100;
        }

        public bool IsWebClientV10R5FR3OrHigher()
        {
            return WebClientVersion() >= 1053;
        }

        private bool IsAllowed(string permission)
        {
            return userProfiles != null && userProfiles.FindUserProfile(permission);
        }

        /// <summary>Chat goes through the Lync/Skype link.</summary>
        public bool isLinkChatAllowed() { return IsAllowed("PERM-LINKCHAT"); }

        /// <summary>Calls go through the Lync/Skype link.</summary>
        public bool isLinkCallAllowed() { return IsAllowed("PERM-LINKCALL"); }

        public bool isInstantMessageAllowed() { return IsAllowed("PERM-IM"); }

        public bool isAdHocConferenceAllowed() { return IsAllowed("PERM-ADHOCCONF"); }

        public bool isWebConferenceAllowed() { return IsAllowed("PERM-WEBCONF"); }

        public bool isManageTeamsAllowed() { return IsAllowed("PERM-MANAGETEAMS"); }
        #endregion
    }
}
