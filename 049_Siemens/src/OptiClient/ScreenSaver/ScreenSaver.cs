/*
 * Runs a maximized, borderless screen saver form that talks over TCP to a local peer and shows the
 * call state that peer reports. Main picks preview, configuration or show mode from the command
 * line, and the constructor also opens a ScreenSaverBlank form for every non-primary screen. After
 * Load, a 3-second timer hides the cursor and moves a narrow info panel, and a 1-millisecond timer
 * makes the first connection attempt. A background thread reads messages framed by 0x0B and 0x0A,
 * and HandleMessage hands each one to the UI thread through the delegate fields. Mouse, key and
 * button events center the panel, send framed commands over the same socket, or close the socket
 * and exit the application.
 */
namespace Siemens.OptiClient.ScreenSaver
{
    #region Using
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using Siemens.OptiClient.Utilities;
    using Siemens.OptiClient.Forms;
    using System.Threading;
    using Siemens.OptiClient.Runtime;
    using System.Net;
    using System.Net.Sockets;
    using Siemens.Diagnostics;
    using System.Diagnostics;
    using Trace = Siemens.Diagnostics.Trace;
    using Siemens.OptiClient.Params;
    #endregion

    /// <summary>
    /// Screen saver form that shows call information and lets the user dial a bypass number.
    /// </summary>
    public class ScreenSaver : System.Windows.Forms.Form
    {
        #region private attributes.
        /// <summary>
        /// ShowWindow commands, used to hide the taskbar window in OnLoad and to show it again in
        /// WndProc and Dispose.
        /// </summary>
        const int SW_HIDE = 0;
        const int SW_SHOW = 1;
        /// <summary>
        /// WndProc watches for a system command whose wParam is the monitor power request.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x112;
        private const int SC_MONITORPOWER = 0xF170;
        // borders
        const int BORDER = 5;
        // trace category
        private const string Category = "SCRSVR";
        /// <summary>
        /// Section key that TranslateControls passes to Lng.GetString for every text except
        /// MsgConfig, which passes the literal "ScreenSaver" instead.
        /// </summary>
        string sTopic = "ScreenSaver";
        /// <summary>
        /// Starts true. PROVIDERNOTPRESENT clears it and PROVIDERPRESENT sets it again. While it is
        /// false, ShowEmergencyButton keeps the call button hidden and the Return key refuses to
        /// dial.
        /// </summary>
        bool m_bProviderPresent = true;
        /// <summary>
        /// Encodes every outgoing command. Received bytes are decoded with Encoding.Default
        /// instead.
        /// </summary>
        System.Text.Encoding ASCII = System.Text.Encoding.ASCII;
        #region texts.
        /// <summary>
        /// Filled by TranslateControls. Several hold a {0} placeholder that String.Format fills
        /// later with a number, a date or the application short name.
        /// </summary>
        string m_sMsgOptiClientNotRunning;
        string m_sMsgOptiClientRunning;
        string m_sMsgProviderNotPresent;
        string m_sMsgIncomingCall;
        string m_sMsgOutgoingCall;
        string m_sButtonCallText;
        string l_sMsgboxCallQuestion;
        string l_sMsgboxCallFailed;
        string l_sMsgboxNumberNotConfigured;
        string m_sOutgoingNumber;
        string m_sIncomingNumber;
        string m_sLabelNumberText;
        string m_sButtonAcceptText;
        string m_sButtonExitText;
        string m_sButtonClearText;
        /// <summary>
        /// Starts empty, so the Return key shows the not-configured message until an
        /// EMERGENCYNUMBER message stores a number here.
        /// </summary>
        string m_sCallNumber = "";
        string m_sScreensaverText;
        /// <summary>
        /// Static because Main's /c path sets and shows it without creating a form.
        /// </summary>
        static string l_sMsgboxConfig;
        #endregion
        #region Delegates.
        /// <summary>
        /// Created in the constructor and passed to Control.Invoke by HandleMessage, so the bound
        /// handlers run on the UI thread even though messages arrive on the receive thread.
        /// </summary>
        public DelegateConnected m_DelegateConnected;
        public DelegateCallIncoming m_DelegateCallIncoming;
        public DelegateCallOutgoing m_DelegateCallOutgoing;
        public DelegateEmergencyNumber m_DelegateEmergencyNumber;
        public DelegateByPassNumber m_DelegateByPassNumber;
        public DelegateLanguageId m_DelegateLanguageId;
        public DelegateColorScheme m_DelegateColorScheme;
        public DelegateCallNotConnected m_DelegateCallNotConnected;
        public DelegateCallConnected m_DelegateCallConnected;
        public DelegateReceiverDisconnected m_DelegateReceiverDisconnected;
        public DelegateReceiverConnected m_DelegateReceiverConnected;
        #endregion
        /// <summary>
        /// Heartbeat timer. Its Elapsed event fires on a thread-pool thread, not on the UI thread.
        /// </summary>
        System.Timers.Timer m_Timer;
        /// <summary>
        /// Connection state.
        /// </summary>
        public bool m_bConnected = false;
        /// <summary>
        /// Cursor's hide state.
        /// </summary>
        private bool m_bCursorHidden;
        /// <summary>
        /// Saved X Previous postion of Cursor.
        /// </summary>
        int iPrvCursorPosX;
        /// <summary>
        /// Saved Y Previous postion of Cursor.
        /// </summary>
        int iPrvCursorPosY;
        /// <summary>
        /// Socket connection to OC.
        /// </summary>
        private Socket sckOptiClient;
        /// <summary>
        /// Thread to Start Receive.
        /// </summary>
        private Thread thSocketReceive;
        /// <summary>
        /// Stop the Receive Thread.
        /// </summary>
        private bool m_bStopReceive = false;
        /// <summary>
        /// Panel Main of the Screen.
        /// </summary>
        private System.Windows.Forms.Panel pnlMain;
        /// <summary>
        /// Label for Info.
        /// </summary>
        private System.Windows.Forms.Label lblInfo;
        /// <summary>
        /// PictureBox Logo.
        /// </summary>
        private System.Windows.Forms.PictureBox picLogo;
        /// <summary>
        /// Label for Number.
        /// </summary>
        private System.Windows.Forms.Label labelNumber;
        /// <summary>
        /// Label for Information of Call.
        /// </summary>
        private System.Windows.Forms.Label labelCallInfo;
        /// <summary>
        /// Button for Call.
        /// </summary>
        private Siemens.OptiClient.Forms.Button buttonCall;
        /// <summary>
        /// Timer to Run only on Main Panel.
        /// </summary>
        private System.Windows.Forms.Timer tmrPnlMainPosition;
        /// <summary>
        /// Timer to Restart panel position.
        /// </summary>
        private System.Windows.Forms.Timer tmrPnlPositionRestart;
        /// <summary>
        /// Timer to connect to OC.
        /// </summary>
        private System.Windows.Forms.Timer tmrConnToOC;
        /// <summary>
        /// Button to accept a Call.
        /// </summary>
        private Siemens.OptiClient.Forms.Button buttonAccept;
        /// <summary>
        /// Button for to Turn off ScreenSaver.
        /// </summary>
        private Siemens.OptiClient.Forms.Button buttonExit;
        /// <summary>
        /// Container of Controls of this Form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Button to Clear an Establish connection.
        /// </summary>
        private Siemens.OptiClient.Forms.Button buttonClear;
        /// <summary>
        /// Set when the call button's popup opens and cleared by a mouse-down on the form or its
        /// panel controls. While it is set, tmrPnlPositionRestart_Tick does not resume the panel
        /// movement.
        /// </summary>
        private bool m_bShowContextMenu;
        /// <summary>
        /// Set by both ShowIncomingCall and ShowOutgoingCall, and cleared by CallNotConnected and
        /// ShowReceiverDisconnected. StopScreenSaver reads it to decide whether the call details
        /// and accept button come back.
        /// </summary>
        private bool m_bIncomingCall;
        #endregion
        ///<summary>
        /// FindWindow obtains a window handle.
        ///</summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        private static extern int FindWindow(string className, string windowText);
        ///<summary>
        /// ShowWindow displays the window.
        ///</summary>
        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        private static extern int ShowWindow(int hwnd, int command);
        /// <summary>Brings the thread that created the specified window into the foreground and activates the window. Keyboard input is directed to the window, and various visual cues are changed for the user. The system assigns a slightly higher priority to the thread that created the foreground window than it does to other threads.
        /// </summary>
        /// <param name="hWnd">
        /// Handle to the window that should be activated and brought to the foreground.
        /// </param>
        /// <returns>
        /// true - success. false - failed.
        /// </returns>
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(int hWnd);

