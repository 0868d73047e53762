namespace Siemens.OptiClient.WorkgroupUtils.DatagridView
{
    using System;
    using System.Windows.Forms;

    using Siemens.Collections.Generic;
    using Siemens.Runtime;
    using Siemens.Diagnostics;

    using Siemens.OptiClient.Common.Commands;
    using Siemens.OptiClient.Forms;
    using Siemens.OptiClient.Base;
    using Siemens.OptiClient.WorkgroupService;
    using Siemens.OptiClient.ConferenceService;
    using System.Drawing;
    using Siemens.OptiClient.TellMeWhenService;
    using Siemens.OptiClient.Plugins;
    using Siemens.OptiClient.Base.Contacts;
    using Siemens.OptiClient.Common;
    using Siemens.OptiClient.Runtime;

    /// <summary>
    /// A row for a member in the <see cref="ContactListDataGridView"/>
    /// </summary>
    public class MemberDataGridViewRow : DataGridViewRow<Member>
    {
        #region private fields

        /// <summary>
        /// Looked up lazily on the first RegisterEvents and kept so that UnregisterEvents detaches
        /// from the same service instance.
        /// </summary>
        private TellMeWhenService _TellMeWhenService = null;

        /// <summary>
        /// Computed once per type: the status icon is shifted right by the width of the level-3
        /// expand arrow so it sits after that arrow, or not shifted at all when the image is
        /// missing.
        /// </summary>
        private static Point _ptImageStatusOffset = new Point(
            ImageResources.GetImage("ExpandArrowLevel3_en_16x16_32") == null ? 0 :
            ImageResources.GetImage("ExpandArrowLevel3_en_16x16_32").Width, 0);

        #endregion

        #region protected methods
        /// <summary>
        /// Creates the <see cref="object"/> data of RowTag <see cref="ContactListRowData"/> for this row
        /// </summary>
        /// <param name="item"></param>
        protected override object CreateContactListRowData(Member item)
        {
            // The cast assumes every Member handed to this row is a MemberNew; any other Member
            // type throws InvalidCastException here.
            return new ContactListRowData(((MemberNew)item).Conference, item);
        }

        /// <summary>
        /// Sets the content of column <see cref="ColumnNameName"/>
        /// to <see cref="MemberNew.Text"/> 
        /// </summary>
        protected override void SetColumnName(Member item)
        {
            // Both the null item and a grid without this column are silent no-ops, so the same row
            // type works with grids that show fewer columns.
            if (item == null || !DataGridView.Columns.Contains(ColumnNameName))
            {
                return;
            }

            TW("SetColumnName(Member.Text=[" + ((MemberNew)item).Text + "])");
            this.Cells[ColumnNameName].Value = ((MemberNew)item).Text;

            // Tell me when is container for icons
            // in this column
            DataGridViewImageTextBoxCell cell = this.Cells[ColumnNameName] as DataGridViewImageTextBoxCell;
            if (cell != null)
            {
                // A pending tell-me-when entry for the contact takes precedence over the presence
                // server status in the name cell icon.
                TellMeWhenInfo tellMeWhenInfo = ServiceResources.GetTellMeWhenInfo(item.Contact);

                // The cell image should contain the tell me when status 
                // image if available, otherwise the status from the presence 
                // server
                if (tellMeWhenInfo == null)
                {
                    cell.Image = ImageResources.GetStatusImage(item.Contact, "presence");
                }
                else
                {
                    cell.Image = ImageResources.GetTellMeWhenStatusImage(item.Contact, "presence");
                }
                // The offset is reapplied on every refresh because the cell image is replaced each
                // time.
                cell.ImageOffset = _ptImageStatusOffset;

                // force update of the grid inner tooltip
                DataGridView.InvalidateCell(cell);
            }
        }

        /// <summary>
        /// Sets the content of column <see cref="ColumnStatusName"/>
        /// to empty image. Status is represented as an icon in column 
        /// <see cref="ColumnNameName"/>
        /// </summary>
        protected override void SetColumnStatus(Member item)
        {
            // The status is drawn in the name column instead, so this column is blanked rather
            // than left with a stale image.
            if (item == null || !DataGridView.Columns.Contains(ColumnStatusName))
            {
                return;
            }
            this.Cells[ColumnStatusName].Value = ImageResources.ImageEmpty;
        }

        /// <summary>
        /// Sets the content of column <see cref="ColumnMemberStatusName"/>
        /// to empty image
        /// </summary>
        protected override void SetColumnMemberStatus(Member item)
        {
            if (item == null || !DataGridView.Columns.Contains(ColumnMemberStatusName))
            {
                return;
            }
            this.Cells[ColumnMemberStatusName].Value = ImageResources.ImageEmpty;
        }

        /// <summary>
        /// Sets the content of column <see cref="ColumnAudioName"/>
        /// to the phone status image of the member's contact
        /// </summary>
        protected override void SetColumnAudio(Member item)
        {
            if (item == null || !DataGridView.Columns.Contains(ColumnAudioName))
            {
                return;
            }

            // Trace reads item.Contact.CommAddrs, so a member without a contact fails here before
            // the image is set.
            TW("SetColumnAudio(Member.CommAddrs('tel'={"
                + TWCommAddrs(item.Contact.CommAddrs, "tel")
                + "})");
            Cells[ColumnAudioName].Value = ImageResources. 
                GetPhoneStatusImage(item.Contact);
        }

        /// <summary>
        /// Sets the content of column <see cref="ColumnMailtoName"/>
        /// to the mail image depending on
        /// presence of <see cref="CommAddr"/>s in the contact
        /// of item.
        /// </summary>
        protected override void SetColumnMailto(Member item)
        {
            if (item == null || !DataGridView.Columns.Contains(ColumnMailtoName))
            {
                return;
            }
            Cells[ColumnMailtoName].Value = ImageResources.GetMailToImage(item.Contact);
            // force update of the grid inner tooltip
            this.DataGridView.InvalidateCell(Cells[ColumnMailtoName]);
        }

        /// <summary>
        /// Sets the content of column <see cref="ColumnChatName"/>
        /// to the generic chat status image of the member's contact
        /// </summary>
        protected override void SetColumnChat(Member item)
        {
            // Unlike the other setters, failures here are only traced, so a bad chat address never
            // propagates to the caller.
            try
            {
                if (item == null || !DataGridView.Columns.Contains(ColumnChatName))
                {
                    return;
                }

                TW("SetColumnChat(Member.CommAddrs('xmp'={"
                    + TWCommAddrs(item.Contact.CommAddrs, "xmp")
                    + "})");
                Cells[ColumnChatName].Value =
                    ImageResources.GetGenericStatusImage(
                    item.Contact,
                    MediaTypes.Chat,
                    MediaTypes.Chat.ToString());
                DataGridView.InvalidateCell(Cells[ColumnChatName]);
            }
            catch (Exception x)
            {
                TW("SetColumnChat error:" + x.Message);
            }
        }

        /// <summary>
        /// Sets the content of column <see cref="ColumnCallingPreferenceName"/>
        /// to the call in or call out image 
        /// </summary>
        protected override void SetColumnCallingPreference(Member item)
        {
            if (item == null || !DataGridView.Columns.Contains(ColumnCallingPreferenceName))
            {
                return;
            }

            TW("SetColumnCallingPreference(Member.DialIn=["
                + ((MemberNew)item).DialIn.ToString()
                + "])");
            // DialIn true shows the call-in image, false the call-out image; a missing image
            // leaves the cell value null.
            Cells[ColumnCallingPreferenceName].Value =
                ((MemberNew)item).DialIn ?
                ImageResources.GetImage("Workgroup.CallIn") :
                ImageResources.GetImage("Workgroup.CallOut");
        }

        /// <summary>
        /// Registers the events on the current <see cref="Member"/> <paramref name="item"/>
        /// </summary>
        /// <param name="item"></param>
        protected override void RegisterEvents(Member item)
        {
            if (item == null)
            {
                return;
            }

            // Register Member events
            ((MemberNew)item).DialInChanged += new EventHandler(Member_DialInChanged);
            ((MemberNew)item).TextChanged += new EventHandler(Member_TextChanged);

            // Register CommAddr events
            ContactManager.CommAddrs.Added +=
                new CommAddrEventHandler(CommAddrs_Added);
            // These are global collection events, so every row receives every address change and
            // filters by contact in the handlers.
            ContactManager.CommAddrs.Removed +=
                new CommAddrEventHandler(CommAddrs_Removed);
            ContactManager.CommAddrs.Updated +=
                new CommAddrEventHandler(CommAddrs_Updated);

            // Per-address StatusChanged handlers are attached only for addresses that exist now;
            // later ones are picked up in CommAddrs_Added.
            RegisterStatusEvent();

            // Register TMW events
            if (_TellMeWhenService == null)
            {
                // The service may be absent; then no tell-me-when events are hooked and the name
                // icon only tracks presence.
                _TellMeWhenService = PluginManager.GetService(typeof(TellMeWhenService)) as TellMeWhenService;
            }
            if (_TellMeWhenService != null)
            {
                _TellMeWhenService.TellMeWhenAdded +=
                    new EventHandler<TellMeWhenListEventArgs>(TellMeWhenService_TellMeWhenUpdated);
                _TellMeWhenService.TellMeWhenDeleted +=
                    new EventHandler<TellMeWhenListEventArgs>(TellMeWhenService_TellMeWhenDeleted);
                _TellMeWhenService.TellMeWhenUpdated +=
                    new EventHandler<TellMeWhenListEventArgs>(TellMeWhenService_TellMeWhenUpdated);
            }
        }

        /// <summary>
        /// Register the StatusChanged event on all the CommAddrs of member after the row creation
        /// </summary>
        private void RegisterStatusEvent()
        {
            // Register CommAddr events
            if (Item == null || Item.Contact == null)
            {
                // Uses the row's current Item, not the item passed to RegisterEvents, so Item must
                // already be set when events are registered.
                return;
            }

            foreach (CommAddr commAddr in Item.Contact.CommAddrs)
            {
                commAddr.StatusChanged += new CommAddrEventHandler(CommAddr_StatusChanged);
            }
        }

        /// <summary>
        /// Refresh Cell once commAddr's status been changed
        /// </summary>
        private void CommAddr_StatusChanged(object sender, CommAddrEventArgs e)
        {
            // What if DataGridView is null?
            if (DataGridView == null)
            {
                return;
            }
            try
            {
                // InvokeRequired required comparing the window thread id of the control
                // with the current thread id
                if (DataGridView.InvokeRequired)
                {
                    if (TraceActive)
                    {
                        TW("CommAddr_StatusChanged Invoke called [CommAddr]='"
                           + e.CommAddr.ToString() + "'");
                    }
                    // windows thread owning control
                    DataGridView.BeginInvoke(
                        new CommAddrEventHandler(CommAddr_StatusChanged),
                        new object[] { sender, e });
                    // The call is re-queued asynchronously on the UI thread with the same
                    // arguments and this pass ends, so the work runs exactly once on the owning
                    // thread.
                    return;
                }

                if (TraceActive)
                {
                    TWE("CommAddr_StatusChanged [CommAddr]='" + e.CommAddr.ToString() + "'");
                }
                // Status changes are routed through the same format switch as added and updated
                // addresses.
                CommAddrs_Updated(sender, e);
                if (TraceActive)
                {
                    TWL("CommAddr_StatusChanged [CommAddr]='" + e.CommAddr.ToString() + "'");
                }
            }
            catch (Exception x)
            {
                // Not a critical error, just a trace event really
                Failure.DoException(x);
            }
        }

        /// <summary>
        /// Removes the handlers for the specified event handler.
        /// </summary>
        /// <param name="item">Handlers for this <see cref="Member"/> will be removed</param>
        protected override void UnregisterEvents(Member item)
        {
            if (item == null)
            {
                return;
            }

            // Unregister Member events
            ((MemberNew)item).DialInChanged -= new EventHandler(Member_DialInChanged);
            ((MemberNew)item).TextChanged -= new EventHandler(Member_TextChanged);

            // Removing new delegate instances works because delegate equality compares target and
            // method, not the instance.
            ContactManager.CommAddrs.Added -= new CommAddrEventHandler(CommAddrs_Added);
            ContactManager.CommAddrs.Removed -= new CommAddrEventHandler(CommAddrs_Removed);
            ContactManager.CommAddrs.Updated -= new CommAddrEventHandler(CommAddrs_Updated);

            // Must run while Item still refers to the same contact as at registration, otherwise
            // handlers on the old addresses stay attached.
            UnregisterStatusEvents();

            // Unregister TMW events
            if (_TellMeWhenService != null)
            {
                _TellMeWhenService.TellMeWhenAdded -=
                    new EventHandler<TellMeWhenListEventArgs>(TellMeWhenService_TellMeWhenUpdated);
                _TellMeWhenService.TellMeWhenDeleted -=
                    new EventHandler<TellMeWhenListEventArgs>(TellMeWhenService_TellMeWhenDeleted);
                _TellMeWhenService.TellMeWhenUpdated -=
                    new EventHandler<TellMeWhenListEventArgs>(TellMeWhenService_TellMeWhenUpdated);
            }
        }

        private void UnregisterStatusEvents()
        {
            // Unregister CommAddr events
            if (Item == null || Item.Contact == null)
            {
                // Mirrors RegisterStatusEvent; addresses removed from the contact meanwhile were
                // already detached in CommAddrs_Removed.
                return;
            }

            foreach (CommAddr commAddr in Item.Contact.CommAddrs)
            {
                commAddr.StatusChanged -= new CommAddrEventHandler(CommAddr_StatusChanged);
            }
        }

        /// <summary>
        /// Commaddr added event handler
        /// </summary>
        private void CommAddrs_Added(object sender, CommAddrEventArgs e)
        {
            //What if DataGridView is null?
            if (DataGridView == null)
            {
                return;
            }
            try
            {
                // Just return silently if the commAddr is for a different 
                // contact
                if (Item != null && Item.Contact != e.CommAddr.Contact)
                {
                    // With Item null the filter is skipped and the address is processed anyway.
                    return;
                }

                // InvokeRequired required comparing the window thread id of the control
                // with the current thread id
                if (DataGridView.InvokeRequired)
                {
                    if (TraceActive)
                    {
                        TW("CommAddrs_Added Invoke called [CommAddr]='"
                        + e.CommAddr.ToString() + "'");
                    }
                    // windows thread owning control
                    DataGridView.BeginInvoke(
                        new CommAddrEventHandler(CommAddrs_Added),
                        new object[] { sender, e });
                    return;
                }

                if (TraceActive)
                {
                    TWE("CommAddrs_Added [CommAddr]='" + e.CommAddr.ToString() + "'");
                }
                // Subscribed only on the UI thread pass so the handler is attached once, not once
                // per marshalling hop.
                e.CommAddr.StatusChanged += new CommAddrEventHandler(CommAddr_StatusChanged);
                CommAddrs_Updated(sender, e);
                if (TraceActive)
                {
                    TWL("CommAddrs_Added [CommAddr]='" + e.CommAddr.ToString() + "'");
                }
            }
            catch (Exception x)
            {
                // Not a critical error, just a trace event really
                Failure.DoException(x);
            }
        }

        /// <summary>
        /// Commaddr removed event handler
        /// </summary>
        private void CommAddrs_Removed(object sender, CommAddrEventArgs e)
        {
            //What if DataGridView is null?
            if (DataGridView == null)
            {
                return;
            }
            try
            {
                // Just return silently if no currently displayed commAddr is 
                // involved in the event
                if (Item != null && Item.Contact != e.CommAddr.Contact)
                {
                    return;
                }

                // InvokeRequired required comparing the window thread id of the control
                // with the current thread id
                if (DataGridView.InvokeRequired)
                {
                    if (TraceActive)
                    {
                        TW("CommAddrs_Removed Invoke called [CommAddr]='"
                            + e.CommAddr.ToString() + "'");
                    }
                    // windows thread owning control
                    DataGridView.BeginInvoke(
                        new CommAddrEventHandler(this.CommAddrs_Removed),
                        new object[] { sender, e });
                    return;
                }

                if (TraceActive)
                {
                    TWE("CommAddrs_Removed [CommAddr]='" + e.CommAddr.ToString() + "'");
                }
                // Detached before the refresh so a removed address can no longer trigger updates
                // for this row.
                e.CommAddr.StatusChanged -= new CommAddrEventHandler(CommAddr_StatusChanged);
                CommAddrs_Updated(sender, e);
                if (TraceActive)
                {
                    TWL("CommAddrs_Removed [CommAddr]='" + e.CommAddr.ToString() + "'");
                }
            }
            catch (Exception x)
            {
                // Not a critical error, just a trace event really
                Failure.DoException(x);
            }
        }

        /// <summary>
        /// Member DialInCHanged event handler
        /// </summary>
        private void Member_DialInChanged(object sender, EventArgs e)
        {
            // What if DataGridView is null?
            if (DataGridView == null)
            {
                return;
            }
            try
            {
                // InvokeRequired required comparing the window thread id of the control
                // with the current thread id
                if (DataGridView.InvokeRequired)
                {
                    if (TraceActive)
                    {
                        TW("Member_DialInChanged Invoke called");
                    }
                    // windows thread owning control
                    DataGridView.BeginInvoke(
                        new EventHandler(Member_DialInChanged),
                        new object[] { sender, e });
                    return;
                }

                if (TraceActive)
                {
                    TWE("Member_DialInChanged");
                }
                // The sender is the member whose flag changed; a sender that is not a Member gives
                // null, which SetColumnCallingPreference ignores.
                SetColumnCallingPreference(sender as Member);
                if (TraceActive)
                {
                    TWL("Member_DialInChanged");
                }
            }
            catch (Exception x)
            {
                // Not a critical error, just a trace event really
                Failure.DoException(x);
            }
        }

        /// <summary>
        /// Contact Text changed Event Handler
        /// </summary>
        private void Member_TextChanged(object sender, EventArgs e)
        {
            //What if DataGridView is null?
            if (DataGridView == null)
            {
                return;
            }

            // InvokeRequired required comparing the window thread id of the control
            // with the current thread id
            if (DataGridView.InvokeRequired)
            {
                if (TraceActive)
                {
                    TW("Member_TextChanged Invoke called");
                }
                // windows thread owning control
                DataGridView.BeginInvoke(
                    new EventHandler(Member_TextChanged),
                    new object[] { sender, e });
                return;
            }

            // At this point we should be safe to execute, because we 
            // are on the same window thread that owns the control
            try
            {
                if (TraceActive)
                {
                    TWE("Member_TextChanged");
                }
                // Refreshes the name text and its status icon together.
                SetColumnName(sender as Member);
                if (TraceActive)
                {
                    TWL("Member_TextChanged");
                }
            }
            catch (Exception x)
            {
                // Not a critical error, just a trace event really
                Failure.DoException(x);
            }
        }

        /// <summary>
        /// Caused by CCE_Updated service event, or these other events:
        /// OnCommAddrAdded
        /// OnCommAddrRemoved
        /// OnCommAddrStatusChanged
        /// The purpose here is for commaddr formats 'tel, sip, xmp, or mailto' 
        /// </summary>
        private void CommAddrs_Updated(object sender, CommAddrEventArgs e)
        {
            try
            {
                // What if DataGridView is null?
                if (DataGridView == null || e == null ||
                    e.CommAddr == null || e.CommAddr.Contact == null)
                {
                    // Any missing link from the event to a contact ends silently, since there is
                    // no row cell to match it against.
                    return;
                }

                // Just return silently if no currently displayed commAddr is 
                // involved in the event
                if (Item != null && Item.Contact != null &&
                    Item.Contact != e.CommAddr.Contact)
                {
                    // The contact test runs before marshalling, so events for other contacts never
                    // cost a cross-thread post.
                    return;
                }

                // InvokeRequired required comparing the window thread id of the control
                // with the current thread id
                if (DataGridView.InvokeRequired)
                {
                    if (TraceActive)
                    {
                        TW("CommAddrs_Updated Invoke called [CommAddr]='"
                            + e.CommAddr.ToString() + "'");
                    }
                    // windows thread owning control
                    DataGridView.BeginInvoke(
                        new CommAddrEventHandler(CommAddrs_Updated),
                        new object[] { sender, e });
                    return;
                }

                // At this point we should be safe to execute, because we 
                // are on the same window thread that owns the control
                if (TraceActive)
                {
                    TWE("CommAddrs_Updated [CommAddr]='" + e.CommAddr.ToString() + "'");
                }
                // Format is compared case-insensitively; "mediapresence", "tel" and "sip" all
                // drive the audio icon, and unknown formats change nothing.
                switch (e.CommAddr.Format.ToLowerInvariant())
                {
                    case "mediapresence":
                    case "tel":
                    case "sip":
                        SetColumnAudio(Item);
                        break;
                    case "xmp":
                        SetColumnChat(Item);
                        break;
                    case "mailto":
                        SetColumnMailto(Item);
                        break;
                    case "presence":
                        SetColumnName(Item);
                        break;
                    default:
                        break;
                }
                if (TraceActive)
                {
                    TWL("CommAddrs_Updated [CommAddr]='" + e.CommAddr.ToString() + "'");
                }
            }
            catch (Exception x)
            {
                if (TraceActive)
                {
                    // Errors are only traced, and only when tracing is on, so otherwise they are
                    // dropped.
                    TWL("CommAddrs_Updated error:" + x.Message);
                }
            }
        }

        /// <summary>
        /// TellMeWhen updated
        /// </summary>
        private void TellMeWhenService_TellMeWhenUpdated(object sender, TellMeWhenListEventArgs e)
        {
            // What if DataGridView is null?
            if (DataGridView == null)
            {
                return;
            }

            // InvokeRequired required comparing the window thread id of the control
            // with the current thread id
            if (DataGridView.InvokeRequired)
            {
                if (TraceActive)
                {
                    TW("TellMeWhenService_TellMeWhenUpdated Invoke called");
                }
                // windows thread owning control
                DataGridView.BeginInvoke(
                    new EventHandler<TellMeWhenListEventArgs>(TellMeWhenService_TellMeWhenUpdated),
                    new object[] { sender, e });
                return;
            }

            // At this point we should be safe to execute, because we 
            // are on the same window thread that owns the control
            try
            {
                if (TraceActive)
                {
                    TWE("TellMeWhenService_TellMeWhenUpdated");
                }
                // Stops at the first match because one SetColumnName call already redraws the
                // whole name cell.
                foreach (TellMeWhenInfo tmwInfo in e.TellMeWhenList)
                {
                    // Item is not null-checked here; a null Item throws and is swallowed by the
                    // catch below.
                    if (tmwInfo.ContactInfo == Item.Contact)
                    {
                        SetColumnName(Item);
                        break;
                    }
                }
                if (TraceActive)
                {
                    TWL("TellMeWhenService_TellMeWhenUpdated");
                }
            }
            catch (Exception x)
            {
                if (TraceActive)
                {
                    Failure.DoException(x);
                }
            }
        }

        /// <summary>
        /// TellMeWhenService_TellMeWhenDeleted handler
        /// </summary>
        private void TellMeWhenService_TellMeWhenDeleted(object sender, TellMeWhenListEventArgs e)
        {
            // What if DataGridView is null?
            if (DataGridView == null)
            {
                return;
            }

            // InvokeRequired required comparing the window thread id of the control
            // with the current thread id
            if (DataGridView.InvokeRequired)
            {
                if (TraceActive)
                {
                    TW("TellMeWhenService_TellMeWhenDeleted Invoke called");
                }
                // windows thread owning control
                DataGridView.BeginInvoke(
                    new EventHandler<TellMeWhenListEventArgs>(TellMeWhenService_TellMeWhenDeleted),
                    new object[] { sender, e });
                return;
            }

            // At this point we should be safe to execute, because we 
            // are on the same window thread that owns the control
            try
            {
                if (TraceActive)
                {
                    TWE("TellMeWhenService_TellMeWhenDeleted");
                }
                foreach (TellMeWhenInfo tmwInfo in e.TellMeWhenList)
                {
                    // No break here, so a list with several entries for the contact refreshes the
                    // name cell once per entry.
                    if (tmwInfo.ContactInfo == Item.Contact)
                    {
                        SetColumnName(Item);
                    }
                }
                if (TraceActive)
                {
                    TWL("TellMeWhenService_TellMeWhenDeleted");
                }
            }
            catch (Exception x)
            {
                if (TraceActive)
                {
                    Failure.DoException(x);
                }
            }
        }

        #endregion
    }
}
