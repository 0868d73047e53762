/*
 * Builds a borderless, always-on-top popup of actions for one contact and hands the chosen action
 * back to the caller through HamburgerMenuEvent. The constructor stacks buttons top to bottom:
 * call, Skype, chat and mail entries for each non-empty address, then a tell-me-when section with
 * a header and either a create button or a remaining-time button with delete. Button clicks raise
 * the event and close the form. Tell-me-when clicks talk to the tell-me-when service and rebuild
 * that section through showTmwAction. A 200 ms timer closes the menu once the cursor leaves it,
 * first saving any edited tell-me-when expiry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Base.LimitedModeService;
using Siemens.OptiClient.Base.UserProfiles;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.PresenceService;
using Siemens.OptiClient.TellMeWhenService;

using Lng = Siemens.Runtime.Lng;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// This controls shows up associated to a CommunicationButton, a HookMakerBar or a HookMakwerButton
    /// </summary>
    /// 
    public partial class HamburgerMenu : Form
    {
        /// <summary>
        /// All labels are static readonly, so they are looked up once, when the type is
        /// initialised, under the HamburgerMenu topic.
        /// </summary>
        private static readonly string lng_topic = "HamburgerMenu";
        private static readonly string RedialText = Lng.GetString(lng_topic, "Redial.Text", "Redial");
        private static readonly string CallWorkPhoneText = Lng.GetString(lng_topic, "CallWorkPhone.Text", "Call Work phone");
        private static readonly string CallMobilePhoneText = Lng.GetString(lng_topic, "CallMobilePhone.Text", "Call Mobile phone");
        private static readonly string CallHomePhoneText = Lng.GetString(lng_topic, "CallHomePhone.Text", "Call Home phone");
        private static readonly string CallVideoPhoneText = Lng.GetString(lng_topic, "CallVideoPhone.Text", "Call Video phone");
        private static readonly string CallLyncText = Lng.GetString(lng_topic, "CallLync.Text", "Call Skype");
        private static readonly string ChatText = Lng.GetString(lng_topic, "Chat.Text", "Chat");
        private static readonly string MailText = Lng.GetString(lng_topic, "Mail.Text", "E-Mail Work");
        private static readonly string AppSharingText = Lng.GetString(lng_topic, "AppSharing.Text", "Start Web Collaboration");
        private static readonly string TWMText = Lng.GetString(lng_topic, "TWM.Text", "Tell-me-when options");
        private static readonly string TWMActionText = Lng.GetString(lng_topic, "TWMAction.Text", "Notify when available");
        private static readonly string TWMNoActionText = Lng.GetString(lng_topic, "TWMNoAction.Text", "(no option available)");
        private static readonly string DeleteText = Lng.GetString(lng_topic, "Delete.Text", "Delete");
        /// <summary>
        /// Asked before a tell-me-when is created for a contact not found in the local contact
        /// list.
        /// </summary>
        private static readonly string l_sTellMeWhenQuestion = Lng.GetString(lng_topic, "TellMeWhenQuestion.Text", "In order to use this feature, the contact will be added to your private contact list. Would you like to proceed?");

        /// <summary>
        /// Width of every button; the form is two pixels wider, leaving a one-pixel border on each
        /// side.
        /// </summary>
        int MaxWidth = 200;
        /// <summary>
        /// Running total of the heights of the stacked buttons; each new button is placed just
        /// below this value.
        /// </summary>
        int topMenuHeight = 0;
        /// <summary>
        /// Height of whichever tell-me-when button is currently shown; it stays zero when the
        /// tell-me-when section is never built, as for conference participants.
        /// </summary>
        int tmwMenuHeight = 0;
        /// <summary>
        /// Create button; it shares its position with _tmwButton, and showTmwAction keeps exactly
        /// one of the two in Controls.
        /// </summary>
        SearchActionButton _tmwAddButton = null;
        /// <summary>
        /// Remaining-time button with a delete action, shown when a tell-me-when already exists for
        /// the contact.
        /// </summary>
        SearchTmwButton _tmwButton = null;
        /// <summary>
        /// Hour and minute last written into _tmwButton; they stay empty until a tell-me-when is
        /// shown, and menu_Deactivate compares them with the button to detect edits.
        /// </summary>
        string _tmwHour = string.Empty;
        string _tmwMinute = string.Empty;
        /// <summary>
        /// Polls the cursor position so the menu closes when the mouse leaves it.
        /// </summary>
        private Timer timerCheckMousePos = new Timer();
        private Participant _contact;
        Point _point;
        DirectoryService.DirectoryService _contactDirectoryService = null;
        ILimitedModeService _limitedModeService = null;
        TellMeWhenService.TellMeWhenService _tellMeWhenService = null;
        IUserProfiles _userProfiles = null;

        /// <summary>
        /// Raised with the clicked button's arguments just before the menu closes.
        /// </summary>
        public event SearchEventHandler HamburgerMenuEvent;
        protected virtual void OnHamburgerMenu_Click(SearchEventArgs e)
        {
            if (HamburgerMenuEvent != null)
            {
                HamburgerMenuEvent(e);
            }
        }

        /// <summary>
        /// Each service is fetched from PluginManager on first use and cached; the "as" lookups
        /// give null for a service of another type, while the direct casts in the other getters
        /// would throw.
        /// </summary>
        internal DirectoryService.DirectoryService ContactDirectoryService
        {
            get
            {
                if (_contactDirectoryService == null)
                {
                    _contactDirectoryService = PluginManager.GetService(typeof(DirectoryService.DirectoryService)) as DirectoryService.DirectoryService;
                }
                return _contactDirectoryService;
            }
        }

        internal ILimitedModeService limitedModeService
        {
            get
            {
                if (_limitedModeService == null)
                {
                    _limitedModeService = PluginManager.GetService(typeof(ILimitedModeService)) as ILimitedModeService;
                }
                return _limitedModeService;
            }
        }

        internal TellMeWhenService.TellMeWhenService tellMeWhenService
        {
            get
            {
                if (_tellMeWhenService == null)
                {
                   _tellMeWhenService = (TellMeWhenService.TellMeWhenService)PluginManager.GetService(typeof(TellMeWhenService.TellMeWhenService));
                }
                return _tellMeWhenService;
            }
        }

        private IUserProfiles userProfiles
        {
            get
            {
                if (_userProfiles == null)
                {
                    _userProfiles = (IUserProfiles)PluginManager.GetService(typeof(IUserProfiles));
                }
                return _userProfiles;
            }
        }

        /// <summary>
        /// initializes a new instance of the Menu class.
        /// </summary>
        public HamburgerMenu(Participant contact, Point point, bool isParticipantConference = false, bool showDial = false)
        {
            /// <summary>
            /// initilize components
            /// </summary>
            InitializeComponent();

            // Started at construction, so the cursor check runs from the moment the form is shown.
            timerCheckMousePos.Tick += new EventHandler(timerCheckMousePos_Tick);
            timerCheckMousePos.Interval = 200;
            timerCheckMousePos.Start();

            _contact = contact;
            _point = point;

            /// <summary>
            /// add action buttons
            /// </summary> 

            bool isLimitedMode = true;

            // isLimitedMode stays true when the service is unavailable and is false when the
            // service reports LimitedMode; it is passed as the enable flag, so chat and mail
            // entries are disabled in limited mode.
            Utils utils = Utils.getInstance();

            if( limitedModeService != null )
                isLimitedMode = !limitedModeService.LimitedMode;

            // Direct-call entries are only offered outside a conference; addAction drops any entry
            // whose number is empty.
            if (!isParticipantConference)
            {   
                addAction(SearchAction.dial, CallWorkPhoneText, contact.Business);
                addAction(SearchAction.dial, CallMobilePhoneText, contact.Mobile);
                addAction(SearchAction.dial, CallHomePhoneText, contact.Home);
                addAction(SearchAction.video, CallVideoPhoneText, contact.Video);


                // The Skype call entry uses the contact's mail address as its target.
                if (utils.isLinkCallAllowed())
                {
                   addAction(SearchAction.lyncCall, CallLyncText, contact.Mail);                          
                }
                    
            }

            // At most one chat entry: link chat uses the mail address, otherwise instant messaging
            // uses the Chat address.
            if (utils.isLinkChatAllowed())
            {
                addAction(SearchAction.chat, ChatText, contact.Mail, isLimitedMode);
            }
            else  if (utils.isInstantMessageAllowed())           
            {
                addAction(SearchAction.chat, ChatText, contact.Chat, isLimitedMode);                 
            }

            addAction(SearchAction.mail, MailText, contact.Mail, isLimitedMode);

            if (!isParticipantConference)
            {
                // Subscribed only while the menu is open; the FormClosed handler detaches it so
                // the service stops calling into a closed form.
                tellMeWhenService.TellMeWhenAdded += new EventHandler< TellMeWhenListEventArgs>(tellMeWhenService_TellMeWhenAdded);
                FormClosed += delegate { tellMeWhenService.TellMeWhenAdded -= new EventHandler<TellMeWhenListEventArgs>(tellMeWhenService_TellMeWhenAdded); };
                addTmwAction();
            }

            // A conference participant gets only a Redial entry to the business number, and only
            // when showDial is set.
            if (isParticipantConference & showDial)
            {
                addAction(SearchAction.dial, RedialText, contact.Business);
            }
            /// <summary>
            /// set button size
            /// </summary> 
            Width = MaxWidth + 2;

            // The extra pixel covers the gap addTmwAction leaves above the tell-me-when section;
            // for example, topMenuHeight 100 and tmwMenuHeight 25 give a height of 128.
            if (tmwMenuHeight == 0)
                Height = topMenuHeight + 2;
            else
                Height = topMenuHeight + tmwMenuHeight + 3;
        }

        /// <summary>
        /// add action button in search-menu.
        /// </summary>
        private void addAction(SearchAction action, string actiontext, string actionvalue, bool enable = true)
        {
            // Empty or null values add nothing, so a contact without a mobile number gets no
            // mobile entry.
            if (!string.IsNullOrEmpty(actionvalue))
            {
                SearchActionButton control;

                // Dial entries get the MakeCall menu type and the menu's point when
                // PreferredWayOutgoingCall is 2; every other action and preference uses the plain
                // constructor.
                if (action == SearchAction.dial &&
                  userProfiles.PreferredWayOutgoingCall == 2)
                {                  
                    control = new SearchActionButton(action, actiontext, actionvalue, _contact, MenuType.MakeCall, _point);
                }
                else
                {
                    control = new SearchActionButton(action, actiontext, actionvalue, _contact);
                }

                // Stacked inside the one-pixel border: with 24-pixel buttons, the first sits at y
                // 1 and the second at y 25.
                control.Location = new Point(1, topMenuHeight + 1);
                control.Width = MaxWidth;
                // A click goes through menu_ClickEvent, which raises HamburgerMenuEvent and closes
                // the form.
                control.ClickEvent += new SearchEventHandler(menu_ClickEvent);
                control.TabStop = false;
                control.Enabled = enable;
                Controls.Add(control);
                topMenuHeight += control.Height;
            }
        }

        /// <summary>
        /// add action button in search-menu.
        /// </summary>
        private void addTmwAction()
        {
     
            // The header button gets no click handler.
            SearchMenuButton TmwActionMenu = new SearchMenuButton(TWMText);
            // The extra pixel leaves a one-pixel gap between the action buttons and this section.
            TmwActionMenu.Location = new Point(1, topMenuHeight + 2);
            TmwActionMenu.Width = MaxWidth;
            TmwActionMenu.TabStop = false;
            Controls.Add(TmwActionMenu);
            topMenuHeight += TmwActionMenu.Height;

         
            bool actionAvailable = true;
            string finalText;
            // Tell-me-when is offered only when the presence is known and not Unavailable and the
            // contact has a SymUserId custom field; showTmwAction repeats the same test.
            if ((_contact.PresenceState == default(PresenceState) || _contact.PresenceState == PresenceState.none || _contact.PresenceState == PresenceState.Unavailable)
                || _contact.Contact.CustomFields["SymUserId"] == null)
            {
                actionAvailable = false;
                finalText = TWMNoActionText;
            }
            else
            {
                actionAvailable = true;
                finalText = TWMActionText;
            }

            // Neither tell-me-when button is added to Controls here; showTmwAction adds the one
            // that applies.
            _tmwAddButton = new SearchActionButton(SearchAction.tmw, finalText, _contact.Contact.ExternalId, _contact);

            _tmwAddButton.ClickEvent += new SearchEventHandler(menu_CreateTmwEvent);
            _tmwAddButton.Location = new Point(1, topMenuHeight + 2);
            _tmwAddButton.Width = MaxWidth;
            _tmwAddButton.TabStop = false;
            _tmwAddButton.Enabled = actionAvailable;

            // Created with empty hour and minute; showTmwAction fills them in when a tell-me-when
            // exists.
            _tmwButton = new SearchTmwButton(SearchAction.tmw, TWMActionText, DeleteText, _contact.Contact.ExternalId, _contact, "", "");

            _tmwButton.Location = new Point(1, topMenuHeight + 2);
            _tmwButton.Width = MaxWidth;
            _tmwButton.DeleteClickEvent += new EventHandler(menu_DeleteTmwClickEvent);
            _tmwButton.TabStop = false;
            _tmwButton.Enabled = actionAvailable;
            
            showTmwAction();
        }

        private delegate void showTmwActionDelegate();
        /// <summary>
        /// Also runs from the TellMeWhenAdded event, which may arrive on another thread;
        /// BeginInvoke posts the call to the UI thread and returns at once.
        /// </summary>
        private void showTmwAction()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new showTmwActionDelegate(showTmwAction));
            }
            else
            {
                TellMeWhenInfo tellMeWhenInfo = tellMeWhenService.GetTellMeWhenByContact(_contact.Contact);

                bool actionAvailable = true;
                if ((_contact.PresenceState == default(PresenceState) || _contact.PresenceState == PresenceState.none || _contact.PresenceState == PresenceState.Unavailable)
                    || _contact.Contact.CustomFields["SymUserId"] == null)
                {
                    actionAvailable = false;
                }
                else
                {
                    actionAvailable = true;
                }

                // Both buttons are removed before one is re-added, so repeated calls never stack
                // duplicates; the add button is shown, possibly disabled, when no tell-me-when
                // exists or the action is unavailable.
                if (tellMeWhenInfo == null || !actionAvailable)
                {
                    Trace.WriteLine("showTmwAction - hide TellMeWhenMenu " + _contact.DisplayName);
                    Controls.Remove(_tmwButton);
                    Controls.Remove(_tmwAddButton);
                    Controls.Add(_tmwAddButton);
                    tmwMenuHeight = _tmwAddButton.Height;
                }
                else
                {
                    Trace.WriteLine("showTmwAction - show TellMeWhenMenu " + _contact.DisplayName);
                    Controls.Remove(_tmwButton);
                    Controls.Remove(_tmwAddButton);
                    DateTime dt = tellMeWhenInfo.NotificationExpiryDateTime;
                    // For an expiry 2 h 29 min 30 s away, the added minute gives 2 h 30 min 30 s,
                    // shown as "2" and "30"; Hours holds only the hours within a day.
                    TimeSpan ts = dt - DateTime.Now + new TimeSpan(0, 1, 0); // add one minute for rounding off
                    _tmwHour = ts.Hours.ToString();
                    _tmwMinute = ts.Minutes.ToString();
                    // The same values go into both the fields and the button, so a later
                    // difference means the user edited the button.
                    _tmwButton.TmwHourStr = _tmwHour;
                    _tmwButton.TmwMinuteStr = _tmwMinute;
                    Controls.Add(_tmwButton);
                    tmwMenuHeight = _tmwButton.Height;
                }
            }
        }

        private void menu_CreateTmwEvent(SearchEventArgs e)
        {
            Trace.WriteLine("receive menu_CreateTmwEvent " + _contact.DisplayName);
            TellMeWhenInfo existTmw = tellMeWhenService.GetTellMeWhenByContact(_contact.Contact);
            // When a tell-me-when already exists, nothing is created and the section is only
            // refreshed.
            if (existTmw == null)
            {
                TellMeWhenInfo tellMeWhenInfo = new TellMeWhenInfo();

                tellMeWhenInfo.ContactInfo = _contact.Contact;
                tellMeWhenInfo.ContactUserID = _contact.Contact.Address ;
                tellMeWhenInfo.NotificationType = new TellMeWhenNotificationType("3", "POPUP");
                // New entries expire after four hours; the observing user and the ID are both set
                // to the contact's address.
                tellMeWhenInfo.SetTMWExpiry = new TimeSpan(4, 0, 0);
                tellMeWhenInfo.ObservingUserID = _contact.Contact.Address;
                tellMeWhenInfo.TellMeWhenID = _contact.Contact.Address;

                Contact tmpAvatar = null;
                // A contact found in the local contact list by ExternalId gets the tell-me-when at
                // once; any other contact first needs the user's consent.
                if (!string.IsNullOrEmpty(_contact.Contact.ExternalId))
                {
                    tmpAvatar = ContactManager.Contacts.GetItemByExternalId(_contact.Contact.ExternalId);      
                }

                if( tmpAvatar != null )
                {
                    tellMeWhenService.CreateTellMeWhen(tellMeWhenInfo);
                }
                else 
                {
                    // Stopped while the modal question is open, since the cursor may leave the
                    // menu and a tick would close the form.
                    timerCheckMousePos.Stop();

                    // External user - ask to add to private list
                    DialogResult result = MessageBox.Show(l_sTellMeWhenQuestion, Lng.GetString("TellMeWhen", "Name", "Tell Me When"), MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        if (_contact.Contact != null && _contact.Contact.ExternalId != null)
                        {
                             // The tell-me-when is created only when the directory service reports
                             // that the contact was added.
                             if( ContactDirectoryService.CreateContactById(_contact.Contact.ExternalId) )
                             {
                                tellMeWhenService.CreateTellMeWhen(tellMeWhenInfo);
                             }
                        }
                    }                       
                }
            }
            // Runs on every path, so the section reflects the outcome and the cursor check resumes
            // after the dialog.
            showTmwAction();
            timerCheckMousePos.Start();
        }

        private void tellMeWhenService_TellMeWhenAdded(object sender, TellMeWhenListEventArgs e)
        {
            // Reacts only when the service now holds a tell-me-when for this menu's contact.
            TellMeWhenInfo tellMeWhenInfo = tellMeWhenService.GetTellMeWhenByContact(_contact.Contact);
            if (tellMeWhenInfo != null)
            {
                showTmwAction();
            }
        }

        /// <summary>
        /// fire selection event when ever any item in search menu is selected.
        /// </summary>
        /// <param name="e">Event.</param>
        private void menu_ClickEvent(SearchEventArgs e)
        {
            Trace.WriteLine("receive menu_ClickEvent");
            // The timer is stopped first so no tick closes the form while subscribers handle the
            // event.
            timerCheckMousePos.Stop();
            OnHamburgerMenu_Click(e);
            Close();
        }

        private void menu_DeleteTmwClickEvent(object sender, EventArgs e)
        {
            Trace.WriteLine("receive menu_DeleteTmwClickEvent");
            timerCheckMousePos.Stop();
            // Deletes only when an entry still exists; the menu closes either way.
            TellMeWhenInfo tellMeWhenInfo = tellMeWhenService.GetTellMeWhenByContact(_contact.Contact);
            if (tellMeWhenInfo != null)
                tellMeWhenService.DeleteTellMeWhen(tellMeWhenInfo);
            Close();
        }

        private void timerCheckMousePos_Tick(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                // Compares the cursor with the client area in screen coordinates; a hidden form is
                // never closed by this check.
                if (!this.RectangleToScreen(this.DisplayRectangle).Contains(System.Windows.Forms.Cursor.Position))
                {
                    Trace.WriteLine("receive timerCheckMousePos_Tick - mouse out of menu area");
 
                    menu_Deactivate();
                }
            }
        }

        /// <summary>
        /// When the user has edited the shown hour or minute, submits a tell-me-when with the new
        /// expiry, then closes; for example, "2"/"30" changed to one hour gives an expiry of 1 h 30
        /// min.
        /// </summary>
        private void menu_Deactivate()
        {
            timerCheckMousePos.Stop();
            if (_tmwButton != null)
            {
                // Both fields are empty unless a tell-me-when was shown, so menus without one skip
                // the update.
                if (!string.IsNullOrEmpty(_tmwHour) && !string.IsNullOrEmpty(_tmwMinute))
                    if (_tmwHour != _tmwButton.TmwHourStr || _tmwMinute != _tmwButton.TmwMinuteStr)
                    {
                        Trace.WriteLine("Update TellMeWhen");
                        TellMeWhenInfo tellMeWhenInfo = new TellMeWhenInfo();

                        tellMeWhenInfo.ContactInfo = _contact.Contact;
                        tellMeWhenInfo.ContactUserID = _contact.Contact.Address ;
                        tellMeWhenInfo.NotificationType = new TellMeWhenNotificationType("3", "POPUP");


                        tellMeWhenInfo.SetTMWExpiry = new TimeSpan(decimal.ToInt32(_tmwButton.getTmwHourValue()), decimal.ToInt32(_tmwButton.getTmwMinuteValue()), 0);
                        tellMeWhenInfo.ObservingUserID = _contact.Contact.Address;
                        tellMeWhenInfo.TellMeWhenID = _contact.Contact.Address;
                        tellMeWhenService.CreateTellMeWhen(tellMeWhenInfo);
                    }
            }
            // Reached on every path, so leaving the menu area always closes it.
            Close();
        }

    }
}
