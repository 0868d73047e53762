/*
 * Shows a borderless, topmost popup of outgoing-call choices, one SearchActionButton per device.
 * One of three constructors builds it: a title row plus one dial row for a single device, dial
 * rows for several devices sorted by name, or phone-conference rows that also carry participants.
 * Clicking a button passes its SearchEventArgs on through ClickToMakeCallEvent and then closes the
 * menu. Leaving the form or a button, or deactivation while the cursor is outside, starts a
 * one-shot 250 ms timer. When it fires, the menu closes only if the cursor is still outside, so
 * moving between buttons keeps it open. The service properties look up their plug-in service
 * through PluginManager on first use and cache the result.
 */
using ResourceManager = Siemens.Runtime.Lng;

using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Timers;

using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Base.LimitedModeService;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.TellMeWhenService;
using Siemens.OptiClient.UserDeviceService;
using System.Linq;

namespace Siemens.OptiClient.PhoneControls
{
    public partial class MakeCallSubMenu : Form
    {
		#region ResourceManager
		
		private static readonly string lng_topic				= "MakeCallMenu";
		
		/// <summary>
		/// Localized caption for the title row, with a fallback default when no translation exists.
		/// </summary>
		private readonly string l_sTitleOutgoingCallOptions		= Siemens.Runtime.Lng.GetString(lng_topic, "TitleOutgoingCallOptions.Text", "Call from your");
		#endregion

		#region Subsystem
		private DirectoryService.DirectoryService _contactDirectoryService = null;
		internal Siemens.OptiClient.DirectoryService.DirectoryService ContactDirectoryService
		{
		    get
		    {
		        // A null lookup result is not cached, so the service is looked up again on the
		        // next read; the as-cast also yields null when the service is of another type.
		        if (_contactDirectoryService == null)
		        {
		        	_contactDirectoryService = PluginManager.GetService(typeof(DirectoryService.DirectoryService)) as Siemens.OptiClient.DirectoryService.DirectoryService;
		        }
		        return _contactDirectoryService;
		    }
		}
		
		private ILimitedModeService _limitedModeService = null;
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
		
		private TellMeWhenService.TellMeWhenService _tellMeWhenService = null;
		internal Siemens.OptiClient.TellMeWhenService.TellMeWhenService tellMeWhenService
		{
		    get
		    {
		        if (_tellMeWhenService == null)
		        {
		        	// Unlike the as-casts above, this direct cast throws InvalidCastException if
		        	// the service returned is of another type.
		        	_tellMeWhenService = (TellMeWhenService.TellMeWhenService)PluginManager.GetService(typeof(TellMeWhenService.TellMeWhenService));
		        }
		        return _tellMeWhenService;
		    }
		}
		
		private Siemens.OptiClient.Base.UserProfiles.IUserProfiles _userProfiles = null;
		
		private Siemens.OptiClient.Base.UserProfiles.IUserProfiles userProfiles
		{
		    get
		    {
		        if (_userProfiles == null)
		        {
		        	_userProfiles = (Siemens.OptiClient.Base.UserProfiles.IUserProfiles)PluginManager.GetService(typeof(Siemens.OptiClient.Base.UserProfiles.IUserProfiles));
		        }
		        return _userProfiles;
		    }
		}
		#endregion
		
		/// <summary>
		/// Category passed with every message written through TW.
		/// </summary>
		private readonly string _sCategory = "MASUM";

		public event SearchEventHandler ClickToMakeCallEvent;
		protected virtual void OnClickToMakeCallEvent(SearchEventArgs e)
		{
			SearchEventHandler handler = ClickToMakeCallEvent;
			if (handler != null) handler(e);
		}

		private int MaxWidth = 200;
		/// <summary>
		/// Running total of button heights; each new button is placed at this y plus 1 for the top
		/// padding.
		/// </summary>
		private int topMenuHeight = 0;
		/// <summary>
		/// Added to the form height together with one extra pixel when it is nonzero; otherwise
		/// only the 2 px of padding are added.
		/// </summary>
		private int tmwMenuHeight = 0;
		