        #region Private Methods.
        /// <summary>
        /// Initialize Other Screens.
        /// </summary>
        private void InitializeOtherScreens()
        {
            // Walks the screen array by its bounds and opens a ScreenSaverBlank for each entry
            // that is not the primary screen, passing the screen's index.
            for (int i = Screen.AllScreens.GetLowerBound(0); i <= Screen.AllScreens.GetUpperBound(0); i++)
            {
                if (Screen.PrimaryScreen != Screen.AllScreens[i])
                {
                    ScreenSaverBlank ssBlank = new ScreenSaverBlank(i);
                    ssBlank.Show();
                }
            }
        }
        /// <summary>
        /// Initialize Extra Part of Form.
        /// </summary>
        private void InitializeExtra()
        {
            #region Build Background Image
            // The panel is as tall as the primary screen and 240 pixels wide, and its striped
            // background is drawn at exactly that size. Because the panel is full height,
            // PanelPosRandom can only move it sideways.
            pnlMain.Height = Screen.PrimaryScreen.Bounds.Height;
            pnlMain.Width = 240;
            pnlMain.BackgroundImage = CreateBackgroundBitmap(pnlMain.Width, pnlMain.Height);
            #endregion Get Background Image

            #region Set Positions of Info Panel
            // Stacks the controls upward from the bottom with 5-pixel gaps, leaving room for
            // lblInfo at the very bottom. For example, with a screen height of 1080, a 32-pixel
            // lblInfo and a 32-pixel exit button: 1080 - 32 - 5 - 32 - 5 = 1006. The call and
            // accept buttons share that row.
            buttonExit.Top = pnlMain.Height - lblInfo.Height - 5 - buttonExit.Height - 5;
            buttonCall.Top = buttonExit.Top;
            buttonAccept.Top = buttonExit.Top;
            // Continuing the example, a 24-pixel labelNumber gets 1006 - 5 - 24 = 977.
            // labelCallInfo is offset by lblInfo's height, 32, giving 977 - 5 - 32 = 940.
            labelNumber.Top = buttonExit.Top - 5 - labelNumber.Height;
            labelCallInfo.Top = labelNumber.Top - 5 - lblInfo.Height;
            #endregion

            #region Load image from OIC Schema.
            // A logo from the color schema wins. The product id switch below runs only when the
            // schema supplies none, and then picks an embedded resource by the product id string.
            Bitmap bmLogo = null;
            picLogo.Image = OptiClientSchema.LogoImage;
            if (picLogo.Image == null)
            {
                switch (Siemens.OptiClient.Runtime.Application.GetOptiClientProductId())
                {
                    case "FT1":
                    case "FTC":
                        if (OptiClientSchema.LogoImage != null)
                        {
                            picLogo.Image = OptiClientSchema.LogoImage;
                        }
                        else
                        {
                            picLogo.Image = new Bitmap(this.GetType(), "FTLogo.png");
                        }
                        break;
                    case "DT1":
                    case "DTC":
                        if (OptiClientSchema.LogoImage != null)
                        {
                            picLogo.Image = OptiClientSchema.LogoImage;
                        }
                        else
                        {
                            picLogo.Image = new Bitmap(this.GetType(), "SELROLIALogo.png");
                        }
                        break;
                    case "COC":
                    case "COH":
                        if (OptiClientSchema.LogoImage != null)
                        {
                            picLogo.Image = OptiClientSchema.LogoImage;
                        }
                        else
                        {
                            picLogo.Image = new Bitmap(this.GetType(), "SELROLIALogo.png");
                        }
                        break;
                    default:
                        // For unknown product ids the embedded logo is loaded and its pixels of
                        // that single color are made transparent, so the striped background shows
                        // through them.
                        bmLogo = new Bitmap(this.GetType(), "SiemensLogo.png");
                        bmLogo.MakeTransparent(Color.FromArgb(51, 102, 153));
                        picLogo.Image = bmLogo;
                        break;
                } // Switch
            } // if (picLogo.Image == null)
            #endregion Load Image from OIC Schema.

            // Under a debugger the form is not kept on top, so other windows can still cover it.
            if (System.Diagnostics.Debugger.IsAttached)
                TopMost = false;

            // Translate Controls.
            TranslateControls();
        }
        /// <summary>
        /// Intercept of WndProc to show the taskbar again when the monitor power changes.
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // The base handler runs first. When the message turns out to be a monitor power system
            // command, the taskbar hidden in OnLoad is shown again. Any exception is only traced.
            try
            {
                base.WndProc(ref m);
                if (m.Msg == WM_SYSCOMMAND)
                {
                    if (m.WParam.ToInt32() == SC_MONITORPOWER)
                    {
                        int hwnd = FindWindow("Shell_TrayWnd", "");
                        ShowWindow(hwnd, SW_SHOW);
                    } // if (m.WParam.ToInt32() == SC_MONITORPOWER)
                } // if (m.Msg == WM_SYSCOMMAND)
            }// try
            catch (Exception Exc)
            {
                Trace.WriteLine("Exception on WndProc: " + Exc.Message, Category);
            }//catch
        }
        /// <summary>
        /// Translate Controls depends of LngId.
        /// </summary>
        private void TranslateControls()
        {
            // Each text is looked up by topic and key, and the German literal is the fallback. The
            // application short name is formatted into the running message and the window title
            // straight away, while the other placeholders are filled later.
            string sAppName = Siemens.OptiClient.Runtime.Application.GetApplicationShortName();

            m_sMsgOptiClientRunning = String.Format(Siemens.Runtime.Lng.GetString(sTopic, "msgOptiClientRunning", "{0} ist gestartet."), sAppName);
            m_sMsgOptiClientNotRunning = Siemens.Runtime.Lng.GetString(sTopic, "msgOptiClientNotRunning", "Keine Verbindung zum Screensaver-Manager Module.");

            m_sButtonExitText = Siemens.Runtime.Lng.GetString(sTopic, "buttonExit.Text", "Bildschirmschoner beenden");
            m_sMsgProviderNotPresent = Siemens.Runtime.Lng.GetString(sTopic, "msgProviderNotPresent", "Provider ist nicht gestartet.");
            m_sMsgIncomingCall = Siemens.Runtime.Lng.GetString(sTopic, "msgIncomingCall", "Eingehender Anruf am {0}");
            m_sMsgOutgoingCall = Siemens.Runtime.Lng.GetString(sTopic, "msgOutgoingCall", "Abgehender Anruf am {0}");
            m_sButtonCallText = Siemens.Runtime.Lng.GetString(sTopic, "buttonCall.Text ", "{0} wählen");
            l_sMsgboxCallQuestion = Siemens.Runtime.Lng.GetString(sTopic, "msgCallQuestion", "Soll {0} gewählt werden?");
            l_sMsgboxCallFailed = Siemens.Runtime.Lng.GetString(sTopic, "msgCallFailed", "{0} konnte nicht gewählt werden.");
            l_sMsgboxNumberNotConfigured = Siemens.Runtime.Lng.GetString(sTopic, "msgNumberNotConfigured", "Es ist keine Schnellwahlnummer konfiguriert.");

            m_sOutgoingNumber = Siemens.Runtime.Lng.GetString(sTopic, "msgOutgoingNumber", "zu {0}");
            m_sIncomingNumber = Siemens.Runtime.Lng.GetString(sTopic, "msgIncomingNumber", "von {0}");
            m_sLabelNumberText = Siemens.Runtime.Lng.GetString(sTopic, "labelNumber.Text", "Nummer");
            m_sButtonAcceptText = Siemens.Runtime.Lng.GetString(sTopic, "buttonAccept.Text", "Ruf annehmen");
            m_sButtonClearText = Siemens.Runtime.Lng.GetString(sTopic, "buttonClear.Text", "Gespräch trennen");
            m_sScreensaverText = String.Format(Siemens.Runtime.Lng.GetString(sTopic, "this.Text", "{0} Bildschirmschoner"), sAppName);

            l_sMsgboxConfig = String.Format(Siemens.Runtime.Lng.GetString("ScreenSaver", "MsgConfig", "Dieser Bildschirmschoner kann nur im {0} Einstellungsdialog konfiguriert werden."), sAppName);

            // assign translate texts
            buttonCall.Text = String.Format(m_sButtonCallText, m_sCallNumber);
            labelNumber.Text = m_sLabelNumberText;
            // labelCallInfo gets the raw incoming format string, still with its {0}.
            // ShowIncomingCall and ShowOutgoingCall replace it with a formatted text before the
            // label is made visible.
            labelCallInfo.Text = m_sMsgIncomingCall;
            buttonAccept.Text = m_sButtonAcceptText;
            buttonExit.Text = m_sButtonExitText;
            buttonClear.Text = m_sButtonClearText;
            this.Text = m_sScreensaverText;
        }
        #endregion

