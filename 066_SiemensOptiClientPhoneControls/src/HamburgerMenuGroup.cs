/*
 * Builds a borderless, always-on-top popup of actions for a group or team and reports the chosen
 * action through HamburgerMenuGroupEvent. The constructor checks feature flags and user-profile
 * settings to stack conference, chat, mail, app-sharing and edit buttons, each carrying the group
 * or team id. A click raises the event and closes the form. The form also closes when it is
 * deactivated, when its non-client area changes activation with the cursor outside, or when a 200
 * ms poll finds the cursor outside its client area.
 */
using System;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Siemens.OptiClient.Base.LimitedModeService;
using Siemens.OptiClient.Base.UserProfiles;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.PresenceService;
using Siemens.OptiClient.TellMeWhenService;

using Lng = Siemens.Runtime.Lng;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// This controls shows up associated to a CommunicationButton, a HookMakerBar or a HookMakwerButton
    /// </summary>
    /// 
    public partial class HamburgerMenuGroup : Form
    {
        /// <summary>
        /// Looked up once at type initialisation under the HamburgerMenuGroup topic.
        /// </summary>
        private static readonly string lng_topic = "HamburgerMenuGroup";
        private static readonly string CreateConferenceText = Lng.GetString(lng_topic, "CreateConference.Text", "Create Conference");
        private static readonly string ChatGroupText = Lng.GetString(lng_topic, "ChatGroup.Text", "Chat with group");
        private static readonly string EmailGroupText = Lng.GetString(lng_topic, "EmailGroup.Text", "E-Mail with group");
        private static readonly string AppSharingGroupText = Lng.GetString(lng_topic, "AppSharingGroup.Text", "Start Web Collaboration");
        private static readonly string EditGroupText = Lng.GetString(lng_topic, "EditGroup.Text", "Edit group");
        private static readonly string EditTeamText = Lng.GetString(lng_topic, "EditTeam.Text", "Edit team");

        /// <summary>
        /// Fetched from PluginManager on first use and cached; it decides the screen-sharing and
        /// web-client-version checks.
        /// </summary>
        IUserProfiles userProfiles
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
        /// currentHeight is the running total of stacked button heights, and the form height is
        /// derived from it.
        /// </summary>
        int MaxWidth = 200;
        int currentHeight = 0;
        /// <summary>
        /// Polls every 200 ms and closes the menu once the cursor leaves it.
        /// </summary>
        private Timer timerCheckMousePos = new Timer();

        /// <summary>
        /// Raised with the clicked button's arguments just before the menu closes.
        /// </summary>
        public event SearchEventHandler HamburgerMenuGroupEvent;
        protected virtual void OnHamburgerMenuGroup_Click(SearchEventArgs e)
        {
            if (HamburgerMenuGroupEvent != null)
            {
                HamburgerMenuGroupEvent(e);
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

        /// <summary>
        /// Passed into every button, so handlers know which group or team the action targets.
        /// </summary>
        private string _groupTeamId = "";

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

        IUserProfiles _userProfiles = null;
        ILimitedModeService _limitedModeService = null;
        TellMeWhenService.TellMeWhenService _tellMeWhenService = null;

        /// <summary>
        /// initializes a new instance of the Menu class.
        /// </summary>
        public HamburgerMenuGroup(string groupTeamId = "", bool showEdit = false, bool isGroup = true)
        {
            /// <summary>
            /// initilize components
            /// </summary>
            InitializeComponent();

            timerCheckMousePos.Tick += new EventHandler(timerCheckMousePos_Tick);
            timerCheckMousePos.Interval = 200;
            timerCheckMousePos.Start();

            bool isLimitedMode = true;

            /// <summary>
            /// add action buttons
            /// </summary>
            Utils utils = Utils.getInstance();

            _groupTeamId = groupTeamId;

            if( limitedModeService != null )
                isLimitedMode = !limitedModeService.LimitedMode;

            // Conference creation is offered only when ad-hoc conferences are allowed.
            if (utils.isAdHocConferenceAllowed())
            {
                addAction(SearchAction.phoneConferenceCreate, CreateConferenceText);
            }

            // Either link calls or instant messaging enables group chat; both branches add the
            // same entry.
            if (utils.isLinkCallAllowed())
            {
                addAction(SearchAction.chatGroup, ChatGroupText);
            }
            else if (utils.isInstantMessageAllowed())
            {
                addAction(SearchAction.chatGroup, ChatGroupText);
            }

            // Group mail is always offered.
            addAction(SearchAction.mailGroup, EmailGroupText);
  
            // App sharing appears only when WebRTC screen sharing is off and link chat or web
            // conferencing is allowed.
            if (!userProfiles.EnableWebRTCScreenSharing)
            {
                if (utils.isLinkChatAllowed())
                {
                    addAction(SearchAction.appSharingGroup, AppSharingGroupText);
                }
                else if (utils.isWebConferenceAllowed())
                {
                    addAction(SearchAction.appSharingGroup, AppSharingGroupText);
                }
            }

            // Edit entries need showEdit and a web client of version 10.0 or higher; isGroup picks
            // the group or team variant and its selection type.
            if (showEdit)
            {
                if (IsWebClientV10OrHigher())
                {
                    if (isGroup)
                    {
                        addAction(SearchAction.editGroup, EditGroupText, SelectionType.Group);
                    }
                    else{
                        addAction(SearchAction.editTeam, EditTeamText, SelectionType.Team);
                    }
                }
            }

            /// <summary>
            /// set button size
            /// </summary> 
            Width = MaxWidth + 2;
            // Two pixels more than the buttons, for the one-pixel border above and below.
            Height = currentHeight + 2;

        }

        /// <summary>
        /// add action button in search-menu.
        /// </summary>
        private void addAction(SearchAction action, string actiontext, SelectionType selectedType = SelectionType.None, bool enable = true)
        {
            // Every entry is added unconditionally and enabled by default; the group or team id
            // and selection type travel with the button.
            SearchActionButton control = new SearchActionButton(action, actiontext, selectedType, _groupTeamId);
            
            // With 24-pixel buttons, the first sits at y 1 and the second at y 25.
            control.Location = new Point(1, currentHeight + 1);
            control.Width = MaxWidth;
            control.ClickEvent += new SearchEventHandler(menu_ClickEvent);
            control.TabStop = false;
            control.Enabled = enable;
            Controls.Add(control);
            currentHeight += control.Height;
        }

        /// <summary>
        /// Skips the first character, keeps the next four, cuts at '-', then joins the first two
        /// dot-separated parts into a number compared with 100. For "V10.2.3" this gives "10.2",
        /// then 102, which is true; "V9.1-x" gives "9.1", then 91, which is false.
        /// </summary>
        bool IsWebClientV10OrHigher()
        {
            Trace.WriteLine("IsNewWebClientOrHigher");
            string webClientVersion = userProfiles.GetWebClientVersion();
            int webClientVer = 100;
            if (!string.IsNullOrEmpty(webClientVersion))
            {
                // A string shorter than five characters, a part without a dot, or non-numeric text
                // throws here, and the catch turns that into false.
                try
                {
                    Trace.WriteLine("Web Client Version: " + webClientVersion);
                    webClientVersion = webClientVersion.Substring(1, 4);
                    string[] webClientVersion1 = webClientVersion.Split('-');
                    webClientVersion = webClientVersion1[0];
                    string[] clientVersions = webClientVersion.Split('.');
                    int buildVersion = (System.Int32.Parse(clientVersions[0] + clientVersions[1]));

                    if (buildVersion >= webClientVer)
                    {
                        Trace.WriteLine("IsNewWebClientOrHigher - true");
                        return true;
                    }
                }
                catch (Exception e)
                {
                    Trace.WriteLine("IsNewWebClientOrHigher - Exception: " + e.Message);
                }
            }
            Trace.WriteLine("IsNewWebClientOrHigher- false");
            return false;
        }
        /// <summary>
        /// fire selection event when ever any item in search menu is selected.
        /// </summary>
        /// <param name="e">Event.</param>
        private void menu_ClickEvent(SearchEventArgs e)
        {
            Trace.WriteLine("receive menu_ClickEvent");
            // The timer is stopped before the event so no tick closes the form during handling.
            timerCheckMousePos.Stop();
            OnHamburgerMenuGroup_Click(e);
            Close();
        }

        /// <summary>
        /// Event Handler that captures "Deactivate" event.
        /// </summary>
        /// <param name="sender">Event Provider.</param>
        /// <param name="e">Event.</param>
        private void HamburgerMenuGroup_Deactivate(object sender, EventArgs e)
        {
            // Losing activation closes the menu at once.
            Trace.WriteLine("receive HamburgerMenuGroup_Deactivate");
            timerCheckMousePos.Stop();
            
            Close();
        }
        /// <summary>
        /// Event Handler that captures the window changes.
        /// </summary>
        /// <param name="m">WM type.</param>
        protected override void WndProc(ref Message m)
        {    
            base.WndProc(ref m);
            // Handled after the base processing; the menu closes only when the cursor is outside
            // it.
            if (m.Msg == 0x0086) // WM_NCACTIVATE = 0x0086
	        {
                if (this.Visible)
                {
                    if (!this.RectangleToScreen(this.DisplayRectangle).Contains(System.Windows.Forms.Cursor.Position))
                    {
                        timerCheckMousePos.Stop();
                        Close();
                    }
                }
	        }
        }
        private void timerCheckMousePos_Tick(object sender, EventArgs e)
        { 
            if (this.Visible)
            {
                // Closes on the first tick that finds the cursor outside the client area while
                // visible.
                if (!this.RectangleToScreen(this.DisplayRectangle).Contains(System.Windows.Forms.Cursor.Position))
                {
                    Trace.WriteLine("receive timerCheckMousePos_Tick - mouse out of menu area");
                    timerCheckMousePos.Stop();
                    Close();
                }
            }
        }
    }
}
