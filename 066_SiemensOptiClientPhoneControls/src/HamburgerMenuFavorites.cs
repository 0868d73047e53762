/*
 * Shows a borderless, topmost drop-down form that stacks one action button per menu entry, with
 * extra entries when the web client version check passes. Clicks from these buttons and from the
 * two submenus all go to one handler. The layout and dock-lines entries open a submenu beside the
 * menu, at most one at a time; any other entry is forwarded through ClickEvent and then the menu
 * closes. A 250 ms timer, Escape and a deactivation message each close the menu, the timer only
 * after the cursor has entered and then left the menu and any visible submenu. Closing hides open
 * submenus, detaches their handlers and stops the timer.
 */
namespace Siemens.OptiClient.PhoneControls
{
    using System.Drawing;
    using System;
    using System.Timers;
    using System.Windows.Forms;

    using Siemens.Runtime;
    using Siemens.OptiClient.Base.UserProfiles;
    using Siemens.OptiClient.Plugins;

    public class HamburgerMenuFavorites : Form
    {
        /// <summary>
        /// Polls the cursor position every 250 ms on a thread-pool thread; each tick is sent back
        /// to the UI thread in MouseClickTimerToClose_Elapsed.
        /// </summary>
        private readonly System.Timers.Timer _mouseClickTimerToClose;        

        private readonly object _lock = new object();
        private readonly object _lockBeforeClose = new object();
        /// <summary>
        /// Set once the cursor has been seen inside the menu and never cleared, so the timer closes
        /// nothing until the user has hovered over the menu at least once.
        /// </summary>
        private bool _mouseHover = false;

        /// <summary>
        /// At most one of the two submenus is referenced at a time: each Show method closes the
        /// other before opening its own, and each FormClosed handler nulls its own field.
        /// </summary>
        private LayoutSubMenu _layoutSubMenu = null;
        private FavoritesLinesSubMenu _favoritesLinesSubMenu = null;
        private int _layout;
        private int _dockedLines;
        /// <summary>
        /// Y offset of the layout button within the menu, taken just before that button is added;
        /// both submenus are placed relative to it.
        /// </summary>
        private int _subMenuHeight = 0;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Raised for every entry other than layout and setDockLines, just before the menu closes.
        /// </summary>
        public event ActionButtonEventHandler ClickEvent;
        protected virtual void OnClickEvent(ActionButtonEventArgs e)
        {
            if (ClickEvent != null)
            {
                ClickEvent(e);
            }
        }

        public event EventHandler<EventArgs> SubMenuClosed;
        protected virtual void OnSubMenuClosed(EventArgs e)
        {
            if (SubMenuClosed != null)
            {
                SubMenuClosed(this, e);
            }
        }

        /// <summary>
        /// Gets the profile service from the plugin manager on first use and caches it; a null
        /// result is not cached, so the lookup repeats on the next call.
        /// </summary>
        private Siemens.OptiClient.Base.UserProfiles.IUserProfiles userProfiles
        {
            get
            {
                if (_userProfiles == null)
                {
                    _userProfiles = (Siemens.OptiClient.Base.UserProfiles.IUserProfiles)Siemens.OptiClient.Plugins.PluginManager.GetService(typeof(Siemens.OptiClient.Base.UserProfiles.IUserProfiles));
                }

                return _userProfiles;
            }
        }
        /// <summary>
        /// Width of each button; the form is two pixels wider to allow for the one-pixel padding on
        /// each side.
        /// </summary>
        private int MaxWidth = 200;       
        private IUserProfiles _userProfiles = null;
        /// <summary>
        /// Running total of button heights; each addAction places its button at this offset and
        /// then adds to it, so entries stack in the order they are added.
        /// </summary>
        private int topMenuHeight = 0;

