/*
 * Stacks each entry under the previous one, grows the form to fit, and closes it through one 500
 * ms one-shot timer. The timer is started when the form or an entry reports the mouse leaving,
 * when the form is deactivated, when the popup window hides and through CloseMoreOptionsMenu. Its
 * tick is moved to the UI thread and closes the form only with the cursor outside. A click on an
 * entry closes at once, after detaching MouseLeave and stopping the timer. ShowPopup hands the
 * form to one ShowPopupWindow at a time, at a position clamped to the owner's screen.
 */
using Siemens.Diagnostics;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Windows.Controls.BarControl;
using Siemens.Windows.Forms;
using System;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using Form = System.Windows.Forms.Form;
using Utils = Siemens.OptiClient.PhoneControls.Utils;

namespace Siemens.OptiClient.Windows.Menus
{
    /// <summary>
    /// Borderless menu of the video options, one entry a line: camera preview and full screen, and
    /// in a video conference the layouts, self view, video info and recording, whose entries send
    /// the user profile's codes as tones on the call. It closes after a click, or when the delay
    /// after the mouse leaves ends with the cursor outside.
    /// </summary>
    public class MoreOptionsMenu : Form
    {
        /// <summary>
        /// Profile value meaning no code was configured; GetCode swaps in the built-in default for
        /// it.
        /// </summary>
        private const string NOTCONFIGURED = "NOTCONFIGURED";

        /// <summary>
        /// Taken by both the click handler and the timer tick, so their close steps do not
        /// interleave.
        /// </summary>
        private readonly object _lockBeforeClose = new object();
        /// <summary>
        /// Non-null while a popup is shown; ShowPopup refuses a second one until
        /// Popupwindow_WindowHide clears it.
        /// </summary>
        private ShowPopupWindow m_popupWindow = null;
        /// <summary>
        /// AutoReset is off, so each start yields at most one tick, which then decides whether to
        /// close.
        /// </summary>
        private readonly System.Timers.Timer _mouseLeaveTimerToClose;

        private System.ComponentModel.IContainer components = null;

        private static readonly string l_sCameraPreviewText = Siemens.Runtime.Lng.GetString("MoreOptionsMenu", "CameraPreview.TooltipText", /*Camera Preview*/"Camera Preview");
        private static readonly string l_sFullScreenText = Siemens.Runtime.Lng.GetString("MoreOptionsMenu", "FullScreen.TooltipText", /*Full Screen*/"Full Screen");
        private static readonly string l_sTileBasedLayoutText = Siemens.Runtime.Lng.GetString("MoreOptionsMenu", "TileBasedLayout.TooltipText", /*Tile-based layout*/"Tile-based layout");
        private static readonly string l_sSingleLayoutText = Siemens.Runtime.Lng.GetString("MoreOptionsMenu", "SingleLayout.TooltipText", /*Single layout*/"Single layout");
        private static readonly string l_sPresentationLayoutText = Siemens.Runtime.Lng.GetString("MoreOptionsMenu", "PresentationLayoutText.TooltipText", /*Presentation Layout*/"Presentation Layout");
        private static readonly string l_sSelfViewText = Siemens.Runtime.Lng.GetString("MoreOptionsMenu", "SelfView.TooltipText", /*Self View*/"Self View");
        private static readonly string l_sVideoRecordingText = Siemens.Runtime.Lng.GetString("MoreOptionsMenu", "VideoRecording.TooltipText", /*Video Recording*/"Video Recording");
        private static readonly string l_sVideoInfoText = Siemens.Runtime.Lng.GetString("MoreOptionsMenu", "VideoInfo.TooltipText", /*Video Info*/"Video Info");

