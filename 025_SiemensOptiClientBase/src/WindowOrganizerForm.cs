/*
 * Shows a borderless, topmost popup of window-arrangement choices, centered on a given screen.
 * ShowArrangeOptions stores the screen, form count and monitor count in static fields, which the
 * constructor and the Load handler then read, and starts a background STA thread running the
 * form's own message loop. Only one form exists at a time, tracked in a static field. A choice is
 * applied by clicking an item or pressing 1 to 4, and Escape closes the form. A one-shot timer is
 * re-armed every second and closes the form after 15 seconds or once Stop is called. Every close
 * path runs through CloseForm, which marshals to the form's thread and clears the static state.
 */
using Siemens.Runtime;
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
namespace Siemens.OptiClient.Base
{
    public partial class WindowOrganizerForm : Form
    {
        private static readonly string lng_topic = typeof(WindowOrganizerForm).Name;
        /// <summary>
        /// Localized title looked up under a topic named after this class, with "Arrange Windows"
        /// as the default.
        /// </summary>
        private static readonly string WindowOrganizerTitleText = Lng.GetString(lng_topic, "WindowOrganizerTitle.Text", "Arrange Windows");

        private static readonly string _sCategory = "WNORG";
        private delegate void CloseDelegate();
        /// <summary>
        /// While non-null, ShowArrangeOptions starts no second thread; CloseFormInternal resets it
        /// to null.
        /// </summary>
        private static WindowOrganizerForm _windowsOrganizeForm = null;
        /// <summary>
        /// Set by Stop from any thread and polled by the timer callback.
        /// </summary>
        private static bool _stop = false;
        /// <summary>
        /// The constructor dereferences this, so ShowArrangeOptions must set it before the form is
        /// created.
        /// </summary>
        private static Screen _screen = null;
        private static int _openedForms = 0;
        private static int _monitors = 0;
        /// <summary>
        /// Created with an infinite period, so it fires once; OnTimerCloseElapsed replaces it to
        /// get the next tick.
        /// </summary>
        private System.Threading.Timer _closeTimer;
        private Stopwatch _sw;


        private static bool TraceActive
        {
            get { return Siemens.Diagnostics.Trace.Active; }
        }
        private static void TW(string sMessage)
        {
            // Only for internal debugging purposes          
            Siemens.Diagnostics.Trace.WriteLine(sMessage, _sCategory);
        }

        public WindowOrganizerForm()
        {
            InitializeComponent();
            StartPosition = FormStartPosition.Manual;
            // Position to the center. Sub 80 takes the panelTitle into account.
            Top = _screen.Bounds.Top + ((_screen.Bounds.Height - Height) / 2) - 80;
            // Position to the center.
            Left = _screen.Bounds.Left + ((_screen.Bounds.Width - Width) / 2);

            lbTitle.Text = "Openscape Fusion - " + WindowOrganizerTitleText;
            // Runs on a thread-pool thread; the state argument is not read by the callback.
            _closeTimer = new System.Threading.Timer(OnTimerCloseElapsed, true, 1000, Timeout.Infinite);
            // Starts the 15-second lifetime that OnTimerCloseElapsed checks.
            _sw = Stopwatch.StartNew();
            //Because during SignOff this form was still open had an exception
            //during its dispose. There was also an exception if the Sign Off was
            //executed on a background thread later on.
            //Solution force the close of the Window Organizer from the application.
            Siemens.OptiClient.Runtime.Application.ShutingDownStateChanged += Application_ShutingDownStateChanged;
        }

        private void Application_ShutingDownStateChanged(object sender, EventArgs e)
        {
            // The event fires on any change of the shutdown state, so this acts only when shutdown
            // begins.
            if (Siemens.OptiClient.Runtime.Application.ShutingDown)
            {
                CloseForm();
            }
        }

        #region Windows layout
        private void WindowOrganizerForm_Load(object sender, EventArgs e)
        {
            populateItems();
        }

