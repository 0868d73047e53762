/*
 * Drives the make-call pop-up menus and the show/hide of the search row for the contact search
 * control. OpenMakeCallSubMenu builds a device sub-menu from UserDeviceService, places it beside
 * _makeCallMenu when that exists, and the sub-menu's FormClosing handler then closes _makeCallMenu
 * too unless the cursor is over it. Click handlers add typed text to contactBoard, raise the menu
 * event, or reveal the search row. A timer hides the row again when the search text is blank and
 * the board is hidden. ShowSearchOrDial can be reached off the UI thread, as from the timer's
 * Elapsed, so it marshals itself back with BeginInvoke.
 */
namespace Siemens.OptiClient.PhoneControls
{
    using Siemens.OptiClient.DirectoryService;
    using Siemens.OptiClient.UserDeviceService;
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Timers;
    using System.Windows.Forms;
    using Siemens.OptiClient.Base;

    public partial class ContactSearchControl : UserControl
    {
        #region Private class

        /// <summary>
        /// Tests hover rather than mere openness: true only when the menu exists, is not disposed,
        /// and the cursor lies inside its display rectangle converted to screen coordinates.
        /// </summary>
        public bool IsMakeCallWindowOpened()
        {
            if (_makeCallMenu != null
                    && !_makeCallMenu.IsDisposed
                    && _makeCallMenu.RectangleToScreen(_makeCallMenu.DisplayRectangle).Contains(Cursor.Position))
            {
                return true;
            }
            return false;
        }

        private void OpenMakeCallSubMenu(SearchEventArgs e)
        {
            // retrieve all devices
            DeviceInfo[] deviceInfos = null;
            // Nothing is shown if the service is missing or returns no device list, so the caller
            // gets no sub-menu in that case.
            if (this.UserDeviceService == null)
            {
                return;
            }
            deviceInfos = this.UserDeviceService.GetAllDevices();

            if (deviceInfos == null)
            {
                return;
            }

            // The conference participant is passed on only when the event carries one; otherwise
            // the two-argument constructor is used.
            if (e.ConferenceSettingsParticipant != null)
            {
                _makeCallSubMenu = new MakeCallSubMenu(deviceInfos, e.ActionValue, 
                    e.ConferenceSettingsParticipant);
            }
            else
            {
                _makeCallSubMenu = new MakeCallSubMenu(deviceInfos, e.ActionValue);
            }

            _makeCallSubMenu.Location = e.Point;

            // Without a main menu the sub-menu stays at e.Point; with one it is aligned to the
            // menu's top and overlaps its right edge by 10 pixels.
            if (_makeCallMenu != null)
            {
                _makeCallSubMenu.WindowState = FormWindowState.Normal;
                _makeCallSubMenu.Left = _makeCallMenu.Right - 10;

                _makeCallSubMenu.Top = _makeCallMenu.Top;

                _makeCallSubMenu.AutoSize = true;

                // The X before fixFormLocation is kept so a leftward shift can be detected; if the
                // call moved the sub-menu left, it is flipped to the main menu's left side with 5
                // pixels of overlap, e.g. main menu at X=800 and sub-menu width 200 gives posX =
                // 800 - 200 + 5 = 605.
                int checkBeginPosition = _makeCallSubMenu.Location.X;
                Utils.getInstance().fixFormLocation(_makeCallSubMenu, true);
                int posX = _makeCallSubMenu.Location.X, posY = _makeCallSubMenu.Location.Y;
                if (posX < checkBeginPosition)
                {
                    posX = _makeCallMenu.Location.X - _makeCallSubMenu.Size.Width + 5;
                    _makeCallSubMenu.Location = new Point(posX, posY);
                }
                else
                {
                    _makeCallSubMenu.Location = new Point(posX, posY);
                }
            }
            // Runs for both placements, including the e.Point one that skipped the block above.
            Utils.getInstance().fixFormLocation(_makeCallSubMenu, true);
            // Handlers are attached before Show so a click or close right after showing is not
            // missed.
            _makeCallSubMenu.ClickToMakeCallEvent += OnClickToMakeCallEvent;
            _makeCallSubMenu.FormClosing += _makeCallSubMenu_FormClosing;
            _makeCallSubMenu.Show();


            if (_makeCallSubMenu.Visible)
            {
                Trace.WriteLine("UserContactEx, OpenMakeCallSubMenu");
            }
        }

        private void _makeCallSubMenu_FormClosing(object sender, FormClosingEventArgs e)
        {
            Trace.WriteLine("ContactSearchControl, _makeCallSubMenu_FormClosing - then close MakeCallMenu too");

            // Keeps the main menu open when the sub-menu closes because the cursor moved back onto
            // the main menu.
            if (_makeCallMenu != null
                    && !_makeCallMenu.IsDisposed
                    && !_makeCallMenu.RectangleToScreen(_makeCallMenu.DisplayRectangle).Contains(Cursor.Position))
            {
                _makeCallMenu.Close();
            }
        }

        #endregion

        #region Event on click

