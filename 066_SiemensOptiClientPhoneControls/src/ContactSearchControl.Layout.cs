/*
 * Lays out a contact search panel and keeps its contact buttons in step with directory and
 * tell-me-when services. Resize requests are debounced through a one-shot timer into
 * RepositionControls, which sizes and moves the parent form, stacks the header panels from the top
 * and then calls ResizeSearchResultItems to flow the result buttons into rows. A background loop
 * waits for the contact directory and then the tell-me-when service, subscribes to their events
 * and fills the sorted contact dictionary. The two displayed-button dictionaries are shared with
 * tell-me-when updates, so lookups and additions on the non-outlook one hold a lock on it, and UI
 * changes from other threads are passed to the UI thread with Invoke or BeginInvoke.
 */
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.TellMeWhenService;
using Siemens.OptiClient.UserDeviceService;
using Siemens.Runtime;
using Siemens.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Base;
using System.Drawing;
using UserControl = System.Windows.Forms.UserControl;
using String = System.String;

namespace Siemens.OptiClient.PhoneControls
{
    public partial class ContactSearchControl : UserControl
    {
        /// <summary>
        /// Signature used to re-post ResizeSearchResultItems onto the UI thread when it is called
        /// from another thread.
        /// </summary>
        public delegate void ResizeSearchResultItemsDelegate();

