/*
 * Shows a borderless, topmost popup with an Undock entry and three docked-row entries (2, 4 and 6
 * rows), and checks the row entry that equals the constructor's lines value. addAction stacks each
 * button under the previous one and adds its height to topMenuHeight, which the constructor then
 * uses to size the form. A click on any button is passed on through ClickEvent and then closes the
 * menu. The menu also closes on Escape, when the window is deactivated with the cursor outside it,
 * or on a 500 ms polling timer once the cursor has entered and then left. FormClosing stops and
 * disposes that timer.
 */
using ResourceManager = Siemens.Runtime.Lng;

using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Timers;

namespace Siemens.OptiClient.PhoneControls
{
    public partial class FavoritesLinesSubMenu : Form
    {
		#region ResourceManager
		
		private static readonly string lng_topic = "FavoritesLinesSubMenu";
		
		private static readonly string m_sLinesText = Siemens.Runtime.Lng.GetString(lng_topic, "Lines.Text", "lines");
		/// <summary>
		/// Format string: {0} receives the row count, so with the default text the 4-row entry
		/// reads "4 rows".
		/// </summary>
		private static readonly string m_sDockedLinesText = Siemens.Runtime.Lng.GetString(lng_topic, "m_sDockedLines.Text", "{0} rows");
		private static readonly string m_sUnDockText = Siemens.Runtime.Lng.GetString(lng_topic, "Undock.Text", "Undock");
		#endregion

		public event ActionButtonEventHandler ClickEvent;
		protected virtual void OnClickEvent(ActionButtonEventArgs e)
		{
			ActionButtonEventHandler handler = ClickEvent;
			if (handler != null) handler(e);
		}
        
		public event EventHandler<EventArgs> SubMenuClosed;
		
		protected virtual void OnSubMenuClosed(EventArgs e)
		{
			EventHandler<EventArgs> handler = SubMenuClosed;
			if (handler != null) handler(this, e);
		}

		/// <summary>
		/// Width of every button; the form is MaxWidth + 2 so the 1-px padding on each side stays
		/// visible.
		/// </summary>
		private int MaxWidth = 200;
		/// <summary>
		/// Running total of button heights; each new button is placed at this y plus 1 for the top
		/// padding.
		/// </summary>
		private int topMenuHeight = 0;
		
		private readonly object _lock = new object();
		private readonly object _lockBeforeClose = new object();
		private readonly System.Timers.Timer _mouseClickTimerToClose;
		/// <summary>
		/// Set once a timer tick finds the cursor over the menu. It keeps the menu open while the
		/// cursor has not yet reached it; only after that does a tick with the cursor outside close
		/// it.
		/// </summary>
		private bool _mouseHover=false;
		
		public FavoritesLinesSubMenu(int lines)
		{
			InitializeComponent();
			
			FormClosing += DockUndockSubMenu_FormClosing;
		
			addAction(ActionButtonType.dock, m_sUnDockText, false, separator:false);		
			// Only the entry equal to lines is checked, so a value such as 3 leaves every row
			// entry unchecked.
			addAction(ActionButtonType.dockLines2, String.Format(m_sDockedLinesText, 2), lines == 2, separator:true);
			addAction(ActionButtonType.dockLines4, String.Format(m_sDockedLinesText, 4), lines == 4);
			addAction(ActionButtonType.dockLines6, String.Format(m_sDockedLinesText, 6), lines == 6);
						
			// The timer is started in the constructor, before the form is shown, and with
			// AutoReset true it fires every 500 ms until FormClosing stops it.
			_mouseClickTimerToClose = new System.Timers.Timer();
            _mouseClickTimerToClose.Interval = 500;
            _mouseClickTimerToClose.AutoReset = true;
            _mouseClickTimerToClose.Elapsed += MouseClickTimerToClose_Elapsed;
			_mouseClickTimerToClose.Start();
						            
			Width = MaxWidth + 2;
			// For example, if each of the four buttons were 30 px high, topMenuHeight would be 120
			// and the form 122 px high.
			Height = topMenuHeight + 2;
		}
		
		private void addAction(ActionButtonType action, string actiontext, bool check, bool separator = false)
		{
			var b = new ActionButtonEx(action, actiontext, null, check, separator);
            b.Location = new Point(1, topMenuHeight + 1);
            b.Width = MaxWidth;
		    b.ClickEvent += new ActionButtonEventHandler(Menu_ClickEvent);
            // Tab order follows the order of insertion, which the arrow-key handling relies on
            // because it sends Tab and Shift+Tab.
            b.TabIndex = Controls.Count;
            b.TabStop = true;
            Controls.Add(b);
            topMenuHeight += b.Height;			
		}
		
		/// <summary>
        /// Handles the arrow and escape keys for menu navigation
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true consumes the arrow key after it has been turned into a Tab, so focus
            // moves to the next button.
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
            else if (keyData == Keys.Escape)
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
		
		/// <summary>
		/// ClickEvent is raised before Close, so handlers run while the menu is still open.
		/// </summary>
		private void Menu_ClickEvent(ActionButtonEventArgs e)
		{
			Trace.WriteLine("Hamburger Favorites - receive Menu_ClickEvent");
			OnClickEvent(e);
			Close();
		}
		
		protected override void WndProc(ref Message m)
        {
            // On WM_NCACTIVATE with WParam zero (deactivation), the menu closes only when the
            // cursor is outside it.
            if (m.Msg == 134 /*WM_NCACTIVATE*/)
            {
                if (m.WParam.ToString() == "0")
                {
                    if (Visible)
                    {
                        if (!RectangleToScreen(DisplayRectangle).Contains(Cursor.Position))
                        {
                        	Close();
                        }
                    }
                }
            }
            
            base.WndProc(ref m);
        }
		
		/// <summary>
		/// Stopping and disposing the timer here keeps any later tick from touching the closing
		/// form.
		/// </summary>
		private void DockUndockSubMenu_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this != null) FormClosing -= DockUndockSubMenu_FormClosing;
            _mouseClickTimerToClose.Stop();
            _mouseClickTimerToClose.Dispose();
        }
		
		private void MouseClickTimerToClose_Elapsed(object sender, ElapsedEventArgs e)
		{
			// System.Timers.Timer raises Elapsed on a pool thread, so the call is posted back to
			// the UI thread with the same arguments.
			if (InvokeRequired)
            {
                BeginInvoke(
                    new MouseClickTimerToClose_ElapsedDelegate(
                        MouseClickTimerToClose_Elapsed),
                    new[] { sender, e });
            }
            else
            {
                lock (_lockBeforeClose)
                {
                    if (this != null && !this.IsDisposed)
                    {
                            if (RectangleToScreen(DisplayRectangle).Contains(Cursor.Position))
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
		}
		
		/// <summary>
		/// Hides the menu without closing it, so FormClosing is not raised and the polling timer
		/// keeps running; any thread may call it.
		/// </summary>
		internal void HideSubMenuLayout()
		{
			if (InvokeRequired)
            {
                BeginInvoke(new HideSubMenuLayoutDelegate(HideSubMenuLayout));
            }
            else if (this != null && !this.IsDisposed)
            {
            	Hide();
            }
		}
					
		private delegate void HideSubMenuLayoutDelegate();

		private delegate void MouseClickTimerToClose_ElapsedDelegate(object sender, ElapsedEventArgs e);
    }
}
