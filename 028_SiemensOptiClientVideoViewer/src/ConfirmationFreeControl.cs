/*
 * Hosts a video panel above a bottom bar of plugin bar controls, and lets the user resize the
 * view, switch to full screen and send DTMF digits from the keyboard. The constructor wires the
 * video service's layout and call-description events, collects bar controls from the plugins the
 * plugin manager lists, and builds a DTMF command bar. OnLoad then registers the command-manager
 * and close-state handlers, and Dispose unregisters them. A bar control is shown only if its name
 * is in a registry list; it is copied with CreateNewObject, kept in a list sorted by MainBarOrder,
 * and placed in the center panel, while a table maps each plugin control to its copy so it can be
 * removed later. In full screen the bottom bar collapses to a one-pixel strip, comes back on mouse
 * over and slides away on a timer, and call descriptions appear just above the bar for ten
 * seconds.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Controls;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.VideoService;
using Siemens.OptiClient.Windows.Controls.BarControl;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Runtime;
using Siemens.Diagnostics;
using Siemens.Runtime;
using Command = Siemens.OptiClient.Common.Commands.Command;
using Panel = System.Windows.Forms.Panel;
using Registry = Siemens.OptiClient.Runtime.Registry;
using String = System.String;

namespace Siemens.OptiClient.VideoViewer
{
    // the FreeControl for the confirmation mode
    public class ConfirmationFreeControl : FreeControl
    {
        /// <summary>
        /// Obtained from the plugin manager in the constructor; every handler below dereferences it
        /// without a null check except the ones that test it explicitly.
        /// </summary>
        private VideoService.VideoService _videoService = null;
        private Trace _trace = new Trace("SOVVW", "VideoViewer");

        /// <summary>
        /// Tooltip text for the DTMF command bar built in InitializeCommandBarControl, read once
        /// per process through Lng with an English fallback.
        /// </summary>
        static private readonly string _sDTMF = Lng.GetString("CommandBarControl", "DTMF.TooltipText", "Enables the forwarding of digits as DTMF-tones (Tone dialling).");

        /// <summary>
        /// Current DTMF command of the video service's command manager, or null; set and cleared by
        /// the ItemAdded and ItemRemoved handlers and used by KeyPress to send digits.
        /// </summary>
        private Siemens.OptiClient.Common.Commands.Command _DTMFCommand = null;

        private ToolTip _tooltip = new ToolTip();

        /// <summary>
        /// Resize state set on a left mouse press inside the 8-pixel grip zone at the right or
        /// bottom edge, and reset to None on mouse up.
        /// </summary>
        private ResizeModes m_eResizeMode = ResizeModes.None;
        /// <summary>
        /// Distance from the cursor to the right edge at the moment of the press, added back while
        /// dragging so the edge keeps that offset from the cursor.
        /// </summary>
        private int m_iStartX;
        private int m_iStartY;
        /// <summary>
        /// Plugins already handled, so PluginAdded and PluginRemoved act at most once per plugin.
        /// </summary>
        private ArrayList m_colalPlugins = new ArrayList();
        /// <summary>
        /// Displayed bar-control copies, kept sorted by MainBarOrder; guarded by a lock when
        /// changed.
        /// </summary>
        private ArrayList m_colalBarControls = new ArrayList();
        /// <summary>
        /// Maps each plugin's own bar control to the copy created for display; it is both the
        /// duplicate check in AddBarControl and the lookup in RemoveBarControl.
        /// </summary>
        private Hashtable m_htBarControlCopies = new Hashtable();
        /// <summary>
        /// True while the bottom bar is in auto-hide mode; the mouse handlers only show or fade the
        /// bar when it is set.
        /// </summary>
        private bool _bPanelHideActivated = false;

        /// <summary>
        /// Slides the hidden bottom bar back down; created lazily on the first mouse leave.
        /// </summary>
        private System.Windows.Forms.Timer _timerFade;
        /// <summary>
        /// Hides the call-description panel after ten seconds; created lazily on the first
        /// description.
        /// </summary>
        private System.Windows.Forms.Timer _timerVideoCall;

        private System.Windows.Forms.Panel panelView;
        private System.Windows.Forms.Panel panelVideo;
        private System.Windows.Forms.Panel panelBottomBar;
        private System.Windows.Forms.Panel panelWarnMessage;
        private System.Windows.Forms.Label labelWarnMessage;
        private Siemens.OptiClient.Windows.Controls.BarControl.CenterPanel pnlCenter;

        public ConfirmationFreeControl()
        {
            // Must run first: every panel used below, including panelBottomBar and pnlCenter, is
            // created there.
            InitializeComponent();

            _tooltip.BackColor = OptiClientSchema.BackColorActive;
            _tooltip.IsBalloon = true;
            _tooltip.ShowAlways = true;

            // The as-cast yields null if the service is missing or of another type, and the next
            // line then dereferences it.
            _videoService = PluginManager.GetService(typeof(VideoService.VideoService)) as VideoService.VideoService;
            // These two subscriptions are made here rather than in RegisterEvents, yet
            // UnregisterEvents removes them together with the others.
            _videoService.PresentationLayoutChanged += new System.EventHandler(this.VideoService_PresentationLayoutChanged);
            _videoService.VideoCallDescriptionChanged += new System.EventHandler(this.VideoService_VideoCallDescriptionChanged);

            KeyDown += new KeyEventHandler(this.ConfirmationFreeControl_KeyDown);
            KeyPress += new KeyPressEventHandler(this.ConfirmationFreeControl_KeyPress);

            // On removal the control switches off streaming and preview and gives back the
            // plugins' bar controls.
            this.Removed += new PluginControlRemoveDelegate(ConfirmationFreeControl_Removed);

            //Events to handle the hide activation of panelBottomBar
            panelBottomBar.LocationChanged += new System.EventHandler(this.panelBottomBar_LocationChanged);
            panelBottomBar.SizeChanged += new System.EventHandler(this.panelBottomBar_SizeChanged);


            // Pulls the bar controls of the plugins already loaded into pnlCenter; AddBarControl
            // filters and copies each one.
            StartHandlingPlugins();
            // Adds the DTMF command bar if any connection service offers a dtmf command.
            this.InitializeCommandBarControl();

            // Keeps the warning panel behind the other panels until a call description is shown.
            panelWarnMessage.SendToBack();
        }

        #region FreeControl handling

        /// <summary>
        /// Also receives key events forwarded from the bar-control copies, so shortcuts work while
        /// a bar button has focus.
        /// </summary>
        private void ConfirmationFreeControl_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Escape) && (e.Modifiers == Keys.None))
            {
                // Esc leaves full screen only; outside full screen it is logged and ignored.
                if (FullScreen == false)
                {
                    if (_trace.IsActive)
                    {
                        _trace.WriteLine("<Esc> pressed, but ignored because we're not in FullScreen state");
                    }
                    return;
                }
                if (_trace.IsActive)
                {
                    _trace.WriteLine("<Esc> pressed");
                }
                // ChangeLayout toggles the presentation layout; the resulting
                // PresentationLayoutChanged event clears FullScreen and the auto-hide state.
                _videoService.CommandManager.GetCommand("ChangeLayout").Invoke();
            }
            else if ((e.KeyCode == Keys.F11) && (e.Modifiers == Keys.None))
            {
                if (_trace.IsActive)
                {
                    _trace.WriteLine("<F11> pressed, switching VideoLayout will be invoked");
                }
                // F11 works in any layout; unlike the Esc branch, it checks that the command
                // exists first.
                if (_videoService.CommandManager.GetCommand("ChangeLayout") != null)
                {
                    _videoService.CommandManager.GetCommand("ChangeLayout").Invoke();
                }
            }
            else if (e.Alt && (e.KeyCode == Keys.F4))
            {
                if (_trace.IsActive)
                {
                    _trace.WriteLine("<Alt+F4> pressed");
                }
                // Marking the key handled while closing is disabled keeps Alt+F4 from closing the
                // window.
                if (_videoService.CloseEnabled == false)
                {
                    if (_trace.IsActive)
                    {
                        _trace.WriteLine("The video window can't be closed at the moment.");
                    }
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Digits 0-9, * and # are sent as DTMF tones; every other character is ignored.
        /// </summary>
        private void ConfirmationFreeControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (((e.KeyChar >= '0') && (e.KeyChar <= '9')) || (e.KeyChar == '*') || (e.KeyChar == '#'))
            {
                // The command needs at least one parameter, because the digit is passed as the
                // value of its first one.
                if ((_DTMFCommand != null) && (_DTMFCommand.Enabled) && (_DTMFCommand.Params.Length >= 1))
                {
                    _DTMFCommand.Params[0].Value = e.KeyChar.ToString();
                    _DTMFCommand.Invoke();
                }
            }
        }

        /// <summary>
        /// Puts pnlCenter and the video panel back into their parents whenever they have been taken
        /// out, for example after Clear emptied panelView; the video panel is docked to fill
        /// panelView.
        /// </summary>
        private void ConfirmationFreeControl_Layout(object sender, LayoutEventArgs e)
        {
            if ((pnlCenter != null) && (!panelBottomBar.Controls.Contains(pnlCenter)))
            {
                panelBottomBar.Controls.Add(pnlCenter);
            }
            if ((panelVideo != null) && (!panelView.Controls.Contains(panelVideo)))
            {
                panelVideo.Dock = DockStyle.Fill;
                panelView.Controls.Add(panelVideo);
            }
        }

        /// <summary>
        /// Only a left press starts a resize, and only within 8 pixels of the right or bottom edge;
        /// Width 490 puts the right grip at X 483 to 489.
        /// </summary>
        private void ConfirmationFreeControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // Inside the right grip: the bottom-right corner resizes both ways, otherwise only
            // horizontally.
            if (e.X > (Width - 8))
            {
                if (e.Y > (Height - 8))
                {
                    // Stores the gap to the edges; a press at X 486 with Width 490 stores 4, so a
                    // later drag to X 600 gives Width 604.
                    m_iStartX = Width - e.X;
                    m_iStartY = Height - e.Y;
                    m_eResizeMode = ResizeModes.Both;
                    return;
                }
                m_iStartX = Width - e.X;
                m_iStartY = Height - e.Y;
                m_eResizeMode = ResizeModes.Hori;
            }
            else if (e.Y > (Height - 8))
            {
                // Bottom edge only: vertical resize, so m_iStartX is left unchanged and is not
                // read.
                m_iStartY = Height - e.Y;
                m_eResizeMode = ResizeModes.Verti;
            }
        }

        /// <summary>
        /// While a resize mode is active, mouse moves resize the control, clamped to at least 192 x
        /// 160; otherwise they set the resize cursor for the grip zone under the pointer.
        /// </summary>
        private void ConfirmationFreeControl_MouseMove(object sender, MouseEventArgs e)
        {
            int width = 192;
            int height = 160;
            switch (m_eResizeMode)
            {
                case ResizeModes.Hori:
                {
                    // Cursor X plus the stored edge gap; with gap 4 and cursor X 100 this gives
                    // 104, which is raised to 192.
                    width = e.X + m_iStartX;
                    if (width < 192)
                    {
                        width = 192;
                    }
                    Width = width;
                    break;
                }
                case ResizeModes.Verti:
                {
                    height = e.Y + m_iStartY;
                    if (height < 160)
                    {
                        height = 160;
                    }
                    Height = height;
                    break;
                }
                case ResizeModes.Both:
                {
                    width = e.X + m_iStartX;
                    if (width < 192)
                    {
                        width = 192;
                    }
                    height = e.Y + m_iStartY;
                    if (height < 160)
                    {
                        height = 160;
                    }
                    Width = width;
                    Height = height;
                    break;
                }
                default:
                {
                    // With no resize in progress, the cursor reflects the zone: right edge,
                    // bottom-right corner, bottom edge or default.
                    if (e.X > (Width - 8))
                    {
                        if (e.Y <= (Height - 8))
                        {
                            Cursor = Cursors.SizeWE;
                        }
                        else
                        {
                            Cursor = Cursors.SizeNWSE;
                        }
                    }
                    else if (e.Y > (Height - 8))
                    {
                        Cursor = Cursors.SizeNS;
                    }
                    else
                    {
                        Cursor = Cursors.Default;
                    }
                    break;
                }
            }
        }
        /// <summary>
        /// Ends any resize; the next mouse move only updates the cursor again.
        /// </summary>
        private void ConfirmationFreeControl_MouseUp(object sender, MouseEventArgs e)
        {
            m_eResizeMode = ResizeModes.None;
        }

        /// <summary>
        /// Runs when the control is removed from its host. Streaming and Preview are switched off
        /// by invoking them while checked, since invoking toggles them, and then the plugin bar
        /// controls are released; AddPanelVideo takes them back if the window is shown again.
        /// </summary>
        private void ConfirmationFreeControl_Removed(object sender, PluginControlReason pluginControlReason)
        {
            if (_videoService.CommandManager.GetCommand("Streaming").Checked)
            {
                _videoService.CommandManager.GetCommand("Streaming").Invoke();
            }
            if (_videoService.CommandManager.GetCommand("Preview").Checked)
            {
                _videoService.CommandManager.GetCommand("Preview").Invoke();
            }
            StopHandlingPlugins();
        }
        #region DTMF

        /// <summary>
        /// Tracks the DTMF command as it appears in the video service's command manager; the id is
        /// compared case-insensitively, and other commands are ignored.
        /// </summary>
        private void CommandManager_ItemAdded(object sender, Siemens.Collections.Generic.DictionaryManager<string, Command>.ItemEventArgs e)
        {
            if (String.Compare(e.Value.Id, "DTMF", true) == 0)
            {
                InitializeDTMFCommand(e.Value);
            }
        }
        private void InitializeDTMFCommand(Command command)
        {
            _DTMFCommand = command;
        }

        private void CommandManager_ItemRemoved(object sender, Siemens.Collections.Generic.DictionaryManager<string, Command>.ItemEventArgs e)
        {
            if (String.Compare(e.Value.Id, "DTMF", true) == 0)
            {
                UninitializeDTMFCommand(e.Value);
            }
        }
        /// <summary>
        /// Clears the stored command only if it is the same instance that was removed, so removing
        /// a different DTMF command leaves the current one in place.
        /// </summary>
        private void UninitializeDTMFCommand(Command command)
        {
            if (_DTMFCommand == null)
                return;

            if (_DTMFCommand != command)
                return;

            _DTMFCommand = null;
        }
        #endregion DTMF
        #endregion FreeControl handling

        /// <summary>
        /// Called from OnLoad. It subscribes to close-state changes and command-manager changes,
        /// then replays every existing command through the ItemAdded handler so a DTMF command
        /// registered before load is still picked up.
        /// </summary>
        private void RegisterEvents()
        {
            if ((_videoService != null) && (_videoService.CommandManager != null))
            {
                _videoService.CloseEnabledChanged += new System.EventHandler(this.VideoService_CloseEnabledChanged);
                _videoService.CommandManager.ItemAdded += new Siemens.Collections.Generic.DictionaryManager<string, Command>.ItemEventHandler(this.CommandManager_ItemAdded);
                _videoService.CommandManager.ItemRemoved += new Siemens.Collections.Generic.DictionaryManager<string, Command>.ItemEventHandler(this.CommandManager_ItemRemoved);
                foreach (Command command in _videoService.CommandManager.Items)
                {
                    CommandManager_ItemAdded(_videoService.CommandManager, new Siemens.Collections.Generic.DictionaryManager<string, Command>.ItemEventArgs(command.Id, command));
                }
            }
        }

        /// <summary>
        /// Called from Dispose. It removes every video service subscription, including the two made
        /// in the constructor.
        /// </summary>
        private void UnregisterEvents()
        {
            if ((_videoService != null) && (_videoService.CommandManager != null))
            {
                _videoService.CloseEnabledChanged -= new System.EventHandler(this.VideoService_CloseEnabledChanged);
                _videoService.PresentationLayoutChanged -= new EventHandler(this.VideoService_PresentationLayoutChanged);
                _videoService.VideoCallDescriptionChanged -= new EventHandler(this.VideoService_VideoCallDescriptionChanged);
                _videoService.CommandManager.ItemAdded -= new Siemens.Collections.Generic.DictionaryManager<string, Command>.ItemEventHandler(this.CommandManager_ItemAdded);
                _videoService.CommandManager.ItemRemoved -= new Siemens.Collections.Generic.DictionaryManager<string, Command>.ItemEventHandler(this.CommandManager_ItemRemoved);
                // During application shutdown the replay of removals is skipped and the DTMF
                // reference is left as it is.
                if (!Siemens.OptiClient.Runtime.Application.ShutingDown)
                {
                    foreach (Command command in _videoService.CommandManager.Items)
                    {
                        CommandManager_ItemRemoved(_videoService.CommandManager, new Siemens.Collections.Generic.DictionaryManager<string, Command>.ItemEventArgs(command.Id, command));
                    }
                }
            }
        }

        /// <summary>
        /// Stops and drops both timers before unregistering, so a pending tick cannot touch panels
        /// that are being disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_timerFade != null)
            {
                _timerFade.Stop();
                _timerFade = null;
            }
            if (_timerVideoCall != null)
            {
                _timerVideoCall.Stop();
                _timerVideoCall = null;
            }
            UnregisterEvents();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelView = new System.Windows.Forms.Panel();
            this.panelWarnMessage = new System.Windows.Forms.Panel();
            this.labelWarnMessage = new System.Windows.Forms.Label();
            this.panelBottomBar = new System.Windows.Forms.Panel();
            this.pnlCenter = new Siemens.OptiClient.Windows.Controls.BarControl.CenterPanel(System.Drawing.Color.FromArgb(255, 230, 230, 230), 255);

            this.panelWarnMessage.SuspendLayout();
            this.panelBottomBar.SuspendLayout();
            this.SuspendLayout();
            // panelView
            this.panelView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelView.Location = new System.Drawing.Point(0, 0);
            this.panelView.Name = "panelView";
            this.panelView.Size = new System.Drawing.Size(490, 148);
            this.panelView.MinimumSize = new System.Drawing.Size(300, 148);
            this.panelView.TabIndex = 0;
            // panelWarnMessage
            this.panelWarnMessage.BackColor = System.Drawing.Color.LightSteelBlue;
            this.panelWarnMessage.Controls.Add(this.labelWarnMessage);
            this.panelWarnMessage.Location = new System.Drawing.Point(0, 108);
            this.panelWarnMessage.Name = "panelWarnMessage";
            this.panelWarnMessage.Size = new System.Drawing.Size(490, 40);
            this.panelWarnMessage.TabIndex = 0;
            // labelWarnMessage
            this.labelWarnMessage.AutoSize = true;
            this.labelWarnMessage.Location = new System.Drawing.Point(9, 13);
            this.labelWarnMessage.Name = "labelWarnMessage";
            this.labelWarnMessage.Size = new System.Drawing.Size(98, 13);
            this.labelWarnMessage.TabIndex = 0;
            this.labelWarnMessage.Text = "";

            // panelBottomBar
            this.panelBottomBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            if (OptiClientSchema.ClientRefreshSchema == true)
            {
                this.panelBottomBar.BackColor = System.Drawing.Color.FromArgb(255, 44, 51, 56);
            }
            else
            {
                panelBottomBar.BackgroundImage = OptiClientSchema.LoadImage("BarBackground");
            }
            this.panelBottomBar.Controls.Add(this.pnlCenter);
            this.panelBottomBar.Location = new System.Drawing.Point(0, 148);
            this.panelBottomBar.Name = "panelBottomBar";
            this.panelBottomBar.Size = new System.Drawing.Size(490, 52);
            this.panelBottomBar.MinimumSize = new System.Drawing.Size(300, 52);
            this.panelBottomBar.TabIndex = 1;
            // pnlCenter
            this.pnlCenter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlCenter.BackColor = System.Drawing.Color.Transparent;
            this.pnlCenter.Location = new System.Drawing.Point(0, 6);
            this.pnlCenter.Name = "pnlCenter";
            this.pnlCenter.Size = new System.Drawing.Size(490, 43);
            this.pnlCenter.MinimumSize = new System.Drawing.Size(300, 43);
            this.pnlCenter.TabIndex = 2;
            this.pnlCenter.MouseEnter += new System.EventHandler(this.PanelCenter_MouseEnter);
            this.pnlCenter.MouseLeave += new System.EventHandler(this.PanelCenter_MouseLeave);

            // ConfirmationFreeControl
            this.BorderStyle = Siemens.OptiClient.Plugins.Controls.FreeControlBorderStyle.Single;
            this.Controls.Add(this.panelWarnMessage);
            this.Controls.Add(this.panelBottomBar);
            this.Controls.Add(this.panelView);
            HelpContextId = 49000;
            this.Name = "ConfirmationFreeControl";
            this.Size = new System.Drawing.Size(490, 200);
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.ConfirmationFreeControl_Layout);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ConfirmationFreeControl_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ConfirmationFreeControl_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ConfirmationFreeControl_MouseUp);
            this.panelWarnMessage.ResumeLayout(false);
            this.panelBottomBar.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region ThreadSafe call helper methods

        private delegate void AddControlDelegate(Panel panelVideo);
        internal void AddPanelVideo(Panel panelVideo)
        {
            // Only the reference is stored here; the Layout handler docks the panel and adds it to
            // panelView.
            this.panelVideo = panelVideo;
            // A window shown again takes up the plugins' bars it gave back when it was removed.
            StartHandlingPlugins();
            // Restores the designer's minimum size of 300 x 200.
            this.MinimumSize = new System.Drawing.Size(300, 200);
            if (_videoService != null)
            {
                // Syncs the close button with the service, as OnLoad does, because the close state
                // may have changed while the window was away.
                CloseButton = _videoService.CloseEnabled;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Registering here, after the handle exists, lets the replayed commands and close
            // state reach a loaded control.
            RegisterEvents();
            if (_videoService != null)
            {
                CloseButton = _videoService.CloseEnabled;
            }
        }

        /// <summary>
        /// Removes the video panel from the view; because the panelVideo field still holds it, the
        /// next layout pass adds it back.
        /// </summary>
        internal void Clear()
        {
            panelView.Controls.Clear();
        }

        private delegate void SetOnlineDelegate(bool bOnline);
        /// <summary>
        /// When called off the UI thread, the call is re-issued on the UI thread with a blocking
        /// Invoke.
        /// </summary>
        internal void SetOnline(bool bOnline)
        {
            if (InvokeRequired)
            {
                SetOnlineDelegate setOnline = new SetOnlineDelegate(SetOnline);
                this.Invoke(setOnline, new object[] { bOnline });
                return;
            }
        }

        #endregion

        #region VideoService event handler


        /// <summary>
        /// Mirrors the service's CloseEnabled flag onto the close button, re-entering on the UI
        /// thread if needed.
        /// </summary>
        private void VideoService_CloseEnabledChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                System.EventHandler eventHandler = new System.EventHandler(this.VideoService_CloseEnabledChanged);
                this.Invoke(eventHandler, new object[] { sender, e });
                return;
            }
            CloseButton = _videoService.CloseEnabled;
        }

        /// <summary>
        /// Full screen turns on FullScreen and bottom-bar auto-hide. Any other layout turns
        /// FullScreen off, but only the Undefined layout turns auto-hide off, so another defined
        /// layout keeps the bar in auto-hide mode.
        /// </summary>
        private void VideoService_PresentationLayoutChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                System.EventHandler eventHandler = new System.EventHandler(this.VideoService_PresentationLayoutChanged);
                this.Invoke(eventHandler, new object[] { sender, e });
                return;
            }

            if (_videoService.PresentationLayout == VideoService.VideoService.PresentationLayouts.Fullscreen)
            {
                FullScreen = true;
                this.ActivatePanelHide();
            }
            else
            {
                FullScreen = false;
                if (_videoService.PresentationLayout == VideoService.VideoService.PresentationLayouts.Undefined)
                {
                    this.DeactivatePanelHide();
                }
            }
        }
        /// <summary>
        /// Event entry point that may fire on any thread; it posts the one-argument overload to the
        /// application's synchronization context and returns without waiting.
        /// </summary>
        private void VideoService_VideoCallDescriptionChanged(object sender, EventArgs e)
        {
            Siemens.OptiClient.Runtime.Application.SyncContext.Post(this.VideoService_VideoCallDescriptionChanged, new object[] { });
        }

        /// <summary>
        /// Runs through the synchronization context. It shows the description in the warning panel
        /// just above the bottom bar and starts the ten-second hide timer.
        /// </summary>
        private void VideoService_VideoCallDescriptionChanged(object args)
        {
            // An empty description returns early, so if the service raises this event again for
            // the reset done in TimerVideoCall_Tick, the panel is not shown again.
            if (String.IsNullOrEmpty(_videoService.VideoCallDescription))
            {
                return;
            }
            labelWarnMessage.Text = _videoService.VideoCallDescription;
            SetPanelWarnMessageLocation();
            panelWarnMessage.Visible = true;
            panelWarnMessage.BringToFront();

            if (_timerVideoCall == null)
            {
                _timerVideoCall = new System.Windows.Forms.Timer();
                _timerVideoCall.Tick += new System.EventHandler(this.TimerVideoCall_Tick);
                _timerVideoCall.Interval = 10 * 1000; // 10 seconds
            }
            _timerVideoCall.Start();
        }

        /// <summary>
        /// One-shot: the timer stops itself, hides and clears the panel, and resets the service's
        /// description to empty.
        /// </summary>
        private void TimerVideoCall_Tick(object sender, System.EventArgs e)
        {
            _timerVideoCall.Stop();
            panelWarnMessage.Visible = false;
            labelWarnMessage.Text = "";
            _videoService.VideoCallDescription = "";
        }

        /// <summary>
        /// Gives the warning panel the bottom bar's width and a fixed height of 40, and places it
        /// directly above the bar: a bar at (0,148) puts the panel at (0,108), and a hidden bar at
        /// Y 199 puts it at Y 159.
        /// </summary>
        private void SetPanelWarnMessageLocation()
        {
            panelWarnMessage.Size = new Size(panelBottomBar.Size.Width, 40);
            Point point = new Point(panelBottomBar.Location.X, panelBottomBar.Location.Y - panelWarnMessage.Height);
            panelWarnMessage.Location = point;

        }
        #endregion

        #region Event handler

        /// <summary>
        /// Toggles between the two disconnect modes and Login: either disconnect mode goes to
        /// Login, and Login goes to DisconnectDisabled.
        /// </summary>
        private void ChangeConfirmationMode()
        {
            if (_videoService == null)
            {
                return;
            }
            switch (_videoService.ConfirmationMode)
            {
                case VideoService.VideoService.ConfirmationModes.DisconnectEnabled:
                case VideoService.VideoService.ConfirmationModes.DisconnectDisabled:
                    _videoService.ChangeConfirmationMode(VideoService.VideoService.ConfirmationModes.Login);
                    break;
                case VideoService.VideoService.ConfirmationModes.Login:
                    _videoService.ChangeConfirmationMode(VideoService.VideoService.ConfirmationModes.DisconnectDisabled);
                    break;
                default:
                    {
                        // An unknown mode is reported only while tracing is active; otherwise
                        // nothing happens.
                        if (_trace.IsActive)
                        {
                            Failure.DoDevelopmentRequest("VideoService.ConfirmationMode has an unsupported value:", _videoService.ConfirmationMode.ToString());
                        }
                        break;
                    }
            }
        }

        #endregion

        /// <summary>
        /// Left empty, so no background is painted for the control itself; only its child panels
        /// paint.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        #region Auto-Hide Bottom bar methods
        /// <summary>
        /// Moves the bar down so only its top pixel row shows, at Height-1 (199 for Height 200),
        /// and stretches panelView down to it. It then hooks mouse enter and leave so the bar can
        /// be shown again.
        /// </summary>
        private void ActivatePanelHide()
        {
            this._bPanelHideActivated = true;
            panelBottomBar.Location = new Point(0, this.Height - 1);
            panelView.Size = new Size(this.Width, panelBottomBar.Location.Y);
            // Each activation adds another subscription; DeactivatePanelHide removes one pair per
            // call.
            panelBottomBar.MouseEnter += new System.EventHandler(this.PanelBottomBar_MouseEnter);
            panelBottomBar.MouseLeave += new System.EventHandler(this.PanelBottomBar_MouseLeave);
        }

        /// <summary>
        /// Stops any running slide, unhooks the bar's mouse handlers, and places the bar fully
        /// visible at the bottom with panelView ending at its top.
        /// </summary>
        private void DeactivatePanelHide()
        {
            if (this._timerFade != null)
            {
                this._timerFade.Stop();
            }
            this._bPanelHideActivated = false;
            panelBottomBar.MouseEnter -= new System.EventHandler(this.PanelBottomBar_MouseEnter);
            panelBottomBar.MouseLeave -= new System.EventHandler(this.PanelBottomBar_MouseLeave);

            panelBottomBar.Location = new Point(0, this.Height - panelBottomBar.Height);
            panelView.Size = new Size(this.Width, panelBottomBar.Location.Y);
        }

        /// <summary>
        /// Every 15 ms the bar moves down 5 pixels until its Y passes Height-3, then it snaps to
        /// Height-1 and the timer stops. With Height 200 and a bar at 148, ten ticks reach 198 and
        /// it snaps to 199.
        /// </summary>
        private void TimerFade_Tick(object sender, System.EventArgs e)
        {
            panelBottomBar.Location = new Point(0, panelBottomBar.Location.Y + 5);
            if (panelBottomBar.Location.Y > this.Height - 3)
            {
                panelBottomBar.Location = new Point(0, this.Height - 1);
                if (_timerFade != null)
                {
                    _timerFade.Stop();
                }
            }

        }

        /// <summary>
        /// Keeps the warning panel attached above the bar whenever the bar is resized or moved,
        /// including every step of the slide.
        /// </summary>
        private void panelBottomBar_SizeChanged(object sender, System.EventArgs e)
        {
            SetPanelWarnMessageLocation();
        }

        private void panelBottomBar_LocationChanged(object sender, System.EventArgs e)
        {
            SetPanelWarnMessageLocation();
        }

        /// <summary>
        /// Only in auto-hide mode: it cancels any running slide and shows the whole bar at the
        /// bottom.
        /// </summary>
        private void PanelBottomBar_MouseEnter(object sender, System.EventArgs e)
        {
            if (this._bPanelHideActivated)
            {
                if (this._timerFade != null)
                {
                    this._timerFade.Stop();
                }
                panelBottomBar.Location = new Point(0, this.Height - panelBottomBar.Height);
            }
        }

        /// <summary>
        /// Starts the slide only when the cursor's Control.MousePosition Y is above the bar's top,
        /// so leaving through the bottom or the sides keeps the bar shown.
        /// </summary>
        private void PanelBottomBar_MouseLeave(object sender, System.EventArgs e)
        {
            if (this._bPanelHideActivated)
            {
                Point point = MousePosition;
                if (point.Y < panelBottomBar.Location.Y)
                {
                    // The timer is created once and reused on later mouse leaves.
                    if (_timerFade == null)
                    {
                        _timerFade = new System.Windows.Forms.Timer();
                        this._timerFade.Tick += new System.EventHandler(this.TimerFade_Tick);
                        _timerFade.Interval = 15;
                    }
                    this._timerFade.Start();
                }

            }
        }

        /// <summary>
        /// Mouse enter and leave on the center panel are treated as events on the bottom bar, so
        /// moving onto the buttons does not start the slide.
        /// </summary>
        private void PanelCenter_MouseEnter(object sender, System.EventArgs e)
        {
            this.PanelBottomBar_MouseEnter(sender, e);
        }

        private void PanelCenter_MouseLeave(object sender, System.EventArgs e)
        {
            this.PanelBottomBar_MouseLeave(sender, e);
        }

        #endregion

        #region BarControls handling
        #region Plugins

        /// <summary>
        /// Edge being dragged during a mouse resize: Hori is the right edge, Verti the bottom edge,
        /// Both the corner.
        /// </summary>
        private enum ResizeModes
        {
            None,
            Hori,
            Verti,
            Both
        }

        /// <summary>
        /// Goes through the provider, adapter and controls plugin lists; PluginAdded skips plugins
        /// already handled, so calling this again from AddPanelVideo only adds plugins that are
        /// new.
        /// </summary>
        void StartHandlingPlugins()
        {
            ArrayList plugins = new ArrayList();
            plugins.AddRange(PluginManager.ProviderPlugins);
            plugins.AddRange(PluginManager.AdapterPlugins);
            plugins.AddRange(PluginManager.ControlsPlugins);

            foreach (Plugin plugin in plugins)
            {
                PluginAdded(plugin);
            }
        }
        /// <summary>
        /// Mirrors StartHandlingPlugins, and any exception raised while releasing is swallowed.
        /// </summary>
        void StopHandlingPlugins()
        {
            try
            {
                ArrayList plugins = new ArrayList();
                plugins.AddRange(PluginManager.ProviderPlugins);
                plugins.AddRange(PluginManager.AdapterPlugins);
                plugins.AddRange(PluginManager.ControlsPlugins);

                foreach (Plugin plugin in plugins)
                {
                    PluginRemoved(plugin);
                }
            }
            catch { }
        }

        void PluginAdded(Plugin plugin)
        {
            // The plugin is recorded after its bar controls are added, so a second call for the
            // same plugin returns here.
            if (m_colalPlugins.Contains(plugin))
                return;

            if (plugin is ControlsPlugin)
                StartHandlingPluginBarControls(plugin as ControlsPlugin);

            m_colalPlugins.Add(plugin);
        }
        void PluginRemoved(Plugin plugin)
        {
            if (!m_colalPlugins.Contains(plugin))
                return;

            m_colalPlugins.Remove(plugin);

            if (plugin is ControlsPlugin)
                StopHandlingPluginBarControls(plugin as ControlsPlugin);
        }
        #endregion Plugins
        #region BarControls

        /// <summary>
        /// Adds the plugin's current bar controls, then follows later additions and removals
        /// through its collection events.
        /// </summary>
        void StartHandlingPluginBarControls(ControlsPlugin controlsPlugin)
        {
            foreach (BarControl barConrol in controlsPlugin.BarControls)
                AddBarControl(barConrol);

            controlsPlugin.BarControls.Added += new PluginControlEventHandler(BarControls_Added);
            controlsPlugin.BarControls.Removed += new PluginControlEventHandler(BarControls_Removed);
        }
        void StopHandlingPluginBarControls(ControlsPlugin controlsPlugin)
        {
            // Unsubscribes before removing the controls, so removals do not come back through the
            // Removed handler.
            controlsPlugin.BarControls.Added -= new PluginControlEventHandler(BarControls_Added);
            controlsPlugin.BarControls.Removed -= new PluginControlEventHandler(BarControls_Removed);

            foreach (BarControl barControl in controlsPlugin.BarControls)
                RemoveBarControl(barControl);
        }
        void BarControls_Added(object sender, PluginControlEventArgs e)
        {
            AddBarControl(e.Control as BarControl);
        }
        void BarControls_Removed(object sender, PluginControlEventArgs e)
        {
            RemoveBarControl(e.Control as BarControl);
        }

        /// <summary>
        /// Orders bar controls by MainBarOrder, and returns 1 when either argument is not a
        /// BarControl.
        /// </summary>
        private class BarControlComparer : IComparer
        {
            #region IComparer Members

            public int Compare(object x, object y)
            {
                BarControl objx = x as BarControl;
                BarControl objy = y as BarControl;

                if (objx == null || objy == null)
                    return 1;

                return objx.MainBarOrder.CompareTo(objy.MainBarOrder);
            }

            #endregion
        }

        private delegate void AddBarControlDelegate(BarControl barControl);
        /// <summary>
        /// Runs through the allowed-list check, then on the UI thread with BeginInvoke. A plugin
        /// control already in the copies table is skipped, so repeated handling of the same plugin
        /// adds nothing.
        /// </summary>
        internal void AddBarControl(BarControl bc)
        {
            // IsBarControlAllowed returns true for names that are not in the registry list, and
            // those controls are not added.
            if (this.IsBarControlAllowed(bc))
            {
                if (_trace.IsActive)
                {
                    _trace.WriteLine("BarControl [{0}] isn't allowed to be added into the mainbar", bc.ToString());
                }
                return;
            }
            if (InvokeRequired)
            {
                AddBarControlDelegate addBarControlDelegate = new AddBarControlDelegate(AddBarControl);
                BeginInvoke(addBarControlDelegate, new object[] { bc });
                return;
            }

            try
            {
                // What goes into the list and onto the panel is the object returned by
                // CreateNewObject, not bc itself; the copy is kept under bc for its removal.
                if (m_htBarControlCopies.Contains(bc))
                    return;
                BarControl barControl = bc.CreateNewObject();
                m_htBarControlCopies[bc] = barControl;

                lock (m_colalBarControls)
                {
                    m_colalBarControls.Add(barControl);
                    // Re-sorted after each add, so the list always follows MainBarOrder.
                    m_colalBarControls.Sort(new BarControlComparer());
                }
                if (_trace.IsActive)
                {
                    _trace.WriteLine("Adding bar control '{0}'", barControl.ToString());
                }
                if (pnlCenter != null)
                {
                    pnlCenter.Controls.Add(barControl);
                    if (pnlCenter.Controls.Count > 0)
                    {
                        pnlCenter.Visible = true;
                    }
                }

                // Clears the copy's own background so the bottom bar's color or image shows
                // through.
                barControl.BackgroundImage = null;
                barControl.BackColor = Color.Transparent;
                // Key and mouse events of the copy are routed to this control's handlers, so
                // digits typed on a bar button still send DTMF and hovering keeps the hidden bar
                // shown.
                barControl.KeyDown += new KeyEventHandler(this.BarControl_KeyDown);
                barControl.KeyPress += new KeyPressEventHandler(this.BarControl_KeyPress);
                barControl.MouseEnter += new System.EventHandler(this.BarControl_MouseEnter);
                barControl.MouseLeave += new System.EventHandler(this.BarControl_MouseLeave);
                this.SetCommandsBarControlButtons(barControl);
            }
            catch (Exception exc)
            {
                Failure.DoException(exc, "AddBarControl");
            }
        }

        private void BarControl_MouseEnter(object sender, System.EventArgs e)
        {
            this.PanelBottomBar_MouseEnter(sender, e);
        }
        private void BarControl_MouseLeave(object sender, System.EventArgs e)
        {
            this.PanelBottomBar_MouseLeave(sender, e);
        }

        private void BarControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            ConfirmationFreeControl_KeyPress(sender, e);
        }
        private void BarControl_KeyDown(object sender, KeyEventArgs e)
        {
            ConfirmationFreeControl_KeyDown(sender, e);
        }

        /// <summary>
        /// Adjusts command buttons on bar controls that implement ICommandValue, chosen by
        /// lower-cased name. The sound bar drops its green button and invisible buttons, and also
        /// its red button unless running as PE. The features bar gains NameDialing, and the volume
        /// bar hides its track bar.
        /// </summary>
        private void SetCommandsBarControlButtons(BarControl barControl)
        {
            if (barControl is ICommandValue)
            {
                ICommandValue commandValue = barControl as ICommandValue;
                switch (barControl.Name.ToLowerInvariant())
                {
                    case "soundbarcontrol":
                        commandValue.SetCommandValue("GreenButton", false);
                        commandValue.SetCommandValue("RemoveInvisibleButtons", true);
                        if (Siemens.OptiClient.Runtime.Application.IsPE == false)
                        {
                            commandValue.SetCommandValue("RedButton", false);
                        }
                        break;
                    case "featuresbarcontrol":
                        commandValue.CommandIds.Add("NameDialing");
                        break;
                    case "volumebarcontrol":
                        commandValue.SetCommandValue("ShowTrackBar", false);
                        break;

                    default:
                        {
                            if (_trace.IsActive)
                            {
                                _trace.WriteLine("SetCommandsBarControlButtons", "({0}.{1}) unhandled Name", barControl, barControl.Name);
                            }
                            break;
                        }
                }
            }
        }


        /// <summary>
        /// Reads the allowed names from the registry value, with a default of four names, and
        /// splits them on comma, semicolon or space. "A, B" becomes "A", "" and "B"; the empty
        /// entry is skipped by the caller.
        /// </summary>
        private string[] GetAllowedBarControlFromRegistry()
        {
            string value = Registry.Read("VideoViewerBarControlsAllowed", "VideoCommandBarControl,VolumeBarControl,SoundBarControl,DTMF");
            string[] allowedBarControls = value.Split(new char[] { ',', ';', ' ' });
            return allowedBarControls;
        }
        /// <summary>
        /// Returns false as soon as a non-empty entry equals the control's name ignoring case, and
        /// true otherwise, including for a control with an empty name.
        /// </summary>
        private bool IsBarControlAllowed(BarControl barControl)
        {
            string[] allowedBarControls = GetAllowedBarControlFromRegistry();
            foreach (string s in allowedBarControls)
            {
                if ((!String.IsNullOrEmpty(s)) && (!String.IsNullOrEmpty(barControl.Name)) && (String.Compare(barControl.Name, s, true) == 0))
                {
                    return false;
                }
            }
            return true;
        }


        private delegate void RemoveBarControlDelegate(BarControl barControl);
        /// <summary>
        /// Runs on the UI thread with BeginInvoke. The argument is the plugin's control, which is
        /// looked up in the copies table to find the displayed copy; the table entry goes before
        /// the list entry and the panel child.
        /// </summary>
        void RemoveBarControl(BarControl barControl)
        {
            if (InvokeRequired)
            {
                RemoveBarControlDelegate removeBarControlDelegate = new RemoveBarControlDelegate(RemoveBarControl);
                BeginInvoke(removeBarControlDelegate, new object[] { barControl });
                return;
            }

            try
            {
                // The plugin's control stands for the copy shown; anything else is ignored.
                BarControl barControlPlugin = barControl;
                barControl = m_htBarControlCopies[barControlPlugin] as BarControl;
                if (barControl == null)
                    return;
                m_htBarControlCopies.Remove(barControlPlugin);

                lock (m_colalBarControls)
                    m_colalBarControls.Remove(barControl);
                if (_trace.IsActive)
                {
                    _trace.WriteLine("removing bar control '{0}'", barControl.ToString());
                }
                // Only the key handlers are detached here; the mouse handlers added in
                // AddBarControl stay on the copy.
                barControl.KeyDown -= new KeyEventHandler(this.BarControl_KeyDown);
                barControl.KeyPress -= new KeyPressEventHandler(this.BarControl_KeyPress);
                // The copy is removed from pnlCenter's RoundedBar, and the center panel is hidden
                // once that bar holds no controls.
                pnlCenter.RoundedBar.Controls.Remove(barControl);

                if (pnlCenter.RoundedBar.Controls.Count == 0)
                {
                    pnlCenter.Visible = false;
                }
            }
            catch (Exception exc)
            {
                Failure.DoException(exc, "RemoveBarControl");
            }
        }
        #endregion BarControls

        #region VideoBarControl
        /// <summary>
        /// Builds the DTMF command bar only when a connection service offers a command with id dtmf
        /// (any case). The dictionary holds at most that one entry, with the localized tooltip
        /// text.
        /// </summary>
        private void InitializeCommandBarControl()
        {
            System.Collections.Generic.Dictionary<string, string> commands = new System.Collections.Generic.Dictionary<string, string>();
            foreach (ConnectionService service in PluginManager.GetServices<ConnectionService>())
            {
                foreach (Command command in service.Commands)
                {
                    if (String.Compare(command.Id, "dtmf", true) == 0)
                    {
                        commands["dtmf"] = _sDTMF;
                    }
                }
            }

            if (commands.Count > 0)
            {
                CommandBarControl commandBarControl = new CommandBarControl(commands);
                // The name DTMF is what the allowed-list check and the default registry value
                // match.
                commandBarControl.Name = "DTMF";
                AddBarControl(commandBarControl);
            }
        }
        #endregion VideoBarControl

        #endregion
    }
}
