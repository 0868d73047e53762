/*
 * Builds a small bar of three flat 30×30 image buttons that sits over a video view: a streaming
 * toggle at x=0, a call-control opener at x=32, and a more-options button at x=64 that starts
 * hidden and disabled. On Load it subscribes to the streaming command's CheckedChanged, the view
 * manager's ConferenceListAdded and the connection manager's add/remove events. Each of these ends
 * in methods that choose icons and tooltips again from the current connection and command state.
 * Every method that touches the UI first checks InvokeRequired and re-posts itself with
 * BeginInvoke, so it can be called from any thread. Key presses on the bar, its buttons or the
 * vertical options menu are all forwarded through the VideoBarControlKeyDown event.
 */
using System;

using System.Drawing;
using System.Windows.Forms;

using Siemens.Collections.Generic;
using Siemens.Diagnostics;
using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.PhoneControls;
using Siemens.OptiClient.Windows.Menus;
using Siemens.OptiClient.Windows.Properties;
using Siemens.Runtime;
using Siemens.Windows.Forms;

using System.Timers;
using UserControl = Siemens.Windows.Forms.UserControl;
using Utils = Siemens.OptiClient.PhoneControls.Utils;

namespace Siemens.OptiClient.Windows.Controls.BarControl
{
    /// <summary>
    /// The owner passes in the video control at construction; its Width and Height are used only to
    /// place the horizontal more-options popup.
    /// </summary>
    public class VideoBarControl : UserControl
    {
        private Siemens.Platform.Trace _trace = new Siemens.Platform.Trace("VIDCL", "VideoBarControl");
        /// <summary>
        /// Horizontal popup opened by the more-options button; every click closes the previous one
        /// and builds a new one.
        /// </summary>
        private MoreOptionsMenu m_MoreOptionsMenu = null;

        /// <summary>
        /// Vertical popup opened through OpenMenu; any previous one is closed before a new one is
        /// assigned, so this field holds at most one.
        /// </summary>
        private MoreOptionsMenuVertical m_MoreOptionsMenuVertical = null;

        /// <summary>
        /// These three tooltips are recreated by every SetToolTip call, so other code must read
        /// them through these fields rather than keep its own references.
        /// </summary>
        private ToolTip toolTipOpenMiniCallControl;
        private ToolTip toolTipVideoCall;
        private ToolTip toolTipVideoOptions;

        private Siemens.Windows.Forms.NewButton pictureboxVideoStream;
        private Siemens.Windows.Forms.NewButton pictureboxOpenCallControl;
        private Siemens.Windows.Forms.NewButton pictureboxMoreOptions;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Static readonly strings are read once, when the type is first used, so a later language
        /// change does not update them.
        /// </summary>
        private static readonly string l_sCommandVideoStreamingTooltipText = Lng.GetString("VideoBarControl", "commandVideoStreaming.TooltipText", "Video Streaming");
        private static readonly string l_sCommandStartVideoStreamingTooltipText = Lng.GetString("VideoBarControl", "commandStartVideoStreaming.TooltipText", "Start Video Streaming");
        private static readonly string l_sCommandStopVideoStreamingTooltipText = Lng.GetString("VideoBarControl", "commandStopVideoStreaming.TooltipText", "Stop Video Streaming");

        private static readonly string l_sCommandDisplayCallControlTooltipText = Lng.GetString("VideoBarControl", "commandDisplayCallControl.TooltipText", "Display Call Control");

        private static readonly string l_sCommandVideoOptionsTooltipText = Lng.GetString("VideoBarControl", "commandVideoConferenceOptions.TooltipText", "Video Options");

        public event KeyEventHandler VideoBarControlKeyDown;
        protected virtual void OnVideoBarControlKeyDown(KeyEventArgs e)
        {
            // Checked for null so the event can be raised safely when no one has subscribed.
            if (VideoBarControlKeyDown != null)
                VideoBarControlKeyDown(this, e);
        }

        /// <summary>
        /// Filled in only by the timer handler, which looks the service up again on every tick.
        /// </summary>
        private IViewManager viewManager;
        /// <summary>
        /// One-shot timer that delays opening call control by 500 ms after a click; see
        /// pictureboxOpenCallControl_Click.
        /// </summary>
        private readonly System.Timers.Timer _timerToOpenMiniCallControl;
        private System.Windows.Forms.UserControl m_videoControl = null;