        /// <summary>
        /// Buttons are added top to bottom in call order, so reordering these calls reorders both
        /// the menu and its tab order.
        /// </summary>
        public HamburgerMenuFavorites(bool docked, Siemens.Windows.Forms.AppBarForm.AppBarEdges edge, int layout, int dockedLines)
        {
            InitializeComponent();

            FormClosing += HamburgerMenuFavorites_FormClosing;


            addAction(ActionButtonType.search, SearchText);

            // The contact, group, team and order entries appear only when the web client version
            // check passes; the team entry also needs the permission from Utils.
            if (IsWebClientV10OrHigher())
            {
                addAction(ActionButtonType.addContact, AddContactText);
                addAction(ActionButtonType.addGroup, AddGroupText);
                if (Utils.getInstance().isManageTeamsAllowed())
                {
                    addAction(ActionButtonType.addTeam, AddTeamText);
                }

                addAction(ActionButtonType.managementFavorites, OrderMenuText);
            }

            // When docked on a left or right edge, the dock entry opens the dock-lines submenu.
            // Otherwise it acts as a check entry whose mark shows the docked state.
            if (docked && (edge == Siemens.Windows.Forms.AppBarForm.AppBarEdges.Left || edge == Siemens.Windows.Forms.AppBarForm.AppBarEdges.Right))
                addAction(ActionButtonType.setDockLines, DockText, null, false, false, true);
            else
                addAction(ActionButtonType.dock, DockText, null, docked);

            _layout = layout;
            _dockedLines = dockedLines;

            // Must run after every entry above the layout button and before that button is added,
            // so the layout submenu lines up with it.
            _subMenuHeight = topMenuHeight;
            addAction(ActionButtonType.layout, LayoutText, null, false, false, true);

            addAction(ActionButtonType.close, CloseText, null, false, true);

            // Create Mouse Click Timer
            _mouseClickTimerToClose = new System.Timers.Timer();
            // Set the Interval to 250 milliseconds.
            _mouseClickTimerToClose.Interval = 250;
            // AutoReset keeps the timer ticking until FormClosing or Dispose stops it.
            _mouseClickTimerToClose.AutoReset = true;
            // Hook up the Elapsed event for the timer. 
            _mouseClickTimerToClose.Elapsed += MouseClickTimerToClose_Elapsed;
            _mouseClickTimerToClose.Start();

            // Sizes the form to the stacked buttons plus the one-pixel border, replacing the 200
            // by 1 client size set in InitializeComponent.
            Width = MaxWidth + 2;
            Height = topMenuHeight + 2; 
        }

        /// <summary>
        /// Offsets each button by one pixel for the form padding. TabIndex equals the control count
        /// before the add, so tab order matches menu order, which the arrow-key handling relies on.
        /// </summary>
        private void addAction(ActionButtonType action, string actiontext, Image image=null, bool check=false, bool separator=false, bool submenu=false)
        {
            ActionButtonEx button = new ActionButtonEx(action, actiontext, image, check, separator, submenu);

            button.Location = new Point(1, topMenuHeight + 1);
            button.Width = MaxWidth;
            button.ClickEvent += Menu_ClickEvent;
            button.TabIndex = this.Controls.Count;
            button.TabStop = true;

            Controls.Add(button);
            topMenuHeight = topMenuHeight + button.Height;

        }

        /// <summary>
        /// Takes the four characters after the first, drops anything after a dash, and joins the
        /// first two dot-separated parts into one number compared against 100. For example
        /// "V10.3.0" gives "10.3", then 103, so true; "V9.5-2" gives "9.5-", then "9.5", then 95,
        /// so false. A null or empty version is false, and a string shorter than five characters, a
        /// slice without a dot or non-digits throw, which the catch turns into false.
        /// </summary>
        private bool IsWebClientV10OrHigher()
        {
            string webClientVersion = userProfiles.GetWebClientVersion();

            int webclientversion = 100;

            if (!string.IsNullOrEmpty(webClientVersion))
            {
                try
                {
                    Trace.WriteLine($"IsNewWebClientOrHigher, Web Client Version: {webClientVersion}");

                    webClientVersion = webClientVersion.Substring(1, 4);
                    var parts = webClientVersion.Split('-');
                    webClientVersion = parts[0];

                    var splits = webClientVersion.Split(new Char[] { '.' });
                    int ival = int.Parse(splits[0] + splits[1]);
                    if (ival >= webclientversion)
                    {
                        Trace.WriteLine($"IsNewWebClientOrHigher - true");

                        return true;
                    }
                }
                catch (Exception e)
                {
                    Trace.WriteLine($"IsNewWebClientOrHigher - Exception: {e.Message}");
                }
            }

            Trace.WriteLine($"IsNewWebClientOrHigher- false");

            return false;
        }

