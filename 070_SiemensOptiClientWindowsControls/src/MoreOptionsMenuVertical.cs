/*
 * Builds a narrow, borderless, topmost vertical strip of icon buttons for video options and closes
 * it shortly after the pointer leaves or after a button is clicked. The constructor fills
 * m_Buttons with type keys and localized texts, AddButtonToMenu turns each entry into a NewButton,
 * and AdjustButtonsLocation spreads those buttons evenly down the form's height. Clicking a button
 * either calls a camera or layout command directly or sends a layout code as a DTMF digit on the
 * connection chosen by GetFocusedConnection. Mouse-leave events, deactivation and popup hiding all
 * start one 500 ms one-shot timer. When it fires, the form closes only if the cursor is outside
 * it, and a lock shared with the click handler guards that closing.
 */
using Siemens.Diagnostics;
using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.PhoneControls;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Windows.Properties;
using Siemens.Windows.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using Form = System.Windows.Forms.Form;
using Utils = Siemens.OptiClient.PhoneControls.Utils;


namespace Siemens.OptiClient.Windows.Controls.BarControl
{
    /// <summary>
    /// Vertical options menu form; create it with the target height, then it positions and lays out
    /// its own buttons.
    /// </summary>
    public class MoreOptionsMenuVertical : Form
    {
        /// <summary>
        /// Shared by the click handler and the timer callback so that their stop-timer-and-close
        /// sequences run one at a time.
        /// </summary>
        private readonly object _lockBeforeClose = new object();
        /// <summary>
        /// Popup host created by ShowPopup; it is cleared in Popupwindow_WindowHide so that a later
        /// ShowPopup can create a new one.
        /// </summary>
        private ShowPopupWindow m_popupWindow = null;

        /// <summary>
        /// One-shot close timer; several handlers start it, and its Elapsed callback decides
        /// whether the form really closes.
        /// </summary>
        private readonly System.Timers.Timer _mouseLeaveTimerToClose;
        private bool _enableConferenceOptions = false;

        /// <summary>
        /// Button type key mapped to its localized tooltip text; filled in the constructor and read
        /// once by AddButtonToMenu.
        /// </summary>
        private Dictionary<string, string> m_Buttons = new Dictionary<string, string>();
        /// <summary>
        /// Buttons created from m_Buttons, in the same order; AdjustButtonsLocation positions them
        /// from this list.
        /// </summary>
        private List<NewButton> m_Newbuttons = new List<NewButton>();

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Localized tooltip texts, looked up once for the type, with the English text as the
        /// fallback argument.
        /// </summary>
        private static readonly string l_sCameraPreviewText = Siemens.Runtime.Lng.GetString("MoreOptionsMenu", "CameraPreview.TooltipText", /*Camera Preview*/"Camera Preview");
        private static readonly string l_sFullScreenText = Siemens.Runtime.Lng.GetString("MoreOptionsMenu", "FullScreen.TooltipText", /*Full Screen*/"Full Screen");
        private static readonly string l_sTileBasedLayoutText = Siemens.Runtime.Lng.GetString("MoreOptionsMenu", "TileBasedLayout.TooltipText", /*Tile-based layout*/"Tile-based layout");
        private static readonly string l_sActiveSpeakerLayoutText = Siemens.Runtime.Lng.GetString("MoreOptionsMenu", "ActiveSpeakerLayout.TooltipText", /*Active Speaker layout*/"Active Speaker layout");
        private static readonly string l_sSingleLayoutText = Siemens.Runtime.Lng.GetString("MoreOptionsMenu", "SingleLayout.TooltipText", /*Single layout*/"Single layout");
        private static readonly string l_sPresentationLayoutText = Siemens.Runtime.Lng.GetString("MoreOptionsMenu", "PresentationLayoutText.TooltipText", /*Presentation Layout*/"Presentation Layout");
        private static readonly string l_sSelfViewText = Siemens.Runtime.Lng.GetString("MoreOptionsMenu", "SelfView.TooltipText", /*Self View*/"Self View");
        private static readonly string l_sVideoRecordingText = Siemens.Runtime.Lng.GetString("MoreOptionsMenu", "VideoRecording.TooltipText", /*Video Recording*/"Video Recording");
        private static readonly string l_sVideoInfoText = Siemens.Runtime.Lng.GetString("MoreOptionsMenu", "VideoInfo.TooltipText", /*Video Info*/"Video Info");