        #region Constructor.
        /// <summary>
        /// Constructor of ScreenSaver.
        /// </summary>
        public ScreenSaver()
        {
            // The language and the color scheme are applied before InitializeComponent and
            // InitializeExtra, because InitializeExtra reads schema colors for the background and
            // translates the controls.
            Siemens.Runtime.Lng.LngId = Startup.LastLanguage;
            string strColorScheme = Startup.LastColorScheme;
            LoadColorScheme(strColorScheme);
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            InitializeExtra();
            // The other screens get their blank forms while the constructor runs, before
            // Application.Run shows this form.
            InitializeOtherScreens();
			
			#region Create new Delegate.
            // Binds each protocol command handled in HandleMessage to its UI-thread method.
            m_DelegateConnected = new DelegateConnected(ConnectedToOC);
            m_DelegateCallIncoming = new DelegateCallIncoming(ShowIncomingCall);
            m_DelegateCallOutgoing = new DelegateCallOutgoing(ShowOutgoingCall);
            m_DelegateEmergencyNumber = new DelegateEmergencyNumber(ReceivedEmergencyNumber);
            m_DelegateByPassNumber = new DelegateByPassNumber(ReceivedByPassNumber);
            m_DelegateLanguageId = new DelegateLanguageId(ReceivedLanguageId);
            m_DelegateColorScheme = new DelegateColorScheme(ReceivedColorScheme);
            m_DelegateCallNotConnected = new DelegateCallNotConnected(CallNotConnected);
            m_DelegateCallConnected = new DelegateCallConnected(CallConnected);
            m_DelegateReceiverConnected = new DelegateReceiverConnected(ShowReceiverConnected);
            m_DelegateReceiverDisconnected = new DelegateReceiverDisconnected(ShowReceiverDisconnected);

            #region PowerModeChanged
            // SystemEvents.PowerModeChanged is a static event. The handler closes the screen saver
            // when the system suspends.
            Microsoft.Win32.SystemEvents.PowerModeChanged += new Microsoft.Win32.PowerModeChangedEventHandler(PowerModeChangedEvent_CloseScreenSaver);
            #endregion 	
            #endregion Delegates.

            #region Create Ping Timer.
            // Heartbeat every 1500 ms, repeating. It starts before any socket exists, so until
            // tmrConnToOC creates one, Timer_Elapsed reads a null sckOptiClient and its catch
            // absorbs the exception.
            m_Timer = new System.Timers.Timer(1500);
            m_Timer.Enabled = true;
            m_Timer.AutoReset = true;
            // Hook up timer's callback method
            m_Timer.Elapsed += new System.Timers.ElapsedEventHandler(Timer_Elapsed);
            #endregion Create Ping Timer
        }