        internal Siemens.OptiClient.Base.UserProfiles.IUserProfiles userProfiles
        {
            // Looked up on first use and kept; a null result is looked up again on the next
            // access.
            get
            {
                if (_userProfiles == null)
                {
                    _userProfiles = (Siemens.OptiClient.Base.UserProfiles.IUserProfiles)PluginManager.GetService(
                   typeof(Siemens.OptiClient.Base.UserProfiles.IUserProfiles));
                }
                return _userProfiles;
            }
        }
        private Siemens.OptiClient.Base.UserProfiles.IUserProfiles _userProfiles = null;

        /// <summary>
        /// Constructor. The layout entries show when the profile allows a personal layout or the
        /// user moderates a moderated conference; video info needs the profile permission itself,
        /// recording the permission to record conferences.
        /// </summary>
        public MoreOptionsMenu(object optionChecked, bool enableConferenceOptions)
        {
            // Runs first, so ClientSize starts at 0 × 0 before AddItem grows it.
            InitializeComponent();

            _mouseLeaveTimerToClose = new System.Timers.Timer();
            _mouseLeaveTimerToClose.Interval = 500;
            _mouseLeaveTimerToClose.AutoReset = false;
            _mouseLeaveTimerToClose.Elapsed += new ElapsedEventHandler(MouseLeaveTimerToClose_Elapsed);

            CameraPreview cameraPreview = new CameraPreview(l_sCameraPreviewText);
            // Every entry is wired the same way: a click closes the menu, and the mouse leaving
            // the menu starts the close delay.
            cameraPreview.MouseClickEvent += new EventHandler(MoreOptionsMenu_MouseClickEvent);
            cameraPreview.MouseOutOfMenuDialogEvent += new EventHandler(MoreOptionsMenu_MouseLeave);
            AddItem(cameraPreview);

            FullScreen fullScreen = new FullScreen(l_sFullScreenText);
            fullScreen.MouseClickEvent += new EventHandler(MoreOptionsMenu_MouseClickEvent);
            fullScreen.MouseOutOfMenuDialogEvent += new EventHandler(MoreOptionsMenu_MouseLeave);
            AddItem(fullScreen);

            if (enableConferenceOptions)
            {
                // Without a view manager both stay false, so only the profile permission can show
                // the layout entries.
                bool isModerator = false;
                bool isConfModerated = false;
                IViewManager vm = Siemens.Platform.PluginModel.GetInstance().ServiceManager.GetService
                                                    (typeof(IViewManager)) as IViewManager;
                if (vm != null)
                {
                    isModerator = vm.IsModerator();
                    isConfModerated = vm.IsModerated();
                }
                bool allowIndividualVideoLayout = userProfiles.AllowPersonalvideolayout;
                TW("MoreOptionsMenu - userProfiles.AllowPersonalvideolayout - " + allowIndividualVideoLayout);

                if (allowIndividualVideoLayout || (isModerator && isConfModerated))
                {
                    MyVideo myVideo = new MyVideo(l_sSelfViewText, GetCode(userProfiles.CodeSelfView, ""));
                    myVideo.MouseClickEvent += new EventHandler(MoreOptionsMenu_MouseClickEvent);
                    myVideo.MouseOutOfMenuDialogEvent += new EventHandler(MoreOptionsMenu_MouseLeave);
                    AddItem(myVideo);

                    MultiVideos multiVideos = new MultiVideos(l_sTileBasedLayoutText, GetCode(userProfiles.CodeTileBasedLayout, "89"));
                    multiVideos.MouseClickEvent += new EventHandler(MoreOptionsMenu_MouseClickEvent);
                    multiVideos.MouseOutOfMenuDialogEvent += new EventHandler(MoreOptionsMenu_MouseLeave);
                    AddItem(multiVideos);

                    // E.g. with CodeSingleLayout set to "NOTCONFIGURED" this entry gets "85"; any
                    // other profile value is passed on unchanged.
                    SingleVideo singleVideo = new SingleVideo(l_sSingleLayoutText, GetCode(userProfiles.CodeSingleLayout, "85"));
                    singleVideo.MouseClickEvent += new EventHandler(MoreOptionsMenu_MouseClickEvent);
                    singleVideo.MouseOutOfMenuDialogEvent += new EventHandler(MoreOptionsMenu_MouseLeave);
                    AddItem(singleVideo);

                    PresentationLayout presentationLayout = new PresentationLayout(l_sPresentationLayoutText, GetCode(userProfiles.CodePresentationLayout, ""));
                    presentationLayout.MouseClickEvent += new EventHandler(MoreOptionsMenu_MouseClickEvent);
                    presentationLayout.MouseOutOfMenuDialogEvent += new EventHandler(MoreOptionsMenu_MouseLeave);
                    AddItem(presentationLayout);

                    // Nested in the layout block: a moderator without the profile permission gets
                    // the layout entries but not this one.
                    if (allowIndividualVideoLayout)
                    {
                        VideoInfo videoInfo = new VideoInfo(l_sVideoInfoText, GetCode(userProfiles.CodeVideoInfo, "008868500"));
                        videoInfo.MouseClickEvent += new EventHandler(MoreOptionsMenu_MouseClickEvent);
                        videoInfo.MouseOutOfMenuDialogEvent += new EventHandler(MoreOptionsMenu_MouseLeave);
                        AddItem(videoInfo);
                    }
                }

                // Outside the layout block, so within conference options recording depends only on
                // its own permission.
                if (userProfiles.AllowConferenceRecording)
                {
                    VideoRecording videoRecording = new VideoRecording(l_sVideoRecordingText, GetCode(userProfiles.CodeVideoRecording, "*7"));
                    videoRecording.MouseClickEvent += new EventHandler(MoreOptionsMenu_MouseClickEvent);
                    videoRecording.MouseOutOfMenuDialogEvent += new EventHandler(MoreOptionsMenu_MouseLeave);
                    AddItem(videoRecording);
                }
            }
            Utils.getInstance().EnableAccessibility(this);
        }