        /// <summary>
        /// Passed unchanged to both menu constructors; this control never reads it.
        /// </summary>
        private object m_option = new object();
        /// <summary>
        /// Serialises starting the timer and re-attaching the click handler, because the Elapsed
        /// handler can run on another thread.
        /// </summary>
        private object m_lock = new object();

        public VideoBarControl(System.Windows.Forms.UserControl videoForm)
        {
            // Runs first because SetToolTip below attaches tooltips to the buttons that
            // InitializeComponent creates.
            InitializeComponent();

            m_videoControl = videoForm;
            CommandsUtils.getInstance().DisableVideoCall();

            SetToolTip();

            _timerToOpenMiniCallControl = new System.Timers.Timer();
            // With AutoReset false the timer fires once per Start, so one click opens call control
            // once, about half a second later.
            _timerToOpenMiniCallControl.AutoReset = false;
            _timerToOpenMiniCallControl.Interval = 500;
            _timerToOpenMiniCallControl.Elapsed += _timerToOpenMiniCallControl_Elapsed;
        }
        private delegate void CreateNewPictureBoxVideoStreamingDelegate();
        
        /// <summary>
        /// Called once from Load. After wiring the handlers it pushes the current state into the
        /// UI, so the icons are correct before any event arrives.
        /// </summary>
        private void RegisterCommandsChanged()
        {
            IViewManager viewManager2 = Siemens.Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(IViewManager)) as IViewManager;
            if (viewManager2 != null)
            {
                viewManager2.ConferenceListAdded += ViewManager_ConferenceListAdded;
            }

            Command command = null;
                command = CommandsUtils.getInstance().GetVideoStreamingCommand();
                if (command != null)
                {
                    command.CheckedChanged += new EventHandler(VideoBarControl_CheckedChanged);
                    // Runs the handler once now, so the streaming icon matches the command's
                    // current Checked state instead of waiting for a change.
                    VideoBarControl_CheckedChanged(this, new EventArgs());
                }

            Command command2 = null;
            command2 = CommandsUtils.getInstance().GetCameraPreviewCommand();
            if (command2 != null)
            {
                // Invoked only while unchecked, so that preview ends up on; a command that is
                // already checked is left alone.
                if (!command2.Checked) // enable camera preview
                    command2.Invoke();
            }

            // Dispose removes these two subscriptions.
            ConnectionManager.ConnectionAdded += ConnectionManager_ConnectionAdded;
            ConnectionManager.ConnectionRemoved += ConnectionManager_ConnectionRemoved;

            SetOpenCallControlIcon();
        }

        private void ConnectionManager_ConnectionAdded(object sender, ConnectionEventArgs e)
        {
            // Both calls may post to the UI thread; BeginInvoke runs posted calls in order, so the
            // new button exists before its icon and tooltip are set.
            CreateNewPictureBoxVideoStreaming();
            SetOpenCallControlIcon();
        }

        private void ConnectionManager_ConnectionRemoved(object sender, ConnectionEventArgs e)
        {
            CreateNewPictureBoxVideoStreaming();
            SetOpenCallControlIcon();
        }

