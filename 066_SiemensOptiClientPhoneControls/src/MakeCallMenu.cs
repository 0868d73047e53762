/*
 * Shows a borderless, top-most popup with a title row and one call button for a device, used
 * either for a number to dial or for a conference participant list. Every button click raises
 * ClickToMakeCallEvent, and any click other than the title also closes the form. Leaving a button
 * or the form starts a one-shot 250 ms timer, and entering a button stops it. When the timer
 * elapses, MouseLeaveButtonEvent is raised on the UI thread, and the form does not close itself.
 * Plugin services are looked up from PluginManager on first access.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using Siemens.OptiClient.ConferenceService;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Base.LimitedModeService;
using Siemens.OptiClient.Base.UserProfiles;
using Siemens.OptiClient.DeviceService;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.TellMeWhenService;
using Siemens.OptiClient.UserDeviceService;

namespace Siemens.OptiClient.PhoneControls
{
    public class MakeCallMenu : Form
    {

        #region LanguageStrings
        private static readonly string lng_topic = "MakeCallMenu";
        private readonly string l_sTitleOutgoingCallOptions = Siemens.Runtime.Lng.GetString(lng_topic, "TitleOutgoingCallOptions.Text", "Call from");
        #endregion

        /// <summary>
        /// Also raised for a click on the title row, which leaves the menu open.
        /// </summary>
        public event SearchEventHandler ClickToMakeCallEvent;
        protected virtual void OnClickToMakeCallEvent(SearchEventArgs e)
        {
            if (ClickToMakeCallEvent != null) ClickToMakeCallEvent(e);
        }

        /// <summary>
        /// Raised only after the 250 ms leave delay passes without a button being re-entered;
        /// closing is left to the subscriber.
        /// </summary>
        public event EventHandler MouseLeaveButtonEvent;
        protected virtual void OnMouseLeaveButtonEvent(EventArgs e)
        {
            if (MouseLeaveButtonEvent != null) MouseLeaveButtonEvent(this, e);
        }

        private int MaxWidth = 200;
        private int topMenuHeight = 0;
        /// <summary>
        /// Added to the height with one extra pixel when non-zero; while it is zero, Height is
        /// topMenuHeight + 2.
        /// </summary>
        private int tmwMenuHeight = 0;
        private readonly System.Timers.Timer _mouseLeaveTimerToClose;
        private string _tmwHour = string.Empty;
        private string _tmwMinute = string.Empty;
        private DeviceInfo device;
        System.Windows.Forms.Timer timerCheckMousePos = new System.Windows.Forms.Timer();
        private readonly object _lockBeforeClose = new object();

        /// <summary>
        /// The as cast yields null for a mismatched service, and because the field then stays null,
        /// the lookup is repeated on the next access.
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
        private DirectoryService.DirectoryService _contactDirectoryService = null;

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
        private ILimitedModeService _limitedModeService = null;

        /// <summary>
        /// Uses a direct cast, so a service of another type throws InvalidCastException instead of
        /// giving null.
        /// </summary>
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
        private TellMeWhenService.TellMeWhenService _tellMeWhenService = null;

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
        private IUserProfiles _userProfiles = null;
        /// <summary>
        /// Stays null when the first constructor is used, and is passed to both of that
        /// constructor's buttons.
        /// </summary>
        private ConferenceSettingsParticipant[] conferenceSettingsParticipant = null;

        private IContainer components = null;

        /// <summary>
        /// Here both buttons depend on _dialnumber, because the participant array is null; an empty
        /// number adds no buttons and leaves the height at 2. A null device throws on device.Name.
        /// </summary>
        public MakeCallMenu(DeviceInfo device, string _dialnumber)
        {
            InitializeComponent();
            this.device = device;

            addAction(SearchAction.title, l_sTitleOutgoingCallOptions, _dialnumber, null, null);

            addAction(SearchAction.dial, device.Name, _dialnumber, device, conferenceSettingsParticipant);
           

            _mouseLeaveTimerToClose = new System.Timers.Timer();
            _mouseLeaveTimerToClose.Interval = 250;
            // AutoReset false means each Start gives a single Elapsed, so each leave arms the
            // timer once.
            _mouseLeaveTimerToClose.AutoReset = false;
            _mouseLeaveTimerToClose.Elapsed += MouseLeaveTimerToClose_Elapsed;
            Width = MaxWidth + 2;
            if (tmwMenuHeight == 0) Height = topMenuHeight + 2;
            else Height = topMenuHeight + tmwMenuHeight + 3;
        }

        /// <summary>
        /// A non-null participant array shows both buttons even when _dialnumber is empty.
        /// </summary>
        public MakeCallMenu(DeviceInfo device, string _dialnumber, ConferenceSettingsParticipant[] conferenceSettingsParticipant)
        {
            InitializeComponent();
            this.conferenceSettingsParticipant = conferenceSettingsParticipant;
            this.device = device;

            addAction(SearchAction.title, l_sTitleOutgoingCallOptions, _dialnumber, null, conferenceSettingsParticipant);
            addAction(SearchAction.phoneConference, device.Name, _dialnumber, device, conferenceSettingsParticipant);

            _mouseLeaveTimerToClose = new System.Timers.Timer();
            _mouseLeaveTimerToClose.Interval = 250;
            _mouseLeaveTimerToClose.AutoReset = false;
            _mouseLeaveTimerToClose.Elapsed += MouseLeaveTimerToClose_Elapsed;
            Width = MaxWidth + 2;
            if (tmwMenuHeight == 0) Height = topMenuHeight + 2;
            else Height = topMenuHeight + tmwMenuHeight + 3;
        }

        /// <summary>
        /// A button is added only when there is a value or a participant array; otherwise it is
        /// skipped and topMenuHeight is unchanged, so later buttons move up. TabStop false keeps
        /// the buttons out of tab navigation.
        /// </summary>
        private void addAction(SearchAction action, string actiontext, string actionvalue, DeviceInfo device, ConferenceSettingsParticipant[] conferenceSettingsParticipant)
        {
            if (!string.IsNullOrEmpty(actionvalue) || conferenceSettingsParticipant != null)
            {
                SearchActionButton b = new SearchActionButton(action, actiontext, actionvalue, device, conferenceSettingsParticipant);
                b.Location = new Point(1, topMenuHeight + 1);
                b.Width = MaxWidth;
                b.ClickEvent += menu_ClickEvent;
                b.ButtonMouseLeaveEvent += Menu_ButtonMouseLeaveEvent;
                b.MouseLeave += Menu_MouseLeave;
                b.MouseEnter += Menu_MouseEnter;
                b.TabStop = false;
                b.IsMakeCallButton = true;
                b.SetBackColorButton();
                b.BackColor = Color.FromArgb(82, 82, 87);
                Controls.Add(b);
                topMenuHeight += b.Height;
            }
        }


        /// <summary>
        /// Forwards the plain MouseLeave to the same handler as ButtonMouseLeaveEvent, so both
        /// paths start the timer.
        /// </summary>
        private void Menu_MouseLeave(object sender, EventArgs e)
        {
            Menu_ButtonMouseLeaveEvent(sender, e);
        }
        /// <summary>
        /// Moving from one button to the next fires leave then enter within 250 ms, so the timer is
        /// stopped before it elapses and no event is raised.
        /// </summary>
        private void Menu_MouseEnter(object sender, EventArgs e)
        {
            _mouseLeaveTimerToClose.Stop();
        }
        private void Menu_ButtonMouseLeaveEvent(object sender, EventArgs e)
        {
            _mouseLeaveTimerToClose.Start();
        }

        /// <summary>
        /// Elapsed runs off the UI thread, so the call is reposted with BeginInvoke before the
        /// event is raised; the lock keeps two queued calls from running the body at the same time.
        /// </summary>
        private void MouseLeaveTimerToClose_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MouseLeaveTimerToClose_ElapsedDelegate(MouseLeaveTimerToClose_Elapsed), sender, e);
                return;
            }
            lock (_lockBeforeClose)
            {
                if (this != null && !IsDisposed)
                {
                    OnMouseLeaveButtonEvent(e);
                }

                _mouseLeaveTimerToClose.Stop();

            }
        }

        private delegate void MouseLeaveTimerToClose_ElapsedDelegate(object sender, ElapsedEventArgs e);

        /// <summary>
        /// Subscribers are notified before Close, so they see the click while the form still
        /// exists.
        /// </summary>
        private void menu_ClickEvent(SearchEventArgs e)
        {
            Trace.WriteLine("receive menu_ClickEvent");

            OnClickToMakeCallEvent(e);

            if (e.Action != SearchAction.title)
            {
                Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MakeCallMenu));
            SuspendLayout();
            // 
            // MakeCallMenu
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            BackColor = Color.FromArgb(77, 74, 73); 
            ClientSize = new Size(200, 31);
            Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = FormBorderStyle.None;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            Name = "MakeCallMenu";
            Padding = new Padding(1);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "HamburgerMenu";
            TopMost = true;
            MouseLeave += Menu_ButtonMouseLeaveEvent;
            ResumeLayout(false);
        }

        #endregion
    }
}
