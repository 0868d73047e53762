/*
 * Shows the missed notifications held by NotificationManager as a scrollable list in a dialog
 * sized to the primary screen's working area, and slides the dialog out to the right when it
 * closes. The constructor sizes the dialog and builds the list once. UpdateInterface, which can be
 * called from any thread, rebuilds the list, or closes the dialog when nothing is left. Closing
 * happens on the close button, on Clear All, when the window is deactivated with the cursor
 * outside it, or when the list empties. SetInitialLocation and the Paint handler share _location
 * and _isShowedonScreen so the chosen position is applied once the dialog is on screen.
 */
using Siemens.Diagnostics;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.PhoneControls.Notifications;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Label = System.Windows.Forms.Label;
using Panel = System.Windows.Forms.Panel;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>
    /// Holds all the incoming notifications from the ui so the user can view them by clicking at the "notifications" button.
    /// </summary>
    public class NotificationDialog : Siemens.OptiClient.Forms.NotificationDialog
    {
        /// <summary>
        /// Resource topic for both localized strings below; they are read once, when the type is
        /// initialized.
        /// </summary>
        private static readonly string lng_topic = "NOTDI";

        private static readonly string l_sClearAll = Siemens.Runtime.Lng.GetString(lng_topic, "ClearAll.Text", "Clear All");
        private static readonly string l_sNotifications = Siemens.Runtime.Lng.GetString(lng_topic, "Notifications.Text", "Notifications");

        public delegate void UpdateInterfaceDelegate();

        #region Members
        
        /// <summary>
        /// The result of IsOs for this value is stored in m_bWindowsServer and decides whether the
        /// constructor starts the dialog fully transparent.
        /// </summary>
        private const Int32 OS_ANYSERVER = 29;
        [DllImport("shlwapi.dll", SetLastError = true, EntryPoint = "#437")]
        static extern bool IsOs(int os);

        private Label clearAllLabel;
        private PictureBox pictureBoxClose;
        private Panel panelNotifications;
        private Siemens.Windows.Forms.Label notificationsLabel;

        private bool m_bWindowsServer = false;

        #endregion

        /// <summary>
        /// Cleared by SetInitialLocation and set by the Paint handler once the stored _location has
        /// been applied.
        /// </summary>
        private bool _isShowedonScreen = false;
        /// <summary>
        /// Position last requested through SetInitialLocation, after it was clamped to the screen's
        /// working area.
        /// </summary>
        private Point _location = new Point();
        private System.ComponentModel.IContainer components = null;

        #region |  Construction & Destruction  |

        public NotificationDialog()
        {
            Trace.WriteLine("NotificationDialog - NotificationDialog - Enter");

            InitializeComponent();

            // When IsOs returns false, opacity starts at 0, so the dialog stays invisible until
            // something raises it.
            m_bWindowsServer = IsOs(OS_ANYSERVER);
            if (!m_bWindowsServer)
            {
                this.Opacity = 0;
            }

            var wa = this.GetWorkingArea();

            // Width is fixed at 395 and height fills the working area. The list panel gets the
            // height minus 100 and is placed at y = 91, below the header, Clear All and close
            // controls.
            this.Size = new Size(395, wa.Height);
            panelNotifications.Size = new Size(panelNotifications.Size.Width, this.Size.Height - 100);
            panelNotifications.Location = new Point(5, 91);

            clearAllLabel.Text = l_sClearAll;

            InitNotificationList();
            Trace.WriteLine("NotificationDialog - NotificationDialog - Leave");
        }

        #endregion

        #region |  Methods  |

        private void pictureBoxClose_Click(object sender, EventArgs e)
        {
            this.CloseNotificationDialog();
        }

        /// <summary>
        /// Hides the view manager's window, then moves the dialog right by 25 px every 15 ms while
        /// lowering opacity by 0.25 a step. Opacity reaches 0 after four steps. Once X passes the
        /// working-area width, the dialog is closed and disposed. Example: starting at X = 1500
        /// with width 1920, it stops after 17 steps, at 1925, and snaps back to 1920. Any
        /// exception, including a missing IViewManager, is caught and only traced.
        /// </summary>
        public void CloseNotificationDialog()
        {
            Trace.WriteLine("Notification Dialog - CloseNotificationDialog - Enter");

            try
            {
                IViewManager vm = Siemens.Platform.PluginModel.GetInstance()
                  .ServiceManager.GetService(typeof(IViewManager)) as IViewManager;
                vm.HideWindow_Hide();

                var wa = this.GetWorkingArea();

                Point final = new Point(wa.Width, wa.Height / 2 - this.Height / 2);
                Point current = this.Location;
                while (true)
                {
                    // Stops the loop if the form was already disposed by another path, so no
                    // location or opacity is set on a dead form.
                    if (this.IsDisposed)
                        break;

                    this.SetDesktopLocation(current.X, current.Y);
                    Thread.Sleep(15);
                    current.X += 25;
                    this.Opacity -= 0.25;
                    if (current.X > final.X)
                    {
                        current.X = final.X;
                        this.SetDesktopLocation(current.X, current.Y);
                        this.Opacity = 0;
                        this.Close();
                        // components is disposed here, and base.Dispose is called directly,
                        // because the Dispose(bool) override in this class does nothing.
                        if (components != null)
                        {
                            components.Dispose();
                        }
                        base.Dispose(true);
                        break;
                    }
                }
            }
            catch
            {
                Trace.WriteLine("Notification Dialog - exception, object did not exists");
            }

            Trace.WriteLine("Notification Dialog - CloseNotificationDialog - Leave");
        }

        /// <summary>
        /// Polls up to 100 times, 10 ms apart (about one second), while the primary screen reports
        /// a working area of zero height. If the height is still zero, it falls back to the full
        /// screen bounds minus 40 px.
        /// </summary>
        private Rectangle GetWorkingArea()
        {
            var tmout = 100;
            var wa = Screen.PrimaryScreen.WorkingArea;
            while (wa.Height == 0 && tmout-- > 0)
            {
                System.Threading.Thread.Sleep(10);
                wa = Screen.PrimaryScreen.WorkingArea;
            }
            if (wa.Height == 0)
            {
                wa = Screen.PrimaryScreen.Bounds;
                wa.Height = wa.Height - 40;
            }

            return wa;
        }
        /// <summary>
        /// Copies the manager's missed notifications, sorts them by their parsed DateTime string,
        /// and adds one NewNotification per item to the panel, newest at the top. It does not clear
        /// the panel, so callers clear it first to avoid duplicates. A DateTime string that
        /// DateTime.Parse cannot read throws and stops the build.
        /// </summary>
        public void InitNotificationList()
        {
            Trace.WriteLine("NotificationDialog - InitNotificationList - Enter");

            List<NotificationPanel> ToastsInMainPanel = new List<NotificationPanel>();

            foreach (NotificationPanel toast in NotificationManager.MissedNotificationToasters)
            {
                ToastsInMainPanel.Add(toast);
            }

            ToastsInMainPanel = ToastsInMainPanel.OrderBy(x => DateTime.Parse(x.DateTime)).ToList();

            NotificationPanel[] np = ToastsInMainPanel.ToArray();

            // The header count is taken from the sorted copy, so it matches the number of rows
            // added below.
            this.notificationsLabel.Text = l_sNotifications + " (" + np.Count().ToString() + ")";

            int count = 0;
            // Reversing the ascending sort puts the newest notification at count 0, y = 0.
            foreach (NotificationPanel np1 in np.AsEnumerable().Reverse())
            {
                if (count == 0)
                {
                    NewNotification nn = new NewNotification(np1);

                    nn.Location = new Point(5, 0);
                    nn.BackColor = Color.FromArgb(34, 41, 46);
                    // With more than 8 items, each row is forced to 365 x 109, and OnResize is
                    // raised once per row.
                    if (np.Count() > 8)
                    {
                        nn.Size = new Size(365, 109);
                        this.OnResize(new EventArgs());
                    }

                    // These type checks are independent rather than else-if, so a panel whose type
                    // matches several of them gets every matching section added.
                    var wcnp = np1 as WebCollaborationNotificationPanel;
                    if (wcnp != null)
                    {
                        nn.AddCommandPanel(wcnp.collabData);
                    }

                    var tmwnp = np1 as TellMeWhenNotificationPanel;
                    if (tmwnp != null)
                    {
                        nn.AddTellMeWhenPanel(tmwnp.tellMeWhenInfo);
                    }

                    var npwl = np1 as NotificationPanelWithLink;
                    if (npwl != null)
                    {
                        nn.AddNotificationPanelWithLink(npwl.link, npwl.Text1);
                    }

                    var mcnp = np1 as MissedCallNotificationPanel;
                    if (mcnp != null)
                    {
                        nn.AddMissedCallNotificationPanel(mcnp.contact, mcnp.redirectMediaType);
                    }

                    var tinp = np1 as TeamInvitationNotificationPanel;
                    if (tinp != null)
                    {
                        nn.AddTeamInvitationNotificationPanel(tinp.accept, tinp.acceptLocation, tinp.decline, tinp.declineLocation,
                            tinp.checkboxTakeMyCalls, tinp.checkboxTakeMyCallsLocation, tinp.teamMemberInvitation);
                    }

                    var cnp = np1 as ChatNotificationPanel;
                    if (cnp != null)
                    {
                        nn.AddChatNotificationPanel(cnp.link, cnp.Id, cnp.companyDepartment);
                    }

                    this.panelNotifications.Controls.Add(nn);
                }
                else
                {
                    NewNotification nn = new NewNotification(np1);
                    // Rows are 109 px high with a 5 px gap, so row 2 lands at y = 2*109 + 2*5 =
                    // 228. Row 0 gets y = 0, the same value the first branch sets.
                    nn.Location = new Point(5, count * 109 + count*5);
                    nn.BackColor = Color.FromArgb(34, 41, 46);
                    if (np.Count() > 8)
                    {
                        nn.Size = new Size(365, 109);
                        this.OnResize(new EventArgs());
                    }

                    var wcnp = np1 as WebCollaborationNotificationPanel;
                    if (wcnp != null)
                    {
                        nn.AddCommandPanel(wcnp.collabData);
                    }

                    var tmwnp = np1 as TellMeWhenNotificationPanel;
                    if (tmwnp != null)
                    {
                        nn.AddTellMeWhenPanel(tmwnp.tellMeWhenInfo);
                    }

                    var npwl = np1 as NotificationPanelWithLink;
                    if (npwl != null)
                    {
                        nn.AddNotificationPanelWithLink(npwl.link, npwl.Text1);
                    }

                    var mcnp = np1 as MissedCallNotificationPanel;
                    if (mcnp != null)
                    {
                        nn.AddMissedCallNotificationPanel(mcnp.contact, mcnp.redirectMediaType);
                    }

                    var tinp = np1 as TeamInvitationNotificationPanel;
                    if (tinp != null)
                    {
                        nn.AddTeamInvitationNotificationPanel(tinp.accept, tinp.acceptLocation, tinp.decline, tinp.declineLocation,
                            tinp.checkboxTakeMyCalls, tinp.checkboxTakeMyCallsLocation, tinp.teamMemberInvitation);
                    }

                    var cnp = np1 as ChatNotificationPanel;
                    if (cnp != null)
                    {
                        nn.AddChatNotificationPanel(cnp.link, cnp.Id, cnp.companyDepartment);
                    }

                    this.panelNotifications.Controls.Add(nn);
                }

                count++;
            }

            Trace.WriteLine("NotificationDialog - InitNotificationList - Leave");
        }

        /// <summary>
        /// Clears the manager before refreshing the count, so the header reads "(0)". Then it
        /// closes the dialog.
        /// </summary>
        private void clearAllLabel_Click(object sender, EventArgs e)
        {
            Trace.WriteLine("NotificationDialog - clearAllLabel_Click - Enter");
            NotificationManager.ClearAll();

            this.panelNotifications.Controls.Clear();
            this.UpdateNumNotifications();

            this.CloseNotificationDialog();

            Trace.WriteLine("NotificationDialog - clearAllLabel_Click - Leave");
        }

        /// <summary>
        /// Re-posts itself with BeginInvoke when called off the UI thread, so every control change
        /// runs on the thread that owns the form.
        /// </summary>
        public void UpdateInterface()
        {
            Trace.WriteLine("UpdateInterface - Enter");
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new UpdateInterfaceDelegate(UpdateInterface));
            }
            else
            {
                this.UpdateNumNotifications();

                // The panel is cleared before rebuilding because InitNotificationList only
                // appends. An empty manager closes the dialog instead.
                this.panelNotifications.Controls.Clear();
                if (NotificationManager.MissedNotificationToasters.Count() == 0)
                {
                    this.CloseNotificationDialog();
                }
                else
                {
                    this.InitNotificationList();
                }

                Trace.WriteLine("UpdateInterface - Leave");
            }

        }

        private void UpdateNumNotifications()
        {
            this.notificationsLabel.Text = l_sNotifications + " (" + NotificationManager.MissedNotificationToasters.Count().ToString() + ")";
        }

        #region |  WndProc  |
        protected override void WndProc(ref Message m)
        {
            // A zero WParam means the non-client area is being drawn as inactive. The dialog
            // closes only if it is visible and the cursor is outside its display rectangle, so
            // clicks elsewhere dismiss it.
            if (m.Msg == 0x86 && m.WParam == IntPtr.Zero) // WM_NCACTIVATE
            {
                Point point = Cursor.Position;
                if (!RectangleToScreen(this.DisplayRectangle).Contains(point))
                {
                    if (this.Visible)
                    {
                        this.CloseNotificationDialog();
                    }
                }
            }

            base.WndProc(ref m);
        }
        #endregion

        /// <summary>
        /// Takes its size from the rectangle, then positions it through the Point overload, so the
        /// clamping below uses the new height and width.
        /// </summary>
        public void SetInitialLocation(System.Drawing.Rectangle rectangle)
        {
            Trace.WriteLine("SetInitialLocation: " + rectangle.ToString());
            this.Width = rectangle.Width;
            this.Height = rectangle.Height;

            this.SetInitialLocation(rectangle.Location);
        }

        /// <summary>
        /// Pulls the dialog back inside the working area of the screen containing the point.
        /// Example: height 541 at Y = 600 on a screen whose bottom is 1040 gives 1141 &gt; 1040, so
        /// Y becomes 1040 - 541 - 50 = 449. The right edge is kept 10 px inside the same way.
        /// </summary>
        public void SetInitialLocation(System.Drawing.Point location)
        {
            Trace.WriteLine("SetInitialLocation: " + location.ToString());
            Screen s = Screen.FromPoint(location);
            if (location.Y + this.Height > s.WorkingArea.Bottom)
            {
                location.Y = s.WorkingArea.Bottom - this.Height - 50;
            }
            if (location.X + this.Width > s.WorkingArea.Right)
            {
                location.X = s.WorkingArea.Right - this.Width - 10;
            }

            this._isShowedonScreen = false;
            this._location = location;
            this.Location = location;
        }

        /// <summary>
        /// On each paint until it succeeds, if the current location lies strictly inside its
        /// screen's working area, the stored _location is applied again. The flag is set only when
        /// the form actually reports that location, so a move the window system rejects is retried
        /// on the next paint.
        /// </summary>
        private void NotificationDialog_Paint(object sender, PaintEventArgs e)
        {
            if (!_isShowedonScreen)
            {
                Screen s = Screen.FromPoint(this.Location);
                if (s.WorkingArea.Top < this.Location.Y && this.Location.Y < s.WorkingArea.Bottom &&
                    s.WorkingArea.Left < this.Location.X && this.Location.X < s.WorkingArea.Right)
                {
                    Point location = _location;
                    this.Location = location;
                    if (this.Location == location)
                    {
                        _isShowedonScreen = true;
                    }
                }
            }
        }

        /// <summary>
        /// Any hide of the dialog, not only CloseNotificationDialog, also hides the view manager's
        /// window.
        /// </summary>
        private void NotificationDialog_VisibleChanged(object sender, EventArgs e)
        {
            if (!this.Visible)
            {
                IViewManager vm = Siemens.Platform.PluginModel.GetInstance()
                        .ServiceManager.GetService(typeof(IViewManager)) as IViewManager;
                vm.HideWindow_Hide();
            }
        }
        #endregion

        /// <summary>
        /// Does nothing, so disposal happens only in CloseNotificationDialog's explicit calls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Designer layout. The list panel is docked to the bottom and scrolls automatically. The
        /// header and Clear All texts set here are replaced by the constructor and
        /// InitNotificationList.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificationDialog));
            this.clearAllLabel = new System.Windows.Forms.Label();
            this.pictureBoxClose = new System.Windows.Forms.PictureBox();
            this.notificationsLabel = new Siemens.Windows.Forms.Label();
            this.panelNotifications = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            this.SuspendLayout();
            // 
            // clearAllLabel
            // 
            this.clearAllLabel.AutoSize = true;
            this.clearAllLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.clearAllLabel.Font = new System.Drawing.Font("Segoe UI", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clearAllLabel.ForeColor = System.Drawing.Color.White;
            this.clearAllLabel.Location = new System.Drawing.Point(12, 52);
            this.clearAllLabel.Name = "clearAllLabel";
            this.clearAllLabel.Size = new System.Drawing.Size(60, 17);
            this.clearAllLabel.TabIndex = 0;
            this.clearAllLabel.Text = "Clear All";
            this.clearAllLabel.Click += new System.EventHandler(this.clearAllLabel_Click);
            // 
            // pictureBoxClose
            // 
            this.pictureBoxClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxClose.BackgroundImage = global::Siemens.OptiClient.PhoneControls.Properties.Resources.CloseWindow;
            this.pictureBoxClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxClose.Location = new System.Drawing.Point(372, 13);
            this.pictureBoxClose.Name = "pictureBoxClose";
            this.pictureBoxClose.Size = new System.Drawing.Size(12, 12);
            this.pictureBoxClose.TabIndex = 1;
            this.pictureBoxClose.TabStop = false;
            this.pictureBoxClose.Click += new System.EventHandler(this.pictureBoxClose_Click);
            // 
            // notificationsLabel
            // 
            this.notificationsLabel.AutoSize = true;
            this.notificationsLabel.Font = new System.Drawing.Font("Segoe UI", 9.25F, System.Drawing.FontStyle.Bold);
            this.notificationsLabel.ForeColor = System.Drawing.Color.White;
            this.notificationsLabel.Location = new System.Drawing.Point(12, 15);
            this.notificationsLabel.Name = "notificationsLabel";
            this.notificationsLabel.Size = new System.Drawing.Size(88, 17);
            this.notificationsLabel.TabIndex = 2;
            this.notificationsLabel.Text = "Notifications";
            // 
            // panelNotifications
            // 
            this.panelNotifications.AutoScroll = true;
            this.panelNotifications.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelNotifications.Location = new System.Drawing.Point(0, 88);
            this.panelNotifications.Name = "panelNotifications";
            this.panelNotifications.Size = new System.Drawing.Size(395, 453);
            this.panelNotifications.TabIndex = 4;
            // 
            // NotificationDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(61)))), ((int)(((byte)(66)))));
            this.BorderColor = System.Drawing.Color.Empty;
            this.ClientSize = new System.Drawing.Size(395, 541);
            this.Controls.Add(this.panelNotifications);
            this.Controls.Add(this.notificationsLabel);
            this.Controls.Add(this.pictureBoxClose);
            this.Controls.Add(this.clearAllLabel);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.FloattingDirection = Siemens.OptiClient.Forms.ToastFloatingDirectionOfNotificationDialog.BottomRightConer;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(100, 100);
            this.Name = "NotificationDialog";
            this.Text = "Notifications";
            this.VisibleChanged += new System.EventHandler(this.NotificationDialog_VisibleChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(NotificationDialog_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