        /// <summary>
        /// The value "NOTCONFIGURED" selects the built-in code; any other value is sent as it is.
        /// </summary>
        private string GetCode(string code, string defaultCode)
        {
            return code == NOTCONFIGURED ? defaultCode : code;
        }

        /// <summary>
        /// Puts the entry below the others; the menu grows to hold it.
        /// </summary>
        private void AddItem(Control item)
        {
            // E.g. on the empty form a 180 × 30 entry goes to y 0 and the client becomes 180 × 30;
            // a 200 × 30 entry then goes to y 30 and the client becomes 200 × 60. The width never
            // shrinks.
            item.Location = new Point(0, ClientSize.Height);
            Controls.Add(item);
            ClientSize = new Size(Math.Max(ClientSize.Width, item.Width), item.Bottom);
        }

        /// <summary>
        /// Raised after an entry did its work; the menu closes.
        /// </summary>
        private void MoreOptionsMenu_MouseClickEvent(object sender, EventArgs e)
        {
            lock (_lockBeforeClose)
            {
                // Detaching MouseLeave and stopping the timer keep a later leave event or pending
                // delay from acting on the closing form.
                MouseLeave -= MoreOptionsMenu_MouseLeave;
                _mouseLeaveTimerToClose.Stop();
                Close();
            }
        }

        private void MoreOptionsMenu_MouseLeave(object sender, EventArgs e)
        {
            // Leaving does not close at once, so the cursor can move back onto the menu before the
            // tick decides.
            _mouseLeaveTimerToClose.Start();
        }

        private delegate void MouseLeaveTimerToClose_ElapsedDelegate(object sender, ElapsedEventArgs e);

        /// <summary>
        /// The tick comes on a thread-pool thread and is posted to the UI thread; the menu closes
        /// only if the cursor is outside it then.
        /// </summary>
        private void MouseLeaveTimerToClose_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (InvokeRequired)
            {
                // Re-enters this method on the UI thread with the same arguments.
                BeginInvoke(new MouseLeaveTimerToClose_ElapsedDelegate(MouseLeaveTimerToClose_Elapsed), new object[] { sender, e });
                return;
            }