        /// <summary>
        /// Down and Up move focus forward and back through the buttons by sending Tab and
        /// Shift+Tab, and report the key as handled. Escape closes the menu but still passes the
        /// key to the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Down)
            {
                Trace.WriteLine("ProcessCmdKey - Tab");

                SendKey("{TAB}");
                return true;
            }
            else if (keyData == Keys.Up)
            {
                Trace.WriteLine("ProcessCmdKey - Shift + Tab");

                SendKey("+{TAB}");
                return true;
            }
            else
            {
                if (keyData == Keys.Escape)
                {
                    Trace.WriteLine("ProcessCmdKey - Escape pressed");
                    Close();
                }
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        private void SendKey(string keyPressed)
        {
            SendKeys.Send(keyPressed);
        }


        /// <summary>
        /// The submenus are subscribed to this handler too, so their clicks arrive here. Layout and
        /// setDockLines keep the menu open and show a submenu; anything else is forwarded to
        /// ClickEvent subscribers before the menu closes.
        /// </summary>
        private void Menu_ClickEvent(ActionButtonEventArgs e)
        {
            Trace.WriteLine($"Hamburger Favorites - receive Menu_ClickEvent");

            if (e.type == ActionButtonType.layout)
            {
                ShowLayoutSubMenu();
            }
            else if (e.type == ActionButtonType.setDockLines)
            {
                ShowFavoritesLinesSubMenu();
            }
            else
            {
                OnClickEvent(e);
                Close();
            }

        }

        private delegate void ShowLayoutSubMenuDelegate();
        /// <summary>
        /// May be called off the UI thread; in that case it reposts itself with BeginInvoke and
        /// returns.
        /// </summary>
        private void ShowLayoutSubMenu()
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new ShowLayoutSubMenuDelegate(ShowLayoutSubMenu));
            }
            else
            {
                // Handlers are detached before the other submenu is closed, so its FormClosed
                // handler does not run against the field being nulled here.
                if (_favoritesLinesSubMenu != null)
                {
                    _favoritesLinesSubMenu.ClickEvent -= Menu_ClickEvent;
                    _favoritesLinesSubMenu.FormClosed -= _favoritesLinesSubMenu_FormClosed;

                    _favoritesLinesSubMenu.Close();
                    _favoritesLinesSubMenu = null;
                }

                // An existing layout submenu is reused. A new one is placed 190 pixels right of
                // the menu and 10 pixels above the layout button's offset.
                if (_layoutSubMenu == null)
                {
                    _layoutSubMenu = new LayoutSubMenu(_layout);
                    _layoutSubMenu.FormClosed += _layoutSubMenu_FormClosed;
                    _layoutSubMenu.ClickEvent += Menu_ClickEvent;
                    _layoutSubMenu.Location = new Point(Location.X + 190, Location.Y + _subMenuHeight - 10);

                }

                _layoutSubMenu.Show();
                _layoutSubMenu.BringToFront();
                _layoutSubMenu.Focus();

                Utils.getInstance().fixFormLocation(_layoutSubMenu, true);

            }
        }

        /// <summary>
        /// Nulling the field makes the next ShowLayoutSubMenu build a fresh submenu.
        /// </summary>
        private void _layoutSubMenu_FormClosed(object sender, FormClosedEventArgs e)
        {
            _layoutSubMenu.ClickEvent -= Menu_ClickEvent;
            _layoutSubMenu.FormClosed -= _layoutSubMenu_FormClosed;
            _layoutSubMenu.Close();
            _layoutSubMenu = null;
        }

        private delegate void ShowFavoritesLinesSubMenuDelegate();
        /// <summary>
        /// Mirrors ShowLayoutSubMenu for the dock-lines submenu, closing the layout submenu first.
        /// </summary>
        private void ShowFavoritesLinesSubMenu()
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new ShowFavoritesLinesSubMenuDelegate(ShowFavoritesLinesSubMenu));
            }
            else
            {
                if (_layoutSubMenu != null)
                {
                    _layoutSubMenu.ClickEvent -= Menu_ClickEvent;
                    _layoutSubMenu.FormClosed -= _layoutSubMenu_FormClosed;

                    _layoutSubMenu.Close();
                    _layoutSubMenu = null;
                }

                if (_favoritesLinesSubMenu == null)
                {
                    _favoritesLinesSubMenu = new FavoritesLinesSubMenu(_dockedLines);
                    _favoritesLinesSubMenu.FormClosed += _favoritesLinesSubMenu_FormClosed;
                    _favoritesLinesSubMenu.ClickEvent += Menu_ClickEvent;
                    // Placed 50 pixels above the layout button's offset, unlike the 10 used for
                    // the layout submenu.
                    _favoritesLinesSubMenu.Location = new Point(Location.X + 190, Location.Y + _subMenuHeight - 50);

                }

                _favoritesLinesSubMenu.Show();
                _favoritesLinesSubMenu.BringToFront();
                _favoritesLinesSubMenu.Focus();

                Utils.getInstance().fixFormLocation(_favoritesLinesSubMenu, true);
            }
        }

        /// <summary>
        /// Nulling the field makes the next ShowFavoritesLinesSubMenu build a fresh submenu.
        /// </summary>
        private void _favoritesLinesSubMenu_FormClosed(object sender, FormClosedEventArgs e)
        {
            _favoritesLinesSubMenu.ClickEvent -= Menu_ClickEvent;
            _favoritesLinesSubMenu.FormClosed -= _favoritesLinesSubMenu_FormClosed;
            _favoritesLinesSubMenu.Close();
            _favoritesLinesSubMenu = null;
        }


        /// <summary>
        /// On a 0x0086 message with WParam zero (deactivation), the menu closes only while it is
        /// visible and the cursor is outside it, so a click inside the menu does not dismiss it.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x0086)
            {
                if (m.WParam.ToString() == "0")
                {
                    if (this.Visible)
                    {
                        if (!this.RectangleToScreen(this.DisplayRectangle).Contains(Cursor.Position))
                        {
                            Close();
                        }
                    }
                }
            }
            // The message is always passed on to the base handler, whether or not the menu closed.
            base.WndProc(ref m);

        }

        /// <summary>
        /// Open submenus are only hidden here, not closed. Their handlers are detached so later
        /// events from them no longer reach this menu, and the timer is stopped so no new ticks are
        /// raised.
        /// </summary>
        private void HamburgerMenuFavorites_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(_layoutSubMenu != null)
            {
                _layoutSubMenu.Hide();

                // Detach event handlers
                _layoutSubMenu.ClickEvent -= Menu_ClickEvent;
                _layoutSubMenu.FormClosed -= _layoutSubMenu_FormClosed;
            }

            if (_favoritesLinesSubMenu != null)
            {
                _favoritesLinesSubMenu.Hide();

                // Detach event handlers
                _favoritesLinesSubMenu.ClickEvent -= Menu_ClickEvent;
                _favoritesLinesSubMenu.FormClosed -= _favoritesLinesSubMenu_FormClosed;
            }

            _mouseClickTimerToClose.Stop();

            if (this != null)
            {
                // Detach event handler
                FormClosing -= HamburgerMenuFavorites_FormClosing;
            }

        }

        //MOUSE CLICK

        private delegate void MouseClickTimerToClose_ElapsedDelegate(System.Object sender, ElapsedEventArgs e);
        /// <summary>
        /// Reposts itself to the UI thread first. The menu closes once the cursor has been inside
        /// it and is now outside. If a submenu is visible, the cursor must also be outside that
        /// submenu, which is hidden before the close; when the layout submenu is visible, only that
        /// submenu is checked.
        /// </summary>
        private void MouseClickTimerToClose_Elapsed(System.Object sender, ElapsedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new MouseClickTimerToClose_ElapsedDelegate(MouseClickTimerToClose_Elapsed), sender, e);
            }
            else
            {

                lock (_lockBeforeClose)
                {
                    // Ticks already queued by BeginInvoke can run after the form was disposed;
                    // this check skips them.
                    if (this != null && !this.IsDisposed)
                    {
                        if (this.RectangleToScreen(this.DisplayRectangle).Contains(Cursor.Position))
                        {
                            _mouseHover = true;
                        }
                        else
                        {
                            if (_mouseHover)
                            {
                                if (_layoutSubMenu != null && _layoutSubMenu.Visible && !_layoutSubMenu.IsDisposed)
                                {
                                    if (!_layoutSubMenu.RectangleToScreen(_layoutSubMenu.DisplayRectangle).Contains(Cursor.Position))
                                    {
                                        _layoutSubMenu.HideSubMenuLayout();
                                        Close();
                                    }
                                }
                                else if (_favoritesLinesSubMenu != null && _favoritesLinesSubMenu.Visible && !_favoritesLinesSubMenu.IsDisposed)
                                {
                                    if (!_favoritesLinesSubMenu.RectangleToScreen(_favoritesLinesSubMenu.DisplayRectangle).Contains(Cursor.Position))
                                    {
                                        _favoritesLinesSubMenu.HideSubMenuLayout();
                                        Close();
                                    }
                                }
                                else
                                {
                                    if (this != null && this.Visible)
                                    {
                                        Trace.WriteLine($"Hamburger Favorites - MouseClickTimerToClose_Elapsed - Close()");
                                        Close();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Stops and releases the timer when disposing, so no further ticks are raised.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                _mouseClickTimerToClose.Stop();
                _mouseClickTimerToClose.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Var member
        /// <summary>
        /// Topic under which the menu captions are looked up. Each caption is resolved once, during
        /// static initialization, so every instance shares the same text.
        /// </summary>
        private static readonly string lng_topic = "HamburgerMenuFavorites";

        private static readonly string AddContactText = Lng.GetString(lng_topic, "AddContact.Text", "Add Contact");
        private static readonly string AddGroupText = Lng.GetString(lng_topic, "AddGroup.Text", "Add Group");
        private static readonly string AddTeamText = Lng.GetString(lng_topic, "AddTeam.Text", "Add Team");
        private static readonly string SearchText = Lng.GetString(lng_topic, "Search.Text", "Search");
        private static readonly string DockText = Lng.GetString(lng_topic, "Dock.Text", "Dock");
        private static readonly string LayoutText = Lng.GetString(lng_topic, "Layout.Text", "Layout");
        private static readonly string OrderMenuText = Lng.GetString(lng_topic, "OrderMenu.Text", "Order Menu");
        private static readonly string CloseText = Lng.GetString(lng_topic, "Close.Text", "Close");
        #endregion

        /// <summary>
        /// The form is borderless, topmost, kept off the taskbar and positioned manually, so the
        /// caller sets Location. The 200 by 1 size is replaced in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HamburgerMenuFavorites));
            this.SuspendLayout();
            //
            // HamburgerMenuFavorites
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Silver;
            this.ClientSize = new System.Drawing.Size(200, 1);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "HamburgerMenuFavorites";
            this.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "HamburgerMenuFavorites";
            this.TopMost = true;
            this.ResumeLayout(false);

        }
    }
}