        /// <summary>
        /// PowerModeChangedEvent_CloseScreenSaver ( EventHandler )
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param> 
        private void PowerModeChangedEvent_CloseScreenSaver(object sender, Microsoft.Win32.PowerModeChangedEventArgs e)
        {
            // Only a suspend is handled. The form is hidden, the exit command is sent, the socket
            // is shut down, closed and cleared, and the application exits even if those socket
            // steps throw. Resume and status-change notifications are ignored.
            if(e.Mode == Microsoft.Win32.PowerModes.Suspend)
            {
                this.Hide();
                try
                {
                    if(sckOptiClient != null && sckOptiClient.Connected)
                    {                
                        SendExitSocketConnection();
                        sckOptiClient.Shutdown(SocketShutdown.Both);
                        sckOptiClient.Disconnect(false);
                        sckOptiClient.Close();
                        sckOptiClient = null;
                        T.W("PowerModeChanged() - Propper ScreenSaver exit.", Category);
                    }
                } // if(sckOptiClient != null && sckOptiClient.Connected
                catch
                {
                    T.W("PowerModeChanged() - Failure on Exiting.", Category);
                }
                System.Windows.Forms.Application.Exit();
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary> 
        protected override void Dispose(bool disposing)
        {
            // Restores the taskbar that OnLoad hid before the components are disposed.
            int hwnd = FindWindow("Shell_TrayWnd", "");
            ShowWindow(hwnd, SW_SHOW);
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.buttonClear = new Siemens.OptiClient.Forms.Button();
            this.lblInfo = new System.Windows.Forms.Label();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.buttonCall = new Siemens.OptiClient.Forms.Button();
            this.labelNumber = new System.Windows.Forms.Label();
            this.labelCallInfo = new System.Windows.Forms.Label();
            this.buttonAccept = new Siemens.OptiClient.Forms.Button();
            this.buttonExit = new Siemens.OptiClient.Forms.Button();
            this.tmrPnlMainPosition = new System.Windows.Forms.Timer(this.components);
            this.tmrPnlPositionRestart = new System.Windows.Forms.Timer(this.components);
            this.tmrConnToOC = new System.Windows.Forms.Timer(this.components);
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.SystemColors.Info;
            this.pnlMain.Controls.Add(this.buttonClear);
            this.pnlMain.Controls.Add(this.lblInfo);
            this.pnlMain.Controls.Add(this.picLogo);
            this.pnlMain.Controls.Add(this.buttonCall);
            this.pnlMain.Controls.Add(this.labelNumber);
            this.pnlMain.Controls.Add(this.labelCallInfo);
            this.pnlMain.Controls.Add(this.buttonAccept);
            this.pnlMain.Controls.Add(this.buttonExit);
            this.pnlMain.Location = new System.Drawing.Point(8, 8);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(240, 200);
            this.pnlMain.TabIndex = 2;
            this.pnlMain.Visible = false;
            this.pnlMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScreenSaverControl_MouseDown);
            // 
            // buttonClear
            // 
            this.buttonClear.DragSize = new System.Drawing.Size(4, 4);
            this.buttonClear.ForeColorDisabled = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.buttonClear.Location = new System.Drawing.Point(8, 160);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(224, 32);
            this.buttonClear.TabIndex = 8;
            this.buttonClear.TabStop = false;
            this.buttonClear.Tag = "";
            this.buttonClear.Text = "Gespräch auflegen";
            this.buttonClear.Visible = false;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            this.buttonClear.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScreenSaverControl_MouseDown);
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblInfo.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfo.ForeColor = System.Drawing.Color.Red;
            this.lblInfo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblInfo.Location = new System.Drawing.Point(0, 64);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(240, 32);
            this.lblInfo.TabIndex = 7;
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblInfo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScreenSaverControl_MouseDown);
            // 
            // picLogo
            // 
            this.picLogo.BackColor = System.Drawing.Color.Transparent;
            this.picLogo.Location = new System.Drawing.Point(8, 8);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(128, 54);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picLogo.TabIndex = 4;
            this.picLogo.TabStop = false;
            this.picLogo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScreenSaverControl_MouseDown);
            // 
            // buttonCall
            // 
            this.buttonCall.DragSize = new System.Drawing.Size(4, 4);
            this.buttonCall.ForeColorDisabled = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.buttonCall.Location = new System.Drawing.Point(8, 120);
            this.buttonCall.Name = "buttonCall";
            this.buttonCall.OnlyPopupMenu = true;
            this.buttonCall.Size = new System.Drawing.Size(224, 32);
            this.buttonCall.TabIndex = 0;
            this.buttonCall.TabStop = false;
            this.buttonCall.Visible = false;
            this.buttonCall.Popup += new System.EventHandler(this.ButtonCall_Popup);
            this.buttonCall.Click += new System.EventHandler(this.buttonCall_Click);
            // 
            // labelNumber
            // 
            this.labelNumber.BackColor = System.Drawing.Color.Transparent;
            this.labelNumber.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelNumber.ForeColor = System.Drawing.Color.White;
            this.labelNumber.Location = new System.Drawing.Point(8, 96);
            this.labelNumber.Name = "labelNumber";
            this.labelNumber.Size = new System.Drawing.Size(240, 24);
            this.labelNumber.TabIndex = 3;
            this.labelNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelNumber.Visible = false;
            this.labelNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScreenSaverControl_MouseDown);
            // 
            // labelCallInfo
            // 
            this.labelCallInfo.BackColor = System.Drawing.Color.Transparent;
            this.labelCallInfo.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCallInfo.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.labelCallInfo.Location = new System.Drawing.Point(8, 64);
            this.labelCallInfo.Name = "labelCallInfo";
            this.labelCallInfo.Size = new System.Drawing.Size(240, 32);
            this.labelCallInfo.TabIndex = 2;
            this.labelCallInfo.Visible = false;
            this.labelCallInfo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScreenSaverControl_MouseDown);
            // 
            // buttonAccept
            // 
            this.buttonAccept.DragSize = new System.Drawing.Size(4, 4);
            this.buttonAccept.ForeColorDisabled = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.buttonAccept.Location = new System.Drawing.Point(8, 160);
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.Size = new System.Drawing.Size(224, 32);
            this.buttonAccept.TabIndex = 6;
            this.buttonAccept.TabStop = false;
            this.buttonAccept.Text = "Ruf annehmen";
            this.buttonAccept.Visible = false;
            this.buttonAccept.Click += new System.EventHandler(this.buttonAccept_Click);
            this.buttonAccept.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScreenSaverControl_MouseDown);
            // 
            // buttonExit
            // 
            this.buttonExit.DragSize = new System.Drawing.Size(4, 4);
            this.buttonExit.ForeColorDisabled = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.buttonExit.Location = new System.Drawing.Point(8, 160);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(224, 32);
            this.buttonExit.TabIndex = 1;
            this.buttonExit.TabStop = false;
            this.buttonExit.Text = "Bildschirmschoner beenden";
            this.buttonExit.Visible = false;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            this.buttonExit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScreenSaverControl_MouseDown);
            // 
            // tmrPnlMainPosition
            // 
            this.tmrPnlMainPosition.Interval = 3000;
            this.tmrPnlMainPosition.Tick += new System.EventHandler(this.tmrPnlMainPosition_Tick);
            // 
            // tmrPnlPositionRestart
            // 
            this.tmrPnlPositionRestart.Interval = 3000;
            this.tmrPnlPositionRestart.Tick += new System.EventHandler(this.tmrPnlPositionRestart_Tick);
            // 
            // tmrConnToOC
            // 
            this.tmrConnToOC.Enabled = true;
            this.tmrConnToOC.Interval = 1;
            this.tmrConnToOC.Tick += new System.EventHandler(this.tmrConnToOC_Tick);
            // 
            // ScreenSaver
            // 
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(704, 273);
            this.ControlBox = false;
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScreenSaver";
            this.Text = "OC ScreenSaver";
            this.TopMost = true;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScreenSaver_KeyDown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScreenSaverControl_MouseDown);
            this.Load += new System.EventHandler(this.ScreenSaver_Load);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ScreenSaver_MouseMove);
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Private Methods and Functions.
        /// <summary>
        /// The main entry point for the Windows application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // No arguments or /s run the full-screen form, and /p runs the preview against the
            // window handle in args[1]. An argument starting with /c shows the configuration
            // message, and anything else exits at once. The comparisons are case-insensitive
            // through ToLower.
            if (args.Length == 0)
            {
                System.Windows.Forms.Application.Run(new ScreenSaver());
            } // if (args.Length == 0)
            else
            {
                if (args[0].ToLower() == "/p")
                { // Preview Mode.
                    // args[1] must be present and parse as an unsigned decimal; otherwise an
                    // exception ends Main. A zero handle skips the preview.
                    IntPtr hPreviewWnd = new IntPtr(uint.Parse(args[1]));
                    if (IntPtr.Zero != hPreviewWnd)
                    {
                        // The preview runs on its own thread while Application.Run with no form
                        // pumps messages on this thread. Run returns only once that loop is
                        // exited, and Join then waits for the preview thread to finish.
                        ThreadStart doPreview = new ThreadStart(new ScreenSaverPreview(hPreviewWnd).Run);
                        Thread th = new System.Threading.Thread(doPreview);
                        th.Start();
                        System.Windows.Forms.Application.Run();
                        th.Join();
                    }
                    System.Windows.Forms.Application.Exit();
                } // if (args[0].ToLower() == "/p")
                else
                {
                    // StartsWith, not equality, so an argument with a suffix after /c still
                    // selects configuration mode.
                    if (args[0].ToLower().StartsWith("/c"))
                    { // Configuration Mode.
                        Siemens.Runtime.Lng.LngId = Startup.LastLanguage;
                        l_sMsgboxConfig = String.Format(Siemens.Runtime.Lng.GetString("ScreenSaver", "MsgConfig", "Dieser Bildschirmschoner kann nur im {0} Einstellungsdialog konfiguriert werden."), Siemens.OptiClient.Runtime.Application.GetApplicationShortName());
                        System.Windows.Forms.MessageBox.Show(l_sMsgboxConfig, Siemens.OptiClient.Runtime.Application.GetApplicationShortName());
                        System.Windows.Forms.Application.Exit();
                    }
                    else
                    {
                        if (args[0].ToLower() == "/s")
                        { // Show screen saver.
                            System.Windows.Forms.Application.Run(new ScreenSaver());
                        }
                        else
                        { // Unknown.
                            System.Windows.Forms.Application.Exit();
                        }
                    } // if else Configuration.
                } // if else Preview.
            }
        }
        /// <summary>
        /// Set the panel's position to Center screen.
        /// </summary>
        private void PanelPosCenter()
        {
            // Centers the panel on the primary screen. For example, with a 1920 by 1080 screen and
            // a 240-pixel panel, Left = (1920 - 240) / 2 = 840. Since the panel is full height,
            // Top = 0.
            pnlMain.Left = (Screen.PrimaryScreen.Bounds.Width - pnlMain.Width) / 2;
            pnlMain.Top = (Screen.PrimaryScreen.Bounds.Height - pnlMain.Height) / 2;
        }
        /// <summary>
        /// Set randomly the panel postion in Multi-Monitor.
        /// </summary>
        private void PanelPosRandom()
        {
            // Picks a random Left and Top and clamps each so the panel stays inside the primary
            // screen. For example, with a width of 1920 and NextDouble 0.9, the step is 1728, and
            // 1728 + 240 = 1968 > 1920, so Left becomes 1680. Vertically, any step above zero plus
            // the full-screen panel height overflows, so Top becomes 0.
            int iStep;
            int iWidthControl;
            int iHeightControl;
            int iWidthStep;
            int iHeightStep;
            
            System.Random rnd = new System.Random();
            iStep = (int)(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width * rnd.NextDouble());
            iWidthControl = pnlMain.Width;
            iWidthStep = iStep + iWidthControl;
            if (iWidthStep > System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width)
            {
                iStep = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - iWidthControl;
            } // if (iWidthStep > System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width)
            pnlMain.Left = iStep;
            iStep = (int)(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height * rnd.NextDouble());
            iHeightControl = pnlMain.Height;
            iHeightStep = iStep + iHeightControl;
            if (iHeightStep > System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height)
            {
                iStep = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - iHeightControl;
            } // if (iHeightStep > System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height)
            pnlMain.Top = iStep;
        }
        /// <summary>
        /// Hide the cursor.
        /// </summary>
        private void HideCursor()
        {
            // Cursor.Hide and Cursor.Show change a display counter, so the flag keeps the calls
            // paired and repeated ticks do not hide the cursor more than once.
            if (!m_bCursorHidden)
                Cursor.Hide();
            m_bCursorHidden = true;
        }
        /// <summary>
        /// Show the cursor.
        /// </summary>
        private void ShowCursor()
        {
            // Only undoes a hide that HideCursor recorded, so extra calls have no effect.
            if (m_bCursorHidden)
            {
                Cursor.Show();
                m_bCursorHidden = false;
            }
        }
        /// <summary>
        /// Event on Move mouse, Stop ScreenSaver.
        /// </summary> 
        private void ScreenSaver_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Reacts only when the position really changed, since the stored position filters out
            // mouse-move events raised without movement.
            if ((this.iPrvCursorPosX != e.X) || (this.iPrvCursorPosY != e.Y))
            {
                // While the restart timer runs, the screen saver is already stopped, so further
                // movement does nothing. When a call button is shown, it stops without a restart
                // timer, so the panel stays centered until the call ends.
                if (!tmrPnlPositionRestart.Enabled)
                {
                    if ((buttonClear.Visible == true) || (buttonAccept.Visible == true))
                    {
                        StopScreenSaver(false);
                    } // if ((buttonClear.Visible == true) || (buttonAccept.Visible == true))
                    else
                    {
                        StopScreenSaver(true);
                    } // if else ((buttonClear.Visible == true) || (buttonAccept.Visible == true))
                } // if (!tmrPnlPositionRestart.Enabled)
            } // if ((this.iPrvCursorPosX != e.X) || (this.iPrvCursorPosY ! e.Y))
            // The stored position is updated on every event, so the next comparison uses this
            // point.
            iPrvCursorPosX = e.X;
            iPrvCursorPosY = e.Y;
        }
        /// <summary>
        /// Event Load Form, call HideCursor and set the position of Cursor.
        /// </summary>
        private void ScreenSaver_Load(object sender, System.EventArgs e)
        {
            // Hides the cursor, places and shows the panel, and starts the 3-second movement
            // timer. The cursor position is saved so the first mouse-move event has a reference
            // point. The status reads not connected until CONNOK arrives.
            HideCursor();
            PanelPosRandom();
            pnlMain.Visible = true;
            this.tmrPnlMainPosition.Start();
            iPrvCursorPosX = Cursor.Position.X;
            iPrvCursorPosY = Cursor.Position.Y;
            ShowInfoNotConnected();
        }
        /// <summary>
        /// Show Info That is not Connected to OC.
        /// </summary>
        private void ShowInfoNotConnected()
        {
            // Moves lblInfo to the bottom edge with the border gap and hides the call button.
            lblInfo.Text = m_sMsgOptiClientNotRunning;
            lblInfo.ForeColor = OptiClientSchema.MenuItemForeColorEnabled;
            lblInfo.Visible = true;
            lblInfo.Top = pnlMain.Height - lblInfo.Height - BORDER;
            ShowEmergencyButton(false);
        }
        /// <summary>
        /// Verify That is connected to OC.
        /// </summary>
        private bool VerifyConnToOC()
        {
            // Closes the socket and returns false when it reports itself disconnected. Any
            // exception, including a null socket before the first connect, also gives false.
            // Closing the socket this way also makes a receive blocked in StartReceive fail, which
            // ends that loop.
            try
            {
                if(!sckOptiClient.Connected)
                {
                    sckOptiClient.Close();
                    return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
        //Hide Info Panel
        private void HideInfoIncomingCall()
        {
            // Hides only the call details and the accept button. buttonClear keeps its own
            // visibility.
            labelCallInfo.Visible = false;
            labelNumber.Visible = false;
            buttonAccept.Visible = false;
        }
        /// <summary>
        /// Event for Timer Position MainPanel.
        /// </summary>
        private void tmrPnlMainPosition_Tick(object sender, EventArgs e)
        {
            // Every 3 seconds the panel returns to its idle look: cursor hidden, call details and
            // exit button hidden, new random position, and AcceptButton cleared.
            HideCursor();
            HideInfoIncomingCall();
            PanelPosRandom();
            buttonExit.Visible = false;
            AcceptButton = null;

            // When the connection is gone, the status shows not connected and the reconnect timer
            // starts again, with the 2-second interval set by its first tick. The early return
            // leaves the call button hidden.
            if(!VerifyConnToOC())
            {
                ShowInfoNotConnected();
                tmrConnToOC.Start();
                return;
            }

            if (m_bProviderPresent == true)
            {
                ShowEmergencyButton(true);
            }
        }
        /// <summary>
        /// Show Emergency Button.
        /// </summary>
        /// <param name="bShow">true - Show button / false - Hide button</param>
        private void ShowEmergencyButton(bool bShow)
        {
            // The button appears only after at least one bypass number has arrived, when a Tag or
            // menu item exists, and only while the provider is present and bShow is true. A number
            // from EMERGENCYNUMBER alone does not meet this condition.
            if ((buttonCall.Tag != null ||
                buttonCall.MenuItems.Count != 0) &&
                bShow == true && m_bProviderPresent == true)
            {
                // Same row as in InitializeExtra: screen height minus lblInfo, the exit button and
                // two borders, which gives 1006 for a height of 1080.
                buttonCall.Top = pnlMain.Height - lblInfo.Height - BORDER - buttonExit.Height - BORDER;
                buttonCall.Visible = true;
                buttonCall.Enabled = true;
            }
            else
            {
                buttonCall.Visible = false;
                buttonCall.Enabled = false;
            }
        }
        /// <summary>
        /// Event For Timer RestartPosition.
        /// </summary>
        private void tmrPnlPositionRestart_Tick(object sender, EventArgs e)
        {
            // Stays pending while the call button's popup is open. Otherwise the movement timer
            // resumes, with its first move 3 seconds later, and this timer stops itself.
            if (!m_bShowContextMenu)
            {
                this.tmrPnlMainPosition.Start();
                this.tmrPnlPositionRestart.Stop();
            }
        }
        /// <summary>
        /// Restart Position when a Call Not Connected.
        /// </summary>
        private void CallNotConnected()
        {
            // After restarting the movement timer, the tick runs once right away, so the panel
            // returns to the idle layout now instead of 3 seconds later.
            this.tmrPnlMainPosition.Start();
            this.tmrPnlPositionRestart.Stop();
            tmrPnlMainPosition_Tick(this, new EventArgs());
            buttonClear.Visible = false;
            m_bIncomingCall = false;
            HideInfoIncomingCall();
        }
        /// <summary>
        /// Call Connected.
        /// </summary>
        private void CallConnected()
        {
            // The answered call swaps the accept button for the clear button, placed one button
            // height and a 5-pixel gap above the exit button.
            buttonAccept.Visible = false;
            buttonClear.Visible = true;
            buttonClear.Top = buttonExit.Top - 5 - buttonClear.Height;
        }
        /// <summary>
        /// Send Close command to OC.
        /// </summary>
        private void SendExitSocketConnection()
        {
            // Sends the connection-finish command if VerifyConnToOC passes. Send failures are
            // ignored, so the callers go on to shut down the socket.
            try
            {
                if (VerifyConnToOC())
                {
                    byte[] byData;
                    // Every command is framed by 0x0B at the start and 0x0A at the end, the same
                    // framing StartReceive parses.
                    string strMsg = "\x0BOCSS:CONNFIN\x0A";
                    byData = ASCII.GetBytes(strMsg);
                    sckOptiClient.Send(byData, 0, byData.Length, SocketFlags.None);
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Make a Emergency Call.
        /// </summary>
        private void EmergencyCall(string sNumber)
        {
            // The number is placed unchanged between the command text and the closing 0x0A.
            // Nothing is sent when VerifyConnToOC fails.
            try
            {
                if (VerifyConnToOC())
                {
                    byte[] byData;
                    string strMsg = "\x0BOCSS:CALLBYPASSNUMBER:" + sNumber + "\x0A";
                    byData = ASCII.GetBytes(strMsg);
                    sckOptiClient.Send(byData, 0, byData.Length, SocketFlags.None);
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Send Clear Call to OC.
        /// </summary>
        private void ClearCall()
        {
            try
            {
                // Checks Connected directly rather than through VerifyConnToOC. With a null socket
                // the exception goes to the empty catch, and HideInfoIncomingCall is then skipped.
                if (sckOptiClient.Connected)
                {
                    byte[] byData;
                    string strMsg = "\x0BOCSS:CLEAR\x0A";
                    byData = ASCII.GetBytes(strMsg);
                    sckOptiClient.Send(byData, 0, byData.Length, SocketFlags.None);
                }
                HideInfoIncomingCall();
            }
            catch
            { }
        }
        /// <summary>
        /// Send Answer Call Request to OC.
        /// </summary>
        private void AnswerCall()
        {
            try
            {
                // Same framing as the other commands. Failures, including a null socket, are
                // ignored.
                if (sckOptiClient.Connected)
                {
                    byte[] byData;
                    string strMsg = "\x0BOCSS:ANSWER\x0A";
                    byData = ASCII.GetBytes(strMsg);
                    sckOptiClient.Send(byData, 0, byData.Length, SocketFlags.None);
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Initialize the Socket to comunicate with the OC.
        /// </summary>
        private void InitializeSocketToOC(string strServer, string strPort)
        {
            // Every call creates a new socket and replaces the field's reference. The endpoint is
            // parsed outside the try, so an invalid address or port would escape to the caller.
            sckOptiClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            IPEndPoint ipeEndPoint = new IPEndPoint(IPAddress.Parse(strServer), int.Parse(strPort));
            try
            {
                //Connect to the server if not connected yet.
                if (!sckOptiClient.Connected)
                    sckOptiClient.Connect(ipeEndPoint);
                // A failed Connect lands in the empty catch. tmrConnToOC is already stopped at
                // that point, so the next attempt comes only when tmrPnlMainPosition_Tick finds no
                // connection and restarts it.
                if (sckOptiClient.Connected)
                {
                    // send connection acknowledge.
                    byte[] byData = ASCII.GetBytes("\x0BOCSS:CONNACK\x0A");
                    // The acknowledge command is sent first, and then a new receive thread is
                    // started for this socket.
                    sckOptiClient.Send(byData, 0, byData.Length, SocketFlags.None);
                    // Start Receiving.
                    thSocketReceive = new System.Threading.Thread(new System.Threading.ThreadStart(StartReceive));
                    thSocketReceive.Start();
                }// if (sckOptiClient.Connected)
            }// try
            catch
            {
            }//catch
        }
        /// <summary>
        /// StartReceive ()
        /// </summary>
        private void StartReceive()
        {
            // Reads one byte at a time. 0x0B only resets the count, and text already collected in
            // sScan is kept. Other bytes are decoded with Encoding.Default and appended. 0x0A
            // hands the collected text to HandleMessage and clears it, so the frame 0x0B
            // "OCPI;CONNOK" 0x0A produces HandleMessage("OCPI;CONNOK").
            byte[] byRead = new byte[1];            
            int iRecev = 0;
            string sScan = null;
            // Loop the receive while not cancel by Thread request.
            while (!m_bStopReceive)
            {
                // Every failure ends the loop, whether or not the socket still reports itself
                // connected, so a socket that is closed or set to null elsewhere stops this
                // thread. A receive of 0 bytes, the peer closing the connection, ends it too.
                try
                {
                    int iResult = sckOptiClient.Receive(byRead, 1, SocketFlags.None);
                    if (iResult > 0)
                    {
                        switch (byRead[0])
                        {
                            case 0x0B:  // Initial message Caracter.
                                iRecev = 0;
                                break;
                            case 0x0A:  // End of Line.
                                iRecev = 0;
                                // HandleMessage runs on this thread. If it throws, for example
                                // when 0x0A arrives with sScan still null or when a message has
                                // fewer fields than its command needs, the catch below ends the
                                // loop.
                                HandleMessage(sScan);
                                sScan = null;
                                break;
                            default:
                                sScan += System.Text.Encoding.Default.GetString(byRead);
                                iRecev++;
                                break;
                        } // Switch.
                    } // if (iResult > 0)
                    else
                        break;
                }
                catch
                {
                    if (sckOptiClient != null && sckOptiClient.Connected == true)
                    {
                        break;
                    }// if
                    break;
                }// catch
            }// while
        }
        /// <summary>
        /// Parse message receive from OC.
        /// </summary>
        private void HandleMessage(string strMsg)
        {
            // Fields are separated by ';'. The first field must be OCPI and the second selects the
            // command; any other prefix or an unknown command is ignored. For example,
            // "OCPI;BYPASSNUMBER;n;d" calls ReceivedByPassNumber("n", "d") on the UI thread.
            // Control.Invoke blocks this thread until the handler returns.
            string[] sMessage = strMsg.Split(';');
            if (sMessage[0] == "OCPI")
            {
                if (sMessage[1] == "CONNOK")
                {
                    this.Invoke(m_DelegateConnected);
                }// if (((string)i_strMessage[1]) == "CONNOK")
                else if (sMessage[1] == "LNGID")
                {
                    this.Invoke(m_DelegateLanguageId, sMessage[2]);
                }// if (((string)i_strMessage[1]) == "LNGID")
                else if (sMessage[1] == "COLORSCHEME")
                {
                    this.Invoke(m_DelegateColorScheme, sMessage[2]);
                }// if (((string)i_strMessage[1]) == "COLORSCHEME")
                else if (sMessage[1] == "INCOMING")
                {
                    // Set on the receive thread before the Invoke. The handler then overwrites
                    // lblInfo.Text with the running message.
                    lblInfo.Text = "INCOMING call Received ";
                    this.Invoke(m_DelegateCallIncoming, sMessage[2], sMessage[3]);
                }// if (((string)i_strMessage[1]) == "INCOMING")
                else if (sMessage[1] == "OUTGOING")
                {
                    lblInfo.Text = "OUTGOING call Received ";
                    this.Invoke(m_DelegateCallOutgoing, sMessage[2], sMessage[3]);
                } // if (i_strMessage[1] == "OUTGOING")
                else if (sMessage[1] == "EMERGENCYNUMBER")
                {
                    this.Invoke(m_DelegateEmergencyNumber, sMessage[2]);
                }// if (((string)i_strMessage[1]) == "EMERGENCYNUMBER")
                else if (sMessage[1] == "BYPASSNUMBER")
                {
                    // Field 2 is the number and field 3 is the description, in the order
                    // ReceivedByPassNumber takes them.
                    this.Invoke(m_DelegateByPassNumber, sMessage[2], sMessage[3]);
                }// if (((string)i_strMessage[1]) == "BYPASSNUMBER")
                else if (sMessage[1] == "CALLCONN")
                {
                    this.Invoke(m_DelegateCallConnected);
                } // if (i_strMessage[1] == "CALLCONN")
                else if (sMessage[1] == "CALLNOTCONN")
                {
                    this.Invoke(m_DelegateCallNotConnected);
                } // if (i_strMessage[1] == "CALLNOTCONN")
                else if (sMessage[1] == "PROVIDERNOTPRESENT")
                {
                    this.Invoke(m_DelegateReceiverDisconnected);
                }// if (((string)i_strMessage[1]) == "PROVIDERNOTPRESENT")
                else if (sMessage[1] == "PROVIDERPRESENT")
                {
                    this.Invoke(m_DelegateReceiverConnected);
                }// if (((string)i_strMessage[1]) == "PROVIDERPRESENT")
            }//if (((string)i_strMessage[0]) == "OCPI")
        }
        /// <summary>
        /// When Received a Number from OptiClient shows in the Button Call.
        /// </summary>
        /// <param name="sNumber"></param>
        private void ReceivedEmergencyNumber(string sNumber)
        {
            // Stored for the Return-key dial and shown in the call button text.
            // ShowEmergencyButton still needs a bypass number before the button appears.
            m_sCallNumber = sNumber;
            buttonCall.Text = String.Format(m_sButtonCallText, m_sCallNumber);
            ShowEmergencyButton(true);
        }
        /// <summary>
        /// Received a ByPass Number with description.
        /// </summary>
        /// <param name="sNumber"></param>
        /// <param name="sDescription"></param>
        private void ReceivedByPassNumber(string sNumber, string sDescription)
        {
            // Create Number.
            ByPassNumber bp = new ByPassNumber(sDescription, sNumber);
            // The first bypass number goes into the Tag and labels the button directly. The second
            // one moves the first into a menu item and adds itself. Later numbers are only
            // appended. So numbers A, B and C give Tag A and the menu A, B, C. Duplicates are
            // added again.
            if (buttonCall.Tag == null)
            {
                // Set the Tag for first uses.
                buttonCall.Tag = bp;
                if (String.IsNullOrEmpty(bp.Description))
                {
                    buttonCall.Text = String.Format(m_sButtonCallText, bp.Number);
                }
                else
                {
                    buttonCall.Text = String.Format(bp.ToString());
                }
            } // if (buttonCall.Tag == null)
            else
            {
                // More than one ByPass to add to the menu.
                Siemens.OptiClient.Forms.MenuItem mi = null;
                if (buttonCall.MenuItems.Count == 0)
                {   // Add Menu only the first time and the Tag.
                    ByPassNumber bpOld = (buttonCall.Tag as ByPassNumber);
                    mi = new Siemens.OptiClient.Forms.MenuItem(bpOld.ToString(), MenuItemByPassNumber_Click);
                    mi.Tag = bpOld;
                    buttonCall.AddMenuItem(mi);
                    // Once a menu exists, the button text is formatted with an empty number
                    // instead of a single number.
                    buttonCall.Text = String.Format(m_sButtonCallText, "");
                } //if (buttonCall.MenuItems.Count == 0)
                mi = new Siemens.OptiClient.Forms.MenuItem(bp.ToString(), MenuItemByPassNumber_Click);
                mi.Tag = bp;
                buttonCall.AddMenuItem(mi);
            } // If else (buttonCall.Tag == null)
            ShowEmergencyButton(true);
        }
        /// <summary>
        /// Received Language Id from OptiClient, to translate this module.
        /// </summary>
        /// <param name="sLngId"></param>
        private void ReceivedLanguageId(string sLngId)
        {
            // Sets the new language, translates the texts again, and then resets the status line
            // to the not-connected message, which also hides the call button.
            Siemens.Runtime.Lng.LngId = sLngId;
            TranslateControls();
            ShowInfoNotConnected();
        }
        /// <summary>
        /// Received color schema to change in Screensaver.
        /// </summary>
        /// <param name="sColorScheme"></param> 
        private void ReceivedColorScheme(string sColorScheme)
        {
            LoadColorScheme(sColorScheme);
        }
        /// <summary>
        /// Show Call information for Outgoing Calls.
        /// </summary>
        /// <param name="sNumber">Number founded.</param>
        /// <param name="sDate">Date and Time of Call.</param>
        private void ShowOutgoingCall(string sNumber, string sDate)
        {
            // Stops both timers so the centered panel stays put with the cursor visible. The
            // controls are stacked above the exit button, and m_bIncomingCall is set for outgoing
            // calls too. For example, with the exit button at 1006: clear 1006 - 5 - 32 = 969,
            // call info 969 - 5 - 32 = 932, number 932 - 5 - 24 = 903.
            ShowCursor();
            tmrPnlMainPosition.Stop();
            tmrPnlPositionRestart.Stop();
            PanelPosCenter();
            labelCallInfo.Text = String.Format(m_sMsgOutgoingCall, sDate);
            labelCallInfo.ForeColor = OptiClientSchema.MenuItemForeColorEnabled;
            labelCallInfo.Visible = true;
            labelNumber.Visible = true;
            labelNumber.Text = String.Format(m_sOutgoingNumber, sNumber);
            lblInfo.Text = m_sMsgOptiClientRunning;
            buttonExit.Visible = true;
            ShowEmergencyButton(false);
            buttonClear.Visible = true;
            buttonClear.Top = buttonExit.Top - 5 - buttonClear.Height;
            labelCallInfo.Top = buttonClear.Top - 5 - labelCallInfo.Height;
            labelNumber.Top = labelCallInfo.Top - 5 - labelNumber.Height;
            buttonAccept.Top = buttonClear.Top;
            m_bIncomingCall = true;
        }        
        /// <summary>
        /// Show a Call information.
        /// </summary>
        /// <param name="sNumber">Number founded.</param>
        /// <param name="sDate">Date and Time of Call.</param>
        private void ShowIncomingCall(string sNumber, string sDate)
        {
            // Same as ShowOutgoingCall, but with the accept button in the row above the exit
            // button. buttonClear is moved to that row too, so CallConnected can swap the two
            // buttons in place.
            ShowCursor();
            tmrPnlMainPosition.Stop();
            tmrPnlPositionRestart.Stop();
            PanelPosCenter();
            labelCallInfo.Text = String.Format(m_sMsgIncomingCall, sDate);
            labelCallInfo.ForeColor = OptiClientSchema.MenuItemForeColorEnabled;
            labelCallInfo.Visible = true;
            labelNumber.Visible = true;
            labelNumber.Text = String.Format(m_sIncomingNumber, sNumber);
            lblInfo.Text = m_sMsgOptiClientRunning;
            buttonExit.Visible = true;
            ShowEmergencyButton(false);
            buttonAccept.Visible = true;
            buttonAccept.Top = buttonExit.Top - BORDER - buttonAccept.Height;
            labelCallInfo.Top = buttonAccept.Top - BORDER - labelCallInfo.Height;
            labelNumber.Top = labelCallInfo.Top - BORDER - labelNumber.Height;
            buttonClear.Top = buttonAccept.Top;
            m_bIncomingCall = true;
        }
        /// <summary>
        /// Connection to OC.
        /// </summary>
        private void ConnectedToOC()
        {
            // Handles CONNOK: shows the running message, offers the call button if its conditions
            // hold, and stops the reconnect timer so no further connect attempts are made.
            lblInfo.Text = m_sMsgOptiClientRunning;
            lblInfo.ForeColor = OptiClientSchema.MenuItemForeColorEnabled;
            lblInfo.Visible = true;
            ShowEmergencyButton(true);
            tmrConnToOC.Stop();
            m_bConnected = true;
        }
        /// <summary>
        /// Show Information that Call Provider disconnected.
        /// </summary>
        private void ShowReceiverDisconnected()
        {
            // Clears the call state and both flags. The call button stays hidden until
            // PROVIDERPRESENT sets m_bProviderPresent again.
            lblInfo.Text = m_sMsgProviderNotPresent;
            lblInfo.ForeColor = OptiClientSchema.MenuItemForeColorEnabled;
            lblInfo.Visible = true;
            ShowEmergencyButton(false);
            labelCallInfo.Visible = false;
            labelNumber.Visible = false;
            buttonAccept.Visible = false;
            m_bProviderPresent = false;
            m_bConnected = false;
            m_bIncomingCall = false;
        }
        /// <summary>
        /// Show Information that received a Call Provider confidence info.
        /// </summary>
        private void ShowReceiverConnected()
        {
            // Does not show the call button itself. The next movement tick does that now that
            // m_bProviderPresent is true again.
            lblInfo.Text = m_sMsgOptiClientRunning;
            lblInfo.ForeColor = OptiClientSchema.MenuItemForeColorEnabled;
            labelCallInfo.Visible = false;
            labelNumber.Visible = false;
            buttonAccept.Visible = false;
            m_bProviderPresent = true;
        }
        /// <summary>
        /// Stop ScreenSaver Event when click, move or keypress events occurs.
        /// </summary>
        /// <param name="bRestart">Restart a timer to Show again the screenSaver.</param>
        private void StopScreenSaver(bool bRestart)
        {
            // Shows the exit button and moves a visible call button one button height and a border
            // above it, for example 1006 - 5 - 32 = 969. It then centers the panel, shows the
            // cursor and stops the movement.
            buttonExit.Visible = true;
            if(buttonCall.Visible)
            {
                buttonCall.Top = buttonExit.Top - BORDER - buttonCall.Height;
            }
            PanelPosCenter();
            ShowCursor();
            this.tmrPnlMainPosition.Stop();
            // With bRestart, the restart timer brings the movement back after 3 seconds. Without
            // it, the panel stays centered until something else restarts the movement timer.
            if (bRestart)
            {
                this.tmrPnlPositionRestart.Start();
            } // if (bRestart)
            else
            {
                this.tmrPnlPositionRestart.Stop();
            } // if else (bRestart)
            // A pending call brings back its details, with the same stacking as ShowIncomingCall.
            if (m_bIncomingCall)
            {
                labelCallInfo.Visible = true;
                buttonAccept.Visible = true;
                labelNumber.Visible = true;
                buttonAccept.Top = buttonExit.Top - BORDER - buttonAccept.Height;
                labelCallInfo.Top = buttonAccept.Top - BORDER - labelCallInfo.Height;
                labelNumber.Top = labelCallInfo.Top - BORDER - labelNumber.Height;
                buttonClear.Top = buttonAccept.Top;
            }// if (m_bIncomingCall)
            else
            {
                HideInfoIncomingCall();
            }// if else (m_bIncomingCall)
        }
        /// <summary>
        /// Event on MenuItem Click for ByPass number.
        /// </summary>
        private void MenuItemByPassNumber_Click(object sender, System.EventArgs e)
        {
            // Dials the number stored in the chosen menu item's Tag and then exits through
            // buttonExit_Click. The call command is therefore sent before the connection-finish
            // command.
            Siemens.OptiClient.Forms.MenuItem mi = sender as Siemens.OptiClient.Forms.MenuItem;
            if(mi != null)
            {
                if (mi.Tag != null)
                {
                    ByPassNumber bp = mi.Tag as ByPassNumber;
                    if (bp != null)
                    {
                        EmergencyCall(bp.Number);
                        buttonExit_Click(sender, e);
                    }// if (bp != null)
                }// if (mi.Tag != null)
            }// if (mi != null)
        }
        /// <summary>
        /// Event to Call a Number with SpeedCall.
        /// </summary>
        private void buttonCall_Click(object sender, System.EventArgs e)
        {
            // Dials the number in the button's Tag when there is one. The screen saver exits in
            // either case.
            ByPassNumber bp = (buttonCall.Tag as ByPassNumber);
            if (bp != null)
            {
                EmergencyCall(bp.Number);
            }// if (bp != null)
            buttonExit_Click(sender, e);
        }
        /// <summary>
        /// Event to Accept a call.
        /// </summary>
        private void buttonAccept_Click(object sender, System.EventArgs e)
        {
            // send Accept Call
            AnswerCall();
            // Sends the answer command and then exits the screen saver.
            buttonExit_Click(sender, e);
        }
        /// <summary>
        /// Event to Finish the ScreenSaver.
        /// </summary>
        private void buttonExit_Click(object sender, System.EventArgs e)
        {            
            // The form is hidden before the socket work starts. Clearing the field afterward makes
            // later heartbeat ticks fail into their catch. Exceptions are traced, and the
            // application exits in every case.
            this.Hide();
            try
            {
                if (sckOptiClient != null && sckOptiClient.Connected)
                {
                    // send Close command to workplace and OC.
                    SendExitSocketConnection();

                    sckOptiClient.Shutdown(SocketShutdown.Both);
                    sckOptiClient.Disconnect(false);
                    sckOptiClient.Close();
                    sckOptiClient = null;
                }
            }
            catch
            {
                Trace.WriteLine("Failure on Exiting.", Category);
            }
            System.Windows.Forms.Application.Exit();
        }
        /// <summary>
        /// Event Timer to Connect again to OC.
        /// </summary>
        private void tmrConnToOC_Tick(object sender, System.EventArgs e)
        {
            // The first tick comes 1 ms after start. After that the interval is 2000 ms for every
            // later restart. The timer stops itself before connecting, and only
            // tmrPnlMainPosition_Tick starts it again.
            tmrConnToOC.Interval = 2000;
            tmrConnToOC.Stop();
            InitializeSocketToOC("127.0.0.1", "4001");
        }

        /// <summary>
        /// Draws 2-pixel horizontal lines every 2 pixels, starting at y = 1 and alternating the
        /// schema's even and uneven colors. For example, a height of 6 gives lines at y = 1, 3 and
        /// 5 with the even, uneven and even pens.
        /// </summary>
        private Bitmap CreateBackgroundBitmap(int Width, int Height)
        {
            Bitmap bmTmp = new Bitmap(Width, Height);
            Graphics grTmp = Graphics.FromImage(bmTmp);
            using (System.Drawing.Pen pn1 = new System.Drawing.Pen(OptiClientSchema.ColorMainBarBackLinesEven, 2))
            {
                using (System.Drawing.Pen pn2 = new System.Drawing.Pen(OptiClientSchema.ColorMainBarBackLinesUneven, 2))
                {
                    int i = 1, l = 0;

                    while (i <= grTmp.VisibleClipBounds.Height)
                    {
                        System.Drawing.Pen pn;

                        if (l % 2 == 0)
                            pn = pn1;
                        else
                            pn = pn2;
                        grTmp.DrawLine(pn, 0, i, grTmp.VisibleClipBounds.Width, i);
                        i = i + 2;
                        l++;                    
                    }
                }
            }
            return bmTmp;
        }
        #endregion       

        #region Screensaver controls Event.
        /// <summary>
        /// Event on Click on Button Clear, Clear calls.
        /// </summary>
        private void buttonClear_Click(object sender, System.EventArgs e)
        {
            // Sends the clear command. The UI changes when the peer answers with CALLNOTCONN.
            ClearCall();
        }

        private void ScreenSaver_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Return stops the screen saver without a restart and offers to dial the stored
            // number. Escape exits. Any other key stops the screen saver with the restart timer
            // running.
            switch(e.KeyCode)
            {
                case Keys.Return:
                    StopScreenSaver(false);
                    if (m_sCallNumber.Length > 0)
                    {
                        // Dialing needs a live connection and a present provider. The confirmation
                        // dialog defaults to No, and Yes sends the call and exits. When the user
                        // answers No, the restart timer resumes the movement.
                        if (VerifyConnToOC() && m_bProviderPresent == true)
                        {
                            string str = String.Format(l_sMsgboxCallQuestion, m_sCallNumber);
                            if (Siemens.OptiClient.Forms.MessageBox.ShowTopMost(str, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                            {
                                EmergencyCall(m_sCallNumber);
                                buttonExit_Click(sender, new System.EventArgs());
                            } // if (ShowTopMost(str, ...) == DialogResult.Yes)
                            tmrPnlPositionRestart.Start();
                        } // if (VerifyConnToOC() && m_bProviderPresent == true)
                        else
                        {
                            string str = String.Format(l_sMsgboxCallFailed, m_sCallNumber);
                            Siemens.OptiClient.Forms.MessageBox.ShowTopMost(str);
                            // Making the exit button the AcceptButton means the next Return clicks
                            // it and exits, until the movement tick clears AcceptButton again.
                            AcceptButton = buttonExit;
                            tmrPnlPositionRestart.Start();
                        } // if else (VerifyConnToOC() && m_bProviderPresent == true)
                    } // if (m_sCallNumber.Length > 0)
                    else
                    {
                        string str = l_sMsgboxNumberNotConfigured;
                        Siemens.OptiClient.Forms.MessageBox.ShowTopMost(str);
                        tmrPnlPositionRestart.Start();
                    } // if else (m_sCallNumber.Length > 0)
                    break;
                case Keys.Escape:
                    buttonExit_Click(sender, new System.EventArgs());
                    break;
                default:
                    StopScreenSaver(true);
                    break;
            } // switch(e.KeyCode)
        }
        #endregion

        #region On Load and Change Color Scheme.
        private string GetOptiClientPath()
        {
            string sOptiClientPath = "";

            // Open Registry for OC Path.
            try
            {
                // A missing key makes OpenSubKey return null, and the resulting exception is
                // caught and traced. A missing value gives null, which becomes an empty string
                // below.
                Microsoft.Win32.RegistryKey hkSoftware = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Siemens\optiClient");
                sOptiClientPath = (string)hkSoftware.GetValue("optiClientAppPath");
                hkSoftware.Close();
            }
            catch
            {
                System.Diagnostics.Trace.WriteLine("Failure to read the key optiClientAppPath from registry.", Category);
            }

            if (sOptiClientPath == null)
                return "";

            return sOptiClientPath;
        }

        private void LoadColorScheme(string sColorScheme)
        {
            string sOptiClientPath = GetOptiClientPath();
            // An empty path skips loading, so the schema keeps whatever it already holds.
            // Otherwise the path gets a trailing backslash if it lacks one, and then the client
            // subfolder, so "X" becomes "X\client\".
            if (sOptiClientPath.Length > 0)
            {
                if (!sOptiClientPath.EndsWith("\\"))
                    sOptiClientPath += "\\";
                sOptiClientPath += "client\\";
                OptiClientSchema.Load(sOptiClientPath, sColorScheme);
            } // if (sOptiClientPath.Length > 0)
        }

        private void OptiClientSchema_Changed(EventArgs e)
        {
            // Rebuilds the striped background at the panel's current size with the schema's
            // current colors.
            pnlMain.BackgroundImage = CreateBackgroundBitmap(pnlMain.Width, pnlMain.Height);
        }
        #endregion

        #region Hide/Show Taskbar, Internal events, Popup.

        /// <summary>
        /// OnLoad - Overrides OnLoad.
        /// </summary>
        /// <param name="e"></param>
        /// <seealso cref="System.Windows.Forms.Form.OnLoad"/>
        protected override void OnLoad(EventArgs e)
        {
            // The taskbar is hidden before base.OnLoad raises Load, which runs ScreenSaver_Load.
            int hwnd = FindWindow("Shell_TrayWnd", "");
            ShowWindow(hwnd, SW_HIDE);
            base.OnLoad(e);
        }

        private void ButtonCall_Popup(object sender, EventArgs e)
        {
            // Keeps the restart timer from resuming the panel movement while the popup is open.
            m_bShowContextMenu = true;
        }

        private void ScreenSaverControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            m_bShowContextMenu = false;
        }
        #endregion

        /// <summary>
        /// Runs on a thread-pool thread every 1.5 seconds. Any failure, including a null socket
        /// before the first connect or after exit, is ignored.
        /// </summary>
        private void Timer_Elapsed(object sender, EventArgs e)
        {
            try
            {
                if (sckOptiClient.Connected)
                {
                    byte[] byData;
                    string strMsg = "\x0BOCSS:HEARTBEAT\x0A";
                    byData = ASCII.GetBytes(strMsg);
                    sckOptiClient.Send(byData, 0, byData.Length, SocketFlags.None);
                }
            }
            catch
            { }
        }
    }
}
