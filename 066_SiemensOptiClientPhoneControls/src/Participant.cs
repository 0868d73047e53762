/*
 * Wraps an address-book contact as a conversation participant, flattening its communication
 * addresses into separate phone, chat, mail and video strings plus a presence state. The contact
 * constructor parses everything once, so later changes to the contact's addresses are not seen,
 * while name properties still read the contact directly. Presence becomes localized text and an
 * icon. For Unavailable, both depend on the UsePresenceUnknown profile setting, which is fetched
 * lazily from the plugin service registry. A second constructor builds a minimal participant from
 * a name, a business number and an optional chat address.
 */
using System;
using System.Collections.Generic;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.Diagnostics;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Base.UserProfiles;
using Siemens.Runtime;
using System.Text;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// After construction no member changes the parsed fields; only the Image setter writes
    /// anything, and it writes to the contact.
    /// </summary>
    public class Participant
    {
        private static readonly string lng_topic = "PresenceState";
        /// <summary>
        /// Each text is looked up once under the PresenceState topic and used by
        /// GetPresenceStateText.
        /// </summary>
        private static readonly string AvailableText = Siemens.Runtime.Lng.GetString(lng_topic, "Available.Text", "Available");
        private static readonly string UnavailableText = Siemens.Runtime.Lng.GetString(lng_topic, "Unavailable.Text", "Unavailable");
        private static readonly string UnknownText = Siemens.Runtime.Lng.GetString(lng_topic, "Unknown.Text", "Unknown");
        private static readonly string BusyText = Siemens.Runtime.Lng.GetString(lng_topic, "Busy.Text", "Busy");
        private static readonly string DndText = Siemens.Runtime.Lng.GetString(lng_topic, "Dnd.Text", "Do not disturb");
        private static readonly string BeRightBackText = Siemens.Runtime.Lng.GetString(lng_topic, "BeRightBack.Text", "Be right back");
        private static readonly string InMeetingText = Siemens.Runtime.Lng.GetString(lng_topic, "InMeeting.Text", "In meeting");
        private static readonly string OfflineText = Siemens.Runtime.Lng.GetString(lng_topic, "Offline.Text", "Offline");
        private static readonly string AwayText = Siemens.Runtime.Lng.GetString(lng_topic, "Away.Text", "Away");
        private static readonly string InACallText = Siemens.Runtime.Lng.GetString(lng_topic, "InACallText", "In a call");
        private readonly Contact m_contact;
        /// <summary>
        /// Resolved through PluginManager on first access and cached in _userProfiles; it is read
        /// only when the state is Unavailable.
        /// </summary>
        internal IUserProfiles userProfiles
        {
            get
            {
                if (_userProfiles == null)
                {
                    _userProfiles = (IUserProfiles)PluginManager.GetService(typeof(Base.UserProfiles.IUserProfiles));
                }

                return _userProfiles;
            }
        }

        /// <summary>
        /// The number to dial: the business number when one exists, otherwise the first tel address
        /// found.
        /// </summary>
        private string m_dial = string.Empty;
        private string m_business = string.Empty;
        private string m_home = string.Empty;
        private string m_mobile = string.Empty;
        private string m_video = string.Empty;
        private string m_chat = string.Empty;
        private string m_mail = string.Empty;

        /// <summary>
        /// none means no presence is known; the contact constructor can leave it there or turn it
        /// into Unavailable.
        /// </summary>
        private PresenceState m_presenceState = PresenceState.none;

        private System.Drawing.Image m_image = null;

        private IUserProfiles _userProfiles = null;

        /// <summary>
        /// Builds a participant without address-book data. The business number also becomes the
        /// dial number, presence starts Offline, and the image is a separate clone of the default
        /// picture.
        /// </summary>
        public Participant(string lastName, string business, string imAddress="")
        {
            Trace.WriteLine("Create Participant: " + lastName);
            m_contact = new Contact();
            m_contact.LastName = lastName;
            m_dial = business;
            m_business = business;
            m_chat = imAddress;       

            m_presenceState = PresenceState.Offline;
            m_image = (System.Drawing.Image)PhoneControls.Properties.Resources.defaultuser.Clone();

        }

        public Participant(Contact contact)
        {
             // Set only when a presence-format address is seen; it enables the adjustment at the
             // end.
             bool hasPresence = false;
             // With a null contact every field keeps its default and Contact stays null.
             if (contact != null)
            {
                m_contact = contact;
                try
                {
                    // Formats and descriptions are compared lower-cased, so "TEL" matches "tel".
                    // For every number the international form is preferred, and the user-entered
                    // form is used only when the international one is empty.
                    foreach (Siemens.OptiClient.Base.CommAddr addr in m_contact.CommAddrs)
                    {
                        if (addr.Format.ToLower() == "tel")
                        {
                            // The first tel address seeds m_dial and a business number replaces
                            // it. E.g. mobile then business gives the business number, and
                            // business then mobile keeps it too, because only the business branch
                            // overwrites m_dial.
                            if (string.IsNullOrEmpty(m_dial))
                            {
                                if (string.IsNullOrEmpty(addr.InternationalValue))
                                {
                                    m_dial = addr.UserValue;
                                }
                                else
                                {
                                    m_dial = addr.InternationalValue;
                                }
                            }
                            if (addr.Descr.ToLower() == "business")
                            {
                                if (string.IsNullOrEmpty(addr.InternationalValue))
                                {
                                    m_business = addr.UserValue;
                                    m_dial = addr.UserValue;
                                }
                                else
                                {
                                    m_business = addr.InternationalValue;
                                    m_dial = addr.InternationalValue;
                                }
                            }
                            else if (addr.Descr.ToLower() == "mobile")
                            {
                                if (string.IsNullOrEmpty(addr.InternationalValue))
                                {
                                    m_mobile = addr.UserValue;
                                }
                                else
                                {
                                    m_mobile = addr.InternationalValue;
                                }
                            }
                            else if (addr.Descr.ToLower() == "home")
                            {
                                if (string.IsNullOrEmpty(addr.InternationalValue))
                                {
                                    m_home = addr.UserValue;
                                }
                                else
                                {
                                    m_home = addr.InternationalValue;
                                }
                            }
                            else if (addr.Descr.ToLower() == "video")
                            {
                                if (string.IsNullOrEmpty(addr.InternationalValue))
                                {
                                    m_video = addr.UserValue;
                                }
                                else
                                {
                                    m_video = addr.InternationalValue;
                                }
                            }
                        }
                        else if (addr.Format.ToLower() == "presence")
                        {
                            // A later presence address overwrites an earlier one; a string that is
                            // not recognized gives none.
                            m_presenceState = GetPresenceStateFromString(addr.UserValue.ToString());
                            hasPresence = true;
                        }
                        else if (addr.Format.ToLower() == "xmp")
                        {
                            // The chat address comes from the xmp format; a later one replaces an
                            // earlier one.
                            m_chat = addr.UserValue;
                        }
                        else if (addr.Format.ToLower() == "video")
                        {
                            // A video-described tel address and a video-format address both write
                            // m_video, so the last of them in the list wins.
                            m_video = addr.UserValue;
                        }
                        else if (addr.Format.ToLower() == "mailto")
                        {
                            // Only the first mailto address is kept.
                            if (string.IsNullOrEmpty(m_mail)) m_mail = addr.UserValue;
                        }
                    }
                }
                catch
                {
                    // An exception stops parsing at that address but keeps the values already set,
                    // and the contact image is still copied below.
                    Trace.WriteLine("Error to parse contact " + contact.ExternalId);
                }

                m_image = m_contact.Image;
            }

            // A contact whose presence string mapped to none but which has a chat address is shown
            // as Unavailable. Without any presence address the state stays none.
            if (hasPresence)
            {
                //LiveContact is unknown whe no presence, unless it has a chat address it can be online 
                if (m_presenceState == PresenceState.none && !string.IsNullOrEmpty(m_chat))
                {
                    Trace.WriteLine("Change PresenceState from none to Unavailable for user " + DisplayName);
                    m_presenceState = PresenceState.Unavailable;
                }
            }
        }

        public Contact Contact
        {
            get
            {
                return m_contact;
            }
        }

        public string FirstName
        {
            get
            {
                if (string.IsNullOrEmpty(m_contact.FirstName))
                    return string.Empty;
                else
                    return m_contact.FirstName;
            }
        }

        public string FirstNameOnlyForSelect
        {
            get
            {
                // E.g. no first name and last name Berg give "zBerg".
                if (string.IsNullOrEmpty(m_contact.FirstName))
                    return "z"+m_contact.LastName;
                else
                    return m_contact.FirstName;
            }
        }

        public string LastName
        {
            get
            {
                return m_contact.LastName;
            }
        }

        public string DisplayName
        {
            get
            {
                return m_contact.DisplayName;
            }
        }

        public string Dial
        {
            get
            {
                return m_dial;
            }
        }

        public string Business
        {
            get
            {
                return m_business;
            }
        }

        public string Home
        {
            get
            {
                return m_home;
            }
        }

        public string Mobile
        {
            get
            {
                return m_mobile;
            }
        }

        public string Video
        {
            get
            {
                return m_video;
            }
        }

        public string Chat
        {
            get
            {
                return m_chat;
            }
        }

        public string Mail
        {
            get
            {
                return m_mail;
            }
        }

        public PresenceState PresenceState
        {
            get
            {
                return m_presenceState;
            }
        }

        /// <summary>
        /// Prefers the stored image, then the contact's image, then the default picture. An
        /// exception while reading the contact falls through to the default.
        /// </summary>
        public System.Drawing.Image Image
        {
            get
            {
                try
                {
                    if (m_image != null)
                    {
                        return m_image;
                    }
                    else if (m_contact.Image != null)
                    {
                        return m_contact.Image;
                    }    
                }
                catch
               {
                    Trace.WriteLine("Unable to get the participant image of contact: " + m_contact.DisplayName);
                }

                return Siemens.OptiClient.PhoneControls.Properties.Resources.defaultuser;
            }
            set
            {
                // Only the contact's image changes; while m_image is non-null the getter keeps
                // returning m_image.
                m_contact.Image = value;
            }
        }

        private PresenceState GetPresenceStateFromString(string presence)
        {
            PresenceState presenceState = PresenceState.none;
            // Matching is exact on lower-cased compact names such as "berightback", so "be right
            // back" gives none. A null string throws here, which the constructor's catch absorbs.
            presence = presence.ToLower();
            if (presence == "available")
            {
                presenceState = PresenceState.Available;
            }
            else if (presence == "unavailable")
            {
                presenceState = PresenceState.Unavailable;
            }
            else if (presence == "busy")
            {
                presenceState = PresenceState.Busy;
            }
            else if (presence == "dnd")
            {
                presenceState = PresenceState.Dnd;
            }
            else if (presence == "berightback")
            {
                presenceState = PresenceState.BeRightBack;
            }
            else if (presence == "inmeeting")
            {
                presenceState = PresenceState.InMeeting;
            }
            else if (presence == "offline")
            {
                presenceState = PresenceState.Offline;
            }
            else if (presence == "away")
            {
                presenceState = PresenceState.Away;
            }
            else if (presence == "inacall")
            {
                presenceState = PresenceState.InACall;
            }

            return presenceState;
        }

        public string GetCompanyDetails()
        {
            string result = string.Empty;

            // E.g. department "Sales" and company "North" give "Sales, North"; either alone is
            // returned as is, and with neither the business number is used.
            if (Contact != null)
            {
                if (string.IsNullOrEmpty(Contact.Department))
                {
                    if (string.IsNullOrEmpty(Contact.Company))
                        result = this.Business;
                    else
                        result = Contact.Company;
                }
                else
                {
                    if (string.IsNullOrEmpty(Contact.Company))
                        result = Contact.Department;
                    else
                        result = Contact.Department + ", " + Contact.Company;
                }
            }

            return result;
        }

        public string GetPresenceStateText()
        {
            // none, or any state not listed below, yields an empty string.
            string presenceState = string.Empty;

            if (m_presenceState == PresenceState.Available)
            {
                presenceState = AvailableText;
            }
            else if (m_presenceState == PresenceState.Busy)
            {
                presenceState = BusyText;
            }
            else if (m_presenceState == PresenceState.Dnd)
            {
                presenceState = DndText;
            }
            else if (m_presenceState == PresenceState.BeRightBack)
            {
                presenceState = BeRightBackText;
            }
            else if (m_presenceState == PresenceState.InMeeting)
            {
                presenceState = InMeetingText;
            }
            else if (m_presenceState == PresenceState.Offline)
            {
                presenceState = OfflineText;
            }
            else if (m_presenceState == PresenceState.Away)
            {
                presenceState = AwayText;
            }
            else if (m_presenceState == PresenceState.Unavailable)
            {
                // The profile switch shows Unavailable as Unknown instead.
                if (userProfiles.UsePresenceUnknown)
                {
                    presenceState = UnknownText;
                }
                else
                {
                    presenceState = UnavailableText;
                }
            }
            else if (m_presenceState == PresenceState.InACall)
            {
                presenceState = InACallText;
            }

            return presenceState;
        }

        public System.Drawing.Image GetPresenceImageContact()
        {
            // Stays null for none and for any state without a case below.
            System.Drawing.Image imgPresence = null;

            switch (m_presenceState)
            {
                case PresenceState.Available:
                    imgPresence = Siemens.OptiClient.PhoneControls.Properties.Resources.PresenceStateAvailable;
                    break;
                case PresenceState.Unavailable:
                    // With UsePresenceUnknown the Unavailable icon is shown; otherwise Unavailable
                    // is drawn with the Away icon.
                    if (userProfiles.UsePresenceUnknown)
                    {
                        imgPresence = Siemens.OptiClient.PhoneControls.Properties.Resources.PresenceStateUnavailable;
                    }
                    else
                    {
                        imgPresence = Siemens.OptiClient.PhoneControls.Properties.Resources.PresenceStateAway;
                    }
                    break;
                case PresenceState.BeRightBack:
                    imgPresence = Siemens.OptiClient.PhoneControls.Properties.Resources.PresenceStateBeRightBack;
                    break;
                case PresenceState.Away:
                    imgPresence = Siemens.OptiClient.PhoneControls.Properties.Resources.PresenceStateAway;
                    break;
                case PresenceState.Dnd:
                    imgPresence = Siemens.OptiClient.PhoneControls.Properties.Resources.PresenceStateDoNotDisturb;
                    break;
                case PresenceState.Busy:
                    imgPresence = Siemens.OptiClient.PhoneControls.Properties.Resources.PresenceStateBusy;
                    break;
                case PresenceState.InMeeting:
                    imgPresence = Siemens.OptiClient.PhoneControls.Properties.Resources.PresenceStateInMeeting;
                    break;
                case PresenceState.InACall:
                    imgPresence = Siemens.OptiClient.PhoneControls.Properties.Resources.PresenceStateInACall;
                    break;
                case PresenceState.Offline:
                    imgPresence = Siemens.OptiClient.PhoneControls.Properties.Resources.PresenceStateOffline;
                    break;
            }

            return imgPresence;
        }

        public string[] GetPhones()
        {
            // The order is business, mobile, home, video; empty entries are skipped, equal numbers
            // are all kept, and Dial is not added separately.
            List<string> phones = new List<string>();
            if (!string.IsNullOrEmpty(m_business))
            {
                phones.Add(m_business);
            }
            if (!string.IsNullOrEmpty(m_mobile))
            {
                phones.Add(m_mobile);
            }
            if (!string.IsNullOrEmpty(m_home))
            {
                phones.Add(m_home);
            }
            if (!string.IsNullOrEmpty(m_video))
            {
                phones.Add(m_video);
            }

            return phones.ToArray();
        }
    }
}