        private void PbSearchAddToBoard_Click(object sender, EventArgs e)
        {
            MouseEventArgs mouseEvent = e as MouseEventArgs;
            // A non-mouse click, whose args are not MouseEventArgs, is accepted; right and middle
            // mouse buttons are ignored.
            if (mouseEvent == null || mouseEvent.Button == MouseButtons.Left)
            {
                Trace.WriteLine("ContactSearchControl, PbSearchAddToBoard_Click:" + tbSearchText.Text);
                string phone = tbSearchText.Text.Trim();
                // The trimmed search text is passed as both of the first two arguments and also
                // set as the contact's ExternalId.
                Participant participant = new Participant(phone, phone,"");
                participant.Contact.ExternalId = phone;
                contactBoard.add(participant);

                // The board is shown and the search results cleared once the participant is added.
                ChangeControlsVisibleProperty(true, true, contactBoard);
                SearchCleanResult();
            }
        }

       

        private void TimerAutoHideSearch_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Auto-hide only when the box holds nothing but whitespace and the board is hidden, so
            // a pending search or an open board keeps the row.
            if (string.IsNullOrEmpty(tbSearchText.Text.Trim()) && contactBoard.Visible == false)
            {
                ShowSearchOrDial(false);
            }
        }

        private void pbVerticalDots_Click(object sender, EventArgs e)
        {
            MouseEventArgs mouseEvent = e as MouseEventArgs;
            if (mouseEvent == null || mouseEvent.Button == MouseButtons.Left)
            {
                Trace.WriteLine("ContactSearchControl, pbVerticalDots_Click");
                OnMenuEvent(new EventArgs());
            }
        }

        private void lbSearchOrDial_Click(object sender, EventArgs e)
        {
            this.ShowSearchOrDial(true);
        }

        public void ShowSearchOrDial(bool show)
        {
            if (this.InvokeRequired)
            {
                // Posts the same call to the UI thread and returns at once; the work runs later on
                // that thread.
                this.BeginInvoke(new ShowSearchOrDialDelegate(this.ShowSearchOrDial), new object[] { show });
            }
            else
            {
                if (show)
                {
                    // Setting Enabled false then true restarts the timer's countdown, so each show
                    // gets the full interval before auto-hide.
                    _tmrAutoHideSearch.Enabled = false;

                    _tmrAutoHideSearch.Enabled = true;
                    _tmrAutoHideSearch.Start();

                    Trace.WriteLine("ContactSearchControl, ShowSearchOrDial, show: " + show.ToString());
                    lbGroupTeamSelection.Show();
                    pnSearchTop.Height = _pnSearchTopHeight;
                    
                    RepositionControls();

                    SetFocusOntbSearchText();
                    lbSearchOrDial.Hide();
                }
                else
                {
                    // Height 0 marks the hidden state, so a repeated hide does no work and writes
                    // no trace.
                    if (pnSearchTop.Height > 0)
                    {
                        Trace.WriteLine("ContactSearchControl, ShowSearchOrDial, show: " + show.ToString());
                        this.pbVerticalDots.Show();
                        lbSearchOrDial.Show();
                        lbGroupTeamSelection.Hide();

                        pnSearchTop.Height = 0;
                        
                        RepositionControls();
                    }
                }
            }
        }

        
        private void ShowMessageNoFoundResults()
        {
            Trace.WriteLine("ContactSearchControl, ShowMessageNoFoundResults");
            // The no-results label is placed inside the result panel's controls.
            pnSearchResult.Controls.Add(lbNoResultsFoundText);
        }

        private void pbGroupAddToBoardSmall_MouseHover(object sender, EventArgs e)
        {
            // Swaps to the hover image; the matching MouseLeave handler restores the normal one,
            // and the other two image pairs below follow the same pattern.
            pbGroupAddToBoardSmall.BackgroundImage = Properties.Resources.add2BoardHover;
        }

        private void pbGroupAddToBoardSmall_MouseLeave(object sender, EventArgs e)
        {
            pbGroupAddToBoardSmall.BackgroundImage = Properties.Resources.add2Board;
        }

        private void pbVerticalDots_MouseHover(object sender, EventArgs e)
        {
            pbVerticalDots.BackgroundImage = Properties.Resources._3DotsVerticalHover;
        }

        private void pbVerticalDots_MouseLeave(object sender, EventArgs e)
        {
            pbVerticalDots.BackgroundImage = Properties.Resources._3DotsVertical;
        }

        private void pbGroupMakeCallSmall_MouseHover(object sender, EventArgs e)
        {
            pbGroupMakeCallSmall.BackgroundImage = Properties.Resources.makeCallHover;
        }

        private void pbGroupMakeCallSmall_MouseLeave(object sender, EventArgs e)
        {
            pbGroupMakeCallSmall.BackgroundImage = Properties.Resources.makeCall;
        }


        private void pnSearchTop_SizeChanged(object sender, EventArgs e)
        {
            // Height changes from ShowSearchOrDial arrive here and trigger the search panel
            // resize.
            resizeSearchPanel();
        }

    #endregion

        #region Controls
        protected override void Dispose(bool disposing)
        {
            // Disposes the container of designer components only on explicit disposal, before the
            // base class cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