        /// <summary>
        /// The array slot is fixed per layout kind, while index is the running 1-based number shown
        /// on each item, so the numbers stay gapless. Example: 3 forms, 1000 px working width and 2
        /// monitors give Grid as 1, Three_2Monitors as 2 and Cascade as 3. Any form count other
        /// than 1 to 3 offers only Cascade.
        /// </summary>
        private void populateItems()
        {
            WindowOrganizerItem[] items = new WindowOrganizerItem[4];
            int index = 1;
            if (_openedForms == 1)
            {
                items[0] = new WindowOrganizerItem(index, ArrangeLayout.One_single);
                flowLayoutPanel.Controls.Add(items[0]);
                index++;
            }
            else if (_openedForms == 2)
            {
                // Split layouts are offered only when the working area is wider than 700 px.
                if (_screen.WorkingArea.Width > 700)
                {
                    items[0] = new WindowOrganizerItem(index, ArrangeLayout.Two_divided50);
                    flowLayoutPanel.Controls.Add(items[0]);
                    index++;
                    items[1] = new WindowOrganizerItem(index, ArrangeLayout.Two_divided70);
                    flowLayoutPanel.Controls.Add(items[1]);
                    index++;
                }
                if (_monitors > 1)
                {
                    items[2] = new WindowOrganizerItem(index, ArrangeLayout.Two_2Monitors);
                    flowLayoutPanel.Controls.Add(items[2]);
                    index++;
                }
            }
            else if (_openedForms == 3)
            {
                // Three side-by-side windows need more than 1400 px; the grid needs more than 700.
                if (_screen.WorkingArea.Width > 1400)
                {
                    items[0] = new WindowOrganizerItem(index, ArrangeLayout.Three_SideBySide);
                    flowLayoutPanel.Controls.Add(items[0]);
                    index++;
                }
                if (_screen.WorkingArea.Width > 700)
                {
                    items[1] = new WindowOrganizerItem(index, ArrangeLayout.Three_Grid);
                    flowLayoutPanel.Controls.Add(items[1]);
                    index++;
                }
                if (_monitors > 1)
                {
                    items[2] = new WindowOrganizerItem(index, ArrangeLayout.Three_2Monitors);
                    flowLayoutPanel.Controls.Add(items[2]);
                    index++;
                }
            }
            // Cascade is added in every case and is always the last item.
            items[3] = new WindowOrganizerItem(index, ArrangeLayout.Cascade);
            flowLayoutPanel.Controls.Add(items[3]);
            index++;
        }
        #endregion

        #region KeyDown Short cuts
        /// <summary>
        /// Digit N applies the Nth control in the panel, which matches the numbers assigned in
        /// populateItems. If there are fewer items than N, the form closes instead. The casts
        /// assume that every panel control is a WindowOrganizerItem.
        /// </summary>
        private void WindowOrganizerForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (TraceActive)
            {
                TW("WindowOrganizerForm_KeyDown, KeyCode: " + e.KeyCode.ToString());
            }
            if (e.KeyCode == Keys.D1 || e.KeyCode == Keys.NumPad1)
            {
                if (flowLayoutPanel.Controls.Count >= 1)
                {
                    WindowOrganizerItem wo = ((WindowOrganizerItem)flowLayoutPanel.Controls[0]);
                    wo.ApplyArrangeLayout();
                }
                else
                {
                    CloseForm();
                }
            }
            else if (e.KeyCode == Keys.D2 || e.KeyCode == Keys.NumPad2)
            {
                if (flowLayoutPanel.Controls.Count >= 2)
                {
                    WindowOrganizerItem wo = ((WindowOrganizerItem)flowLayoutPanel.Controls[1]);
                    wo.ApplyArrangeLayout();
                }
                else
                {
                    CloseForm();
                }
            }
            else if (e.KeyCode == Keys.D3 || e.KeyCode == Keys.NumPad3)
            {
                if (flowLayoutPanel.Controls.Count >= 3)
                {
                    WindowOrganizerItem wo = ((WindowOrganizerItem)flowLayoutPanel.Controls[2]);
                    wo.ApplyArrangeLayout();
                }
                else
                {
                    CloseForm();
                }
            }
            else if (e.KeyCode == Keys.D4 || e.KeyCode == Keys.NumPad4)
            {
                if (flowLayoutPanel.Controls.Count >= 4)
                {
                    WindowOrganizerItem wo = ((WindowOrganizerItem)flowLayoutPanel.Controls[3]);
                    wo.ApplyArrangeLayout();
                }
                else
                {
                    CloseForm();
                }
            }

            // Kept as a separate if so that Escape closes the form whatever the digit branches
            // did.
            if (e.KeyCode == Keys.Escape)
            {
                CloseForm();
            }
        }
        #endregion

        /// <summary>
        /// The parameters are stored even when a form is already open. That form keeps the items it
        /// built at Load, and the stored values apply to the next form. _stop is reset so that an
        /// earlier Stop does not close the new form.
        /// </summary>
        public static void ShowArrangeOptions(Screen screen, int openedForms, int monitors)
        {
            _stop = false;
            _screen = screen;
            _openedForms = openedForms;
            _monitors = monitors;
            if (_windowsOrganizeForm != null)
                return;
            Thread th = new Thread(ShowForm);
            th.IsBackground = true;
            // WinForms needs an STA thread; IsBackground means this thread does not keep the
            // process alive.
            th.SetApartmentState(ApartmentState.STA);
            th.Start();
        }