        /// <summary>
        /// Replaces the streaming button with a new one at the same place and size. Its plain
        /// streaming image is overwritten by the state-based image when SetOpenCallControlIcon runs
        /// afterwards. Only Click is wired on the new button.
        /// </summary>
        private void CreateNewPictureBoxVideoStreaming()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new CreateNewPictureBoxVideoStreamingDelegate(CreateNewPictureBoxVideoStreaming));
            }
            else
            {
                // Unhooked before removal, so the discarded button no longer calls back into this
                // control.
                pictureboxVideoStream.Click -= new System.EventHandler(this.pictureboxVideoStream_Click);
                this.Controls.Remove(pictureboxVideoStream);

                pictureboxVideoStream = new Siemens.Windows.Forms.NewButton();
                pictureboxVideoStream.BackgroundImage = global::Siemens.OptiClient.Windows.Properties.Resources.refresh_VideoService_Streaming;
                pictureboxVideoStream.BackgroundImageLayout = ImageLayout.Stretch;
                pictureboxVideoStream.Cursor = Cursors.Hand;
                pictureboxVideoStream.Location = new Point(0, 2);
                pictureboxVideoStream.FlatAppearance.BorderSize = 0;
                pictureboxVideoStream.FlatAppearance.MouseDownBackColor = Color.Transparent;
                pictureboxVideoStream.FlatAppearance.MouseOverBackColor = Color.Transparent;
                pictureboxVideoStream.FlatStyle = FlatStyle.Flat;
                pictureboxVideoStream.Name = "pictureboxVideoStream";
                pictureboxVideoStream.Size = new Size(30, 30);
                pictureboxVideoStream.TabIndex = 0;
                pictureboxVideoStream.TabStop = true;
                pictureboxVideoStream.Click += new EventHandler(pictureboxVideoStream_Click);
                this.Controls.Add(pictureboxVideoStream);
                // Applied again so that the newly added button is covered as well.
                Utils.getInstance().EnableAccessibility(this);
            }
        }

        public delegate void ShowStartStreamButtonDelegate();
        
        /// <summary>
        /// Changes visibility only; the button stays in Controls. A later connection change
        /// rebuilds the button, and the new instance is visible by default.
        /// </summary>
        public void ShowStartStreamButton()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ShowStartStreamButtonDelegate(ShowStartStreamButton));
            }
            else
            {
                pictureboxVideoStream.Visible = true;
            }
        }

        public delegate void HideStartStreamButtonDelegate();
        
        /// <summary>
        /// The counterpart of ShowStartStreamButton, with the same rule: a rebuilt button comes
        /// back visible.
        /// </summary>
        public void HideStartStreamButton()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new HideStartStreamButtonDelegate(HideStartStreamButton));
            }
            else
            {
                pictureboxVideoStream.Visible = false;
            }
        }

        private delegate void SetVideoConferenceOptionIconDelegate();
        
        private void ViewManager_ConferenceListAdded(object sender, EventArgs e)
        {
            SetVideoConferenceOptionIcon();
        }

        /// <summary>
        /// Reached from the view manager event and from SetOpenCallControlIcon, and moves to the UI
        /// thread before it checks for a video conference.
        /// </summary>
        private void SetVideoConferenceOptionIcon()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new SetVideoConferenceOptionIconDelegate(SetVideoConferenceOptionIcon));
            }
            else
            {
                if (IsThereVideoConferenceConnection())
                {
                    return;
                }
            }
        }

        /// <summary>
        /// True only when the view manager reports a video conference and the calls are not a
        /// single TeamPickUp call. Example: one audio call whose command manager has TeamPickUp
        /// sets the flag, so the result is false even during a conference. With two audio calls the
        /// flag stays false. It also returns false when no view manager service is registered.
        /// </summary>
        private bool IsThereVideoConferenceConnection()
        {
            bool bDirectScreenShare = false;

            foreach (Connection connection in ConnectionManager.Connections)
            {
                if (connection is AudioConnection)
                {
                    AudioConnection audioConnection = (AudioConnection)connection;

                    // The count comes from AudioConnectionManager, while the loop walks
                    // ConnectionManager.Connections; the flag needs exactly one audio call in
                    // total.
                    if (audioConnection.CommandManager.ContainsKey("TeamPickUp") && AudioConnectionManager.AudioConnections.Length == 1)
                    {
                        bDirectScreenShare = true;
                    }
                }
            }
            IViewManager currentViewManager = Siemens.Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(IViewManager)) as IViewManager;
            if (currentViewManager != null)
                return currentViewManager.IsThereVideoConference() && !bDirectScreenShare;
            return false;
        }

        private delegate void SetOpenCallControlIconDelegate();

        /// <summary>
        /// The common refresh entry: it picks the call-control icon, then refreshes the streaming
        /// icon and the conference state. The connection handlers and Load all come through here.
        /// </summary>
        private void SetOpenCallControlIcon()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new SetOpenCallControlIconDelegate(SetOpenCallControlIcon));
            }
            else
            {
                if (IsThereConnection())
                {
                    pictureboxOpenCallControl.BackgroundImage = Resources.refresh_OpenCallControl_green;
                }
                else
                {
                    pictureboxOpenCallControl.BackgroundImage = Resources.refresh_OpenCallControlDisabled;
                }
                SetVideoStreamIconAndToolTip();
                SetVideoConferenceOptionIcon();
            }
        }

        /// <summary>
        /// Needs at least one audio call, and a lone TeamPickUp call does not count. Examples: no
        /// calls gives false; one TeamPickUp call gives false; two calls, one of them TeamPickUp,
        /// gives true, because the flag is set only when exactly one call exists.
        /// </summary>
        private bool IsThereConnection()
        {
            bool bDirectScreen = false;
            foreach (Connection connection in ConnectionManager.Connections)
            {
                if (connection is AudioConnection)
                {
                    AudioConnection audioConnection = (AudioConnection)connection;
                    if (audioConnection.CommandManager.ContainsKey("TeamPickUp") && AudioConnectionManager.AudioConnections.Length == 1)
                    {
                        bDirectScreen = true;
                    }
                }
            }
            return AudioConnectionManager.AudioConnections.Length >= 1 && !bDirectScreen;
        }

        private void VideoBarControl_CheckedChanged(object sender, EventArgs e)
        {
            SetVideoStreamIconAndToolTip();
        }

        private delegate void SetVideoStreamIconAndToolTipDelegate();

        /// <summary>
        /// Three states. Checked streaming shows the stop image and tooltip, even with no call.
        /// Unchecked with a call shows start. Unchecked with no call shows the disabled image and
        /// the generic tooltip.
        /// </summary>
        private void SetVideoStreamIconAndToolTip()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new SetVideoStreamIconAndToolTipDelegate(SetVideoStreamIconAndToolTip));
            }
            else
            {
                if (CommandsUtils.getInstance().IsVideoStreamingChecked())
                {
                    pictureboxVideoStream.BackgroundImage = Resources.refresh_VideoService_StreamingChecked;
                    // toolTipVideoCall already exists here, because the constructor calls
                    // SetToolTip before Load can trigger this method.
                    toolTipVideoCall.SetToolTip(this.pictureboxVideoStream, l_sCommandStopVideoStreamingTooltipText);
                }
                else
                {
                    if (IsThereConnection())
                    {
                        pictureboxVideoStream.BackgroundImage = Resources.refresh_VideoService_Streaming;
                        toolTipVideoCall.SetToolTip(this.pictureboxVideoStream, l_sCommandStartVideoStreamingTooltipText);
                    }
                    else
                    {
                        pictureboxVideoStream.BackgroundImage = Resources.refresh_VideoService_StreamingDisabled;
                        toolTipVideoCall.SetToolTip(this.pictureboxVideoStream, l_sCommandVideoStreamingTooltipText);
                    }
                }
            }
        }

        private delegate void SetToolTipDelegate();
        
        /// <summary>
        /// Public. It replaces all three ToolTip objects and configures them the same way: balloon
        /// style, shown even when the form is inactive, and white with dark gray text.
        /// </summary>
        public void SetToolTip()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new SetToolTipDelegate(SetToolTip));
            }
            else
            {
                toolTipOpenMiniCallControl = null;
                toolTipVideoOptions = null;
                toolTipVideoCall = null;

                toolTipOpenMiniCallControl = new ToolTip();
                toolTipVideoOptions = new ToolTip();
                toolTipVideoCall = new ToolTip();

                toolTipOpenMiniCallControl.ShowAlways = true;
                toolTipVideoOptions.ShowAlways = true;
                toolTipVideoCall.ShowAlways = true;

                toolTipOpenMiniCallControl.BackColor = Color.White;
                toolTipOpenMiniCallControl.ForeColor = Color.DarkGray;
                toolTipOpenMiniCallControl.IsBalloon = true;
                toolTipOpenMiniCallControl.ShowAlways = true;
                // An AutomaticDelay of 500 already gives AutoPopDelay 5000 (10×), InitialDelay 500
                // and ReshowDelay 100 (÷5); the explicit assignments that follow set the same
                // values.
                toolTipOpenMiniCallControl.AutomaticDelay = 500;
                toolTipOpenMiniCallControl.AutoPopDelay = 5000;
                toolTipOpenMiniCallControl.InitialDelay = 500;
                toolTipOpenMiniCallControl.ReshowDelay = 100;
                toolTipOpenMiniCallControl.SetToolTip(this.pictureboxOpenCallControl, l_sCommandDisplayCallControlTooltipText);

                toolTipVideoOptions.BackColor = Color.White;
                toolTipVideoOptions.ForeColor = Color.DarkGray;
                toolTipVideoOptions.IsBalloon = true;
                toolTipVideoOptions.ShowAlways = true;
                toolTipVideoOptions.AutomaticDelay = 500;
                toolTipVideoOptions.AutoPopDelay = 5000;
                toolTipVideoOptions.InitialDelay = 500;
                toolTipVideoOptions.ReshowDelay = 100;
                toolTipVideoOptions.SetToolTip(this.pictureboxMoreOptions, l_sCommandVideoOptionsTooltipText);

                toolTipVideoCall.BackColor = Color.White;
                toolTipVideoCall.ForeColor = Color.DarkGray;
                toolTipVideoCall.IsBalloon = true;
                toolTipVideoCall.ShowAlways = true;
                toolTipVideoCall.AutomaticDelay = 500;
                toolTipVideoCall.AutoPopDelay = 5000;
                toolTipVideoCall.InitialDelay = 500;
                toolTipVideoCall.ReshowDelay = 100;
                // The streaming tooltip text depends on state, so it is set through the state
                // method rather than from a fixed string.
                SetVideoStreamIconAndToolTip();
            }
        }
        /// <summary>
        /// Detaches itself, so further clicks do nothing until the timer handler re-attaches it;
        /// the timer then opens call control 500 ms later.
        /// </summary>
        private void pictureboxOpenCallControl_Click(object sender, EventArgs e)
        {
            // Prevent multiple click events
            pictureboxOpenCallControl.Click -= new System.EventHandler(this.pictureboxOpenCallControl_Click);

            lock (m_lock)
            {
                _timerToOpenMiniCallControl.Start();
            }
        }

        /// <summary>
        /// With no SynchronizingObject, System.Timers.Timer raises Elapsed on a thread-pool thread.
        /// When no view manager is registered, nothing happens here and the Click handler stays
        /// detached.
        /// </summary>
        void _timerToOpenMiniCallControl_Elapsed(object sender, ElapsedEventArgs e)
        {
            viewManager = Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(IViewManager)) as IViewManager;
            if (viewManager != null)
            {
                lock (m_lock)
                {
                    _timerToOpenMiniCallControl.Stop();
                    pictureboxOpenCallControl.Click += new System.EventHandler(this.pictureboxOpenCallControl_Click);
                    // The toast is set to its original bottom-left position before the view
                    // manager is notified.
                    ToastHandler.Instance.ToastOpenOriginalPosition = true;
                    ToastHandler.Instance.ToastLocationEnum = ToastLocationEnum.BottomLeft;
                    viewManager.OnNotificationShown();
                }
            }
        }

        /// <summary>
        /// The icon is not changed here; it follows the command through the CheckedChanged
        /// subscription made on Load.
        /// </summary>
        private void pictureboxVideoStream_Click(object sender, EventArgs e)
        {
            CommandsUtils.getInstance().VideoStreaming();
        }

        /// <summary>
        /// Subscriptions are made on Load, not in the constructor, so no handler runs for events
        /// raised before the control first loads.
        /// </summary>
        private void VideoBarControl_Load(object sender, EventArgs e)
        {
            RegisterCommandsChanged();
            Utils.getInstance().EnableAccessibility(this);
        }

        /// <summary>
        /// The public entry point always opens the vertical menu.
        /// </summary>
        public void OpenMenu(System.Windows.Forms.Panel panelView)
        {
            OpenMenuVertical(panelView);
        }

        /// <summary>
        /// Closes any open vertical menu, builds a new one sized to the panel, forwards its key
        /// presses and shows it. ClientSize is set after Show, to a width of 40 and the full panel
        /// height; for example, a 300-high panel gives 40×300.
        /// </summary>
        private void OpenMenuVertical(System.Windows.Forms.Panel panelView)
        {
            if (m_MoreOptionsMenuVertical != null)
            {
                m_MoreOptionsMenuVertical.CloseMoreOptionsMenu();
                m_MoreOptionsMenuVertical = null;
            }

            m_MoreOptionsMenuVertical = new MoreOptionsMenuVertical(m_option, IsThereVideoConferenceConnection(), panelView.Size.Height);
            if (m_MoreOptionsMenuVertical != null)
            {
                m_MoreOptionsMenuVertical.KeyDown += new KeyEventHandler(M_MoreOptionsMenuVertical_KeyDown);

                m_MoreOptionsMenuVertical.ShowPopup(panelView, this.ParentForm);
                m_MoreOptionsMenuVertical.Show();
                m_MoreOptionsMenuVertical.Activate();
                m_MoreOptionsMenuVertical.BringToFront();
                m_MoreOptionsMenuVertical.Focus();
                m_MoreOptionsMenuVertical.ClientSize = new System.Drawing.Size(40, panelView.Size.Height);
            }
        }


        private void M_MoreOptionsMenuVertical_KeyDown(object sender, KeyEventArgs e)
        {
            _trace.WriteLine("M_MoreOptionsMenuVertical_KeyDown", e.ToString());
            OnVideoBarControlKeyDown(e);
        } 

        /// <summary>
        /// A menu that is already disposed is neither closed nor cleared from the field.
        /// </summary>
        public void CloseMenu()
        {
            if (m_MoreOptionsMenuVertical != null && !m_MoreOptionsMenuVertical.IsDisposed)
            {
                m_MoreOptionsMenuVertical.CloseMoreOptionsMenu();
                m_MoreOptionsMenuVertical = null;
            }
        }

        public bool MoreOptionsIsVisible()
        {
            // All three checks are needed: no menu, a disposed menu and a hidden menu each count
            // as not visible.
            if (m_MoreOptionsMenuVertical != null && !m_MoreOptionsMenuVertical.IsDisposed && m_MoreOptionsMenuVertical.Visible)
                return true;
            return false;
        }

        /// <summary>
        /// Reads the cursor's screen Y first and builds a named Button only to carry an anchor
        /// location for ShowPopup. X is always the form's X plus half the video control's width.
        /// </summary>
        private void pictureboxMoreOptions_Click(object sender, EventArgs e)
        {
            int mouseYPosition = Cursor.Position.Y;

            if (m_MoreOptionsMenu != null) 
            {
                m_MoreOptionsMenu.CloseMoreOptionsMenu();
                m_MoreOptionsMenu = null;
            }

            m_MoreOptionsMenu = new MoreOptionsMenu(m_option, IsThereVideoConferenceConnection());

            if (m_MoreOptionsMenu != null)
            {
                Siemens.OptiClient.Forms.Button buttonMoreOptions = new Siemens.OptiClient.Forms.Button("MOREOPTIONS");
                // With the form at Y 0, the anchor follows the mouse. For a conference: mouse Y
                // 400 and menu height 120 give 400+200-120-20 = 460. Without one: mouse Y 400 and
                // bar height 40 give 400+40+10 = 450.
                if (this.ParentForm.Location.Y == 0)
                {
                    if (IsThereVideoConferenceConnection())
                    {
                        buttonMoreOptions.Location = new Point(this.ParentForm.Location.X + m_videoControl.Width / 2, mouseYPosition + mouseYPosition / 2 - m_MoreOptionsMenu.Size.Height - 20);
                    }
                    else
                    {
                    buttonMoreOptions.Location = new Point(this.ParentForm.Location.X + m_videoControl.Width / 2, mouseYPosition + this.Height + 10);
                    // These trace lines record the values used in the placement, for checking
                    // where the popup lands.
                    _trace.WriteLine("this.Height", this.Height);
                    _trace.WriteLine("m_MoreOptionsMenu.Height", m_MoreOptionsMenu.Height);
                    _trace.WriteLine("m_MoreOptionsMenu.Size.Height", m_MoreOptionsMenu.Size.Height);
                    _trace.WriteLine("buttonMoreOptions.Location.Y", buttonMoreOptions.Location.Y);
                    _trace.WriteLine("mouseYPosition", mouseYPosition);
                    _trace.WriteLine("this.ParentForm.Location.Y", this.ParentForm.Location.Y);

                    }
                }
                else
                {
                    // The form is not at the top: the anchor goes just above the video's bottom
                    // edge; form Y 100 and video height 360 give 100+360-2 = 458.
                    buttonMoreOptions.Location = new Point(this.ParentForm.Location.X + m_videoControl.Width / 2, this.ParentForm.Location.Y + m_videoControl.Height - 2);
                }
                
                m_MoreOptionsMenu.ShowPopup(buttonMoreOptions, this.ParentForm);
                m_MoreOptionsMenu.Show();
                m_MoreOptionsMenu.Activate();
                m_MoreOptionsMenu.BringToFront();
                m_MoreOptionsMenu.Focus();
            }
        }

        /// <summary>
        /// The bar and two of its buttons share this handler, so all their key presses reach
        /// subscribers through one event.
        /// </summary>
        private void VideoBarControl_KeyDown(object sender, KeyEventArgs e)
        {
            _trace.WriteLine("VideoBarControl_KeyDown", e.ToString());

            OnVideoBarControlKeyDown(e);
        }

        private void pictureboxMoreOptions_KeyDown(object sender, KeyEventArgs e)
        {
            _trace.WriteLine("pictureboxMoreOptions_KeyDown", e.ToString());

            OnVideoBarControlKeyDown(e);
        }
        private delegate void VideoBarControl_VisibleChangedDelegate(object sender, EventArgs e);

        /// <summary>
        /// Acts only when the control becomes visible. The streaming button is removed when camera
        /// preview is unavailable and added back otherwise, using whichever button instance the
        /// field holds at that moment.
        /// </summary>
        private void VideoBarControl_VisibleChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                // Passes the original sender and arguments through, so the call repeated on the UI
                // thread sees the same values.
                BeginInvoke(new VideoBarControl_VisibleChangedDelegate(VideoBarControl_VisibleChanged), new object[] { sender, e });
            }
            else
            {
                if (!Visible)
                    return;

                if (!CommandsUtils.getInstance().IsCameraPreviewAvailable())
                {
                    Controls.Remove(pictureboxVideoStream);
                }
                else
                {
                    // Checked first, so the button is added only when it is absent.
                    if (!Controls.Contains(pictureboxVideoStream))
                    {
                        Controls.Add(pictureboxVideoStream);
                    }
                }
            }
        }

        /// <summary>
        /// Connection subscriptions are removed only on an explicit dispose, before the components
        /// are disposed and the base cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ConnectionManager.ConnectionAdded -= ConnectionManager_ConnectionAdded;
                ConnectionManager.ConnectionRemoved -= ConnectionManager_ConnectionRemoved;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the three 30-wide buttons at x 0, 32 and 64 leave 2-pixel gaps inside a
        /// 107×40 bar. Layout is suspended while the properties are set and resumed once at the
        /// end.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureboxMoreOptions = new Siemens.Windows.Forms.NewButton();
            this.pictureboxOpenCallControl = new Siemens.Windows.Forms.NewButton();
            this.pictureboxVideoStream = new Siemens.Windows.Forms.NewButton();
            this.SuspendLayout();
            // 
            // pictureboxMoreOptions
            // 
            this.pictureboxMoreOptions.BackColor = Color.Transparent;
            this.pictureboxMoreOptions.BackgroundImage = global::Siemens.OptiClient.Windows.Properties.Resources.refresh_VideoService_MoreOptions;
            this.pictureboxMoreOptions.BackgroundImageLayout = ImageLayout.Stretch;
            this.pictureboxMoreOptions.Cursor = Cursors.Hand;
            this.pictureboxMoreOptions.DisableAccessibility = false;
            this.pictureboxMoreOptions.Enabled = false;
            this.pictureboxMoreOptions.FlatAppearance.BorderSize = 0;
            this.pictureboxMoreOptions.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.pictureboxMoreOptions.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.pictureboxMoreOptions.FlatStyle = FlatStyle.Flat;
            this.pictureboxMoreOptions.Location = new Point(64, 2);
            this.pictureboxMoreOptions.Name = "pictureboxMoreOptions";
            this.pictureboxMoreOptions.OriginalImage = null;
            this.pictureboxMoreOptions.Size = new Size(30, 30);
            this.pictureboxMoreOptions.TabIndex = 2;
            this.pictureboxMoreOptions.UseVisualStyleBackColor = false;
            this.pictureboxMoreOptions.Visible = false;
            this.pictureboxMoreOptions.Click += new System.EventHandler(this.pictureboxMoreOptions_Click);
            this.pictureboxMoreOptions.KeyDown += new KeyEventHandler(this.pictureboxMoreOptions_KeyDown);
            // 
            // pictureboxOpenCallControl
            // 
            this.pictureboxOpenCallControl.BackColor = Color.Transparent;
            this.pictureboxOpenCallControl.BackgroundImage = global::Siemens.OptiClient.Windows.Properties.Resources.refresh_OpenCallControlDisabled;
            this.pictureboxOpenCallControl.BackgroundImageLayout = ImageLayout.Stretch;
            this.pictureboxOpenCallControl.Cursor = Cursors.Hand;
            this.pictureboxOpenCallControl.DisableAccessibility = false;
            this.pictureboxOpenCallControl.FlatAppearance.BorderSize = 0;
            this.pictureboxOpenCallControl.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.pictureboxOpenCallControl.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.pictureboxOpenCallControl.FlatStyle = FlatStyle.Flat;
            this.pictureboxOpenCallControl.Location = new Point(32, 2);
            this.pictureboxOpenCallControl.Name = "pictureboxOpenCallControl";
            this.pictureboxOpenCallControl.OriginalImage = null;
            this.pictureboxOpenCallControl.Size = new Size(30, 30);
            this.pictureboxOpenCallControl.TabIndex = 3;
            this.pictureboxOpenCallControl.UseVisualStyleBackColor = false;
            this.pictureboxOpenCallControl.Click += new System.EventHandler(this.pictureboxOpenCallControl_Click);
            this.pictureboxOpenCallControl.KeyDown += new KeyEventHandler(this.VideoBarControl_KeyDown);
            // 
            // pictureboxVideoStream
            // 
            this.pictureboxVideoStream.BackColor = Color.Transparent;
            this.pictureboxVideoStream.BackgroundImage = global::Siemens.OptiClient.Windows.Properties.Resources.refresh_VideoService_Streaming;
            this.pictureboxVideoStream.BackgroundImageLayout = ImageLayout.Stretch;
            this.pictureboxVideoStream.Cursor = Cursors.Hand;
            this.pictureboxVideoStream.DisableAccessibility = false;
            this.pictureboxVideoStream.FlatAppearance.BorderSize = 0;
            this.pictureboxVideoStream.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.pictureboxVideoStream.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.pictureboxVideoStream.FlatStyle = FlatStyle.Flat;
            this.pictureboxVideoStream.Location = new Point(0, 2);
            this.pictureboxVideoStream.Name = "pictureboxVideoStream";
            this.pictureboxVideoStream.OriginalImage = null;
            this.pictureboxVideoStream.Size = new Size(30, 30);
            this.pictureboxVideoStream.TabIndex = 0;
            this.pictureboxVideoStream.UseVisualStyleBackColor = false;
            this.pictureboxVideoStream.Click += new System.EventHandler(this.pictureboxVideoStream_Click);
            this.pictureboxVideoStream.KeyDown += new KeyEventHandler(this.VideoBarControl_KeyDown);
            // 
            // VideoBarControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.Controls.Add(this.pictureboxMoreOptions);
            this.Controls.Add(this.pictureboxOpenCallControl);
            this.Controls.Add(this.pictureboxVideoStream);
            this.Location = new Point(0, 4);
            this.Name = "VideoBarControl";
            this.Size = new Size(107, 40);
            this.Load += new System.EventHandler(this.VideoBarControl_Load);
            this.VisibleChanged += new System.EventHandler(this.VideoBarControl_VisibleChanged);
            this.KeyDown += new KeyEventHandler(this.VideoBarControl_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