		private readonly object _lockBeforeClose= new object();
		private readonly System.Timers.Timer _mouseLeaveTimerToClose;
		private Siemens.OptiClient.UserDeviceService.DeviceInfo device;
		private Siemens.OptiClient.UserDeviceService.DeviceInfo[] devices;
		private ConferenceSettingsParticipant[] conferenceSettingsParticipant;

		public MakeCallSubMenu(DeviceInfo device, string _dialnumber)
		{
			InitializeComponent();
			
			// The title row goes in first so it sits at the top, and it uses the same dial number,
			// so an empty number suppresses it as well.
			addAction(SearchAction.title, l_sTitleOutgoingCallOptions, _dialnumber, null, null);

            this.device = device;
			// Two buttons are created only if _dialnumber is non-empty; an empty number leaves the
			// menu with no buttons and a height of 2.
			addAction(SearchAction.dial, device.Name, _dialnumber, device, null);
			
			// The timer is not started here; the first MouseLeave arms it. AutoReset false makes
			// each start give a single check.
			_mouseLeaveTimerToClose = new System.Timers.Timer();
            _mouseLeaveTimerToClose.Interval = 250;
            _mouseLeaveTimerToClose.AutoReset = false;
            _mouseLeaveTimerToClose.Elapsed += MouseLeaveTimerToClose_Elapsed;
			
            Width = MaxWidth + 2;
            
            if (tmwMenuHeight == 0) Height = topMenuHeight + 2;
            else Height = topMenuHeight + tmwMenuHeight + 3;
		}
		
		public MakeCallSubMenu(DeviceInfo[] devices, string actionValue)
		{
			InitializeComponent();
								
			// Checking TraceActive first means the message string is built only when tracing is
			// on.
			if (TraceActive) TW("MakeCallSubMenu - Number to dial" + actionValue);
			
			this.devices = devices;

            // Rows are sorted by device name; a null devices array makes OrderBy throw
            // ArgumentNullException.
            foreach (var device in devices.OrderBy(x => x.Name).ToList())
			{
		       	addAction(SearchAction.dial, device.Name, actionValue, device, null);
			}
			
			_mouseLeaveTimerToClose = new System.Timers.Timer();
            _mouseLeaveTimerToClose.Interval = 250;
            _mouseLeaveTimerToClose.AutoReset = false;
            _mouseLeaveTimerToClose.Elapsed += MouseLeaveTimerToClose_Elapsed;
            
            Width = MaxWidth + 2;
        
            if (tmwMenuHeight == 0) Height = topMenuHeight + 2;
            else Height = topMenuHeight + tmwMenuHeight + 3;
		}

        public MakeCallSubMenu(DeviceInfo[] devices, string actionValue, ConferenceSettingsParticipant[] conferenceSettingsParticipant)
        {
            InitializeComponent();

            if (TraceActive) TW("MakeCallSubMenu - Number to dial" + actionValue);

            this.devices = devices;

            this.conferenceSettingsParticipant = conferenceSettingsParticipant;

            foreach (var device in devices.OrderBy(x => x.Name).ToList())
            {
                // Because the participants array is passed, addAction creates these rows even when
                // actionValue is empty, as long as that array is not null.
                addAction(SearchAction.phoneConference, device.Name, actionValue, device, conferenceSettingsParticipant);
            }

            _mouseLeaveTimerToClose = new System.Timers.Timer();
            _mouseLeaveTimerToClose.Interval = 250;
            _mouseLeaveTimerToClose.AutoReset = false;
            _mouseLeaveTimerToClose.Elapsed += MouseLeaveTimerToClose_Elapsed;

            Width = MaxWidth + 2;

            if (tmwMenuHeight == 0) Height = topMenuHeight + 2;
            else Height = topMenuHeight + tmwMenuHeight + 3;
        }