        /// <summary>
        /// Takes effect at the next timer tick, within about one second.
        /// </summary>
        public static void Stop()
        {
            _stop = true;
        }
        private static void ShowForm()
        {
            _windowsOrganizeForm = new WindowOrganizerForm();
            // Blocks this thread, running the form's message loop until the form closes.
            System.Windows.Forms.Application.Run(_windowsOrganizeForm);
        }

        /// <summary>
        /// Callable from any thread, such as the timer, the shutdown event or the UI. Invoke runs
        /// CloseFormInternal synchronously on the form's thread. An exception thrown if the form is
        /// disposed between the check and the Invoke is swallowed and only traced.
        /// </summary>
        public static void CloseForm()
        {
            try
            {
                if (_windowsOrganizeForm != null && !_windowsOrganizeForm.Disposing && !_windowsOrganizeForm.IsDisposed)
                {
                    _windowsOrganizeForm.Invoke(new CloseDelegate(CloseFormInternal));
                }
            }
            catch
            {
                if (TraceActive)
                {
                    TW("WindowOrganizerForm, CloseForm aready performed");
                }
            }
        }

        /// <summary>
        /// Disposes every item before clearing the panel, because Clear alone removes the items
        /// without disposing them.
        /// </summary>
        private void WindowOrganizerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //the controls have to be disposed
            if (flowLayoutPanel.Controls.Count > 0)
            {
                foreach (WindowOrganizerItem ctl in flowLayoutPanel.Controls)
                {
                    ctl.Dispose();
                }
            }
            flowLayoutPanel.Controls.Clear();
        }

        /// <summary>
        /// Runs on the form's thread. Resetting the field and _stop lets the next
        /// ShowArrangeOptions start a new thread.
        /// </summary>
        private static void CloseFormInternal()
        {
            if (TraceActive)
            {
                TW("WindowOrganizerForm, CloseFormInternal");
            }
            WindowOrganizer.Exit();
            if (_windowsOrganizeForm != null && !_windowsOrganizeForm.Disposing && !_windowsOrganizeForm.IsDisposed)
            {
                _windowsOrganizeForm.Close();
            }
            _windowsOrganizeForm = null;
            _stop = false;
        }

        #region keep the window alive during 15 sec
        /// <summary>
        /// When the form is already gone, the timer is disposed and no next tick is scheduled,
        /// which ends the chain.
        /// </summary>
        private void OnTimerCloseElapsed(object state)
        {
            if (Disposing || IsDisposed)
            {
                _closeTimer.Dispose();
                return;
            }
            // Elapsed time is measured from the constructor. Example: with Stop called at 4.3 s,
            // the tick near 5 s closes the form.
            if (_stop || _sw.ElapsedMilliseconds >= 15000)
            {
                if (TraceActive)
                {
                    TW("WindowOrganizerForm, OnTimerCloseElapsed - request to close");
                }
                CloseForm();
            }
            else
            {
                _closeTimer.Dispose();
                // The old timer is disposed and a new one-shot timer is created, giving one tick
                // about every second.
                _closeTimer = new System.Threading.Timer(OnTimerCloseElapsed, true, 1000, Timeout.Infinite);
            }
        }
        #endregion

        #region Close by clicking on Close button
        private void pbClose_Click(object sender, EventArgs e)
        {
            if (TraceActive)
            {
                TW("WindowOrganizerForm, pbClose_Click");
            }
            CloseForm();
        }
        #endregion

        /// <summary>
        /// Wired to both MouseEnter and MouseHover, so the hover image appears as soon as the
        /// pointer enters.
        /// </summary>
        private void pbClose_MouseHover(object sender, EventArgs e)
        {
            pbClose.BackgroundImage = global::Siemens.OptiClient.Base.Properties.Resources.Button_CloseBlackHover;
        }

        private void pbClose_MouseLeave(object sender, EventArgs e)
        {
            pbClose.BackgroundImage = global::Siemens.OptiClient.Base.Properties.Resources.Button_CloseBlack;
        }

        private void WindowOrganizerForm_Activated(object sender, EventArgs e)
        {
            // Set on every activation so the popup stays above the windows it arranges.
            this.TopMost = true;
        }
    }
}