        /// <summary>
        /// Resolves the user profile service from the plugin manager on first use and caches it; if
        /// the lookup returns null, it is tried again on the next access.
        /// </summary>
        internal Siemens.OptiClient.Base.UserProfiles.IUserProfiles userProfiles
        {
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
        /// Constructor
        /// </summary>
        public MoreOptionsMenuVertical(object optionChecked, bool enableConferenceOptions, int height)
        {
            InitializeComponent();
            // Overrides the designer's client height of 374 with the caller's height, so the
            // button spacing below is derived from that value.
            ClientSize = new Size(50, height);  
            _enableConferenceOptions = 
                enableConferenceOptions;

            // AutoReset is false, so each Start gives one Elapsed call 500 ms later, and nothing
            // repeats after that.
            _mouseLeaveTimerToClose = new System.Timers.Timer();
            _mouseLeaveTimerToClose.Interval = 500;
            _mouseLeaveTimerToClose.AutoReset = false;
            _mouseLeaveTimerToClose.Elapsed += new ElapsedEventHandler( MouseLeaveTimerToClose_Elapsed );

            // Without conference options, only the camera preview and full screen buttons are
            // shown.
            if(!_enableConferenceOptions)
            {               
                m_Buttons.Add("camerapreview", l_sCameraPreviewText);
                m_Buttons.Add("fullscreen", l_sFullScreenText);
                AddButtonToMenu();
                AdjustButtonsLocation();
            }
            else
            {
                bool isModerator = false;
                bool isConfModerated = false;
                // If the view manager service is missing, both flags stay false, so only personal
                // layout permission can enable the layout buttons.
                IViewManager vm = Siemens.Platform.PluginModel.GetInstance().ServiceManager.GetService
                                                    (typeof(IViewManager)) as IViewManager;

                if (vm != null)
                {
                    isModerator = vm.IsModerator();
                    isConfModerated = vm.IsModerated();
                }
                m_Buttons.Add("camerapreview", l_sCameraPreviewText);
                m_Buttons.Add("fullscreen", l_sFullScreenText);
                bool allowIndividualVideoLayout = userProfiles.AllowPersonalvideolayout;

                TW("MoreOptionsMenuVertical - userProfiles.AllowPersonalvideolayout - " + allowIndividualVideoLayout);
                TW("MoreOptionsMenuVertical - isModerator - " + isModerator);
                TW("MoreOptionsMenuVertical - isConfModerated - " + isConfModerated);

                // Single and tile layouts appear for users allowed a personal layout or for the
                // moderator of a moderated conference; active speaker and video info need the
                // personal permission. Example: a moderator without that permission gets four
                // buttons (camera preview, full screen, single, tile), and a user with it gets
                // six.
                if (allowIndividualVideoLayout || (isModerator && isConfModerated))
                {                  
                    //Layout change
                    m_Buttons.Add("singleLayout", l_sSingleLayoutText);

                    if (allowIndividualVideoLayout)
                    {
                        m_Buttons.Add("activespeakerlayout", l_sActiveSpeakerLayoutText);
                    }

                    m_Buttons.Add("tilebasedlayout", l_sTileBasedLayoutText);
                    if (allowIndividualVideoLayout)
                    {
                        m_Buttons.Add("conferenceinfo", l_sVideoInfoText);
                    }

                }
               

                // AddButtonToMenu must run first because AdjustButtonsLocation positions only the
                // buttons already in m_Newbuttons.
                AddButtonToMenu();
                AdjustButtonsLocation();
            }
            // Runs after the buttons are added to Controls, so they exist when accessibility is
            // enabled for the form.
            Utils.getInstance().EnableAccessibility(this);

        }

        /// <summary>
        /// Menu's buttons location
        /// </summary>
        private void AdjustButtonsLocation()
        {
            int imageHeight = 16; // Default image for all buttons
            int curPositionButton = 15;
            int topPositionButton = 10;
            int spaceBetweenButtons = 10;
            int totalHeight = Size.Height;

            spaceBetweenButtons = m_Newbuttons.Count * imageHeight; // Initializing with the height of the buttons
            spaceBetweenButtons = Size.Height - spaceBetweenButtons; // subtract the sum of all button heights from the total form height
            spaceBetweenButtons /= (m_Newbuttons.Count + 1); // The space between the buttons is equally distributed vertically
            topPositionButton = spaceBetweenButtons; // Setting the location for the first button taking into consideration the spacing between buttons

            foreach (NewButton btn in m_Newbuttons)
            {
                btn.Location = new Point(curPositionButton, topPositionButton);
                // Each next top is based on the button's actual height, while the gap still
                // assumes 16 px. Taller buttons push the last one toward or past the bottom edge.
                topPositionButton = (btn.Location.Y + btn.Size.Height + spaceBetweenButtons); // the cursor is advanced by the sum of the current button height + the spacing between buttons
            }

        }

        /// <summary>
        /// New button created to show in the menu
        /// </summary>
        private void AddButtonToMenu()
        {
            // Adding the menu buttons
            foreach (KeyValuePair<string, string> pair in m_Buttons)
            {
                NewButton newBtn = new NewButton(pair.Key.ToString(), pair.Value.ToString());
                // Leaving a button and the button's own out-of-menu event both start the close
                // timer, so the menu can close even when the pointer leaves through a button
                // rather than the form's background.
                newBtn.MouseLeave += new EventHandler(MoreOptionsMenu_MouseLeave);
                newBtn.MouseOutOfMenuDialogEvent += new EventHandler(MoreOptionsMenu_MouseLeave);
                newBtn.MouseClickEvent += new EventHandler(MoreOptionsMenu_MouseClickEvent);
                newBtn.KeyDown += NewButton_KeyDown;
                Controls.Add(newBtn);
                m_Newbuttons.Add(newBtn);
            }
        }

        /// <summary>
        /// Passes key presses from a focused button to the form's OnKeyDown, so form-level KeyDown
        /// subscribers also see keys typed on buttons.
        /// </summary>
        private void NewButton_KeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
        {
            TW("NewButton_KeyDown - " + e.KeyValue);
            OnKeyDown(e);
        }
        /// <summary>
        ///  Cmd key press
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape and F11 are only traced here; they still go to the base handling unchanged.
            if (keyData == Keys.Escape || keyData == Keys.F11)
            {
                TW("ProcessCmdKey - Escape || F11 pressed 2");
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// Sends the given keys to the active application
        /// </summary>
        /// <param name="keyPressed">Keys to send</param>
        private void SendKey(string keyPressed)
        {
            SendKeys.Send(keyPressed);
        }


        /// <summary>
        /// Event handler raised when any button in the menu is clicked. The 
        /// command beloging to the clicked button is executed.
        /// </summary>
        /// <param name="sender">Clicked button</param>
        /// <param name="e">EventArgs</param>
        private void MoreOptionsMenu_MouseClickEvent(object sender, System.EventArgs e)
        {
            NewButton clickedButton = sender as NewButton;
            Command command;

            // Sentinel value that a profile code field holds when no code is configured; it
            // selects the fallback code in each case.
            string NOTCONFIGURED = "NOTCONFIGURED";

            // A template Dtmf command is built only so GetFocusedConnection can check the focused
            // connection for a command with the Id "Dtmf". The cases then replace it with the
            // connection's own Dtmf command.
            CommandParam param = new CommandParam( "Digit", "Dtmf" );
            CommandParam[] parameters = new CommandParam[] { param };
            command = new Command("Dtmf", (int)CallCommandType.Out, "Dtmf", "Dtmf", parameters);
            AudioConnection audioConnection = GetFocusedConnection(command);

            switch (clickedButton.ButtonType)
            {
                case "camerapreview":
                    {
                        CommandsUtils.getInstance().CameraPreview();
                        break;
                    }
                case "fullscreen":
                    {
                        CommandsUtils.getInstance().VideoChangeLayout();
                        break;
                    }               
                case ("singleLayout"):
                    {
                       
                        // With no selected connection, or no Dtmf command on it, nothing is sent,
                        // but the menu still closes below.
                        if (audioConnection != null)
                        {
                            command = audioConnection.CommandManager.GetCommand("Dtmf");
                            if (command != null)
                            {
                                // The digit parameter is looked up as "Digit" first and then as
                                // "Dtmf.Digit".
                                param = command.GetParam("Digit");
                                if (param == null)
                                {
                                   param = command.GetParam("Dtmf.Digit");
                                }
                                if (param == null)
                                {
                                    // This return skips the closing block after the switch, so
                                    // after this failure the menu stays open until the close timer
                                    // closes it.
                                    Failure.DoFailure("No Param found", "InvokeNumpad - Dtmf");
                                    return;
                                }
                                string buttonCode ="";

                                // Unlike the cases below, this one has no empty-string test: any
                                // profile value other than the sentinel is sent as is.
                                if (userProfiles.CodeSingleLayout == NOTCONFIGURED)
                                {
                                    TW("userProfiles.CodeSingleLayout: NOTCONFIGURED - 85");
                                    buttonCode = "85";
                                }                                    
                                else
                                {
                                    TW("userProfiles.CodeSingleLayout: CONFIGURED - " + userProfiles.CodeSingleLayout);
                                    buttonCode = userProfiles.CodeSingleLayout;
                                }
                                    
                                param.Value = buttonCode;
                                command.Invoke();
                            }
                        }                       
                        break;
                    }
                case ("activespeakerlayout"):
                    {
                        if (audioConnection != null)
                        {
                            command = audioConnection.CommandManager.GetCommand("Dtmf");
                            if (command != null)
                            {
                                param = command.GetParam("Digit");
                                if (param == null)
                                {
                                    param = command.GetParam("Dtmf.Digit");
                                }
                                if (param == null)
                                {
                                    Failure.DoFailure("No Param found", "InvokeNumpad - Dtmf");
                                    return;
                                }

                                string buttonCode = "";

                                // A null or empty profile value skips both branches, so an empty
                                // code is still assigned and the command is invoked.
                                if (!string.IsNullOrEmpty(userProfiles.CodeActiveSpeakerLayout))
                                {
                                    if (userProfiles.CodeActiveSpeakerLayout == NOTCONFIGURED)
                                    {
                                        TW("userProfiles.CodeActiveSpeakerLayout: NOTCONFIGURED - 86");
                                        buttonCode = "86";
                                    }
                                    else
                                    {
                                        TW("userProfiles.CodeActiveSpeakerLayout: CONFIGURED - " + userProfiles.CodeActiveSpeakerLayout);
                                        buttonCode = userProfiles.CodeActiveSpeakerLayout;
                                    }
                                }
                                param.Value = buttonCode;
                                command.Invoke();
                            }
                        } 
                        break;
                    }
                case ("tilebasedlayout"):
                    {
                        if (audioConnection != null)
                        {
                            command = audioConnection.CommandManager.GetCommand("Dtmf");
                            if (command != null)
                            {
                                param = command.GetParam("Digit");
                                if (param == null)
                                {
                                    param = command.GetParam("Dtmf.Digit");
                                }
                                if (param == null)
                                {
                                    Failure.DoFailure("No Param found", "InvokeNumpad - Dtmf");
                                    return;
                                }

                                string buttonCode = "";

                                // Same rule as active speaker: the sentinel gives the fallback
                                // code, another non-empty value is sent as is, and an empty value
                                // sends an empty code.
                                if (!string.IsNullOrEmpty(userProfiles.CodeTileBasedLayout))
                                {
                                    if (userProfiles.CodeTileBasedLayout == NOTCONFIGURED)
                                    {
                                        TW("userProfiles.CodeTileBasedLayout: NOTCONFIGURED - 89");
                                        buttonCode = "89";
                                    }
                                    else
                                    {
                                        TW("userProfiles.CodeTileBasedLayout: CONFIGURED - " + userProfiles.CodeTileBasedLayout);
                                        buttonCode = userProfiles.CodeTileBasedLayout;
                                    }
                                }
                                param.Value = buttonCode;
                                command.Invoke();
                            }
                           
                        } 
                        break;
                    }
                case ("conferenceinfo"):
                    {
                        if (audioConnection != null)
                        {
                            command = audioConnection.CommandManager.GetCommand("Dtmf");
                            if (command != null)
                            {
                                param = command.GetParam("Digit");
                                if (param == null)
                                {
                                    param = command.GetParam("Dtmf.Digit");
                                }
                                if (param == null)
                                {
                                    Failure.DoFailure("No Param found", "InvokeNumpad - Dtmf");
                                    return;
                                }

                                string buttonCode = "";

                                // The fallback here is a longer multi-digit code; it goes into the
                                // same digit parameter as a single string.
                                if (!string.IsNullOrEmpty(userProfiles.CodeVideoInfo))
                                {
                                    if (userProfiles.CodeVideoInfo == NOTCONFIGURED)
                                    {
                                        TW("userProfiles.CodeVideoInfo: NOTCONFIGURED - 008868500");
                                        buttonCode = "008868500";
                                    }
                                    else
                                    {
                                        TW("userProfiles.CodeVideoInfo: CONFIGURED - " + userProfiles.CodeVideoInfo);
                                        buttonCode = userProfiles.CodeVideoInfo;
                                    }
                                }
                                param.Value = buttonCode;
                                command.Invoke();
                            }
                        }                       
                        break;
                    }
                case ("videorecording"):
                    {
                        if (audioConnection != null)
                        {
                            command = audioConnection.CommandManager.GetCommand("Dtmf");
                            if (command != null)
                            {
                                param = command.GetParam("Digit");
                                if (param == null)
                                {
                                    param = command.GetParam("Dtmf.Digit");
                                }
                                if (param == null)
                                {
                                    Failure.DoFailure("No Param found", "InvokeNumpad - Dtmf");
                                    return;
                                }

                                string buttonCode = "";

                                if (!string.IsNullOrEmpty(userProfiles.CodeVideoRecording))
                                {
                                    if (userProfiles.CodeVideoRecording == NOTCONFIGURED)
                                    {
                                        TW("userProfiles.CodeVideoRecording: NOTCONFIGURED - *7");
                                        buttonCode = "*7";
                                    }
                                    else
                                    {
                                        TW("userProfiles.CodeVideoRecording: CONFIGURED - " + userProfiles.CodeVideoRecording);
                                        buttonCode = userProfiles.CodeVideoRecording;
                                    }
                                }
                                param.Value = buttonCode;
                                command.Invoke();
                            }
                            
                        }
                        break;
                    }
            }

            // Stops the pending close timer and closes under the lock shared with
            // MouseLeaveTimerToClose_Elapsed, so the timer callback does not run its close at the
            // same time.
            lock (_lockBeforeClose)
            {
                MouseLeave -= MoreOptionsMenu_MouseLeave;
                _mouseLeaveTimerToClose.Stop();
                Close();
            }

        }

        /// <summary>
        /// Get selected connection
        /// </summary>
        private AudioConnection GetFocusedConnection(Siemens.OptiClient.Common.Commands.Command command)
        {
            AudioConnection focusedConnection = 
                AudioConnectionManager.GetFocusedConnection();

            if (focusedConnection == null)
            {
                return null;
            }

            bool conferenceInProgress = false;
            AudioConnection realConnection = null;

            // When any audio connection offers "TeamPickUp", the result is the last audio
            // connection in the list without that command. Focus and the Dtmf command are not
            // checked in that case. The result is null if every audio connection offers
            // "TeamPickUp".
            foreach( Connection connection in ConnectionManager.Connections )
            {
                AudioConnection call = connection as AudioConnection;
                if( call != null && call.CommandManager.ContainsKey( "TeamPickUp" ) )
                {
                    conferenceInProgress = true;
                }
                else if (call != null)
                {
                    realConnection = call;
                }
            }

            if( conferenceInProgress )
            {
                return realConnection;
            }

            // Without TeamPickUp, the focused connection is returned only if its command manager
            // has a command with the template's Id; otherwise the caller gets null and sends
            // nothing.
            Command currentCommand = focusedConnection.CommandManager.GetCommand(command.Id);
            if (currentCommand != null && command != null && 
                currentCommand.Id == command.Id )
            {
                return focusedConnection;
            }
            else
            {
                return null;
            }
        }



        /// <summary>
        /// MouseLeave event
        /// </summary>
        private void MoreOptionsMenu_MouseLeave(object sender, System.EventArgs e)
        {
            // Every leave event only starts the timer; the decision to close is made later in
            // MouseLeaveTimerToClose_Elapsed.
            _mouseLeaveTimerToClose.Start();
        }

        private delegate void MouseLeaveTimerToClose_ElapsedDelegate( object sender, System.Timers.ElapsedEventArgs e );
        /// <summary>
        /// Runs on a timer thread-pool thread because no synchronizing object is set. It re-queues
        /// itself onto the UI thread with BeginInvoke before touching the form.
        /// </summary>
        private void MouseLeaveTimerToClose_Elapsed( object sender, System.Timers.ElapsedEventArgs e )
        {
            if( this.InvokeRequired )
            {
                BeginInvoke(new MouseLeaveTimerToClose_ElapsedDelegate(MouseLeaveTimerToClose_Elapsed), new object[] { sender, e });
                return;
            }

            lock( _lockBeforeClose )
            {
                // Closes only when the cursor is outside the form's screen rectangle. If the
                // pointer came back within the 500 ms, the timer just stops and the menu stays
                // open until the next leave event.
                if( this != null && 
                    !this.IsDisposed && 
                    !RectangleToScreen( DisplayRectangle ).Contains( Cursor.Position ) )
                {
                    MouseLeave -= MoreOptionsMenu_MouseLeave;
                    Close();
                }

                _mouseLeaveTimerToClose.Stop();
            }
        }

        /// <summary>
        /// Shows this menu through a ShowPopupWindow anchored to owner. It does nothing if a popup
        /// is already active or if either argument is null.
        /// </summary>
        public void ShowPopup(Control owner, Form formParent)
        {
            if (m_popupWindow != null)
            {
                return;
            }

            if (owner == null)
            {
                return;
            }

            if (formParent == null)
            {
                return;
            }

            if (m_popupWindow == null)
            {
                // Create a new popup window
                m_popupWindow = new ShowPopupWindow(formParent);

                // Set its HideOption
                m_popupWindow.HideOption = ShowPopupWindow.HideOptions.HideOnApplicationDeactivated | ShowPopupWindow.HideOptions.HideOnMouseDownOutisde;

                // Register its Hide event
                m_popupWindow.WindowHide += new ShowPopupWindow.WindowHideHandler(Popupwindow_WindowHide);
            }

            if (m_popupWindow != null && !m_popupWindow.IsShown)
            {
                if (Trace.Active)
                {
                    TW("Parent Location: " + formParent.Location.ToString());
                }

                // The Left position keeps the owner's own screen origin; the helper then keeps the
                // result inside the owner's screen.
                Point childLocationOnScreen = GetPopupWindowScreenLocation(owner, PopupFormStartPositon.Left);
                m_popupWindow.Show(owner, this.PointToScreen(formParent.Location), this, childLocationOnScreen);
            }
        }

        /// <summary>
        /// Starts from the owner's top-left on screen and applies the chosen vertical offset. It
        /// then clamps the point into the working area of the owner's screen. Example: right edge
        /// 1920, x = 1900 and width 50 overflow by 30, so x becomes 1900 + ((1920 − 1900) − 50) =
        /// 1870.
        /// </summary>
        private Point GetPopupWindowScreenLocation(Control owner, PopupFormStartPositon popupFormStartPosition)
        {
            Point owneLocationOnScreen = owner.PointToScreen(new Point(0, 0));

            switch (popupFormStartPosition)
            {
                case PopupFormStartPositon.Left:
                    {
                        // No adjustment needed
                        owneLocationOnScreen.Offset(0, 0);
                        break;
                    }
                case PopupFormStartPositon.Below:
                    {
                        // Add height
                        owneLocationOnScreen.Offset(0, owner.Height);
                        break;
                    }
                case PopupFormStartPositon.Above:
                    {
                        // Subtract the height of the popup form
                        owneLocationOnScreen.Offset(0, -this.Height);
                        // Add the height of the ribbon button
                        owneLocationOnScreen.Offset(0, -owner.Height);
                        break;
                    }

            }

            // Get the screen the owner is on
            Screen screen = Screen.FromControl(owner);

            // Doesn't fit below
            if (owneLocationOnScreen.Y + this.Height > screen.WorkingArea.Bottom)
            {
                // Must be above
                owneLocationOnScreen.Offset(0, -owner.Height);
                owneLocationOnScreen.Offset(0, -this.Height);
            }

            // Overlaps the right edge of the screen
            if (owneLocationOnScreen.X + this.Width > screen.WorkingArea.Right)
            {
                // How much adjustment is needed to fix the overlap?
                int nDeltaX = (screen.WorkingArea.Right - owneLocationOnScreen.X) - this.Width;

                // Adjust by that amount
                owneLocationOnScreen.Offset(nDeltaX, 0);
            }

            // Too far left
            if (owneLocationOnScreen.X < screen.WorkingArea.Left)
            {
                // Set to the left edge of the screen
                owneLocationOnScreen.X = screen.WorkingArea.Left;
            }

            return owneLocationOnScreen;
        }

        /// <summary>
        /// Detaches and clears the popup so that ShowPopup can create a new one, then starts the
        /// close timer so the menu closes if the pointer is outside.
        /// </summary>
        private void Popupwindow_WindowHide(Form window)
        {
            if (m_popupWindow != null)
            {
                m_popupWindow.WindowHide -= Popupwindow_WindowHide;
                m_popupWindow = null;
            }
            if (Trace.Active)
            {
                TW("Popupwindow_WindowHide");
            }
            _mouseLeaveTimerToClose.Start();
        }

        private delegate void CloseMoreOptionsMenuDelegate();
        /// <summary>
        /// Can be called from any thread; it marshals to the UI thread and only starts the close
        /// timer, so the menu closes 500 ms later and only if the cursor is outside.
        /// </summary>
        internal void CloseMoreOptionsMenu()
        {
            if( InvokeRequired )
            {
                BeginInvoke( new CloseMoreOptionsMenuDelegate( CloseMoreOptionsMenu ) );
                return;
            }
            _mouseLeaveTimerToClose.Start();
        }


        /// <summary>
        /// Formats an entry trace line, adding the parameters only when they are not empty.
        /// </summary>
        private void TWE(string sName, string sParameters)
        {
            if (string.IsNullOrEmpty(sParameters))
            {
                TW(sName + " (E)");
            }
            else
            {
                TW(sName + " (E) - " + sParameters);
            }
        }

        /// <summary>
        /// Formats a leave trace line, adding the return value only when it is not null.
        /// </summary>
        private void TWL(string sName, object oReturn)
        {
            if (oReturn == null)
            {
                TW(sName + " (L)");
            }
            else
            {
                TW(sName + " (L) - Return = " + oReturn.ToString());
            }
        }

        /// <summary>
        /// Writes to the trace under the "OPTION" category, only while tracing is active.
        /// </summary>
        private void TW(string sText)
        {
            if (!Trace.Active)
            {
                return;
            }

            Trace.WriteLine(sText, "OPTION");
        }

      
        private void MoreOptionsMenuVertical_MouseLeave( object sender, EventArgs e )
        {
            _mouseLeaveTimerToClose.Start();
        }

        /// <summary>
        /// Losing activation also starts the close timer, so clicking elsewhere closes the menu
        /// unless the cursor is still over it.
        /// </summary>
        private void MoreOptionsMenuVertical_Deactivate( object sender, EventArgs e )
        {
            _mouseLeaveTimerToClose.Start();
        }
        private void MoreOptionsMenuVertical_KeyDown(object sender, KeyEventArgs e)
        {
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
        /// Designer setup: a borderless, 75% opaque, topmost window with a fixed width of 50 px and
        /// a height limited to 200–2160 px. It does not appear in the taskbar and is positioned
        /// manually. Deactivate and MouseLeave are wired to the close-timer handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ClientSize = new System.Drawing.Size(50, 374);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximumSize = new System.Drawing.Size(50, 2160);
            this.MinimumSize = new System.Drawing.Size(50, 200);
            this.Name = "MoreOptionsMenuVertical";
            this.Opacity = 0.75D;
            this.RightToLeftLayout = true;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "MoreOptionsMenuVertical";
            this.TopMost = true;
            this.Deactivate += new System.EventHandler(this.MoreOptionsMenuVertical_Deactivate);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MoreOptionsMenuVertical_KeyDown);
            this.MouseLeave += new System.EventHandler(this.MoreOptionsMenuVertical_MouseLeave);
            this.ResumeLayout(false);
        }
}
}