        private void addAction(SearchAction action, string actiontext, string actionvalue, DeviceInfo device, ConferenceSettingsParticipant[] conferenceSettingsParticipant)
		{
            // A button is created when it has a value to act on or a participants array; otherwise
            // the call adds nothing and topMenuHeight is unchanged.
            if (!string.IsNullOrEmpty(actionvalue) || conferenceSettingsParticipant!=null)
            {
                SearchActionButton b = new SearchActionButton(action, actiontext, actionvalue, device, conferenceSettingsParticipant);
                b.Location = new Point(1, topMenuHeight + 1);
                b.Width = MaxWidth;
                b.ClickEvent += new SearchEventHandler(menu_ClickEvent);
                b.MouseLeave += Menu_MouseLeave;
                // Both leave notifications go to the same handler, so leaving the button in either
                // way arms the delayed close check.
                b.ButtonMouseLeaveEvent += Menu_MouseLeave;
                b.TabStop = false;
                b.IsMakeCallButton = true;
                b.SetBackColorButton();
                // BackColor is set after SetBackColorButton, so this color is the one in effect if
                // that call also sets BackColor.
                b.BackColor = Color.FromArgb(82, 82, 87);
                Controls.Add(b);
                topMenuHeight += b.Height;
            }
		}
		
		private void Menu_MouseLeave(object sender, EventArgs e)
		{
			MakeCallSubMenu_MouseLeave(sender, e);
		}
		
		private void MakeCallSubMenu_MouseLeave(object sender, EventArgs e)
		{
			_mouseLeaveTimerToClose.Start();
		}
		
		private void MouseLeaveTimerToClose_Elapsed(object sender, ElapsedEventArgs e)
		{
			// Elapsed arrives on a pool thread, so the handler posts itself to the UI thread
			// before it reads the cursor or closes the form.
			if (InvokeRequired)
            {
                BeginInvoke(
                    new MouseLeaveTimerToClose_ElapsedDelegate(
                        MouseLeaveTimerToClose_Elapsed),
                    new[] { sender, e });
            }
            else
            {
                lock (_lockBeforeClose)
                {
                    if (this != null && !this.IsDisposed)
                    {
                        // For example, if the cursor leaves one button for the one below it, the
                        // tick 250 ms later finds it inside the menu and nothing closes.
                        if (!RectangleToScreen(DisplayRectangle).Contains(Cursor.Position))
                        {
                        	Close();
                        }
                    }
                        
                    // The timer is stopped whatever the check found, so the next MouseLeave starts
                    // a new 250 ms wait.
                    _mouseLeaveTimerToClose.Stop();
                }
            }			
		}
		
		protected override void WndProc(ref Message m)
        {
            if (m.Msg == 134 /*WM_NCACTIVATE*/)
            {
                if (m.WParam.ToString() == "0")
                {
                    if (Visible)
                    {
                        if (!RectangleToScreen(DisplayRectangle).Contains(Cursor.Position))
                        {                        	
                        	// Deactivation does not close the menu at once; it goes through the
                        	// same delayed check, so the cursor is tested again 250 ms later.
                        	MakeCallSubMenu_MouseLeave(this, new EventArgs());
                        }
                    }
                }
            }
            
            base.WndProc(ref m);
        }

		private void menu_ClickEvent(SearchEventArgs e)
		{
			Trace.WriteLine("receive menu_ClickEvent");
			// The event is raised before Close, so handlers see the menu still open.
			OnClickToMakeCallEvent(e);
			Close();			
		} 

        #region Traces
        
		/// <summary>
		/// Gets the active status of trace messages
		/// </summary>
		private bool TraceActive
		{
			get { return Diagnostics.Trace.Active; }
		}

		/// <summary>
		/// Writes a trace message
		/// </summary>
		/// <param name="sMessage">The message to trace</param>
		private void TW(string sMessage)
		{
			Diagnostics.Trace.WriteLine(sMessage, _sCategory);
		}
        #endregion

		private delegate void MouseLeaveTimerToClose_ElapsedDelegate(object sender, ElapsedEventArgs e);
    }
}
