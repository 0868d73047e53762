/*
 * Shows a borderless, top-most popup with three stacked buttons for choosing a layout, and the
 * button matching the constructor's layout value is checked. Clicking a button raises ClickEvent
 * with that button's arguments, then closes the form. The form also closes on Escape, on message
 * 0x86 while the cursor is outside, and through a repeating 500 ms timer that closes it once the
 * cursor has been inside and then leaves. The timer starts in the constructor and is stopped and
 * disposed in Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
using Siemens.OptiClient.DeviceService;

namespace Siemens.OptiClient.PhoneControls
{
    public class LayoutSubMenu : Form
    {

        #region LanguageStrings
        private static readonly string lng_topic = "LayoutSubMenu";
        private static readonly string DetailedLayoutText = Siemens.Runtime.Lng.GetString(lng_topic, "DetailedLayout.Text", "Detailed");
        private static readonly string CompactLayoutText = Siemens.Runtime.Lng.GetString(lng_topic, "CompactLayout.Text", "Compact");
        private static readonly string PicturesText = Siemens.Runtime.Lng.GetString(lng_topic, "PicturesLayout.Text", "Pictures");
        #endregion

        /// <summary>
        /// Raised from Menu_ClickEvent before Close, so subscribers handle the click while the form
        /// still exists.
        /// </summary>
        public event ActionButtonEventHandler ClickEvent;
        protected virtual void OnClickEvent(ActionButtonEventArgs e)
        {
            if (ClickEvent != null) ClickEvent(e);
        }

        public event EventHandler<EventArgs> SubMenuClosed;

        protected virtual void OnSubMenuClosed(EventArgs e)
        {
            if (SubMenuClosed != null) SubMenuClosed(this, e);
        }

        /// <summary>
        /// Width given to every button; the form is two pixels wider to leave room for the
        /// one-pixel padding on each side.
        /// </summary>
        private int MaxWidth = 200;
        /// <summary>
        /// Running total of button heights: addAction uses it as the next button's top offset, and
        /// the constructor sizes the form from it.
        /// </summary>
        private int topMenuHeight = 0;
        private readonly object _lock = new object();
        private readonly System.Timers.Timer _mouseClickTimerToClose;
        private readonly object _lockBeforeClose = new object();
        /// <summary>
        /// Set only once a timer tick finds the cursor inside, so a menu that opens away from the
        /// cursor is not closed by the timer before the user reaches it.
        /// </summary>
        private bool _mouseHover = false;
        private IContainer components = null;

        /// <summary>
        /// Layout 0, 1 and 2 check Detailed, Compact and Pictures respectively; any other value
        /// leaves no button checked.
        /// </summary>
        public LayoutSubMenu(int layout)
        {
            InitializeComponent();
            FormClosing += DockUndockSubMenu_FormClosing;
            addAction(ActionButtonType.layoutDetailed, DetailedLayoutText, layout == 0);
            addAction(ActionButtonType.layoutCompact, CompactLayoutText, layout == 1);
            addAction(ActionButtonType.layoutPictures, PicturesText, layout == 2);
            _mouseClickTimerToClose = new System.Timers.Timer();
            _mouseClickTimerToClose.Interval = 500;
            _mouseClickTimerToClose.AutoReset = true;
            _mouseClickTimerToClose.Elapsed += MouseClickTimerToClose_Elapsed;
            _mouseClickTimerToClose.Start();
            // Height is set after all three addAction calls because only then does topMenuHeight
            // hold the full stack; three 30-pixel buttons give 92.
            Width = MaxWidth + 2;
            Height = topMenuHeight + 2;
        }


        /// <summary>
        /// Each button goes at x=1 and y=topMenuHeight+1, directly below the previous one, and
        /// TabIndex equals Controls.Count before the add, so tab order follows insertion order.
        /// </summary>
        private void addAction(ActionButtonType action, string actiontext, bool check)
        {
            ActionButtonEx b = new ActionButtonEx(action, actiontext, null, check, false, false);
            b.Location = new Point(1, topMenuHeight + 1);
            b.Width = MaxWidth;
            b.ClickEvent += Menu_ClickEvent;
            b.TabIndex = Controls.Count;
            b.TabStop = true;
            Controls.Add(b);
            topMenuHeight += b.Height;

        }

        /// <summary>
        /// Up and Down become Shift+Tab and Tab so the arrow keys walk the buttons in TabIndex
        /// order, and returning true consumes the key; Escape closes but still falls through to the
        /// base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Down)
            {
                Trace.WriteLine("ProcessCmdKey - Tab");
                SendKey("{TAB}");
                return true;
            }
            if (keyData == Keys.Up)
            {
                Trace.WriteLine("ProcessCmdKey - Shift + Tab");
                SendKey("+{TAB}");
                return true;
            }
            if (keyData == Keys.Escape)
            {
                Trace.WriteLine("ProcessCmdKey - Escape pressed");
                Close();
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void SendKey(string keyPressed)
        {
            SendKeys.Send(keyPressed);
        }

        private void Menu_ClickEvent(ActionButtonEventArgs e)
        {
            Trace.WriteLine("Hamburger Favorites - receive Menu_ClickEvent");

            OnClickEvent(e);

            Close();
        }

        protected override void WndProc(ref Message m)
        {



            // Message 0x86 with a zero WParam closes the menu only while it is visible and the
            // cursor is outside it. The message is always passed on to the base handler.
            if (m.Msg == 0x86)
            {
                if (m.WParam == IntPtr.Zero)
                {
                    if (Visible)
                    {
                        // RectangleToScreen converts the client area to screen coordinates, so it
                        // can be compared with Cursor.Position, which is in screen coordinates.
                        if (!this.RectangleToScreen(this.DisplayRectangle).Contains(Cursor.Position))
                        {
                            Close();
                        }
                    }
                }
            }


            base.WndProc(ref m);
        }

        /// <summary>
        /// The handler removes itself on the first FormClosing, so it runs at most once.
        /// </summary>
        private void DockUndockSubMenu_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this != null) FormClosing -= DockUndockSubMenu_FormClosing;
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed off the UI thread, so the call is reposted with
        /// BeginInvoke before the form is touched. For example, a tick with the cursor inside sets
        /// _mouseHover; a later tick with it outside closes the form.
        /// </summary>
        private void MouseClickTimerToClose_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MouseClickTimerToClose_ElapsedDelegate(MouseClickTimerToClose_Elapsed), sender, e);
                return;
            }
            lock (_lockBeforeClose)
            {
                if (this != null && !IsDisposed)
                {
                    if (this.RectangleToScreen(this.DisplayRectangle).Contains(Cursor.Position))
                    {
                        _mouseHover = true;
                    }
                    else
                    {
                        if (_mouseHover) Close();
                    }
                }
            }
        }

        private delegate void MouseClickTimerToClose_ElapsedDelegate(object sender, ElapsedEventArgs e);

        /// <summary>
        /// Can be called from any thread; it hides rather than closes, so the form is not disposed.
        /// </summary>
        internal void HideSubMenuLayout()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new HideSubMenuLayoutDelegate(HideSubMenuLayout));
                return;
            }
            if (this != null && !IsDisposed)
            {
                Hide();
            }
        }

        private delegate void HideSubMenuLayoutDelegate();

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Stopping and disposing the timer with the form ends the ticks that would otherwise
            // keep calling into it.
            if (disposing && _mouseClickTimerToClose != null)
            {
                _mouseClickTimerToClose.Stop();
                _mouseClickTimerToClose.Dispose();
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LayoutSubMenu));
            SuspendLayout();
            // 
            // DockUndockSubMenu
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            BackColor = Color.Silver;
            ClientSize = new Size(200, 1);
            Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = FormBorderStyle.None;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            Name = "DockUndockSubMenu";
            Padding = new Padding(1);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "DockUndockSubMenu";
            TopMost = true;
            ResumeLayout(false);
        }

        #endregion
    }
}
