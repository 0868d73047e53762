/*
 * Binds one contact-in-group item to a grid row. It builds the row data together with the
 * contact's TellMeWhen info, fills the name, status, audio, mail, chat and other image cells, and
 * keeps them current by subscribing to contact, communication-address, TellMeWhen service and
 * sort-criteria events. Handlers that fire off the UI thread re-post themselves through
 * DataGridView.BeginInvoke and update cells only on the UI thread. Two fields are shared by the
 * column setters and the handlers: _tellMeWhenInfo chooses between plain and TellMeWhen status
 * images, and _contactListComparer decides whether the name cell shows FullName or SortName. A row
 * whose Group is null shows presence in the status column, while a row with a group shows it as an
 * image inside the name cell.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Drawing;

using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Plugins;

using Siemens.OptiClient.TellMeWhenService;

namespace Siemens.OptiClient.WorkgroupUtils.DatagridView
{
    /// <summary>
    /// Row for a ContactGroup item that overrides the base row's per-column setters and event
    /// registration, so that each cell tracks the live state of the item's contact.
    /// </summary>
    public class ContactGroupDataGridViewRow : DataGridViewRow<ContactGroup>
    {
        /// <summary>
        /// Offset given to the status image in the name cell of group rows; it has the same value
        /// as the Point.Empty used when a row without a group clears that image.
        /// </summary>
        private static readonly Point _ptImageStatusOffset = new Point(0, 0);

        // For TellMeWhen
        private TellMeWhenService.TellMeWhenService _TellMeWhenService = null;
        /// <summary>
        /// Source of the per-group sort criteria that SetColumnNameName reads; when it or its
        /// SortCriteriaCollection is null, the name cell falls back to the contact's SortName.
        /// </summary>
        private ContactListComparer _contactListComparer = null;
        /// <summary>
        /// Set by CreateContactListRowData and by the TellMeWhen update handler, and cleared by the
        /// delete handler; while non-null, the status setters pick the TellMeWhen variant of the
        /// presence image.
        /// </summary>
        private TellMeWhenInfo _tellMeWhenInfo = null;

        #region Public Properties

        /// <summary>
        /// Assigning the same instance again does nothing; assigning a new one moves the
        /// collection-changed subscription from the old comparer to the new one and then replays
        /// the current criteria at once.
        /// </summary>
        public ContactListComparer Comparer
        {
            get
            {
                return _contactListComparer;
            }
            set
            {
                if (_contactListComparer != value)
                {
                    if (_contactListComparer != null)
                    {
                        // Detach first so the old comparer no longer drives this row after the
                        // switch.
                        _contactListComparer.SortCriteriaCollectionChanged -= new EventHandler(ContactListComparer_SortCriteriaCollectionChanged);
                    }

                    _contactListComparer = value;

                    if (_contactListComparer != null)
                    {
                        _contactListComparer.SortCriteriaCollectionChanged += new EventHandler(ContactListComparer_SortCriteriaCollectionChanged);

                        if (_contactListComparer.SortCriteriaCollection != null)
                        {
                            // The handler is called directly so that ItemAdded/ItemRemoved
                            // subscriptions, SortFieldChanged subscriptions and the name cell
                            // reflect the criteria already present, instead of waiting for the
                            // next change event.
                            ContactListComparer_SortCriteriaCollectionChanged(_contactListComparer.SortCriteriaCollection, new EventArgs());
                        }
                    }
                }
            }
        }

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Returns null when the item or its contact is missing, so the row gets no data; otherwise
        /// it looks up the contact's TellMeWhen info and keeps it in the field as well, so later
        /// status setters use the same info that went into the row data.
        /// </summary>
        protected override object CreateContactListRowData(ContactGroup item)
        {
            if (item == null || item.Contact == null)
            {
                return null;
            }

            // The result may be null, meaning no TellMeWhen entry; the status setters then show
            // the plain presence image.
            _tellMeWhenInfo = ServiceResources.GetTellMeWhenInfo(item.Contact);

            return new ContactListRowData(item, _tellMeWhenInfo);
        }

        /// <summary>
        /// Picks the text for the name cell. A missing group maps to count -1. Example: for group
        /// Cnt 3 with criteria registered for 3 and set to FullName, the cell shows FullName. If
        /// group 3 has no criteria, the overload without a count uses the criteria for -1 when
        /// present, and SortName otherwise.
        /// </summary>
        private void SetColumnNameName(Group group, Contact item)
        {
            int groupCnt = (group == null ? -1 : group.Cnt);

            string sortedAs = string.Empty;

            // With no comparer or no criteria there is nothing to consult, so SortName is used.
            if (_contactListComparer == null || _contactListComparer.SortCriteriaCollection == null)
            {
                sortedAs = item.SortName;
            }
            else
            {
                if (_contactListComparer.SortCriteriaCollection.ContainsGroup(groupCnt))
                {
                    sortedAs = GetContactSortField(item, groupCnt);
                }
                else
                {
                    sortedAs = GetContactSortField(item);
                }
            }

            // The text is written to the cell even when the contact has no name set; nothing here
            // substitutes a placeholder.
            this.Cells[ColumnNameName].Value = sortedAs;

            if (TraceActive)
            {
                TW("SetColumnName(Contact=[" + sortedAs + "])");
            }
        }

        /// <summary>
        /// Does nothing unless the name cell is a DataGridViewImageTextBoxCell. Group rows get a
        /// presence image in the name cell; rows without a group have it cleared, because their
        /// presence is shown in the status column instead.
        /// </summary>
        private void SetColumnNameStatus(Group group, Contact item)
        {
            DataGridViewImageTextBoxCell cell = this.Cells[ColumnNameName] as DataGridViewImageTextBoxCell;

            if (cell == null)
            {
                return;
            }

            // Column name, but CommAddr derived...
            if (group != null)
            {
                // _tellMeWhenInfo is read here, so it must be set before this runs; the TellMeWhen
                // handlers assign it first and then call this method.
                if (_tellMeWhenInfo == null)
                {
                    cell.Image = ImageResources.GetStatusImageFromMultipleSources(item);

                    if (TraceActive)
                    {
                        TW("SetColumnName(Presence Image)");
                    }
                }
                else
                {
                    cell.Image = ImageResources.GetTellMeWhenStatusImageFromMultipleSources(item);

                    if (TraceActive)
                    {
                        TW("SetColumnName(TellMeWhen Presence Image)");
                    }
                }

                cell.ImageOffset = _ptImageStatusOffset;
            }
            else
            {
                cell.Image = null;
                cell.ImageOffset = Point.Empty;

                if (TraceActive)
                {
                    TW("SetColumnName(Empty Image)");
                }
            }

            // Changing Image or ImageOffset alone does not trigger a repaint, so the cell is
            // invalidated explicitly.
            this.DataGridView.InvalidateCell(cell);
        }

        /// <summary>
        /// Both the text and the image of the name cell are set, text first; nothing happens when
        /// the grid has no name column.
        /// </summary>
        protected override void SetColumnName(ContactGroup item)
        {
            // A missing column is a normal case here, since each grid shows only the columns it
            // was configured with.
            if (item == null || this.DataGridView.Columns.Contains(ColumnNameName) == false)
            {
                return;
            }

            SetColumnNameName(item.Group, item.Contact);
            SetColumnNameStatus(item.Group, item.Contact);
        }

        /// <summary>
        /// Mirror image of SetColumnNameStatus: a row without a group shows presence here, and a
        /// group row gets ImageEmpty so that the image is not shown twice.
        /// </summary>
        protected override void SetColumnStatus(ContactGroup item)
        {
            if (item == null || this.DataGridView.Columns.Contains(ColumnStatusName) == false)
            {
                return;
            }

            // Column ticker, that is Group === null
            if (item.Group == null)
            {
                if (_tellMeWhenInfo == null)
                {
                    if (TraceActive)
                    {
                        TW("SetColumnStatus(Presence Image)");
                    }

                    Cells[ColumnStatusName].Value = ImageResources.GetStatusImageFromMultipleSources(item.Contact);
                }
                else
                {
                    if (TraceActive)
                    {
                        TW("SetColumnStatus(TellMeWhen Presence Image)");
                    }

                    Cells[ColumnStatusName].Value = ImageResources.GetTellMeWhenStatusImageFromMultipleSources(item.Contact);
                }
            }
            else
            {
                if (TraceActive)
                {
                    TW("SetColumnStatus(Empty Image)");
                }

                // ImageEmpty is used rather than null so that the image cell has a value to draw.
                Cells[ColumnStatusName].Value = ImageResources.ImageEmpty;
            }

            this.DataGridView.InvalidateCell(Cells[ColumnStatusName]);
        }

        /// <summary>
        /// Routes a presence refresh to whichever column holds presence for this kind of row.
        /// </summary>
        private void SetColumnPresence(ContactGroup item)
        {
            // Column ticker, that is Group === null
            if (item.Group == null)
            {
                SetColumnStatus(item);
            }
            else
            {
                SetColumnNameStatus(item.Group, item.Contact);
            }
        }

        /// <summary>
        /// The member-status cell is always set to ImageEmpty whenever the column exists, whatever
        /// the contact's state.
        /// </summary>
        protected override void SetColumnMemberStatus(ContactGroup item)
        {
            if (item == null || this.DataGridView.Columns.Contains(ColumnMemberStatusName) == false)
            {
                return;
            }

            Cells[ColumnMemberStatusName].Value = ImageResources.ImageEmpty;
        }

        /// <summary>
        /// Shows the phone status image derived from the contact, then invalidates the cell so the
        /// new image is drawn.
        /// </summary>
        protected override void SetColumnAudio(ContactGroup item)
        {
            if (item == null || this.DataGridView.Columns.Contains(ColumnAudioName) == false)
            {
                return;
            }

            Cells[ColumnAudioName].Value = ImageResources.GetPhoneStatusImage(item.Contact);
            this.DataGridView.InvalidateCell(Cells[ColumnAudioName]);

            if (TraceActive)
            {
                // Trace lists only the contact's 'tel' addresses, the ones relevant to this
                // column.
                TW("SetColumnAudio(Contact.CommAddrs('tel'={" + this.TWCommAddrs(item.Contact.CommAddrs, "tel") + "})");
            }
        }

        /// <summary>
        /// Same pattern as the audio column, using the mail image for the contact.
        /// </summary>
        protected override void SetColumnMailto(ContactGroup item)
        {
            if (item == null || this.DataGridView.Columns.Contains(ColumnMailtoName) == false)
            {
                return;
            }

            Cells[ColumnMailtoName].Value = ImageResources.GetMailToImage(item.Contact);
            this.DataGridView.InvalidateCell(Cells[ColumnMailtoName]);

            if (TraceActive)
            {
                TW("SetColumnMailto(Contact.CommAddrs('mailto'={" + this.TWCommAddrs(item.Contact.CommAddrs, "mailto") + "})");
            }
        }

        /// <summary>
        /// Sets the chat image and enables the button only when an image other than ImageEmpty was
        /// returned. Any exception is reported through DoDevelopmentRequest and does not propagate
        /// to the caller.
        /// </summary>
        protected override void SetColumnChat(ContactGroup item)
        {
            try
            {
                if (item == null || this.DataGridView.Columns.Contains(ColumnChatName) == false)
                {
                    return;
                }

				// The cast yields null when the chat cell is not this button type; the image is
				// still set, but enabling is then skipped.
				Siemens.OptiClient.Forms.DataGridViewButtonCell dgvButton = Cells[ColumnChatName] as Siemens.OptiClient.Forms.DataGridViewButtonCell;
                Cells[ColumnChatName].Value = ImageResources.GetGenericStatusImage(item.Contact, MediaTypes.Text, MediaTypes.Text.ToString());
                // Value is typed object, so == compares references: the button is disabled only
                // when the exact ImageEmpty instance came back.
                if (Cells[ColumnChatName].Value == ImageResources.ImageEmpty && dgvButton != null)
                {
                    dgvButton.Enabled = false;
                }
                else if (dgvButton != null)
                {
                    dgvButton.Enabled = true;
                }
                this.DataGridView.InvalidateCell(Cells[ColumnChatName]);

                // These null checks protect only the trace call; the image lookup above receives
                // item.Contact as it is.
                if (TraceActive && item.Contact != null && item.Contact.CommAddrs != null)
                {
                    TW("SetColumnChat(Contact.CommAddrs('xmp'={" + this.TWCommAddrs(item.Contact.CommAddrs, "xmp") + "})");
                }
            }
            catch (Exception ex)
            {
                Siemens.Diagnostics.Failure.DoDevelopmentRequest(ex, "SetColumnChat Error");
            }

        }

        /// <summary>
        /// The calling-preference cell is always set to ImageEmpty whenever the column exists.
        /// </summary>
        protected override void SetColumnCallingPreference(ContactGroup item)
        {
            if (item == null || this.DataGridView.Columns.Contains(ColumnCallingPreferenceName) == false)
            {
                return;
            }

            Cells[ColumnCallingPreferenceName].Value = ImageResources.ImageEmpty;
        }

        /// <summary>
        /// Subscribes to the contact's own events, to the TellMeWhen service events and to status
        /// changes of the contact's current addresses. Addresses added later are subscribed in
        /// Contact_CommAddrAdded. UnregisterEvents removes the same set of handlers.
        /// </summary>
        protected override void RegisterEvents(ContactGroup item)
        {
            if (item == null || item.Contact == null)
            {
                return;
            }

            // Contact
            item.Contact.Changed += new EventHandler(Contact_Changed);

            // Contact.CommAddrs
            item.Contact.CommAddrAdded += new CommAddrEventHandler(Contact_CommAddrAdded);
            item.Contact.CommAddrRemoved += new CommAddrEventHandler(Contact_CommAddrRemoved);
            item.Contact.TextChanged += new EventHandler(Contact_TextChanged);

            // For TellMeWhen
            if (_TellMeWhenService == null)
            {
                // The service is looked up once and cached in the field, so later registrations
                // and UnregisterEvents use the same instance.
                _TellMeWhenService = PluginManager.GetService(typeof(TellMeWhenService.TellMeWhenService)) as TellMeWhenService.TellMeWhenService;
            }

            if (_TellMeWhenService != null)
            {
                // Added and Updated share one handler because both deliver info that should be
                // stored and displayed.
                _TellMeWhenService.TellMeWhenAdded += new EventHandler<TellMeWhenListEventArgs>(TellMeWhenService_TellMeWhenUpdated);
                _TellMeWhenService.TellMeWhenDeleted += new EventHandler<TellMeWhenListEventArgs>(TellMeWhenService_TellMeWhenDeleted);
                _TellMeWhenService.TellMeWhenUpdated += new EventHandler<TellMeWhenListEventArgs>(TellMeWhenService_TellMeWhenUpdated);
            }

            // Goes through this.Item rather than the parameter, so it covers whatever item the row
            // holds at this moment.
            RegisterStatusEvents();
        }

        /// <summary>
        /// Attaches CommAddr_StatusChanged to each address the contact has now; does nothing when
        /// there is no item or contact.
        /// </summary>
        private void RegisterStatusEvents()
        {
            if (this.Item == null || Item.Contact == null)
            {
                return;
            }

            foreach (CommAddr commAddr in Item.Contact.CommAddrs)
            {
                commAddr.StatusChanged += new CommAddrEventHandler(CommAddr_StatusChanged);
            }
        }

        /// <summary>
        /// Removes the handlers added by RegisterEvents, plus the comparer and sort-criteria
        /// handlers added through the Comparer setter. Removing with a freshly created delegate
        /// works because delegates compare equal by target and method.
        /// </summary>
        protected override void UnregisterEvents(ContactGroup item)
        {
            if (item == null || item.Contact == null)
            {
                return;
            }

            // Contact
            item.Contact.Changed -= new EventHandler(Contact_Changed);

            // Contact.CommAddrs
            item.Contact.CommAddrAdded -= new CommAddrEventHandler(Contact_CommAddrAdded);
            item.Contact.CommAddrRemoved -= new CommAddrEventHandler(Contact_CommAddrRemoved);
            item.Contact.TextChanged -= new EventHandler(Contact_TextChanged);

            // Runs against this.Item, like RegisterStatusEvents, so it detaches from the addresses
            // of the item the row currently holds.
            UnregisterStatusEvents();

            // For TellMeWhen
            if (_TellMeWhenService != null)
            {
                _TellMeWhenService.TellMeWhenAdded -= new EventHandler<TellMeWhenListEventArgs>(TellMeWhenService_TellMeWhenUpdated);
                _TellMeWhenService.TellMeWhenDeleted -= new EventHandler<TellMeWhenListEventArgs>(TellMeWhenService_TellMeWhenDeleted);
                _TellMeWhenService.TellMeWhenUpdated -= new EventHandler<TellMeWhenListEventArgs>(TellMeWhenService_TellMeWhenUpdated);
            }

            if (_contactListComparer != null)
            {
                _contactListComparer.SortCriteriaCollectionChanged -= new EventHandler(ContactListComparer_SortCriteriaCollectionChanged);
            }

            if (_contactListComparer != null && _contactListComparer.SortCriteriaCollection != null)
            {
                _contactListComparer.SortCriteriaCollection.ItemAdded -= new EventHandler<SortCriteriaEventArgs>(SortCriteriaCollection_ItemAdded);
                _contactListComparer.SortCriteriaCollection.ItemRemoved -= new EventHandler<SortCriteriaEventArgs>(SortCriteriaCollection_ItemRemoved);

                // Each criteria was given a SortFieldChanged handler in
                // SortCriteriaCollection_ItemAdded, so each one is detached here.
                foreach (SortCriteria sortcriteria in _contactListComparer.SortCriteriaCollection.SortCriteriaList)
                {
                    sortcriteria.SortFieldChanged -= new EventHandler(SortCriteria_SortFieldChanged);
                }
            }
        }

        private void UnregisterStatusEvents()
        {
            if (this.Item == null || Item.Contact == null)
            {
                return;
            }

            foreach (CommAddr commAddr in Item.Contact.CommAddrs)
            {
                commAddr.StatusChanged -= new CommAddrEventHandler(CommAddr_StatusChanged);
            }
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Returns the default-sort text for a contact whose group has no own criteria. The
        /// criteria stored under -1 act as the default, and SortFields.Default falls through to
        /// SortName. The caller must have checked that SortCriteriaCollection is non-null.
        /// </summary>
        private string GetContactSortField(Contact contact)
        {
            if (contact == null)
            {
                return string.Empty;
            }

            // The value is cast to SortFields, so any value other than FullName, including
            // Default, reaches the default branch.
            SortFields sortFields = (SortFields) (_contactListComparer.SortCriteriaCollection.ContainsGroup(-1) ? 
                _contactListComparer.SortCriteriaCollection[-1].SortField : SortFields.Default);

            switch (sortFields)
            {
                case SortFields.FullName:
                    return contact.FullName;
                case SortFields.SortName:
                default:
                    return contact.SortName;
            }
        }

        /// <summary>
        /// Precondition: the collection holds criteria for iGroupCnt, which SetColumnNameName
        /// ensures through ContainsGroup before calling this overload.
        /// </summary>
        private string GetContactSortField(Contact contact, int iGroupCnt)
        {
            switch (_contactListComparer.SortCriteriaCollection[iGroupCnt].SortField)
            {
                case SortFields.FullName:
                    return contact.FullName;
                case SortFields.SortName:
                default:
                    return contact.SortName;
            }
        }

        /// <summary>
        /// Handles a new address on the row's contact. It hooks that address's status changes and
        /// refreshes the columns its format affects. Calls from other threads are re-posted to the
        /// UI thread.
        /// </summary>
        private void Contact_CommAddrAdded(object sender, CommAddrEventArgs e)
        {
            // The row is not yet in a grid, so there is no cell to update and no control to
            // marshal through.
            if (this.DataGridView == null)
            {
                // Too early...
                return;
            }

            try
            {
                if (e.CommAddr == null)
                {
                    if (Siemens.Diagnostics.Trace.Active)
                    {
                        Siemens.Diagnostics.Failure.DoDevelopmentRequest("Contact_CommAddrRemoved received an CommAddrEventArgs with a null CommAddr object",
                            "Please fill the CommAddrEventArgs object properly");
                    }

                    return;
                }

                // When called from a worker thread, the handler re-posts itself with the same
                // arguments and returns; the posted call then runs on the UI thread, where
                // InvokeRequired is false.
                if (this.DataGridView.InvokeRequired)
                {
                    if (TraceActive)
                    {
                        TW("Contact_CommAddrAdded Invoke called " + " - CommAddr.Format = '" + e.CommAddr.Format + "' - CommAddr.InternationalValue = '" + e.CommAddr.InternationalValue + "'");
                    }

                    // BeginInvoke queues the call without waiting, so the worker thread is never
                    // blocked by the UI.
                    this.DataGridView.BeginInvoke(new CommAddrEventHandler(Contact_CommAddrAdded), new object[] { sender, e });

                    return;
                }

                if (TraceActive)
                {
                    TWE("Contact_CommAddrAdded " + " - CommAddr.Format = '" + e.CommAddr.Format + "' - CommAddr.InternationalValue = '" + e.CommAddr.InternationalValue + "'");
                }

                // Without this subscription, status changes of an address added after
                // RegisterEvents would never reach the row.
                e.CommAddr.StatusChanged += new CommAddrEventHandler(CommAddr_StatusChanged);

                SetColumnCommAddr(e.CommAddr);

                if (TraceActive)
                {
                    TWL("Contact_CommAddrAdded " + " - CommAddr.Format = '" + e.CommAddr.Format + "' - CommAddr.InternationalValue = '" + e.CommAddr.InternationalValue + "'");
                }
            }
            catch (Exception ex)
            {
                Siemens.Diagnostics.Failure.DoException(ex);
            }
        }

        /// <summary>
        /// Counterpart of Contact_CommAddrAdded: it detaches the removed address's status handler
        /// and refreshes the column its format feeds, so that the cell is recomputed without it.
        /// </summary>
        private void Contact_CommAddrRemoved(object sender, CommAddrEventArgs e)
        {
            if (this.DataGridView == null)
            {
                // Too early...
                return;
            }

            try
            {
                if (e.CommAddr == null)
                {
                    if (Siemens.Diagnostics.Trace.Active)
                    {
                        Siemens.Diagnostics.Failure.DoDevelopmentRequest("Contact_CommAddrRemoved received an CommAddrEventArgs with a null CommAddr object",
                            "Please fill the CommAddrEventArgs object properly");
                    }

                    return;
                }

                if (this.DataGridView.InvokeRequired)
                {
                    if (TraceActive)
                    {
                        TW("Contact_CommAddrRemoved Invoke called " + " - CommAddr.Format = '" + e.CommAddr.Format + "' - CommAddr.InternationalValue = '" + e.CommAddr.InternationalValue + "'");
                    }

                    this.DataGridView.BeginInvoke(new CommAddrEventHandler(Contact_CommAddrRemoved), new object[] { sender, e });

                    return;
                }

                if (TraceActive)
                {
                    TWE("Contact_CommAddrRemoved " + " - CommAddr.Format = '" + e.CommAddr.Format + "' - CommAddr.InternationalValue = '" + e.CommAddr.InternationalValue + "'");
                }

                e.CommAddr.StatusChanged -= new CommAddrEventHandler(CommAddr_StatusChanged);

                // The removed address is passed only to select the columns; each setter rebuilds
                // its image from the whole contact.
                SetColumnCommAddr(e.CommAddr);

                if (TraceActive)
                {
                    TWL("Contact_CommAddrRemoved " + " - CommAddr.Format = '" + e.CommAddr.Format + "' - CommAddr.InternationalValue = '" + e.CommAddr.InternationalValue + "'");
                }
            }
            catch (Exception ex)
            {
                Siemens.Diagnostics.Failure.DoException(ex);
            }
        }

        /// <summary>
        /// A text change triggers the same name refresh as a general change.
        /// </summary>
        private void Contact_TextChanged(object sender, EventArgs e)
        {
            this.Contact_Changed(sender, e);
        }

        /// <summary>
        /// The sender must be a Contact, and changes from any contact other than the row's own are
        /// ignored. Only the name text is refreshed, not the images.
        /// </summary>
        private void Contact_Changed(object sender, EventArgs e)
        {
            Contact contact = sender as Contact;
            if (this.DataGridView == null || contact == null)
            {
                // Too early...
                return;
            }

            try
            {
                if (this.DataGridView.InvokeRequired)
                {
                    if (TraceActive)
                    {
                        TW("Contact_Changed Invoke called [Contact]='" + contact.ToString() + "'");
                    }

                    this.DataGridView.BeginInvoke(new EventHandler(Contact_Changed), new object[] { sender, e });

                    return;
                }

                if (TraceActive)
                {
                    TWE("Contact_Changed [Contact]='" + contact.ToString() + "'");
                }

                // This check runs after marshalling, so the comparison sees the row's item as it
                // is on the UI thread.
                if (contact == null || contact != this.Item.Contact)
                {
                    return;
                }

                SetColumnNameName(Item.Group, contact);

                if (TraceActive)
                {
                    TWL("Contact_Changed [Contact]='" + contact.ToString() + "'");
                }
            }
            catch (Exception ex)
            {
                Siemens.Diagnostics.Failure.DoException(ex);
            }
        }

        /// <summary>
        /// Forwards an added address only when it belongs to the row's contact, or when the row has
        /// no item yet.
        /// </summary>
        private void CommAddrs_Added(object sender, CommAddrEventArgs e)
        {
            if (this.DataGridView == null)
            {
                // Too early...
                return;
            }

            // e.CommAddr.Contact is read with no null check on e or e.CommAddr in this method.
            if (this.Item != null && this.Item.Contact != e.CommAddr.Contact)
            {
                return;
            }

            this.Contact_CommAddrAdded(sender, e);
        }

        /// <summary>
        /// Same filter as CommAddrs_Added, forwarding to the removal handler.
        /// </summary>
        private void CommAddrs_Removed(object sender, CommAddrEventArgs e)
        {
            if (this.DataGridView == null)
            {
                // Too early...
                return;
            }

            if (this.Item != null && this.Item.Contact != e.CommAddr.Contact)
            {
                return;
            }

            this.Contact_CommAddrRemoved(sender, e);
        }

        /// <summary>
        /// Refreshes the columns for a changed address after null, contact-ownership and thread
        /// checks. Errors are reported through DoDevelopmentRequest instead of being thrown.
        /// </summary>
        private void CommAddrs_Updated(object sender, CommAddrEventArgs e)
        {
            try
            {
                if (this.DataGridView == null || e == null || e.CommAddr == null)
                {
                    // Too early...
                    return;
                }

                // With no item the check is skipped, and SetColumnCommAddr then passes a null item
                // to the setters, which return early.
                if (this.Item != null && this.Item.Contact != e.CommAddr.Contact)
                {
                    return;
                }

                if (this.DataGridView.InvokeRequired)
                {
                    if (TraceActive)
                    {
                        TW("CommAddrs_Updated Invoke called " + " - CommAddr.Format = '" + e.CommAddr.Format + "' - CommAddr.InternationalValue = '" + e.CommAddr.InternationalValue + "'");
                    }

                    this.DataGridView.BeginInvoke(new CommAddrEventHandler(CommAddrs_Updated), new object[] { sender, e });

                    return;
                }

                SetColumnCommAddr(e.CommAddr);
            }
            catch (Exception ex)
            {
                Siemens.Diagnostics.Failure.DoDevelopmentRequest(ex, "CommAddrs_Updated error:");
            }
        }

        /// <summary>
        /// Maps an address format to the columns it feeds. The format is compared in lower case.
        /// Examples: "SIP" that is a phone address refreshes audio; "xmp" or "ocs" refresh chat and
        /// presence; "mailto" refreshes the mail column; any unlisted format changes nothing.
        /// </summary>
        private void SetColumnCommAddr(CommAddr commAddr)
        {
            if (commAddr == null)
            {
                if (Siemens.Diagnostics.Trace.Active)
                {
                    Siemens.Diagnostics.Failure.DoDevelopmentRequest("SetColumnCommAddr received a NULL CommAddr object",
                        "Please set the CommAddr object properly");
                }

                return;
            }

            if (TraceActive)
            {
                TWE("SetColumnCommAddr " + " - CommAddr.Format = '" + commAddr.Format + "' - CommAddr.InternationalValue = '" + commAddr.InternationalValue + "'");
            }

            // Check CommAddr.Format 
            switch (commAddr.Format.ToLowerInvariant())
            {
                case "mediapresence":
                    SetColumnAudio(this.Item);
                    break;
                case "tel":
                case "sip":
                    // A tel or sip address that is not a phone address leaves the audio column as
                    // it is.
                    if (!commAddr.IsPhoneAddress())
                    {
                        break;
                    }
                    SetColumnAudio(this.Item);
                    break;
                case "xmp":
                case "ocs":
                    SetColumnChat(this.Item);
                    SetColumnPresence(this.Item);
                    break;
                case "mailto":
                    SetColumnMailto(this.Item);
                    break;
                case "presence":
                    SetColumnPresence(this.Item);
                    break;
                default:
                    // All the other formats
                    break;
            }

            if (TraceActive)
            {
                TWL("SetColumnCommAddr " + " - CommAddr.Format = '" + commAddr.Format + "' - CommAddr.InternationalValue = '" + commAddr.InternationalValue + "'");
            }
        }

        /// <summary>
        /// Entry point for per-address status changes. After marshalling to the UI thread, it
        /// delegates to CommAddrs_Updated, which also drops addresses that do not belong to the
        /// row's contact.
        /// </summary>
        private void CommAddr_StatusChanged(object sender, CommAddrEventArgs e)
        {
            if (this.DataGridView == null || e.CommAddr == null)
            {
                // Too early...
                return;
            }

            try
            {
                if (this.DataGridView.InvokeRequired)
                {
                    if (TraceActive)
                    {
                        TW("CommAddr_StatusChanged Invoke called " + " - CommAddr.Format = '" + e.CommAddr.Format + "' - CommAddr.InternationalValue = '" + e.CommAddr.InternationalValue + "'");
                    }

                    this.DataGridView.BeginInvoke(new CommAddrEventHandler(CommAddr_StatusChanged), new object[] { sender, e });

                    return;
                }

                if (TraceActive)
                {
                    TWE("CommAddr_StatusChanged " + " - CommAddr.Format = '" + e.CommAddr.Format + "' - CommAddr.InternationalValue = '" + e.CommAddr.InternationalValue + "'");
                }

                CommAddrs_Updated(sender, e);

                if (TraceActive)
                {
                    TWL("CommAddr_StatusChanged " + " - CommAddr.Format = '" + e.CommAddr.Format + "' - CommAddr.InternationalValue = '" + e.CommAddr.InternationalValue + "'");
                }
            }
            catch (Exception ex)
            {
                Siemens.Diagnostics.Failure.DoException(ex);
            }
        }

        /// <summary>
        /// Stores the TellMeWhen info for the row's contact and redraws presence wherever this row
        /// shows it. Only the first matching entry in the list is used, because of the break.
        /// Exceptions are reported only while tracing is active, and are otherwise dropped.
        /// </summary>
        private void TellMeWhenService_TellMeWhenUpdated(object sender, TellMeWhenListEventArgs e)
        {
            if (this.DataGridView == null)
            {
                // Too early...
                return;
            }

            // This handler marshals before entering its try block, unlike the address handlers.
            if (this.DataGridView.InvokeRequired)
            {
                if (TraceActive)
                {
                    TW("TellMeWhenService_TellMeWhenUpdated Invoke called");
                }

                this.DataGridView.BeginInvoke(new EventHandler<TellMeWhenListEventArgs>(TellMeWhenService_TellMeWhenUpdated), new object[] { sender, e });

                return;
            }

            try
            {
                if (TraceActive)
                {
                    TWE("TellMeWhenService_TellMeWhenUpdated");
                }

                foreach (TellMeWhenInfo twmInfo in e.TellMeWhenList)
                {
                    // Entries are matched by comparing ContactInfo with the row's contact using
                    // ==; entries for other contacts leave this row unchanged.
                    if (twmInfo.ContactInfo == Item.Contact)
                    {
                        // The info must be stored before the status setters run, because they read
                        // the field to choose the image.
                        _tellMeWhenInfo = twmInfo;

                        if (Item.Group == null)
                        {
                            SetColumnStatus(this.Item);
                        }
                        else
                        {
                            SetColumnNameStatus(this.Item.Group, this.Item.Contact);
                        }
                        break;
                    }
                }

                if (TraceActive)
                {
                    TWL("TellMeWhenService_TellMeWhenUpdated");
                }
            }
            catch (Exception ex)
            {
                if (TraceActive)
                {
                    Siemens.Diagnostics.Failure.DoException(ex);
                }
            }
        }

        /// <summary>
        /// Clears the stored TellMeWhen info when an entry for this row's contact is deleted, so
        /// the status falls back to the plain presence image.
        /// </summary>
        private void TellMeWhenService_TellMeWhenDeleted(object sender, TellMeWhenListEventArgs e)
        { 
            if (this.DataGridView == null)
            {
                // Too early...
                return;
            }

            if (this.DataGridView.InvokeRequired)
            {
                if (TraceActive)
                {
                    TW("TellMeWhenService_TellMeWhenDeleted Invoke called");
                }

                this.DataGridView.BeginInvoke(new EventHandler<TellMeWhenListEventArgs>(TellMeWhenService_TellMeWhenDeleted), new object[] { sender, e });

                return;
            }

            try
            {
                if (TraceActive)
                {
                    TWE("TellMeWhenService_TellMeWhenDeleted");
                }

                // There is no break here, so each matching entry repeats the clear and the redraw;
                // the result is the same after the first one.
                foreach (TellMeWhenInfo twmInfo in e.TellMeWhenList)
                {
                    if(twmInfo.ContactInfo == Item.Contact)
                    {
                        _tellMeWhenInfo = null;

                        if (Item.Group == null)
                        {
                            SetColumnStatus(this.Item);
                        }
                        else
                        {
                            SetColumnNameStatus(this.Item.Group, this.Item.Contact);
                        }
                    }
                }

                if (TraceActive)
                {
                    TWL("TellMeWhenService_TellMeWhenDeleted");
                }
            }
            catch (Exception ex)
            {
                if (TraceActive)
                {
                    Siemens.Diagnostics.Failure.DoException(ex);
                }
            }
        }

        /// <summary>
        /// Detaches the removed criteria and re-renders the name text when that criteria belonged
        /// to the row's group, since the group may now fall back to the default criteria or to
        /// SortName.
        /// </summary>
        private void SortCriteriaCollection_ItemRemoved(object sender, SortCriteriaEventArgs e)
        {
            if (this.DataGridView == null)
            {
                // Too early...
                return;
            }

            try
            {
                if (this.DataGridView.InvokeRequired)
                {
                    if (TraceActive)
                    {
                        TW("SortCriteriaCollection_ItemRemoved Invoke called");
                    }

                    this.DataGridView.BeginInvoke(new EventHandler<SortCriteriaEventArgs>(SortCriteriaCollection_ItemRemoved), new object[] { sender, e });

                    return;
                }

                if (TraceActive)
                {
                    TWE("SortCriteriaCollection_ItemRemoved");
                }

                // The SortFieldChanged subscription is removed for every criteria, matching
                // ItemAdded, which subscribes to every criteria.
                e.Value.SortFieldChanged -= new EventHandler(SortCriteria_SortFieldChanged);

                // Only rows of the affected group need new text; other rows' sort criteria did not
                // change.
                if (this.Item.Group == e.Value.Group)
                {
                    SetColumnNameName(this.Item.Group, this.Item.Contact);
                }

                if (TraceActive)
                {
                    TWL("SortCriteriaCollection_ItemRemoved");
                }
            }
            catch (Exception ex)
            {
                Siemens.Diagnostics.Failure.DoException(ex);
            }
        }

        /// <summary>
        /// Keeps the name text in step with a newly added criteria and watches it for later field
        /// changes. The Comparer setter path also calls this for every existing criteria.
        /// </summary>
        private void SortCriteriaCollection_ItemAdded(object sender, SortCriteriaEventArgs e)
        {
            if (this.DataGridView == null)
            {
                // Too early...
                return;
            }

            try
            {
                if (this.DataGridView.InvokeRequired)
                {
                    if (TraceActive)
                    {
                        TW("SortCriteriaCollection_ItemAdded");
                    }

                    this.DataGridView.BeginInvoke(new EventHandler<SortCriteriaEventArgs>(SortCriteriaCollection_ItemAdded), new object[] { sender, e });

                    return;
                }

                if (TraceActive)
                {
                    TWE("SortCriteriaCollection_ItemAdded");
                }

                // Only rows of the group the new criteria applies to are re-rendered.
                if (this.Item != null && this.Item.Group == e.Value.Group)
                {
                    SetColumnNameName(this.Item.Group, this.Item.Contact);
                }

                // Removing before adding keeps exactly one subscription, even when a criteria is
                // replayed several times through
                // ContactListComparer_SortCriteriaCollectionChanged.
                e.Value.SortFieldChanged -= new EventHandler(SortCriteria_SortFieldChanged);
                e.Value.SortFieldChanged += new EventHandler(SortCriteria_SortFieldChanged);

                if (TraceActive)
                {
                    TWL("SortCriteriaCollection_ItemAdded");
                }
            }
            catch (Exception ex)
            {
                Siemens.Diagnostics.Failure.DoException(ex);
            }
        }

        /// <summary>
        /// Re-renders the name text when the sort field of the criteria for this row's group
        /// changes, for example from SortName to FullName.
        /// </summary>
        private void SortCriteria_SortFieldChanged(object sender, EventArgs e)
        {
            if (this.DataGridView == null)
            {
                // Too early...
                return;
            }

            SortCriteria sortcriteria = sender as SortCriteria;

            // The sender itself is tested rather than the cast result.
            if (sender == null)
            {
                return;
            }

            try
            {
                if (this.DataGridView.InvokeRequired)
                {
                    if (TraceActive)
                    {
                        TW("SortCriteria_SortFieldChanged");
                    }

                    this.DataGridView.BeginInvoke(new EventHandler(SortCriteria_SortFieldChanged), new object[] { sender, e });

                    return;
                }

                if (TraceActive)
                {
                    TWE("SortCriteria_SortFieldChanged");
                }

                // Comparing groups limits the refresh to rows whose displayed text depends on this
                // criteria.
                if (this.Item.Group == sortcriteria.Group)
                {
                    SetColumnNameName(this.Item.Group, this.Item.Contact);
                }

                if (TraceActive)
                {
                    TWL("SortCriteria_SortFieldChanged");
                }
            }
            catch (Exception ex)
            {
                Siemens.Diagnostics.Failure.DoException(ex);
            }
        }

        /// <summary>
        /// Runs when the comparer is assigned or replaces its criteria collection. It re-attaches
        /// the collection's ItemAdded and ItemRemoved handlers, replays ItemAdded for each existing
        /// criteria, and finally refreshes the name text once.
        /// </summary>
        private void ContactListComparer_SortCriteriaCollectionChanged(object sender, EventArgs e)
        {
            if (_contactListComparer == null)
            {
                return;
            }

            if (_contactListComparer.SortCriteriaCollection != null)
            {
                // Each handler is removed before it is added, so repeated calls do not stack
                // duplicate subscriptions on the same collection.
                _contactListComparer.SortCriteriaCollection.ItemAdded -= new EventHandler<SortCriteriaEventArgs>(SortCriteriaCollection_ItemAdded);
                _contactListComparer.SortCriteriaCollection.ItemAdded += new EventHandler<SortCriteriaEventArgs>(SortCriteriaCollection_ItemAdded);
                _contactListComparer.SortCriteriaCollection.ItemRemoved -= new EventHandler<SortCriteriaEventArgs>(SortCriteriaCollection_ItemRemoved);
                _contactListComparer.SortCriteriaCollection.ItemRemoved += new EventHandler<SortCriteriaEventArgs>(SortCriteriaCollection_ItemRemoved);

                foreach (SortCriteria sortcriteria in _contactListComparer.SortCriteriaCollection.SortCriteriaList)
                {
                    // The replay hooks SortFieldChanged on each criteria already in the list, and
                    // refreshes the name when one of them matches the row's group.
                    SortCriteriaCollection_ItemAdded(sender, new SortCriteriaEventArgs(sortcriteria));
                }
            }

            // A final refresh covers the case where the collection has no criteria for the row's
            // group, so the text may need to fall back to the default.
            if (Item != null)
            {
                SetColumnNameName(Item.Group, Item.Contact);
            }
        }

        #endregion Private Methods
    }
}