            lock (_lockBeforeClose)
            {
                // IsDisposed covers a tick posted before a click closed the form. The cursor is
                // tested against the display rectangle converted to screen coordinates.
                if (!IsDisposed && !RectangleToScreen(DisplayRectangle).Contains(Cursor.Position))
                {
                    MouseLeave -= MoreOptionsMenu_MouseLeave;
                    Close();
                }
                // Stopped either way; with the cursor inside, the menu stays until a later leave,
                // deactivation or hide starts the delay again.
                _mouseLeaveTimerToClose.Stop();
            }
        }

        /// <summary>
        /// Shows the menu with its top centred on owner's location (screen), kept inside the
        /// working area of that screen. Only one popup is shown at a time.
        /// </summary>
        public void ShowPopup(Control owner, Form formParent)
        {
            // Ignored while a popup is shown, or without an owner or a parent.
            if (m_popupWindow != null || owner == null || formParent == null)
            {
                return;
            }

            m_popupWindow = new ShowPopupWindow(formParent);
            m_popupWindow.HideOption = ShowPopupWindow.HideOptions.HideOnApplicationDeactivated | ShowPopupWindow.HideOptions.HideOnMouseDownOutisde;
            m_popupWindow.WindowHide += new ShowPopupWindow.WindowHideHandler(Popupwindow_WindowHide);

            Rectangle workingArea = Screen.FromPoint(owner.Location).WorkingArea;
            // The menu starts half its width left of the owner's X, then is clamped into the
            // working area. E.g. owner X 50 and width 200 give -50, raised to a working-area left
            // of 0. Y is lowered so the bottom stays inside: Y 900, height 300 and bottom 1040
            // give 740.
            Point location = new Point(owner.Location.X - Width / 2, owner.Location.Y);
            location.X = Math.Max(workingArea.Left, Math.Min(location.X, workingArea.Right - Width));
            location.Y = Math.Max(workingArea.Top, Math.Min(location.Y, workingArea.Bottom - Height));
            TW("ShowPopup - " + location.ToString());
            m_popupWindow.Show(owner, owner.Location, this, location);
        }

        private void Popupwindow_WindowHide(Form window)
        {
            if (m_popupWindow != null)
            {
                m_popupWindow.WindowHide -= Popupwindow_WindowHide;
                m_popupWindow = null;
            }
            // After the popup hides, the delay starts, so the menu then closes unless the cursor
            // is over it.
            _mouseLeaveTimerToClose.Start();
        }

        private delegate void CloseMoreOptionsMenuDelegate();

        /// <summary>
        /// Starts the close delay, so the menu stays open while the cursor is over it; callable
        /// from any thread.
        /// </summary>
        internal void CloseMoreOptionsMenu()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new CloseMoreOptionsMenuDelegate(CloseMoreOptionsMenu));
                return;
            }
            _mouseLeaveTimerToClose.Start();
        }

        /// <summary>
        /// Writes under the "OPTION" category, and only while tracing is active.
        /// </summary>
        private void TW(string sText)
        {
            if (!Trace.Active)
            {
                return;
            }

            Trace.WriteLine(sText, "OPTION");
        }

        private void MoreOptionsMenu_Deactivate(object sender, EventArgs e)
        {
            // Losing activation only starts the delay; with the cursor still over the menu it
            // stays open.
            _mouseLeaveTimerToClose.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets a 0 × 0 client area, pixel sizes without autoscaling, no border and topmost, and
        /// wires Deactivate and MouseLeave to the close delay.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(0, 0);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MoreOptionsMenu";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "MoreOptionsMenu";
            this.TopMost = true;
            this.Deactivate += new System.EventHandler(this.MoreOptionsMenu_Deactivate);
            this.MouseLeave += new System.EventHandler(this.MoreOptionsMenu_MouseLeave);
            this.ResumeLayout(false);
        }
    }
}