        /// <summary>
        /// Flows the children of pnSearchResult left to right into rows of equal-width buttons, and
        /// gives each other control a full-width row of its own. Calls from other threads are
        /// queued asynchronously, so the layout happens later on the UI thread.
        /// </summary>
        private void ResizeSearchResultItems()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ResizeSearchResultItemsDelegate(ResizeSearchResultItems));
            }
            else
            {
                //if search control is deactivated, nothing has to be done
                if (this.ParentForm == null) return;

                // Nothing is laid out while the control has no parent form.
                Trace.WriteLine("ContactSearchControl, ResizeSearchResultItems (E)");
                // Assumed true until the row count is found to fit in the panel; it decides
                // whether the last button in a row leaves room for the scroll bar.
                bool bShowVertScrollbar = true;
                int shiftX = 0;

                // AutoScrollPosition.Y is zero or negative once the panel is scrolled, so the
                // layout starts at the scrolled offset and keeps the visible content in place.
                int shiftY = pnSearchResult.AutoScrollPosition.Y;

                // Columns are the usable width divided by the minimum button width. For example,
                // with a width of 617, a scroll bar of 17 and a minimum of 200, this gives 600 /
                // 200 = 3; a width too narrow for one button still gives 1.
                int numControlCols = (this.Width - SystemInformation.VerticalScrollBarWidth) / _minUserContactExWidth;
                if (numControlCols < 1)
                    numControlCols = 1;

                // Layout 2 needs at least three columns before the tab strip is shown; the other
                // layouts show it from two columns on.
                if (_layout == 2)
                {
                    if (numControlCols < 3)
                        _groupTeamTabSelection.Hide();
                    else
                        _groupTeamTabSelection.Show();
                }
                else
                {
                    if (numControlCols == 1)
                        _groupTeamTabSelection.Hide();
                    else
                        _groupTeamTabSelection.Show();
                }

                // With the example numbers, each button gets 600 / 3 - 1 = 199 pixels.
                int controlWidth = (this.Width - SystemInformation.VerticalScrollBarWidth) / numControlCols - 1;
                //calculate if control can be displayed all in one column, so that we can resize accordingly
                int controlRows = (int)Math.Ceiling((float)pnSearchResult.Controls.Count / (float)numControlCols);
                // When every row fits in the visible panel height, no scroll bar appears and the
                // full width can be used.
                if (controlRows * _userContactExHeight < pnSearchResult.Height + shiftY)
                {
                    bShowVertScrollbar = false;
                    // When all buttons fit side by side in one row, they share the full width,
                    // each at most twice the minimum. For example, 2 buttons in 617 pixels would
                    // get 308 each, capped at 400.
                    if ((pnSearchResult.Controls.Count != 0) && ((pnSearchResult.Controls.Count * _minUserContactExWidth) < this.Width))
                    {
                        controlWidth = this.Width / pnSearchResult.Controls.Count;
                        if (controlWidth > 2 * _minUserContactExWidth)
                        {
                            controlWidth = 2 * _minUserContactExWidth;
                        }
                    }
                    else
                    {
                        // Otherwise the columns share the full width, because no scroll bar takes
                        // space.
                        controlWidth = this.Width / numControlCols;
                    }
                }
                // Contacts already on the contact board are read here so that their result buttons
                // can be disabled below.
                List<string> lstContactBoard = contactBoard.ListContactsBoard;
                // Set after the last button of a row, so the next control starts a new row.
                bool bFlag = false;

                foreach (Control control in pnSearchResult.Controls)
                {
                    if (!control.Visible) control.Visible = true;
                    // The row break is deferred to the next control, so a row that ends on the
                    // last control does not add an empty row.
                    if (bFlag)
                    {
                        shiftX = 0;
                        shiftY += _userContactExHeight;
                        bFlag = false;
                    }
                    if (control is UserContactEx)
                    {
                        control.Location = new Point(shiftX, shiftY);
                        // A button stays in the current row while another half button would still
                        // fit after it. With width 617 and 199-pixel buttons, the checks are 0 +
                        // 298.5 and 199 + 298.5, which pass, and 398 + 298.5, which fails, so the
                        // third button ends the row.
                        if (shiftX + 1.5 * controlWidth < this.Width)
                        {
                            control.Width = controlWidth;
                            shiftX += controlWidth;
                        }
                        else
                        {
                            // The last button in a row takes the remaining width, less the scroll
                            // bar when one is shown, capped at twice the minimum. In the example
                            // it gets 617 - 398 - 17 = 202.
                            int iMaxWidth;
                            if (bShowVertScrollbar)
                                iMaxWidth = this.Width - shiftX - SystemInformation.VerticalScrollBarWidth;
                            else
                                iMaxWidth = this.Width - shiftX;
                            if (iMaxWidth > 2 * _minUserContactExWidth)
                            {
                                iMaxWidth = 2 * _minUserContactExWidth;
                            }
                            control.Width = iMaxWidth;
                            bFlag = true;
                        }
                        UserContactEx uControl = (UserContactEx)control;
                        // A button is disabled while its contact's ExternalId is listed on the
                        // contact board.
                        uControl.Enabled = !lstContactBoard.Contains(uControl.ContactInfo.Contact.ExternalId);
                    }
                    else
                    {
                        // For the lbOutlookContactsText label, a row that is only partly filled is
                        // closed first by moving down one row height, plus a one-pixel gap in
                        // either case.
                        if (control == lbOutlookContactsText)
                        {
                            if (shiftX > 0)
                                shiftY += _userContactExHeight + 1;
                            else
                                shiftY += 1;
                        }
                        // Non-button controls always start at the left edge and take the full
                        // width, less the scroll bar when shown, and less one pixel.
                        shiftX = 0;
                        control.Location = new Point(shiftX, shiftY);
                        int iMaxWidth;
                        if (bShowVertScrollbar)
                            iMaxWidth = this.Width - shiftX - SystemInformation.VerticalScrollBarWidth - 1;
                        else
                            iMaxWidth = this.Width - shiftX - 1;
                        control.Width = iMaxWidth;
                        // The next row begins one pixel below this control, and any pending row
                        // break is cleared because the y position has already moved on.
                        shiftY += control.Height + 1;
                        bFlag = false;
                    }
                }
                Trace.WriteLine("ContactSearchControl, ResizeSearchResultItems (L)");
            }
        }

        /// <summary>
        /// Forced resize requests from the contact board go through the same debounce as other
        /// reposition requests.
        /// </summary>
        private void ContactBoard_RequestForceResizeEvent(object sender, EventArgs e)
        {
            Trace.WriteLine("ContactSearchControl, ContactBoard_RequestForceResizeEvent");
            RepositionControlsDelay();
        }

        /// <summary>
        /// Debounces repositioning: each call stops any pending timer and starts it again, so only
        /// the last call within the interval leads to a layout. The timer is single-shot and is
        /// created on demand.
        /// </summary>
        private void RepositionControlsDelay()
        {
            if (_tmrDelayRepositionControls != null)
                _tmrDelayRepositionControls.Stop();

            if (_tmrDelayRepositionControls == null)
            {
                _tmrDelayRepositionControls = new System.Timers.Timer();
                _tmrDelayRepositionControls.Elapsed += new System.Timers.ElapsedEventHandler(_tmrDelayRepositionControls_Elapsed);

                // The first timer created while the initial-timeout flag is set waits 15000 ms,
                // and the flag is then cleared. Every later timer waits 500 ms.
                if (this.DelayedRepositionControlsTimeoutInitalize)
                {
                    this.DelayedRepositionControlsTimeoutInitalize = false;
                    _tmrDelayRepositionControls.Interval = 15000;
                }
                else
                {
                    _tmrDelayRepositionControls.Interval = 500;
                }
                _tmrDelayRepositionControls.AutoReset = false;
            }
            _tmrDelayRepositionControls.Start();
        }

        /// <summary>
        /// Runs on a timer thread. Dropping the timer reference makes the next request create a new
        /// 500 ms timer.
        /// </summary>
        private void _tmrDelayRepositionControls_Elapsed(object sender, EventArgs e)
        {
            Trace.WriteLine("ContactSearchControl, _tmrDelayRepositionControls_Elapsed");
            if (_tmrDelayRepositionControls != null)
                _tmrDelayRepositionControls.Stop();
            _tmrDelayRepositionControls = null;
            // While a mouse button is held down, the layout is postponed by scheduling another
            // delay instead of moving controls under the pointer.
            if (Control.MouseButtons == MouseButtons.None)
            {
                // RepositionControls moves itself onto the UI thread. The tabs are refreshed for
                // m_selectedGroupId afterwards.
                RepositionControls();
                _groupTeamTabSelection.UpdateTabs(m_selectedGroupId, false);
            }
            else
            {
                RepositionControlsDelay();
            }
        }

        /// <summary>
        /// Makes auto-hide resizing move the form's top edge, so the bottom edge stays in place.
        /// </summary>
        public void SetDockedBottom(bool enable)
        {
            Trace.WriteLine("ContactSearchControl, SetDockedBottom: " + enable.ToString());
            _isDockedBottom = enable;
        }

        public void SetOriginalHeight(int height)
        {
            if (_restoreOriginalHeight != 0)
            {
                Trace.WriteLine("ContactSearchControl, SetOriginalHeight: " + height.ToString());
                _restoreOriginalHeight = height;
            }
        }
        /// <summary>
        /// Public entry for a layout refresh, debounced like the other requests.
        /// </summary>
        public void forceUpdate()
        {
            Trace.WriteLine("ContactSearchControl, ContactBoard forceUpdate");
            RepositionControlsDelay();
        }

        /// <summary>
        /// Signature used to re-post RepositionControls onto the UI thread.
        /// </summary>
        public delegate void RepositionControlsDelegate();

        /// <summary>
        /// Resizes the parent form for the current mode, stacks the header panels from the top,
        /// gives the result panel the remaining height and then lays out the result items. It does
        /// nothing while hidden or while the form is minimized.
        /// </summary>
        private void RepositionControls()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new RepositionControlsDelegate(RepositionControls));
            }
            else
            {
                if (!this.Visible)
                {
                    return;
                }
                //if search control is minimized, nothing has to be done
                if (this.ParentForm != null && this.ParentForm.WindowState == FormWindowState.Minimized)
                    return;

                Trace.WriteLine("ContactSearchControl, RepositionControls (E)");
                // An empty result list with search text entered shows the no-results message.
                if (pnSearchResult.Controls.Count == 0 && !String.IsNullOrEmpty(tbSearchText.Text))
                {
                    ShowMessageNoFoundResults();
                }

                //The phonecontrols have a fixed max width of 400
                if (this.Width > 400)
                    pnSearchTop.Width = 400;
                else
                    pnSearchTop.Width = this.Width;

                // Auto-hide grow: while the board is visible or the search top is expanded and the
                // form is shorter than the default height, the current height is saved and the
                // form is enlarged to the default. When docked at the bottom, the top is saved and
                // moved up by the same amount, so the bottom edge does not move.
                if (_isAutoHideSearch && (contactBoard.Visible || pnSearchTop.Height != 0) && this.ParentForm.Height < _restoreDefaultHeight)
                {
                    _restoreOriginalHeight = this.ParentForm.Height;

                    if (_isDockedBottom)
                    {
                        _restoreOriginalTop = this.ParentForm.Top;
                        this.ParentForm.Top = this.ParentForm.Bottom - _restoreDefaultHeight;
                    }
                    this.ParentForm.Height = _restoreDefaultHeight;

                }
                else if (_isAutoHideSearch && !contactBoard.Visible && pnSearchTop.Height == 0 && _restoreOriginalHeight > 0)
                {
                    if (_isDockedBottom)
                    {
                        this.ParentForm.Top = _restoreOriginalTop;
                        _restoreOriginalTop = 0;
                    }
                    this.ParentForm.Height = _restoreOriginalHeight;
                    _restoreOriginalHeight = 0;
                }
                else if (_isSearchOrDial)
                {
                    // Search-or-dial mode sizes the form to its content.
                    int iNewHeight;
                    // With a fixed bottom position, the height allows three result rows plus three
                    // pixels when there are results. For example, a 40-pixel top, 50-pixel rows, a
                    // hidden board and a hidden logo give 40 + 150 + 3 = 193. Top is then set to
                    // the bottom position minus the height, for example 800 - 193 = 607.
                    if (_fixBottomPos != 0)
                    {
                        if (pnSearchResult.Controls.Count > 0)
                        {
                            if (contactBoard.Visible)
                                iNewHeight = pnSearchTop.Height + 3 * this._userContactExHeight + contactBoard.Height;
                            else
                                iNewHeight = pnSearchTop.Height + 3 * this._userContactExHeight;
                            iNewHeight += 3;
                        }
                        else
                        {
                            if (contactBoard.Visible)
                                iNewHeight = pnSearchTop.Height + contactBoard.Height;
                            else
                                iNewHeight = pnSearchTop.Height;
                        }
                        if (!_isHideLogo)
                            iNewHeight += pnLogo.Height;
                        if (iNewHeight != this.ParentForm.Height)
                        {
                            this.ParentForm.Height = iNewHeight;
                            this.ParentForm.Top = _fixBottomPos - iNewHeight;
                        }
                    }
                    else
                    {
                        // Without a fixed bottom, the height grows by one row per result control
                        // and is capped at the default search-or-dial height. The logo height is
                        // added after the cap, so the logo is never cut off.
                        if (contactBoard.Visible)
                            iNewHeight = pnSearchTop.Height + pnSearchResult.Controls.Count * this._userContactExHeight + contactBoard.Height;
                        else
                            iNewHeight = pnSearchTop.Height + pnSearchResult.Controls.Count * this._userContactExHeight;
                        if (pnSearchResult.Controls.Count > 0)
                            iNewHeight += 3;
                        if (iNewHeight > _restoreDefaultSearchOrDialHeight)
                            iNewHeight = _restoreDefaultSearchOrDialHeight;
                        if (!_isHideLogo)
                            iNewHeight += pnLogo.Height;
                        if (iNewHeight != this.ParentForm.Height)
                        {
                            this.ParentForm.Height = iNewHeight;
                        }
                    }

                }

                // Panels are stacked top to bottom. The contact board takes the top slot when
                // visible, and otherwise the logo does unless it is hidden.
                int shiftY = 0;
                if (contactBoard.Visible)
                {
                    shiftY += contactBoard.Height;
                }
                else
                {
                    if (!_isHideLogo)
                        shiftY += pnLogo.Height;
                }
                pnSearchTop.Location = new Point(0, shiftY);

                shiftY += pnSearchTop.Height;

                if (pnGroupTeamSelection.Visible)
                {
                    pnGroupTeamSelection.Location = new Point(0, shiftY);
                    shiftY += pnGroupTeamSelection.Height;

                    // The selection label shows the my-contacts text for the all selection, the
                    // handy contacts title for the handy selection and otherwise the selection
                    // name itself.
                    if (m_sCurrentContactSelection == _idAll)
                    {
                        ChangeLabelTextProperty(l_sMyContacs, lbGroupTeamSelection);
                        ChangeLabelTextProperty(l_sMyContacs, lbSearchOrDial);
                    }
                    else if (m_sCurrentContactSelection == _idHandyContacts)
                    {
                        //Added for handy contact
                        IDictionary<string, IList<Contact>> dictContacts = UCHandyContacts.getInstance().Contacts;

                        //if app is launched and contacts are not loaded, load 'handy contacts'
                        if (Utils.getInstance().IsToSearchContacts())
                        {
                            // Handy contacts are taken from Utils when IsToSearchContacts reports
                            // that a search is due, instead of from the UCHandyContacts instance.
                            dictContacts = Utils.getInstance().GetHandyContacts();
                        }
                        // The label stays empty when there are no handy contacts.
                        string strHandyContacts = string.Empty;
                        if ((dictContacts != null) && (dictContacts.Count > 0))
                        {
                            strHandyContacts = userProfiles.HandyContactsTitle;
                        }
                        ChangeLabelTextProperty(strHandyContacts, lbGroupTeamSelection);
                        ChangeLabelTextProperty(strHandyContacts, lbSearchOrDial);
                    }
                    else
                    {
                        ChangeLabelTextProperty(m_sCurrentContactSelection, lbGroupTeamSelection);
                        ChangeLabelTextProperty(m_sCurrentContactSelection, lbSearchOrDial);
                    }
                }

                if (pnGroupTeam.Visible)
                {
                    pnGroupTeam.Location = new Point(0, shiftY);
                    shiftY += pnGroupTeam.Height;
                    ChangeLabelTextProperty(m_sCurrentContactSelection, lbGroupTeamName);
                }

                // The result panel fills whatever height the stacked panels leave, and its items
                // are laid out to fit that height.
                pnSearchResult.Location = new Point(0, shiftY);
                pnSearchResult.Height = this.Height - shiftY;
                ResizeSearchResultItems();
                Trace.WriteLine("ContactSearchControl, RepositionControls (L)");
            }
        }

        /// <summary>
        /// Gives the height of the search top, plus the board height only when the board holds at
        /// least one contact.
        /// </summary>
        public int getInitialHeight()
        {
            int iNewHeight = pnSearchTop.Height;

            if (contactBoard.ListContactsBoard.Count > 0)
            {
                iNewHeight += contactBoard.Height;
            }
            return iNewHeight;
        }

        /// <summary>
        /// Waits until the directory and tell-me-when services are available and registers for their events
        /// </summary>
        private void threadLoadServicesStart()
        {
            // Each flag is set once its stage is done; the loop ends only when both are set.
            bool contactManagerService = false;
            bool tmWService = false;
            try
            {
                Trace.WriteLine("ContactSearchControl, threadLoadServicesStart starts");
                // Polls every 500 ms and leaves early when the application is shutting down.
                do
                {
                    if (Siemens.OptiClient.Runtime.Application.ShutingDown)
                        break;

                    if (!contactManagerService)
                    {
                        // Subscriptions and contact loading wait until the directory service
                        // reports a connection.
                        if (contactDirectoryService != null && contactDirectoryService.IsConnected)
                        {
                            contactManagerService = true;

                            _groupTeamSelection.GroupTeamSelectionChanged += new EventHandler(GroupTeamSelectionChanged);
                            _groupTeamTabSelection.GroupTeamTabMenu += new EventHandler(pbVerticalDots_Click);
                            _groupTeamTabSelection.GroupTeamTabSelectionChanged += new EventHandler(GroupTeamTabSelectionChanged);
                            _groupTeamTabSelection.GroupTeamTabSelectionMakeCall += new EventHandler(GroupTeamTabSelectionMakeCall);
                            _groupTeamTabSelection.GroupTeamTabSelectionAdd2Board += new EventHandler(GroupTeamTabSelectionAdd2Board);
                            _groupTeamTabSelection.GroupTeamTabSelectionHamburger += new EventHandler(GroupTeamTabSelectionHamburger);

                            ContactSelectionInfo contactSelectionInfo = _groupTeamSelection.CheckSelection();
                            // The current group or team selection is applied before the contact
                            // lists are filled.
                            HandleContactsGroupsTeamsBasedOnSelection(false);

                            ContactManager.Contacts.Added += new ContactEventHandler(ContactManager_ContactsAdded);
                            ContactManager.Contacts.Removed += new ContactEventHandler(ContactManager_ContactsRemoved);

                            #region  Listen for Contact Manager events

                            ContactManager.UCGroups.GroupChanged += new UCGroupEventHandler(ContactManager_GroupChanged);
                            ContactManager.UCGroups.GroupRemoved += new UCGroupEventHandler(ContactManager_GroupRemoved);
                            ContactManager.UCGroups.GroupAdded += new UCGroupEventHandler(ContactManager_GroupAdded);

                            ContactManager.UCTeams.GroupChanged += new UCGroupEventHandler(ContactManager_GroupChanged);
                            ContactManager.UCTeams.GroupRemoved += new UCGroupEventHandler(ContactManager_GroupRemoved);
                            ContactManager.UCTeams.GroupAdded += new UCGroupEventHandler(ContactManager_GroupAdded);

                            #endregion Listen for Contact Manager events
                            // The contact dictionary is filled one entry per contact and then
                            // sorted once, instead of after each insertion.
                            SetDictPrivateSelectedContacts(ContactManager.Contacts.Items);

                            if (ContactManager.Contacts.Items != null && ContactManager.Contacts.Items.Length != 0)
                            {
                                foreach (var _contact in ContactManager.Contacts.Items)
                                {
                                    AddDictMyContacts(_contact);
                                }
                            }
                            SortDictMyContacts();
                            // The selection button is enabled only once contacts are loaded.
                            this.EnablePBGroupTeamSelection();

                            m_updateGroupTeamTimer.Start();
                            m_updateGroupTeamTimer.Interval = 500;

                            // The selection state and private search results are refreshed once
                            // the contacts are in place.
                            OnContactSelectionChanged(this.ShouldCollapseOrExpand());
                            UpdatePrivateSearchResultTimer();

                            Trace.WriteLine("ContactSearchControl, threadLoadServicesStart - ContactManagerService was loaded");
                        }
                    }
                    // The tell-me-when stage starts only after the contact stage, so its
                    // notifications can find contact buttons.
                    if (!tmWService & contactManagerService)
                    {
                        if (!tmWService)
                        {
                            if (tellMeWhenService != null)
                            {
                                tellMeWhenService.TellMeWhenAdded += new EventHandler<TellMeWhenListEventArgs>(tellMeWhenService_TellMeWhenAdded);
                                tellMeWhenService.TellMeWhenDeleted += new EventHandler<TellMeWhenListEventArgs>(tellMeWhenService_TellMeWhenDeleted);
                                tellMeWhenService.TellMeWhenTriggered += new EventHandler<TellMeWhenListEventArgs>(tellMeWhenService_TellMeWhenTriggered);
                                tellMeWhenService.TellMeWhenUpdated += new EventHandler<TellMeWhenListEventArgs>(tellMeWhenService_TellMeWhenUpdated);
                                tmWService = true;
                                Trace.WriteLine("ContactSearchControl, threadLoadServicesStart - TellMeWhenService was loaded");
                            }
                        }
                    }
                    Thread.Sleep(500);

                } while (!(contactManagerService & tmWService));

                Trace.WriteLine("ContactSearchControl, threadLoadServicesStart ends");
            }
            catch (ThreadAbortException ex)
            {
                // An aborted loader thread is logged instead of rethrown.
                Trace.WriteLine("ContactSearchControl, threadLoadServicesStart aborted by user - " + ex.Message);
            }
        }

        /// <summary>
        /// Signature used to run EnablePBGroupTeamSelection on the UI thread.
        /// </summary>
        delegate void EnablePBGroupTeamSelectionDelegate();

        /// <summary>
        /// Set enable to the PBGroupTeamSelection control
        /// </summary>
        private void EnablePBGroupTeamSelection()
        {
            if (this.InvokeRequired)
            {
                // Invoke is synchronous, so the loader thread waits until the UI thread has
                // enabled the button.
                this.Invoke(new EnablePBGroupTeamSelectionDelegate(this.EnablePBGroupTeamSelection));
            }
            else
                this.pbGroupTeamSelection.Enabled = true;
        }

        /// <summary>
        /// Debounces a full tell-me-when refresh by 2000 ms. Each new call stops and restarts the
        /// same timer, so several buttons added together cause a single refresh.
        /// </summary>
        private void setTellMeWhenNotificationDelay()
        {
            if (_tmrTMWDelay != null)
                _tmrTMWDelay.Stop();

            if (_tmrTMWDelay == null)
            {
                _tmrTMWDelay = new System.Timers.Timer();
                _tmrTMWDelay.Elapsed += new System.Timers.ElapsedEventHandler(_tmrDelayTMW_Elapsed);
                _tmrTMWDelay.Interval = 2000;
            }
            _tmrTMWDelay.Start();
        }

        /// <summary>
        /// The timer is stopped on each tick, so the refresh runs once. If the service is still
        /// missing, the timer is started again to retry after another 2000 ms.
        /// </summary>
        private void _tmrDelayTMW_Elapsed(object sender, EventArgs e)
        {
            Trace.WriteLine("ContactSearchControl, _tmrDelayTMW_Elapsed");
            if (_tmrTMWDelay != null)
                _tmrTMWDelay.Stop();
            if (tellMeWhenService != null)
            {
                // Every current tell-me-when entry is reapplied with the marker switched on.
                setTellMeWhenNotification(tellMeWhenService.GetAllTellMeWhen(), true);
            }
            else
            {
                Trace.WriteLine("ContactSearchControl, _tmrDelayTMW_Elapsed - TellMeWhen service was not loaded. Request new update");
                if (_tmrTMWDelay != null)
                    _tmrTMWDelay.Start();
            }
        }

        /// <summary>
        /// Finds the displayed button for each tell-me-when entry and switches its marker on or
        /// off. Entries with no matching button are skipped.
        /// </summary>
        private void setTellMeWhenNotification(TellMeWhenInfo[] tellMeWhenList, bool enable)
        {
            foreach (var tMW in tellMeWhenList)
            {
                UserContactEx userButton = null;
                bool foundContact = false;
                // The first match is by the entry's contact ExternalId as the dictionary key.
                if (TryGetPrivateContact(tMW.ContactInfo.ExternalId, out userButton))
                {
                    Trace.WriteLine("ContactSearchControl, setTellMeWhenNotification: Set notification to " + enable.ToString() + " for contact: " + tMW.ContactInfo.DisplayName + " (based on ExternalId)");
                    foundContact = true;
                }
                else
                {
                    // The fallback scans the displayed buttons for a non-empty SymUserId custom
                    // field that is contained in the entry's ContactUserID, and stops at the first
                    // hit.
                    lock (this._dictDisplayUserContactEx)
                    {
                        foreach (KeyValuePair<string, UserContactEx> _data in _dictDisplayUserContactEx)
                        {
                            String contactId = _data.Value.ContactInfo.Contact.CustomFields["SymUserId"];
                            if (!String.IsNullOrEmpty(contactId))
                            {
                                if ((tMW.ContactUserID != null) && (tMW.ContactUserID.Contains(contactId)))
                                {
                                    userButton = _data.Value;
                                    Trace.WriteLine("ContactSearchControl, setTellMeWhenNotification: Set notification to " + enable.ToString() + " for contact: " + tMW.ContactInfo.DisplayName + " (based on UserId)");
                                    foundContact = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (foundContact)
                {
                    // The marker is changed on the UI thread. Invoke blocks the caller until it is
                    // done.
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new MethodInvoker(() =>
                        {
                            userButton.SetTellMeWhenNotification(enable);
                        }
                        ));

                    }
                    else
                    {
                        userButton.SetTellMeWhenNotification(enable);
                    }
                }
            }
        }


        /// <summary>
        /// Added and updated entries switch the marker on.
        /// </summary>
        private void tellMeWhenService_TellMeWhenAdded(object sender, TellMeWhenListEventArgs e)
        {
            Trace.WriteLine("ContactSearchControl, Received tellMeWhenService_TellMeWhenAdded");
            setTellMeWhenNotification(e.TellMeWhenList, true);
        }

        /// <summary>
        /// Deleted entries switch the marker off.
        /// </summary>
        private void tellMeWhenService_TellMeWhenDeleted(object sender, TellMeWhenListEventArgs e)
        {
            Trace.WriteLine("ContactSearchControl, Received tellMeWhenService_TellMeWhenDeleted");
            setTellMeWhenNotification(e.TellMeWhenList, false);
        }

        /// <summary>
        /// Triggered entries also switch the marker off.
        /// </summary>
        private void tellMeWhenService_TellMeWhenTriggered(object sender, TellMeWhenListEventArgs e)
        {
            Trace.WriteLine("ContactSearchControl, Received tellMeWhenService_TellMeWhenTriggered");
            setTellMeWhenNotification(e.TellMeWhenList, false);
        }

        private void tellMeWhenService_TellMeWhenUpdated(object sender, TellMeWhenListEventArgs e)
        {
            Trace.WriteLine("ContactSearchControl, Received tellMeWhenService_TellMeWhenUpdated");
            setTellMeWhenNotification(e.TellMeWhenList, true);
        }

        public void SetLimitedMode(bool isLimitedMode)
        {
            Trace.WriteLine("ContactSearchControl, Received SetLimitedMode: " + isLimitedMode.ToString());
            m_bIsInLimitedMode = isLimitedMode;
        }

        #region Dictionary

        /// <summary>
        /// Replaces the contact dictionary with a new one built in ascending FirstNameOnlyForSelect
        /// order. Zero or one entries need no sorting.
        /// </summary>
        private void SortDictMyContacts()
        {
            Trace.WriteLine("ContactSearchControl, SortDictMyContacts - start");
            lock (_dictMyContacts)
            {
                if (_dictMyContacts != null && _dictMyContacts.Count > 1)
                    _dictMyContacts = _dictMyContacts.OrderBy(x => x.Value.FirstNameOnlyForSelect).ToDictionary(x => x.Key, x => x.Value);
            }
            Trace.WriteLine("ContactSearchControl, SortDictMyContacts - end");
        }

        /// <summary>
        /// Adds a participant keyed by ExternalId. A key already present is ignored, and a null
        /// ExternalId makes ContainsKey throw ArgumentNullException, which is caught and logged.
        /// </summary>
        private void AddDictMyContacts(Contact contact)
        {
            try
            {
                Participant _participant = new Participant(contact);

                lock (_dictMyContacts)
                {
                    if (!_dictMyContacts.ContainsKey(contact.ExternalId))
                    {
                        _dictMyContacts.Add(contact.ExternalId, _participant);
                    }
                }
            }
            catch (ArgumentNullException)
            {
                Trace.WriteLine("ContactSearchControl, AddDictMyContacts - null key" + contact.DisplayName);
            }
            catch (ArgumentException)
            {
                Trace.WriteLine("ContactSearchControl, An element with this key " + contact.DisplayName + ":" + contact.ExternalId + " already exists");
            }
            catch (Exception ex)
            {
                Trace.WriteLine("ContactSearchControl, AddDictMyContacts Exception: " + ex.Message);
                Trace.WriteLine("ContactSearchControl, AddDictMyContacts StackTrace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Creates and registers a button for a contact not yet displayed. It listens for presence
        /// changes on each comm address whose format is presence, in any letter case, and for image
        /// changes, then wires the button's click, board and menu events.
        /// </summary>
        private void AddDictDisplayUserContactEx(Contact contact)
        {
            try
            {
                lock (_dictDisplayUserContactEx)
                {
                if (!_dictDisplayUserContactEx.ContainsKey(contact.ExternalId))
                {
                    // register to the event for changes in presence state
                    foreach (CommAddr ca in contact.CommAddrs)
                    {
                        if (ca.Format.ToLower() == "presence")
                        {
                            ca.UserValueChanged += DictPrivateContactsCommAddr_UserValueChanged;
                        }
                    }
                    contact.ImageChanged += DisplayedUserContactEx_ImageChanged;

                    Participant _participant = new Participant(contact);
                    UserContactEx ucEx = new UserContactEx(_participant, this, false, false, _layout);
                    ucEx.ClickEvent += OnClickEvent;
                    ucEx.ClickAdd2BoardEvent += userButton_ClickAdd2BoardEvent;
                    ucEx.HamburgerMenuOpened += UserButton_HamburgerMenuOpened;
                    ucEx.HamburgerMenuClosed += UserButton_HamburgerMenuClosed;
                    ucEx.TabStop = true;
                    _dictDisplayUserContactEx.Add(_participant.Contact.ExternalId, ucEx);
                    Trace.WriteLine("ContactSearchControl, AddDictDisplayUserContactEx - Add contact: '" + _participant.DisplayName + "', business:" + _participant.Business + ", mobile:" + _participant.Mobile + ", home:" + _participant.Home + ", chat:" + _participant.Chat + ", presence:" + _participant.PresenceState.ToString() + ", ContactID:" + _participant.Contact.ExternalId);
                    // A new button needs its tell-me-when marker, so a debounced full refresh is
                    // scheduled.
                    this.setTellMeWhenNotificationDelay();
                }
                else
                {
                    // For a duplicate ExternalId the existing button is kept and only the contact
                    // details are logged.
                    Participant _participant = new Participant(contact);
                    Trace.WriteLine("ContactSearchControl, AddDictDisplayUserContactEx An element with this key already exist '" + _participant.DisplayName + "', business:" + _participant.Business + ", mobile:" + _participant.Mobile + ", home:" + _participant.Home + ", chat:" + _participant.Chat + ", presence:" + _participant.PresenceState.ToString() + ", ContactID:" + _participant.Contact.ExternalId);
                }
                }
            }
            catch (ArgumentNullException)
            {
                Trace.WriteLine("ContactSearchControl, AddDictDisplayUserContactEx - null key" + contact.DisplayName);
            }
            catch (ArgumentException)
            {
                Trace.WriteLine("ContactSearchControl, AddDictDisplayUserContactEx An element with this key " + contact.DisplayName + ", contactID:" + contact.ExternalId + " already exists");
            }
            catch (Exception ex)
            {
                Trace.WriteLine("ContactSearchControl, AddDictDisplayUserContactEx Exception: " + ex.Message);
                Trace.WriteLine("ContactSearchControl, AddDictDisplayUserContactEx StackTrace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns true with the button when the ExternalId is displayed. A missing id returns
        /// false with a null button, and a null id is caught and also returns false.
        /// </summary>
        public bool TryGetPrivateContact(string extenalId, out UserContactEx userButton)
        {
            bool bFound = true;
            userButton = null;
            try
            {
                lock (this._dictDisplayUserContactEx)
                {
                    if (this._dictDisplayUserContactEx.TryGetValue(extenalId, out userButton))
                    {
                        Trace.WriteLine("ContactSearchControl, TryGetPrivateContact Found userbutton id: " + extenalId);
                    }
                    else
                    {
                        bFound = false;
                        Trace.WriteLine("ContactSearchControl, TryGetPrivateContact userbutton id: " + extenalId + " is not found");
                    }
                }
            }
            catch (ArgumentNullException)
            {
                bFound = false;
                Trace.WriteLine("ContactSearchControl, TryGetPrivateContact extenalId is null");
            }
            return bFound;
        }

        /// <summary>
        /// Same registration as AddDictDisplayUserContactEx, but into the separate dictionary and
        /// without scheduling a tell-me-when refresh.
        /// </summary>
        private void AddDictDisplayOutlookUserContactEx(Contact contact)
        {
            try
            {
                if (!_dictDisplayOutlookUserContactEx.ContainsKey(contact.ExternalId))
                {
                    // register to the event for changes in presence state
                    foreach (CommAddr ca in contact.CommAddrs)
                    {
                        if (ca.Format.ToLower() == "presence")
                        {
                            ca.UserValueChanged += DictPrivateContactsCommAddr_UserValueChanged;
                        }
                    }
                    contact.ImageChanged += DisplayedUserContactEx_ImageChanged;

                    Participant _participant = new Participant(contact);
                    UserContactEx ucEx = new UserContactEx(_participant, this, false, false, _layout);
                    ucEx.ClickEvent += OnClickEvent;
                    ucEx.ClickAdd2BoardEvent += userButton_ClickAdd2BoardEvent;
                    ucEx.HamburgerMenuOpened += UserButton_HamburgerMenuOpened;
                    ucEx.HamburgerMenuClosed += UserButton_HamburgerMenuClosed;
                    ucEx.TabStop = true;
                    _dictDisplayOutlookUserContactEx.Add(_participant.Contact.ExternalId, ucEx);
                    Trace.WriteLine("ContactSearchControl, AddDictDisplayOutlookUserContactEx - Add contact: " + _participant.DisplayName + ":" + _participant.Business + ":" + _participant.Mobile + ":" + _participant.Home + ":" + _participant.Chat + ":" + _participant.PresenceState.ToString() + ":" + _participant.Contact.ExternalId);
                }
            }
            catch (ArgumentNullException)
            {
                Trace.WriteLine("ContactSearchControl, AddDictDisplayOutlookUserContactEx - null key" + contact.DisplayName);
            }
            catch (ArgumentException)
            {
                Trace.WriteLine("ContactSearchControl, AddDictDisplayOutlookUserContactEx An element with this key " + contact.DisplayName + ":" + contact.ExternalId + " already exists");
            }
            catch (Exception ex)
            {
                Trace.WriteLine("ContactSearchControl, AddDictDisplayOutlookUserContactEx Exception: " + ex.Message);
                Trace.WriteLine("ContactSearchControl, AddDictDisplayOutlookUserContactEx StackTrace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Tracks whether any button's menu is currently open.
        /// </summary>
        private void UserButton_HamburgerMenuOpened(object sender, EventArgs e)
        {
            _isHamburguerMenuOpened = true;
        }

        private void UserButton_HamburgerMenuClosed(object sender, EventArgs e)
        {
            _isHamburguerMenuOpened = false;
        }

        /// <summary>
        /// Hands every displayed button of both dictionaries to the release list before clearing
        /// them, so the buttons are handed over before their dictionary entries are removed.
        /// </summary>
        private void ClearDictDisplayUserContactEx()
        {
            Trace.WriteLine("ContactSearchControl, ClearDictDisplayUserContactEx - add in exclude list " + _dictDisplayUserContactEx.Count.ToString() + " contacts");
            lock (_dictDisplayUserContactEx)
            {
                foreach (UserContactEx uCEx in _dictDisplayUserContactEx.Values)
                {
                    AddUserContactExToReleaseList(uCEx);
                }
                _dictDisplayUserContactEx.Clear();
            }
            lock (_dictDisplayOutlookUserContactEx)
            {
                foreach (UserContactEx uCEx in _dictDisplayOutlookUserContactEx.Values)
                {
                    AddUserContactExToReleaseList(uCEx);
                }
                _dictDisplayOutlookUserContactEx.Clear();
            }
        }

        /// <summary>
        /// Makes the contact board visible before adding the contact to it.
        /// </summary>
        private void userButton_ClickAdd2BoardEvent(SearchEventArgs e)
        {
            Trace.WriteLine("ContactSearchControl, userButton_ClickAdd2BoardEvent");
            ChangeControlsVisibleProperty(true, true, new Control[] { contactBoard });
            contactBoard.add(e.Contact);
        }
        #endregion
    }
}
