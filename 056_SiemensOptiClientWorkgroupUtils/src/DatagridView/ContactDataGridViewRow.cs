/*
 * A DataGridView row that shows one Contact and keeps its cells current as the contact, its
 * communication addresses, its TellMeWhen entries and the comparer's sort criteria change. The
 * base row calls the overridden hooks: CreateContactListRowData, the SetColumn* setters, and
 * RegisterEvents and UnregisterEvents. Handlers here that may run off the UI thread check
 * InvokeRequired and re-post themselves with BeginInvoke, so cells are only written on the grid's
 * thread. Two pieces of shared state steer the display: _tellMeWhenInfo picks the status image
 * source, and the comparer's primary sort field picks the text of the name cell. SetColumnCommAddr
 * routes each address change to the column setters for that address format.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Siemens.Diagnostics;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.TellMeWhenService;
using Siemens.OptiClient.EventBroker;

namespace Siemens.OptiClient.WorkgroupUtils.DatagridView
{
    /// <summary>
    /// The row's Item is the Contact being shown. Every handler compares incoming data against
    /// Item, so one row reacts only to its own contact even where service events cover many
    /// contacts.
    /// </summary>
    public class ContactDataGridViewRow : DataGridViewRow<Contact>
    {
        #region Properties

        /// <summary>
        /// The comparer whose sort criteria decide whether the name cell shows FullName or
        /// SortName. It is null until Comparer is assigned, and GetContactSortField then falls back
        /// to SortName.
        /// </summary>
        private ContactListComparer _contactListComparer;
        /// <summary>
        /// Assigning the same instance again does nothing. Otherwise the setter detaches the
        /// handlers from the old comparer, attaches them to the new one, and replays the
        /// collection-changed handler once. That replay lets the name cell and the per-criterion
        /// subscriptions match the new comparer at once, without waiting for an event.
        /// </summary>
        public ContactListComparer Comparer
        {
            get { return _contactListComparer; }
            set
            {
                if (_contactListComparer != value)
                {
                    // Handlers are detached from the old comparer only when its
                    // SortCriteriaCollection is non-null, which mirrors the condition under which
                    // they were attached below.
                    if (_contactListComparer != null)
                    {
                        if (_contactListComparer.SortCriteriaCollection != null)
                        {
                            _contactListComparer.SortCriteriaCollectionChanged -= new EventHandler(ContactListComparer_SortCriteriaCollectionChanged);
                            _contactListComparer.SortCriteriaCollection.ItemAdded -= new EventHandler<SortCriteriaEventArgs>(SortCriteriaCollection_ItemAdded);
                            _contactListComparer.SortCriteriaCollection.ItemRemoved -= new EventHandler<SortCriteriaEventArgs>(SortCriteriaCollection_ItemRemoved);
                        }
                    }

                    _contactListComparer = value;

                    if (_contactListComparer != null)
                    {
                        // If the new comparer's collection is null, nothing is subscribed and the
                        // name cell is not refreshed here. Later refreshes still show SortName,
                        // because GetContactSortField checks for the null collection.
                        if (_contactListComparer.SortCriteriaCollection != null)
                        {
                            _contactListComparer.SortCriteriaCollectionChanged += new EventHandler(ContactListComparer_SortCriteriaCollectionChanged);
                            _contactListComparer.SortCriteriaCollection.ItemAdded += new EventHandler<SortCriteriaEventArgs>(SortCriteriaCollection_ItemAdded);
                            _contactListComparer.SortCriteriaCollection.ItemRemoved += new EventHandler<SortCriteriaEventArgs>(SortCriteriaCollection_ItemRemoved);

                            // The direct call removes and re-adds ItemAdded and ItemRemoved, so
                            // the += just above is not doubled. It then subscribes
                            // SortFieldChanged on each criterion with a null Group and rewrites
                            // the name cell.
                            ContactListComparer_SortCriteriaCollectionChanged(_contactListComparer.SortCriteriaCollection, new EventArgs());
                        }
                    }
                }
            }
        }

        #endregion Properties

        #region Overrides

        /// <summary>
        /// When non-null, SetColumnStatus takes the TellMeWhen status image instead of the regular
        /// one. It is set by CreateContactListRowData and TellMeWhenService_TellMeWhenUpdated, and
        /// cleared by TellMeWhenService_TellMeWhenDeleted.
        /// </summary>
        private Siemens.OptiClient.TellMeWhenService.TellMeWhenInfo _tellMeWhenInfo;
        /// <summary>
        /// Looked up lazily in RegisterEvents and kept, so UnregisterEvents detaches from the same
        /// instance it attached to.
        /// </summary>
        private Siemens.OptiClient.TellMeWhenService.TellMeWhenService _TellMeWhenService;

        /// <summary>
        /// This has a side effect besides building the row data: it overwrites _tellMeWhenInfo with
        /// the lookup result for the item. Status cells set after this call therefore follow
        /// whether that contact had a TellMeWhen entry at creation time.
        /// </summary>
        protected override object CreateContactListRowData(Contact item)
        {
            _tellMeWhenInfo = Siemens.OptiClient.WorkgroupUtils.ServiceResources.GetTellMeWhenInfo(item);
            return new ContactListRowData(item, _tellMeWhenInfo);
        }

        /// <summary>
        /// Each column setter returns early when the item is null or the grid has no column of that
        /// name, so grids that omit a column are left alone. Here the cell text comes from
        /// GetContactSortField, which follows the comparer's primary sort field.
        /// </summary>
        protected override void SetColumnName(Contact item)
        {
            if (item == null || !this.DataGridView.Columns.Contains(ColumnNameName))
            {
                return;
            }

            if (TraceActive)
            {
                TW("SetColumnName(Contact=[" + item.ToString() + "])");
            }

            this.Cells[ColumnNameName].Value = GetContactSortField(item);
        }

        /// <summary>
        /// The status image comes from one of two sources depending on whether a TellMeWhen entry
        /// is held for the contact. InvalidateCell forces a repaint, so the new image shows even
        /// when the cell is not otherwise redrawn.
        /// </summary>
        protected override void SetColumnStatus(Contact item)
        {
            if (item == null || !this.DataGridView.Columns.Contains(ColumnStatusName))
            {
                return;
            }

            if (TraceActive)
            {
                TW("SetColumnStatus(Contact=[" + item.ToString() + "])");
            }

            // UC-1002: set Voicemail icon as TellMeWhen status if found
            if (_tellMeWhenInfo == null)
            {
                this.Cells[ColumnStatusName].Value = ImageResources.GetStatusImageFromMultipleSources(item);
                this.DataGridView.InvalidateCell(this.Cells[ColumnStatusName]);
            }
            else
            {
                this.Cells[ColumnStatusName].Value = ImageResources.GetTellMeWhenStatusImageFromMultipleSources(item);
                this.DataGridView.InvalidateCell(this.Cells[ColumnStatusName]);
            }
        }

        /// <summary>
        /// This column always gets the empty image for contact rows, whatever the contact's state.
        /// </summary>
        protected override void SetColumnMemberStatus(Contact item)
        {
            if (item == null || !this.DataGridView.Columns.Contains(ColumnMemberStatusName))
            {
                return;
            }

            this.Cells[ColumnMemberStatusName].Value = ImageResources.ImageEmpty;
        }

        /// <summary>
        /// Reached both from the base row and from SetColumnCommAddr when a "mediapresence" address
        /// or a phone-capable "tel"/"sip" address changes.
        /// </summary>
        protected override void SetColumnAudio(Contact item)
        {
            if (item == null || !this.DataGridView.Columns.Contains(ColumnAudioName))
            {
                return;
            }
            if (TraceActive)
            {
                TW("SetColumnAudio(Member.CommAddrs('tel'={" + TWCommAddrs(item.CommAddrs, "tel") + "})");
            }
            this.Cells[ColumnAudioName].Value = ImageResources.GetPhoneStatusImage(item);
            this.DataGridView.InvalidateCell(this.Cells[ColumnAudioName]);
        }

        /// <summary>
        /// Reached from SetColumnCommAddr for "mailto" addresses. The image is derived from the
        /// whole contact, not just from the address that changed.
        /// </summary>
        protected override void SetColumnMailto(Contact item)
        {
            if (item == null || !this.DataGridView.Columns.Contains(ColumnMailtoName))
            {
                return;
            }

            if (TraceActive)
            {
                TW("SetColumnMailto(Member.CommAddrs('mailto'={" + TWCommAddrs(item.CommAddrs, "mailto") + "})");
            }

            this.Cells[ColumnMailtoName].Value = ImageResources.GetMailToImage(item);
            this.DataGridView.InvalidateCell(this.Cells[ColumnMailtoName]);
        }

        /// <summary>
        /// The chat cell shows the generic status image for the InstantMessaging media type, which
        /// also receives the type's name as a string. Both SetColumnCommAddr (for "xmp"/"ocs") and
        /// OnChatConnectionUIStarted refresh it.
        /// </summary>
        protected override void SetColumnChat(Contact item)
        {
            if (item == null || !this.DataGridView.Columns.Contains(ColumnChatName))
            {
                return;
            }

            if (TraceActive)
            {
                TW("SetColumnChat(Member.CommAddrs('xmp'={" + TWCommAddrs(item.CommAddrs, "xmp") + "})");
            }

            this.Cells[ColumnChatName].Value = ImageResources.GetGenericStatusImage(item, MediaTypes.InstantMessaging, MediaTypes.InstantMessaging.ToString());

            this.DataGridView.InvalidateCell(this.Cells[ColumnChatName]);
        }

        /// <summary>
        /// Shows the contact's note indicator image. No address format in SetColumnCommAddr
        /// refreshes this column, so only the base row's calls update it.
        /// </summary>
        protected override void SetColumnCallingPreference(Contact item)
        {
            if (item == null || !this.DataGridView.Columns.Contains(ColumnCallingPreferenceName))
            {
                return;
            }

            this.Cells[ColumnCallingPreferenceName].Value = ImageResources.GetNoteIndicatorImage(item);
            this.DataGridView.InvalidateCell(this.Cells[ColumnCallingPreferenceName]);
        }

        /// <summary>
        /// Subscribes to the contact's own events, to the TellMeWhen service, and to StatusChanged
        /// on each address the row's Item has now. UnregisterEvents removes the same set.
        /// TellMeWhenAdded and TellMeWhenUpdated share one handler because both carry a list of
        /// current entries.
        /// </summary>
        protected override void RegisterEvents(Contact item)
        {
            if (item == null)
            {
                return;
            }

            item.Changed += new EventHandler(Contact_Changed);
            item.CommAddrAdded += new CommAddrEventHandler(Contact_CommAddrAdded);
            item.CommAddrRemoved += new CommAddrEventHandler(Contact_CommAddrRemoved);
            item.TextChanged += new EventHandler(Contact_TextChanged);

            // If PluginManager yields nothing, or an object of another type, the `as` cast leaves
            // null. The service events are then skipped, and the lookup is tried again on the next
            // RegisterEvents call.
            if (_TellMeWhenService == null)
                _TellMeWhenService = PluginManager.GetService(typeof(TellMeWhenService.TellMeWhenService)) as TellMeWhenService.TellMeWhenService;

            if (_TellMeWhenService != null)
            {
                _TellMeWhenService.TellMeWhenAdded += new EventHandler<TellMeWhenListEventArgs>(TellMeWhenService_TellMeWhenUpdated);
                _TellMeWhenService.TellMeWhenDeleted += new EventHandler<TellMeWhenListEventArgs>(TellMeWhenService_TellMeWhenDeleted);
                _TellMeWhenService.TellMeWhenUpdated += new EventHandler<TellMeWhenListEventArgs>(TellMeWhenService_TellMeWhenUpdated);
            }

            RegisterStatusEvents();
        }

        /// <summary>
        /// A text change is handled exactly like a general change: only the name cell is rewritten.
        /// </summary>
        private void Contact_TextChanged(object sender, EventArgs e)
        {
            Contact_Changed(sender, e);
        }

        /// <summary>
        /// On the UI thread this detaches the status handler from the removed address and refreshes
        /// the columns for its format. Off the UI thread it posts to CommAddrs_Removed instead,
        /// which drops addresses belonging to another contact and then calls back into this method.
        /// Any exception is passed to Failure.DoException.
        /// </summary>
        private void Contact_CommAddrRemoved(object sender, CommAddrEventArgs e)
        {
            if (this.DataGridView == null)
            {
                return;
            }

            try
            {
                // A null address is reported as a development request only while tracing is
                // active, and is ignored in every case.
                if (e.CommAddr == null)
                {
                    if (Trace.Active)
                    {
                        Failure.DoDevelopmentRequest("Contact_CommAddrRemoved received an CommAddrEventArgs with a null CommAddr object", "Please fill the CommAddrEventArgs object properly");
                    }

                    return;
                }

                if (this.DataGridView.InvokeRequired)
                {
                    if (TraceActive)
                        TW("Contact_CommAddrRemoved Invoke called  - CommAddr.Format = '" + e.CommAddr.Format + "' - CommAddr.InternationalValue = '" + e.CommAddr.InternationalValue + "'");

                    this.DataGridView.BeginInvoke(new CommAddrEventHandler(CommAddrs_Removed), new object[] { sender, e });
                }
                else
                {
                    if (TraceActive)
                        TWE("Contact_CommAddrRemoved  - CommAddr.Format = '" + e.CommAddr.Format + "' - CommAddr.InternationalValue = '" + e.CommAddr.InternationalValue + "'");

                    // Detaching means a removed address can no longer trigger status refreshes of
                    // this row through CommAddr_StatusChanged.
                    e.CommAddr.StatusChanged -= new CommAddrEventHandler(CommAddr_StatusChanged);

                    SetColumnCommAddr(e.CommAddr);

                    if (TraceActive)
                        TWL("Contact_CommAddrRemoved  - CommAddr.Format = '" + e.CommAddr.Format + "' - CommAddr.InternationalValue = '" + e.CommAddr.InternationalValue + "'");

                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }

        /// <summary>
        /// Mirrors Contact_CommAddrRemoved, except that off-thread calls re-post this method
        /// directly without the ownership filter. On the UI thread the new address gets a
        /// StatusChanged subscription, so its later status changes refresh the row, and the
        /// matching columns are updated right away.
        /// </summary>
        private void Contact_CommAddrAdded(object sender, CommAddrEventArgs e)
        {
            if (this.DataGridView == null)
            {
                return;
            }

            try
            {
                if (e.CommAddr == null)
                {
                    if (Trace.Active)
                    {
                        // The message text is the same one used by the removal handler.
                        Failure.DoDevelopmentRequest("Contact_CommAddrRemoved received an CommAddrEventArgs with a null CommAddr object", "Please fill the CommAddrEventArgs object properly");
                    }

                    return;
                }

                if (this.DataGridView.InvokeRequired)
                {
                    if (TraceActive)
                        TW("Contact_CommAddrAdded Invoke called  - CommAddr.Format = '" + e.CommAddr.Format + "' - CommAddr.InternationalValue = '" + e.CommAddr.InternationalValue + "'");

                    this.DataGridView.BeginInvoke(new CommAddrEventHandler(Contact_CommAddrAdded), new object[] { sender, e });
                }
                else
                {
                    if (TraceActive)
                        TWE("Contact_CommAddrAdded  - CommAddr.Format = '" + e.CommAddr.Format + "' - CommAddr.InternationalValue = '" + e.CommAddr.InternationalValue + "'");

                    e.CommAddr.StatusChanged += new CommAddrEventHandler(CommAddr_StatusChanged);


                    SetColumnCommAddr(e.CommAddr);

                    if (TraceActive)
                        TWL("Contact_CommAddrAdded  - CommAddr.Format = '" + e.CommAddr.Format + "' - CommAddr.InternationalValue = '" + e.CommAddr.InternationalValue + "'");
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }

        /// <summary>
        /// Covers only the addresses present when it runs. Addresses added later are subscribed one
        /// by one in Contact_CommAddrAdded.
        /// </summary>
        private void RegisterStatusEvents()
        {
            if (this.Item == null)
            {
                return;
            }

            foreach (CommAddr commAddr in this.Item.CommAddrs)
            {
                commAddr.StatusChanged += new CommAddrEventHandler(CommAddr_StatusChanged);
            }
        }

        /// <summary>
        /// Undoes RegisterEvents and also drops every comparer-related subscription: the
        /// collection-changed handler, ItemAdded and ItemRemoved, and SortFieldChanged on each
        /// criterion. After this call, neither sort changes nor contact changes reach the row.
        /// </summary>
        protected override void UnregisterEvents(Contact item)
        {
            if (item == null)
            {
                return;
            }

            item.Changed -= new EventHandler(Contact_Changed);
            item.CommAddrAdded -= new CommAddrEventHandler(Contact_CommAddrAdded);
            item.CommAddrRemoved -= new CommAddrEventHandler(Contact_CommAddrRemoved);
            item.TextChanged -= new EventHandler(Contact_TextChanged);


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

            if (_contactListComparer != null)
            {
                if (_contactListComparer.SortCriteriaCollection != null)
                {
                    _contactListComparer.SortCriteriaCollection.ItemAdded -= new EventHandler<SortCriteriaEventArgs>(SortCriteriaCollection_ItemAdded);
                    _contactListComparer.SortCriteriaCollection.ItemRemoved -= new EventHandler<SortCriteriaEventArgs>(SortCriteriaCollection_ItemRemoved);

                    // Each criterion may carry SortFieldChanged from
                    // SortCriteriaCollection_ItemAdded. Removing it from every criterion, grouped
                    // or not, is harmless where none was attached.
                    foreach (SortCriteria sortCriteria in _contactListComparer.SortCriteriaCollection.SortCriteriaList)
                    {
                        sortCriteria.SortFieldChanged -= new EventHandler(SortCriteria_SortFieldChanged);
                    }
                }
            }

            UnregisterStatusEvents();
        }

        /// <summary>
        /// Walks the addresses currently held by Item. Addresses removed earlier were already
        /// detached in Contact_CommAddrRemoved.
        /// </summary>
        private void UnregisterStatusEvents()
        {
            if (this.Item == null)
            {
                return;
            }

            if (this.Item == null) // Always check this, rather than just if TraceActive
                return;

            foreach (CommAddr commAddr in this.Item.CommAddrs)
            {
                commAddr.StatusChanged -= new CommAddrEventHandler(CommAddr_StatusChanged);
            }
        }

        /// <summary>
        /// Returns SortName when there is no comparer or collection. Otherwise it reads the
        /// SortField of the criterion keyed -1 if ContainsGroup reports one, and uses 0 otherwise.
        /// Only FullName selects contact.FullName; every other value, including the cast 0 unless
        /// it equals FullName, goes to SortName. Example: a -1 criterion with SortField FullName
        /// makes the name cell show FullName.
        /// </summary>
        private string GetContactSortField(Contact contact)
        {
            if (_contactListComparer == null || _contactListComparer.SortCriteriaCollection == null)
            {
                return contact.SortName;
            }

            SortFields primarySortField = (SortFields)(_contactListComparer.SortCriteriaCollection.ContainsGroup(-1) ? (int)_contactListComparer.SortCriteriaCollection[-1].SortField : 0);

            switch (primarySortField)
            {
                case SortFields.FullName:
                    return contact.FullName;

                case SortFields.SortName:
                default:
                    return contact.SortName;
            }
        }

        /// <summary>
        /// Re-subscribes ItemAdded and ItemRemoved as remove-then-add, so repeated calls leave one
        /// subscription each instead of stacking them. It then replays ItemAdded for every existing
        /// criterion and rewrites the name cell.
        /// </summary>
        private void ContactListComparer_SortCriteriaCollectionChanged(object sender, EventArgs e)
        {
            if (_contactListComparer == null)
            {
                return;
            }
                
            if (_contactListComparer.SortCriteriaCollection != null)
            {
                _contactListComparer.SortCriteriaCollection.ItemAdded -= new EventHandler<SortCriteriaEventArgs>(SortCriteriaCollection_ItemAdded);
                _contactListComparer.SortCriteriaCollection.ItemAdded += new EventHandler<SortCriteriaEventArgs>(SortCriteriaCollection_ItemAdded);
                _contactListComparer.SortCriteriaCollection.ItemRemoved -= new EventHandler<SortCriteriaEventArgs>(SortCriteriaCollection_ItemRemoved);
                _contactListComparer.SortCriteriaCollection.ItemRemoved += new EventHandler<SortCriteriaEventArgs>(SortCriteriaCollection_ItemRemoved);

                // SortCriteriaCollection_ItemAdded returns early while the row has no
                // DataGridView. A replay before the row is in a grid therefore subscribes no
                // SortFieldChanged handlers and sets no name cell through that path.
                foreach (SortCriteria sortCriteria in _contactListComparer.SortCriteriaCollection.SortCriteriaList)
                {
                    SortCriteriaCollection_ItemAdded(sender, new SortCriteriaEventArgs(sortCriteria));
                }
            }

            if (this.Item != null)
            {
                SetColumnName(this.Item);
            }
        }

        /// <summary>
        /// When Item is set, addresses whose Contact is a different object are ignored. When Item
        /// is null, every address is passed on to Contact_CommAddrAdded.
        /// </summary>
        private void CommAddrs_Added(object sender, CommAddrEventArgs e)
        {
            if (this.DataGridView == null)
            {
                return;
            }

            if (this.Item != null)
                if (this.Item != ((CommAddr)e.CommAddr).Contact)
                {
                    return;
                }

            Contact_CommAddrAdded(sender, e);
        }

        /// <summary>
        /// This is the BeginInvoke target of Contact_CommAddrRemoved. The ownership check runs here
        /// on the UI thread before the removal is processed.
        /// </summary>
        private void CommAddrs_Removed(object sender, CommAddrEventArgs e)
        {
            if (this.DataGridView == null)
            {
                return;
            }

            if (this.Item != null)
                if (this.Item != ((CommAddr)e.CommAddr).Contact)
                {
                    return;
                }

            Contact_CommAddrRemoved(sender, e);
        }

        /// <summary>
        /// Off the UI thread the call re-posts itself. On the UI thread it forwards to
        /// CommAddrs_Updated, which applies the ownership check and updates the columns for the
        /// address format.
        /// </summary>
        private void CommAddr_StatusChanged(object sender, CommAddrEventArgs e)
        {
            if (this.DataGridView == null)
            {
                return;
            }

            try
            {
                if (this.DataGridView.InvokeRequired)
                {
                    if (TraceActive)
                        TW("CommAddr_StatusChanged Invoke called  - CommAddr.Format = '" + e.CommAddr.Format + "' - CommAddr.InternationalValue = '" + e.CommAddr.InternationalValue + "'");

                    this.DataGridView.BeginInvoke(new CommAddrEventHandler(CommAddr_StatusChanged), new object[] { sender, e });
                }
                else
                {
                    if (TraceActive)
                        TWE("CommAddr_StatusChanged  - CommAddr.Format = '" + e.CommAddr.Format + "' - CommAddr.InternationalValue = '" + e.CommAddr.InternationalValue + "'");

                    CommAddrs_Updated(sender, e);

                    if (TraceActive)
                        TWL("CommAddr_StatusChanged  - CommAddr.Format = '" + e.CommAddr.Format + "' - CommAddr.InternationalValue = '" + e.CommAddr.InternationalValue + "'");

                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }

        /// <summary>
        /// Only events whose sender is this row's Item are handled. Any other sender, or one that
        /// is not a Contact, returns before any thread marshalling. On the UI thread only the name
        /// cell is refreshed.
        /// </summary>
        private void Contact_Changed(object sender, EventArgs e)
        {
            Contact contact = sender as Contact;
            if (this.DataGridView == null || contact == null || contact != this.Item)
            {
                return;
            }

            try
            {
                if (this.DataGridView.InvokeRequired)
                {
                    if (TraceActive)
                        TW("Contact_Changed Invoke called [Contact]='" + contact.ToString() + "'");

                    this.DataGridView.BeginInvoke(new EventHandler(Contact_Changed), new object[] { sender, e });
                }
                else
                {
                    if (TraceActive)
                        TWE("Contact_Changed [Contact]='" + contact.ToString() + "'");

                    SetColumnName(contact);

                    if (TraceActive)
                        TWL("Contact_Changed [Contact]='" + contact.ToString() + "'");

                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }


        /// <summary>
        /// Returns on a missing grid, missing arguments, a null address, an address without a
        /// contact, or an address owned by a contact other than Item. Unlike the other handlers,
        /// exceptions here are only written to the trace and not passed to Failure.
        /// </summary>
        private void CommAddrs_Updated(object sender, CommAddrEventArgs e)
        {
            try
            {
                if (this.DataGridView == null || e == null || e.CommAddr == null || e.CommAddr.Contact == null)
                {
                    return;
                }

                if (this.Item != null)
                    if (this.Item != ((CommAddr)e.CommAddr).Contact)
                    {
                        return;
                    }

                if (this.DataGridView.InvokeRequired)
                {
                    if (TraceActive)
                        TW("CommAddrs_Updated Invoke called  - CommAddr.Format = '" + e.CommAddr.Format + "' - CommAddr.InternationalValue = '" + e.CommAddr.InternationalValue + "'");

                    this.DataGridView.BeginInvoke(new CommAddrEventHandler(CommAddrs_Updated), new object[] { sender, e });
                }
                else
                {
                    SetColumnCommAddr(e.CommAddr);
                }
            }
            catch (Exception ex)
            {
                if (TraceActive)
                    TWL("CommAddrs_Updated error:" + ex.Message);
            }
        }

        // UC-956 Method Extracted from CommAddrs_Updated to allow use from Contact_CommAddrAdded
        private void SetColumnCommAddr(CommAddr commAddr)
        {
            // A null address is reported only while tracing, and then ignored.
            if (commAddr == null)
            {
                if (Trace.Active)
                {
                    Failure.DoDevelopmentRequest("SetColumnCommAddr received a NULL CommAddr object", "Please set the CommAddr object properly");
                }

                return;
            }


            if (TraceActive)
                TWE("SetColumnCommAddr  - CommAddr.Format = '" + commAddr.Format + "' - CommAddr.InternationalValue = '" + commAddr.InternationalValue + "'");

            // The format is compared in lower case, so "TEL" and "tel" take the same branch. Each
            // setter receives the row's Item rather than the address's contact. "xmp"/"ocs"
            // refresh both the chat and the status cells, and formats not listed change nothing.
            // Example: a "sip" address for which IsPhoneAddress is false leaves the audio cell
            // unchanged.
            switch (commAddr.Format.ToLowerInvariant())
            {
                case "mediapresence":
                    SetColumnAudio(Item);
                    break;
                case "tel":
                case "sip":
                    if (!commAddr.IsPhoneAddress()) // UC-1114
                        break; // Just need Telephony not SIP on its own

                    SetColumnAudio(Item);
                    break;
                case "xmp":
                case "ocs":
                    SetColumnChat(Item);
                    SetColumnStatus(Item);
                    break;
                case "mailto":
                    SetColumnMailto(Item);
                    break;
                case "presence":
                    SetColumnStatus(Item);
                    break;
            }


            if (TraceActive)
                TWL("SetColumnCommAddr  - CommAddr.Format = '" + commAddr.Format + "' - CommAddr.InternationalValue = '" + commAddr.InternationalValue + "'");

        }

        /// <summary>
        /// On the UI thread it keeps the first entry in the list whose ContactInfo equals Item and
        /// refreshes the status cell from it, stopping at that entry. A list without a match leaves
        /// the current state alone. Exceptions are reported to Failure only while tracing.
        /// </summary>
        private void TellMeWhenService_TellMeWhenUpdated(object sender, TellMeWhenListEventArgs e)
        {
            if (this.DataGridView == null)
            {
                return;
            }

            try
            {
                if (this.DataGridView.InvokeRequired)
                {
                    if (TraceActive)
                        TW("TellMeWhenService_TellMeWhenUpdated Invoke called");

                    this.DataGridView.BeginInvoke(new EventHandler<TellMeWhenListEventArgs>(TellMeWhenService_TellMeWhenUpdated), new object[] { sender, e });
                }
                else
                {
                    if (TraceActive)
                        TWE("TellMeWhenService_TellMeWhenUpdated");

                    // TellMeWhenAdded is also routed here, so a newly added entry for this contact
                    // switches the status cell to the TellMeWhen image.
                    foreach (TellMeWhenInfo tellMeWhenInfo in e.TellMeWhenList)
                    {
                        if (tellMeWhenInfo.ContactInfo == this.Item)
                        {
                            _tellMeWhenInfo = tellMeWhenInfo;
                            SetColumnStatus(Item);
                            break;
                        }
                    }

                    if (TraceActive)
                        TWL("TellMeWhenService_TellMeWhenUpdated");

                }
            }
            catch (Exception ex)
            {
                if (TraceActive)
                    Failure.DoException(ex);
            }
        }

        /// <summary>
        /// Any entry for this contact clears _tellMeWhenInfo, so the status cell returns to the
        /// regular image. There is no break, so duplicate matches repeat the same refresh with the
        /// same result.
        /// </summary>
        private void TellMeWhenService_TellMeWhenDeleted(object sender, TellMeWhenListEventArgs e)
        {
            if (this.DataGridView == null)
            {
                return;
            }

            try
            {
                if (this.DataGridView.InvokeRequired)
                {
                    if (TraceActive)
                        TW("TellMeWhenService_TellMeWhenDeleted Invoke called");

                    this.DataGridView.BeginInvoke(new EventHandler<TellMeWhenListEventArgs>(TellMeWhenService_TellMeWhenDeleted), new object[] { sender, e });
                }
                else
                {
                    if (TraceActive)
                        TWE("TellMeWhenService_TellMeWhenDeleted");

                    foreach (TellMeWhenInfo tellMeWhenInfo in e.TellMeWhenList)
                    {
                        if (tellMeWhenInfo.ContactInfo == this.Item)
                        {
                            _tellMeWhenInfo = null;
                            SetColumnStatus(Item);
                        }
                    }

                    if (TraceActive)
                        TWL("TellMeWhenService_TellMeWhenDeleted");

                }
            }
            catch (Exception ex)
            {
                if (TraceActive)
                    Failure.DoException(ex);
            }

        }

        /// <summary>
        /// Only criteria with a null Group affect this row. For those, the name cell is recomputed
        /// and the criterion's SortFieldChanged handler is detached, so later edits to it no longer
        /// reach the row.
        /// </summary>
        private void SortCriteriaCollection_ItemRemoved(object sender, SortCriteriaEventArgs e)
        {
            if (this.DataGridView == null)
            {
                return;
            }

            try
            {
                if (this.DataGridView.InvokeRequired)
                {
                    if (TraceActive)
                        TW("SortCriteriaCollection_ItemRemoved Invoke called");

                    this.DataGridView.BeginInvoke(new EventHandler<SortCriteriaEventArgs>(SortCriteriaCollection_ItemRemoved), new object[] { sender, e });
                }
                else
                {
                    if (TraceActive)
                        TWE("SortCriteriaCollection_ItemRemoved");

                    if (e.Value.Group == null)
                    {
                        SetColumnName(this.Item);

                        e.Value.SortFieldChanged -= new EventHandler(SortCriteria_SortFieldChanged);
                    }

                    if (TraceActive)
                        TWL("SortCriteriaCollection_ItemRemoved");
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }

        /// <summary>
        /// Criteria with a null Group get the name cell recomputed and a single SortFieldChanged
        /// subscription. The remove-then-add keeps a criterion from being subscribed twice when the
        /// collection-changed replay runs again.
        /// </summary>
        private void SortCriteriaCollection_ItemAdded(object sender, SortCriteriaEventArgs e)
        {
            if (this.DataGridView == null)
            {
                return;
            }

            try
            {
                if (this.DataGridView.InvokeRequired)
                {
                    if (TraceActive)
                        TW("SortCriteriaCollection_ItemAdded");

                    this.DataGridView.BeginInvoke(new EventHandler<SortCriteriaEventArgs>(SortCriteriaCollection_ItemAdded), new object[] { sender, e });
                }
                else
                {
                    if (TraceActive)
                        TWE("SortCriteriaCollection_ItemAdded");

                    if (e.Value.Group == null)
                    {
                        SetColumnName(this.Item);

                        e.Value.SortFieldChanged -= new EventHandler(SortCriteria_SortFieldChanged);
                        e.Value.SortFieldChanged += new EventHandler(SortCriteria_SortFieldChanged);
                    }

                    if (TraceActive)
                        TWL("SortCriteriaCollection_ItemAdded");
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }

        /// <summary>
        /// Re-posts itself when off the UI thread. On the UI thread it rewrites the name cell only
        /// when the changed criterion has a null Group, matching the criteria that ItemAdded
        /// subscribes.
        /// </summary>
        private void SortCriteria_SortFieldChanged(object sender, EventArgs e)
        {
            if (this.DataGridView == null)
            {
                return;
            }

            SortCriteria sortCriteria = sender as SortCriteria;

            if (sender == null)
                return;

            try
            {
                if (this.DataGridView.InvokeRequired)
                {
                    if (TraceActive)
                        TW("SortCriteria_SortFieldChanged");

                    this.DataGridView.BeginInvoke(new EventHandler(SortCriteria_SortFieldChanged), new object[] { sender, e });
                }
                else
                {
                    if (TraceActive)
                        TWE("SortCriteria_SortFieldChanged");

                    if (sortCriteria.Group == null)
                    {
                        SetColumnName(this.Item);
                    }

                    if (TraceActive)
                        TWL("SortCriteria_SortFieldChanged");
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }

        /// <summary>
        /// The event broker subscription asks for delivery on the user-interface thread through
        /// ThreadOption.UserInterface, so no InvokeRequired check is made here. The chat cell is
        /// refreshed from the row's current Item.
        /// </summary>
        [EventSubscription("chatconnection/ui/started", ThreadOption.UserInterface)]
        public void OnChatConnectionUIStarted(object sender, EventArgs e)
        {
            SetColumnChat(Item);
        }
        #endregion

    }
}
