/*
 * Builds one notification toast and then specializes it for one kind of event. The
 * NotificationPanel constructor fills the designer labels, image and timestamp from the panel's
 * data. One of the Add… methods then adds the controls for that kind: answer/close commands, a
 * contact dial panel, a link to an external view, accept/decline links, a chat message preview, or
 * a missed-call panel. Each Add… method stores the state its click handlers need in the fields.
 * Those handlers run the chosen action and remove this toast from NotificationManager by
 * m_notificationKey, usually closing the notification dialog as well.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Siemens.Platform;
using Siemens.Runtime;
using System.Diagnostics;
using System.Management;

using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Audio;
using Siemens.OptiClient.UserDeviceService;
using Siemens.OptiClient.DeviceService;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.ConferenceService;
using System.Drawing;
using Siemens.OptiClient.TellMeWhenService;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.Common.Commands;

using Siemens.Diagnostics;
using Siemens.Collections;
using System.Drawing.Imaging;
using Siemens.Windows.Forms;
using UserControl = System.Windows.Forms.UserControl;
using String = System.String;
using Path = System.IO.Path;

namespace Siemens.OptiClient.PhoneControls
{
    public partial class NewNotification : UserControl
    {
        /// <summary>
        /// Source of the toast's text, image and layout positions; only the panel-taking
        /// constructor sets it, and AddMissedCallNotificationPanel reads it again.
        /// </summary>
        NotificationPanel m_notificationPanel;
        /// <summary>
        /// Key under which NotificationManager knows this toast; every close or action handler
        /// passes it to UnregisterToast or UnregisterAllMissedToast.
        /// </summary>
        string m_notificationKey;
        /// <summary>
        /// Set by AddCommandPanel; CallCommandsPanel_CommandClick reads its AppName to decide
        /// whether the Answer command is invoked.
        /// </summary>
        SmartWebCollaboration m_collabData;
        /// <summary>
        /// Set by AddTeamInvitationNotificationPanel so accept_Click and decline_Click can report
        /// the TeamId.
        /// </summary>
        UCTeamMemberInvitation m_teamMemberInvitation;
        /// <summary>
        /// Created only in AddTeamInvitationNotificationPanel; accept_Click and decline_Click read
        /// its Checked state, so they depend on that method having run first.
        /// </summary>
        private Checkbox checkboxTakeMyCalls;
        /// <summary>
        /// Identifier handed to the messenger view when a chat toast is clicked; set by
        /// AddChatNotificationPanel.
        /// </summary>
        string m_Id;
        /// <summary>
        /// Tab name passed to CreateExternalCallControl; set by AddNotificationPanelWithLink.
        /// </summary>
        string m_tab;
        /// <summary>
        /// Chat message preview created by AddChatNotificationPanel; it holds a copy of
        /// labelText2's text.
        /// </summary>
        private HtmlLabel simplelabelMessage;

        /// <summary>
        /// Localized labels, with English fallbacks, that GetContactNumber shows in place of a
        /// directory contact's number when the number matches one of the contact's typed numbers.
        /// </summary>
        private static readonly string l_sPhoneBusiness = Lng.GetString("NewNotification", "labelText2.TextBusiness", "Work");
        private static readonly string l_sPhoneHome = Lng.GetString("NewNotification", "labelText2.TextHome", "Home");
        private static readonly string l_sPhoneMobile = Lng.GetString("NewNotification", "labelText2.TextMobile", "Mobile");
        private static readonly string l_sPhoneVideo = Lng.GetString("NewNotification", "labelText2.TextVideo", "Video Phone");

        /// <summary>
        /// Builds only the designer layout; m_notificationPanel and m_notificationKey stay null, so
        /// AddMissedCallNotificationPanel and the close handlers need the other constructor.
        /// </summary>
        public NewNotification()
        {
            InitializeComponent();
        }

        public NewNotification(NotificationPanel notificationPanel)
        {
            Trace.WriteLine("NewNotification - NewNotification - Enter");
            // The panel and its key are captured before InitializeComponent, so the key is set
            // before any handler the designer wires can run.
            m_notificationPanel = notificationPanel;
            m_notificationKey = notificationPanel.NotificationKey;
            InitializeComponent();
            labelTitle.Text = m_notificationPanel.Title;
            labelTitle.Location = m_notificationPanel.TitleLocation;

            // Without a caller image, the designer's default picture and white square stay. A
            // supplied image is stretched and clipped to an oval on a transparent background
            // instead.
            if (m_notificationPanel.Image == null)
            {
                pictureBoxImage.Image = global::Siemens.OptiClient.PhoneControls.Properties.Resources.ExtendedView;
            }
            else
            {
                pictureBoxImage.SizeMode = PictureBoxSizeMode.StretchImage;
                pictureBoxImage.BackColor = Color.Transparent;
                pictureBoxImage.Image = Utils.getInstance().OvalImage(m_notificationPanel.Image);
            }

            // SIP addresses are reduced to the part between the first and second colon, minus its
            // last character. For example, "<sip:user@host>" splits into "<sip" and "user@host>",
            // and the label shows "user@host". Text after a further colon is ignored.
            if (m_notificationPanel.Text1.Contains("sip:"))
            {
                Siemens.Diagnostics.Trace.WriteLine("It is a SIP URI address - " + m_notificationPanel.Text1, "NOTIF");

                string[] words = m_notificationPanel.Text1.Split(':');
                labelText1.Text = words[1].Substring(0, words[1].Length - 1);
                Siemens.Diagnostics.Trace.WriteLine("It is a SIP URI address - Parse it: - " + labelText1.Text, "NOTIF");
            }
            else
            {
                labelText1.Text = m_notificationPanel.Text1;
            }

            pictureBoxImage.Location = m_notificationPanel.ImageLocation;
            pictureBoxImage.Size = m_notificationPanel.ImageSize;
            labelText1.Location = m_notificationPanel.Text1Location;
            labelText2.Text = m_notificationPanel.Text2;
            labelText2.Location = m_notificationPanel.Text2Location;
            // The timestamp string is parsed with the current culture. A string that does not
            // parse throws out of the constructor. The same value is then formatted as
            // culture-specific short date and short time, joined by a space.
            labelDateTime.Text = GetLocalizedDate(DateTime.Parse(m_notificationPanel.DateTime)) + " " + GetLocalizedTime(DateTime.Parse(m_notificationPanel.DateTime));
            Trace.WriteLine("NewNotification - NewNotification - Leave");
        }

        /// <summary>
        /// Formats with the standard "t" pattern, the current culture's short time.
        /// </summary>
        private string GetLocalizedTime(DateTime now)
        {
            return now.ToString("t");
        }

        /// <summary>
        /// Formats with the standard "d" pattern, the current culture's short date.
        /// </summary>
        private string GetLocalizedDate(DateTime now)
        {
            return now.ToString("d");
        }

        /// <summary>
        /// Every child control forwards its hover here, so the close button appears wherever the
        /// pointer rests on the toast. The screen-rectangle test confirms the pointer is really
        /// inside this control.
        /// </summary>
        private void NewNotification_MouseHover(object sender, EventArgs e)
        {
            if (this.RectangleToScreen(this.DisplayRectangle).Contains(Cursor.Position))
            {
                if (!pictureBoxClose.Visible)
                {
                    pictureBoxClose.Visible = true;
                    pictureBoxClose.Cursor = Cursors.Hand;
                }
            }
        }

        private void NewNotification_MouseLeave(object sender, EventArgs e)
        {
            // MouseLeave also fires when the pointer moves from the toast onto one of its
            // children. The close button is hidden only when the pointer has actually left the
            // toast's own rectangle, so moving between children keeps it visible.
            if (!this.RectangleToScreen(this.DisplayRectangle).Contains(Cursor.Position))
            {
                if (pictureBoxClose.Visible)
                {
                    pictureBoxClose.Visible = false;
                    pictureBoxClose.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Removes only this toast's registration. Unlike the action handlers, it does not call
        /// NotificationManager.Close.
        /// </summary>
        private void pictureBoxClose_Click(object sender, EventArgs e)
        {
            Trace.WriteLine("NewNotification - pictureBoxClose_Click - Enter");
            NotificationManager.UnregisterToast(m_notificationKey);
            Trace.WriteLine("NewNotification - pictureBoxClose_Click - Leave");
        }

        /// <summary>
        /// Stores the collaboration data, then adds an Answer/Close command strip at (80, 73)
        /// inside panelToast. The strip hides disabled commands and forwards its clicks to
        /// CallCommandsPanel_CommandClick.
        /// </summary>
        internal void AddCommandPanel(SmartWebCollaboration smartWebCollaboration)
        {
            Trace.WriteLine("NewNotification - AddCommandPanel - Enter");
            this.m_collabData = smartWebCollaboration;
            CommandPanel commandPanel = new CommandPanel();
            commandPanel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            commandPanel.BackColor = Color.Transparent;
            commandPanel.ButtonImageLayout = ImageLayout.None;
            commandPanel.ButtonSize = new System.Drawing.Size(31, 31);
            // Starts with no manager and no commands; both are assigned only after the layout
            // properties are set.
            commandPanel.CommandManager = null;
            commandPanel.DisplayedCommands = new string[0];
            commandPanel.HideDisabledCommands = true;
            commandPanel.ImagePrefix = null;
            commandPanel.LeftJustified = false;
            commandPanel.Location = new System.Drawing.Point(80, 73);
            commandPanel.Name = "m_commandpanel";
            commandPanel.RightJustified = true;
            commandPanel.Size = new System.Drawing.Size(64, 31);
            commandPanel.MouseLeave += new System.EventHandler(this.NewNotification_MouseLeave);
            commandPanel.MouseHover += new System.EventHandler(this.NewNotification_MouseHover);
            commandPanel.BringToFront();
            // Only these two predefined commands are shown, and they are resolved through the
            // collaboration's own CommandManager.
            commandPanel.DisplayedCommands = new string[] { SmartWebCollaborationCommand.Predefined.Answer.ToString(), SmartWebCollaborationCommand.Predefined.Close.ToString() };
            commandPanel.CommandManager = m_collabData.CommandManager;
            commandPanel.CommandClick += CallCommandsPanel_CommandClick;
            this.panelToast.Controls.Add(commandPanel);
            Trace.WriteLine("NewNotification - AddCommandPanel - Leave");
        }

        /// <summary>
        /// Runs on the UI thread. If raised elsewhere, the handler calls itself synchronously
        /// through Invoke, and that second pass does the work. Setting e.Handled makes any further
        /// handler for the same event skip the action.
        /// </summary>
        private void CallCommandsPanel_CommandClick(object sender, CommandEventArgs e)
        {
            Trace.WriteLine("NewNotification - CallCommandsPanel_CommandClick - Command" + e.Command.Id + " - Enter");
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<CommandEventArgs>(CallCommandsPanel_CommandClick), new object[] { sender, e });
            }
            else
            {
                if (!e.Handled)
                {
                    e.Handled = true;
                    // Answer is invoked only when the collaboration application is not already
                    // running in this user's session. Either way the toast is unregistered and the
                    // dialog closed.
                    if (String.Compare(e.Command.Id, SmartWebCollaborationCommand.Predefined.Answer.ToString()) == 0)
                    {
                        if (!isProcessRunning(m_collabData.AppName))
                        {
                            e.Command.Invoke();
                            NotificationManager.UnregisterToast(m_notificationKey);
                            NotificationManager.Close();
                        }
                        else
                        {
                            NotificationManager.UnregisterToast(m_notificationKey);
                            NotificationManager.Close();
                        }
                    }
                    else
                    {
                        // Any other command, such as Close, is always invoked and the toast
                        // unregistered. The dialog closes only when
                        // CloseNotificationDialogWithZeroWebCollab returns true.
                        e.Command.Invoke();
                        NotificationManager.UnregisterToast(m_notificationKey);

                        if (NotificationManager.CloseNotificationDialogWithZeroWebCollab())
                        {
                            NotificationManager.Close();
                        }
                    }
                }
                // Reached only on the UI-thread pass, so a marshalled click logs Enter twice and
                // Leave once.
                Trace.WriteLine("NewNotification - CallCommandsPanel_CommandClick - Command" + e.Command.Id + " - Leave");
            }
        }

        // detects whether the program is running in the same user's session
        private bool isProcessRunning(string processName)
        {
            // Tries two checks and returns true on the first hit. Any exception from the process
            // or WMI queries leaves the result false.
            bool flagIsProcessRunning = false;
            Process[] processByExec, processInExecUserSession;
            try
            {
                int execUserSessionId = Process.GetCurrentProcess().SessionId; // collab exec user's session id
                // First check: processes whose name equals the given executable name, without
                // directory or extension, that run in the caller's session.
                processByExec = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(processName)); // get by executable name
                processInExecUserSession = processByExec.Where(c => c.SessionId == execUserSessionId).ToArray(); // get by executable running in the same session of the user
                if (processInExecUserSession.Length != 0)
                {
                    flagIsProcessRunning = true;
                }
                else
                {
                    // Second check: the text after "_i_" in the file name is used as an
                    // identifier. For "collab_i_42.exe", the name is "collab_i_42", IndexOf gives
                    // 6, sessionStart is 9 and the identifier is "42". Without "_i_", IndexOf
                    // returns -1 and sessionStart is 2, which fails the test, so the whole name is
                    // kept. A name ending in "_i_" also keeps the whole name.
                    string fastClientSessionId = Path.GetFileNameWithoutExtension(processName);
                    int sessionStart = fastClientSessionId.IndexOf("_i_") + 3;
                    if (sessionStart >= 3 && sessionStart < fastClientSessionId.Length)
                    {
                        fastClientSessionId = fastClientSessionId.Substring(sessionStart, fastClientSessionId.Length - sessionStart); // get only session id info
                    }

                    processByExec = Process.GetProcessesByName("fastclient");
                    // A process with the fixed name counts only if it runs in the same session and
                    // its command line contains that identifier. Each candidate costs one WMI
                    // query.
                    processInExecUserSession = processByExec.Where(c => c.SessionId == execUserSessionId && GetCommandLine(c).Contains(fastClientSessionId)).ToArray(); // get by executable running in the same session of the user
                    if (processInExecUserSession.Length != 0)
                    {
                        flagIsProcessRunning = true;
                    }
                }
            }
            catch (Exception)
            {
                // the process is treated as not running
            }
            return flagIsProcessRunning;
        }

        /// <summary>
        /// Reads the process command line through a WMI Win32_Process query by process id. Several
        /// results are joined with single spaces. A null CommandLine adds nothing, and no match
        /// yields an empty string.
        /// </summary>
        private static string GetCommandLine(Process process)
        {
            string commandLine = "";
            using (ManagementObjectSearcher commandLineSearcher = new ManagementObjectSearcher(
                "SELECT CommandLine FROM Win32_Process WHERE ProcessId = " + process.Id))
            {
                foreach (var @object in commandLineSearcher.Get())
                {
                    if (commandLine.Length > 0)
                        commandLine += " ";
                    commandLine += @object["CommandLine"];
                }
            }
            return commandLine;
        }

        /// <summary>
        /// Turns the toast into a dial panel for the tell-me-when contact. The panel replaces
        /// labelText2, and labelText1 grows to 36 pixels high to use that space.
        /// </summary>
        internal void AddTellMeWhenPanel(TellMeWhenInfo tellMeWhenInfo)
        {
            Trace.WriteLine("NewNotification - AddTellMeWhenPanel - Enter");

            CommAddrPanelTMWToast commAddrsPanel = new CommAddrPanelTMWToast();
            labelText1.Size = new System.Drawing.Size(200, 36);
            labelText2.Visible = false;

            commAddrsPanel.ButtonBackgroundType = ButtonBackgroundTypes.Rounded;
            // Contact is cleared before the layout settings and assigned only at the end, after
            // the hover handlers are attached.
            commAddrsPanel.Contact = null;
            commAddrsPanel.Location = new Point(80, 73);
            commAddrsPanel.MinimumSize = new System.Drawing.Size(64, 31);
            commAddrsPanel.Name = "commAddrPanelTMW";
            commAddrsPanel.Size = new System.Drawing.Size(64, 31);
            commAddrsPanel.Cursor = Cursors.Hand;
            commAddrsPanel.MouseLeave += new System.EventHandler(NewNotification_MouseLeave);
            commAddrsPanel.MouseHover += new System.EventHandler(NewNotification_MouseHover);

            commAddrsPanel.Contact = tellMeWhenInfo.ContactInfo;
            commAddrsPanel.ClickEvent += commAddrPanelTMW_ClickEvent;
            this.panelToast.Controls.Add(commAddrsPanel);

            Trace.WriteLine("NewNotification - AddTellMeWhenPanel - Leave");
        }

        /// <summary>
        /// Shared by the tell-me-when and missed-call panels: any click on the contact panel
        /// unregisters this toast and closes the dialog.
        /// </summary>
        private void commAddrPanelTMW_ClickEvent(object sender, EventArgs e)
        {
            Trace.WriteLine("NewNotification - commAddrPanelTMW_ClickEvent - Enter");
            NotificationManager.UnregisterToast(m_notificationKey);
            NotificationManager.Close();
            Trace.WriteLine("NewNotification - commAddrPanelTMW_ClickEvent - Leave");
        }

        /// <summary>
        /// Restyles labelText1 into a clickable link at (77, 48) with the given text, and remembers
        /// the tab it opens. Each call adds one more Click subscription.
        /// </summary>
        internal void AddNotificationPanelWithLink(string tab, string text1)
        {
            Trace.WriteLine("NewNotification - AddNotificationPanelWithLink - Enter");
            m_tab = tab;

            labelText1.Cursor = Cursors.Hand;
            labelText1.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelText1.ForeColor = System.Drawing.Color.White;
            labelText1.Location = new System.Drawing.Point(77, 48);
            labelText1.Name = "extendedViewLink";
            labelText1.Size = new System.Drawing.Size(200, 30);
            labelText1.TabIndex = 0;
            labelText1.Text = text1;
            labelText1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            labelText1.Click += new EventHandler(extendedViewLink_Click);

            Trace.WriteLine("NewNotification - AddNotificationPanelWithLink - Leave");
        }

        /// <summary>
        /// The external call control opens only if the view manager service is available.
        /// Unregistering all missed-call toasts for the key and closing the dialog happen either
        /// way.
        /// </summary>
        private void extendedViewLink_Click(object sender, EventArgs e)
        {
            Trace.WriteLine("NewNotification - extendedViewLink_Click - Enter");
            IViewManager viewMgr = Siemens.Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(IViewManager)) as IViewManager;
            if (viewMgr != null)
            {
                viewMgr.CreateExternalCallControl(m_tab);
            }
            NotificationManager.UnregisterAllMissedToast(m_notificationKey);
            NotificationManager.Close();
            Trace.WriteLine("NewNotification - extendedViewLink_Click - Leave");
        }

        /// <summary>
        /// Adds accept and decline links at the caller's positions, a checkbox at (13, 75), and
        /// moves labelText2 beside it as the checkbox caption. labelText2 keeps the text set by the
        /// constructor and is already inside panelToast, so only the three new controls are added.
        /// </summary>
        internal void AddTeamInvitationNotificationPanel(string acceptText, System.Drawing.Point AcceptPoint, string declineText, System.Drawing.Point declinePoint, string checkbox, System.Drawing.Point checkboxPoint, UCTeamMemberInvitation teamMemberInvitation)
        {
            Trace.WriteLine("NewNotification - AddTeamInvitationNotificationPanel - Enter");
            m_teamMemberInvitation = teamMemberInvitation;

            Siemens.OptiClient.Forms.Label acceptLink = new Siemens.OptiClient.Forms.Label();
            Siemens.OptiClient.Forms.Label declineLink = new Siemens.OptiClient.Forms.Label();
            checkboxTakeMyCalls = new Siemens.OptiClient.Forms.Checkbox();

            labelText1.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F, FontStyle.Bold);
            labelText1.ForeColor = System.Drawing.Color.White;
            labelText1.Location = new System.Drawing.Point(77, 35);
            labelText1.Name = "labelText1";
            labelText1.Size = new System.Drawing.Size(200, 39);
            labelText1.TabIndex = 9;
            labelText1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            //
            // linklabelAccept
            //
            acceptLink.AutoSize = true;
            acceptLink.Cursor = Cursors.Hand;
            acceptLink.Font = new System.Drawing.Font("Segoe UI", 9F, FontStyle.Bold | FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            acceptLink.ForeColor = System.Drawing.Color.White;
            acceptLink.Location = AcceptPoint;
            acceptLink.Name = "accept";
            acceptLink.Size = new System.Drawing.Size(46, 15);
            acceptLink.TabIndex = 10;
            //localization resources
            acceptLink.Text = acceptText;
            acceptLink.Click += new System.EventHandler(this.accept_Click);
            // 
            // linkLabelDecline
            // 
            declineLink.AutoSize = true;
            declineLink.Cursor = Cursors.Hand;
            declineLink.Font = new System.Drawing.Font("Segoe UI", 9F, FontStyle.Bold | FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            declineLink.ForeColor = System.Drawing.Color.White;
            declineLink.Location = declinePoint;
            declineLink.Name = "decline";
            declineLink.Size = new System.Drawing.Size(49, 15);
            declineLink.TabIndex = 11;
            // localization resource
            declineLink.Text = declineText;
            declineLink.Click += new System.EventHandler(this.decline_Click);
            // 
            // checkboxTakeMyCalls
            //
            checkboxTakeMyCalls.BackColor = System.Drawing.Color.White;
            checkboxTakeMyCalls.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            checkboxTakeMyCalls.ForeColor = System.Drawing.Color.White;
            checkboxTakeMyCalls.Location = new System.Drawing.Point(13, 75);
            checkboxTakeMyCalls.Name = "checkboxTakeMyCalls";
            checkboxTakeMyCalls.Size = new System.Drawing.Size(13, 13);
            checkboxTakeMyCalls.Text = "";
            checkboxTakeMyCalls.TabIndex = 12;
            checkboxTakeMyCalls.UseVisualStyleBackColor = false;
            // 
            // labelTakeMyCalls
            //
            labelText2.AutoSize = true;
            labelText2.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelText2.ForeColor = System.Drawing.Color.DarkGray;
            labelText2.Location = new System.Drawing.Point(26, 75);
            labelText2.Name = "labelTakeMyCalls";
            labelText2.Size = new System.Drawing.Size(135, 15);
            labelText2.TabIndex = 13;

            panelToast.Controls.Add(acceptLink);
            panelToast.Controls.Add(declineLink);
            panelToast.Controls.Add(checkboxTakeMyCalls);
            Trace.WriteLine("NewNotification - AddTeamInvitationNotificationPanel - Leave");
        }

        /// <summary>
        /// Reports acceptance for the stored team together with the checkbox state, then
        /// unregisters this toast and closes the dialog.
        /// </summary>
        private void accept_Click(object sender, EventArgs e)
        {
            Trace.WriteLine("NewNotification - accept_Click - Enter");
            // true for accept
            ContactManager.TeamMemberInvitationAccepted(m_teamMemberInvitation.TeamId, true, checkboxTakeMyCalls.Checked);
            NotificationManager.UnregisterToast(m_notificationKey);
            NotificationManager.Close();
            Trace.WriteLine("NewNotification - accept_Click - Leave");
        }

        /// <summary>
        /// Same as accept_Click but reports a decline; the checkbox state is still passed.
        /// </summary>
        private void decline_Click(object sender, EventArgs e)
        {
            Trace.WriteLine("NewNotification - decline_Click - Enter");
            // false for decline
            ContactManager.TeamMemberInvitationAccepted(m_teamMemberInvitation.TeamId, false, checkboxTakeMyCalls.Checked);
            NotificationManager.UnregisterToast(m_notificationKey);
            NotificationManager.Close();
            Trace.WriteLine("NewNotification - decline_Click - Leave");
        }

        /// <summary>
        /// Hides labelText2 and shows the company/department text in labelForChat. labelText2's
        /// text is copied into an HtmlLabel message preview. labelForChat, the preview, the picture
        /// and labelText1 all open the chat through labelText1_Click.
        /// </summary>
        internal void AddChatNotificationPanel(string link, string Id, string companyDepartment)
        {
            Trace.WriteLine("NewNotification - AddChatNotificationPanel - Enter");
            this.m_Id = Id;
            labelText2.Visible = false;
            labelForChat.Visible = true;
            labelForChat.Cursor = Cursors.Hand;
            labelForChat.Location = new System.Drawing.Point(76, 45);
            labelForChat.Text = companyDepartment;
            labelForChat.Click += new EventHandler(labelText1_Click);

            simplelabelMessage = new Siemens.OptiClient.PhoneControls.HtmlLabel();
            simplelabelMessage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(43)))), ((int)(((byte)(33)))));
            simplelabelMessage.Cursor = System.Windows.Forms.Cursors.Hand;
            simplelabelMessage.Font = new System.Drawing.Font("Segoe UI Emoji", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            simplelabelMessage.Location = new System.Drawing.Point(80, 65);
            simplelabelMessage.Margin = new System.Windows.Forms.Padding(0);
            simplelabelMessage.Name = "simplelabelMessage";
            simplelabelMessage.Size = new System.Drawing.Size(194, 40);
            simplelabelMessage.Text = labelText2.Text;

            simplelabelMessage.Click += new EventHandler(labelText1_Click);
            simplelabelMessage.MouseLeave += new System.EventHandler(this.NewNotification_MouseLeave);
            simplelabelMessage.MouseHover += new System.EventHandler(this.NewNotification_MouseHover);
            panelToast.Controls.Add(simplelabelMessage);

            pictureBoxImage.Click += new EventHandler(labelText1_Click);
            labelText1.Click += new EventHandler(labelText1_Click);

            pictureBoxImage.Cursor = Cursors.Hand;
            labelText1.Cursor = Cursors.Hand;

            Trace.WriteLine("NewNotification - AddChatNotificationPanel - Leave");
        }

        /// <summary>
        /// The toast is unregistered and the dialog closed before the messenger view is shown with
        /// the stored m_Id.
        /// </summary>
        private void labelText1_Click(object sender, EventArgs e)
        {
            Trace.WriteLine("NewNotification - labelText1_Click - Enter");
            NotificationManager.UnregisterToast(m_notificationKey);
            NotificationManager.Close();
            IViewManager viewMgr = Siemens.Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(IViewManager)) as IViewManager;
            viewMgr.ShowView("Siemens.OptiClient.TabbedMessenger", m_Id);
            Trace.WriteLine("NewNotification - labelText1_Click - Leave");
        }
        /// <summary>
        /// Used by ChangePictureboxRedirectMediaTypeVisibility to queue itself onto the UI thread.
        /// </summary>
        private delegate void ChangePictureboxRedirectMediaTypeVisibilityDelegate();
        /// <summary>
        /// Builds a dial panel for the missed caller. contact must be non-null because its Image,
        /// Address and CommAddrs are read directly. The method reads m_notificationPanel, so it
        /// needs the panel-taking constructor.
        /// </summary>
        internal void AddMissedCallNotificationPanel(Contact contact, string redirectMediaType)
        {
            Trace.WriteLine("NewNotification - AddMissedCallNotificationPanel - Enter");

            CommAddrPanelTMWToast commAddrsPanel = new CommAddrPanelTMWToast();
            commAddrsPanel.ButtonBackgroundType = ButtonBackgroundTypes.Rounded;
            commAddrsPanel.Contact = null;
            commAddrsPanel.Location = new Point(80, 76);
            commAddrsPanel.MinimumSize = new System.Drawing.Size(64, 31);
            commAddrsPanel.Name = "commAddrPanelTMW";
            commAddrsPanel.Size = new System.Drawing.Size(64, 31);
            commAddrsPanel.Cursor = Cursors.Hand;
            commAddrsPanel.MouseLeave += new System.EventHandler(NewNotification_MouseLeave);
            commAddrsPanel.MouseHover += new System.EventHandler(NewNotification_MouseHover);

            commAddrsPanel.ClickEvent += commAddrPanelTMW_ClickEvent;

            pictureBoxImage.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxImage.BackColor = Color.Transparent;
            // The caller's photo, or the default user picture, is clipped to an oval and stretched
            // to the picture box.
            if (contact.Image != null)
            {
                pictureBoxImage.Image = Utils.getInstance().OvalImage(contact.Image);
            }
            else
            {
                pictureBoxImage.Image = Utils.getInstance().OvalImage(global::Siemens.OptiClient.PhoneControls.Properties.Resources.userdefault);
            }

            // to show company and department instead of phone number
            string companyDepartment = GetCompanyDepartment(contact);
            // Company/department wins over the number. If neither is set, GetContactNumber
            // supplies a number-type label or the raw address.
            if(!string.IsNullOrEmpty(companyDepartment))
            {
                labelText2.Text = companyDepartment;
            }
            else
            {
                labelText2.Text = GetContactNumber(contact); //label2 is used to show the phone number
            }
            // The second line is placed 3 pixels lower than the position the panel gave in the
            // constructor.
            labelText2.Location = new System.Drawing.Point(m_notificationPanel.Text2Location.X, m_notificationPanel.Text2Location.Y + 3);
            commAddrsPanel.NumberToDial = contact.Address;
            commAddrsPanel.Contact = contact;
            // With at most one communication address, the panel's menu icon is hidden because
            // there is nothing to choose from.
            if (!(contact.CommAddrs.Length > 1)) // i.e only 1 address so hide the context menu icon
            {
                commAddrsPanel.HamburgerMenuVisibility(false);
            }

            //show voice mail icon in notifications
            if (!string.IsNullOrEmpty(redirectMediaType))
            {
                // Only the exact, case-sensitive value "VM" shows the voicemail icon; any other
                // non-empty value leaves it hidden.
                if (redirectMediaType == "VM")
                {
                    ChangePictureboxRedirectMediaTypeVisibility();
                }
            }

            this.panelToast.Controls.Add(commAddrsPanel);
            Trace.WriteLine("NewNotification - AddMissedCallNotificationPanel - Leave");

        }

        /// <summary>
        /// Off the UI thread, the update is queued with BeginInvoke and the caller returns at once.
        /// On the UI thread, the icon is shown and shifted from the designer's x of 74 to 78.
        /// </summary>
        private void ChangePictureboxRedirectMediaTypeVisibility()
        {
            Trace.WriteLine("NewNotification - ChangePictureboxRedirectMediaTypeVisibility - Enter");
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ChangePictureboxRedirectMediaTypeVisibilityDelegate(ChangePictureboxRedirectMediaTypeVisibility));
            }
            else
            {
                pictureboxRedirectMediaType.Visible = true;
                pictureboxRedirectMediaType.Location = new Point(78, 61);
                Trace.WriteLine("NewNotification - ChangePictureboxRedirectMediaTypeVisibility - Leave");
            }
        }

        /// <summary>
        /// Returns "Department, Company" when both are set, for example "D, C". Otherwise it
        /// returns whichever one is set, or an empty string when neither is set or contact is null.
        /// </summary>
        private string GetCompanyDepartment(Contact contact)
        {
            if(contact != null)
            {
                if(!string.IsNullOrEmpty(contact.Company) && !string.IsNullOrEmpty(contact.Department))
                {
                    return contact.Department + ", " + contact.Company;
                }
                else if(!string.IsNullOrEmpty(contact.Company))
                {
                    return contact.Company;
                }
                else if (!string.IsNullOrEmpty(contact.Department))
                {
                    return contact.Department;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// For a directory contact, one with an ExternalId, the address is checked against the
        /// Business, Mobile, Home and Video numbers in that order. The first match returns its
        /// localized label, so a number stored as both business and mobile shows "Work". Without a
        /// match, or without an ExternalId, the raw address is returned. An empty address or null
        /// contact gives an empty string.
        /// </summary>
        private string GetContactNumber(Contact contact)
        {
            if(contact != null)
            {
                if (!string.IsNullOrEmpty(contact.Address))
                {
                    if (!string.IsNullOrEmpty(contact.ExternalId)) //only if this is a phone directory contact.
                    {
                        Participant externalId = new Participant(contact);//no need to check if it is a phone number or not, as contact id is always a phonenumber or ucid and not an email address or imadress, etc.
                        if (CompareNumbers(externalId.Business, contact.Address))
                        {
                            return l_sPhoneBusiness;
                        }
                        else if (CompareNumbers(externalId.Mobile, contact.Address))
                        {
                            return l_sPhoneMobile;
                        }
                        else if (CompareNumbers(externalId.Home, contact.Address))
                        {
                            return l_sPhoneHome;
                        }
                        else if (CompareNumbers(externalId.Video, contact.Address))
                        {
                            return l_sPhoneVideo;
                        }
                    }
                    return contact.Address;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Treats two numbers as equal when their trailing characters agree over the shorter
        /// length. For example, "+4989123" and "89123" compare their last 5 characters and match.
        /// An empty argument gives false. Both arguments must be non-null because their Length is
        /// read.
        /// </summary>
        private bool CompareNumbers(string numberA, string numberB)
        {
            int nrOfCharsToCompare = Math.Min(numberA.Length, numberB.Length);
            if (nrOfCharsToCompare > 0) // an empty string would suffice as a valid comparison, so we add an extra requirement
            {
                if (numberA.Substring(numberA.Length - nrOfCharsToCompare) == numberB.Substring(numberB.Length - nrOfCharsToCompare))
                {
                    return true;
                }
            }
            return false;
        }

        private bool ShowlHamburgerMenu(Contact contact)
        {

            List<CommAddr> commAddrList = new List<CommAddr>();
            commAddrList = contact.CommAddrs.ToList<CommAddr>();

            foreach (CommAddr commAddr in commAddrList)
            {
                if (commAddr.Descr == "Email"  || commAddr.Descr == "ImAddress")
                {
                    return true;
                }

            }

            return false;
        }
    }
}
