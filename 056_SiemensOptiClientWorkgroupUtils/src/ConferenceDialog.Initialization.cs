namespace Siemens.OptiClient.WorkgroupUtils
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using Siemens.Collections.Generic;
    using Siemens.Diagnostics;
    using Siemens.OptiClient;
    using Siemens.OptiClient.Base;
    using Siemens.OptiClient.Base.Contacts;
    using Siemens.OptiClient.ConferenceService;
    using Siemens.OptiClient.Forms;
    using Siemens.OptiClient.Serialization;
    using Siemens.Runtime;
    using String = System.String;
    using Siemens.Windows.Forms;
    using MessageBox = Siemens.OptiClient.Forms.MessageBox;

    #region ConferenceDialog

    /// <summary>
    /// Dialog for viewing and editing the properties of a given ConferenceService conference.
    /// </summary>
    public partial class ConferenceDialog : Dialog
    {
        /// <summary>
        /// Occurs when the mouse pointer enters a cell.
        /// </summary>
        private void datagridviewMembers_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (datagridviewMembersToolTip == null)
                return;

            string sText = GetToolTipText(e.ColumnIndex, e.RowIndex);
            if (String.IsNullOrEmpty((sText)))
            {
                if (datagridviewMembersToolTip.Active)
                    datagridviewMembersToolTip.Active = false;
            }
            else
            {
                if (sText != datagridviewMembersToolTip.GetToolTip(datagridviewMembers))
                {
                    datagridviewMembersToolTip.Active = false;
                    datagridviewMembersToolTip.SetToolTip(datagridviewMembers, sText);
                    datagridviewMembersToolTip.Active = true;
                }
                else
                {
                    datagridviewMembersToolTip.Active = true;
                }
            }
        }

        /// <summary>
        /// Occurs when the artefacts URLs are clicked, open URL if ctrl pressed or changes are not allowed, remove URL if [X].
        /// </summary>
        private void datagridviewArtefacts_CellClicked(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= datagridviewArtefacts.Rows.Count)
                return;

            // Get the artefact object from the datatable.
            DataRowView Row = datagridviewArtefacts.Rows[e.RowIndex].DataBoundItem as System.Data.DataRowView;
            if (Row == null)
                return;
            Artefact artefact = Row[c_sArtefactsTableColumnIdArtefact] as Artefact;
            if (artefact == null)
                return;

            // Firstly we check if we are removing the artefact.
            switch (datagridviewArtefacts.Columns[e.ColumnIndex].DataPropertyName)
            {
                case ("DeleteButton"):
                    ResultArgs result = m_conference.ArtefactsManager.RemoveArtefactRequest(artefact);
                    if (result.Successful)
                        SetMadeChanges(true);
                    else
                        MessageBox.Show(this, GetResultArgsOutput(result), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    break;

                case (c_sArtefactsTableColumnIdUrl):
                    // Secondly we check if we want to open the URL.
                    if (((Control.ModifierKeys & Keys.Control) == Keys.Control) || (!m_bChangeAllowed))
                    {
                        TW("datagridviewArtefacts_CellClicked - User pressed URL name and ctrl-key in the URLs data grid view.");

                        try
                        {
                            System.Diagnostics.Process.Start(artefact.Url);
                        }
                        catch (System.ComponentModel.Win32Exception se)
                        {
                            if (se.ErrorCode == -2147467259)
                                MessageBox.Show(this, se.Message, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(this, ex.Message, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        }
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// A dropped URL is requested to be added to the artefacts of the conference.
        /// </summary>
        private void datagridviewArtefacts_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.String"))
            {
                string url = e.Data.GetData("System.String").ToString();
                if (!String.IsNullOrEmpty(url))
                {
                    // Send a request to the conference service requesting an adding of the URL to the artefacts manager.
                    ResultArgs result = m_conference.ArtefactsManager.AddArtefactRequest(url);
                    if (result.Successful)
                        SetMadeChanges(true);
                    else
                        MessageBox.Show(this, GetResultArgsOutput(result), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Occurs when an object is dragged over the control's bounds.
        /// </summary>
        private void datagridviewArtefacts_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.String") &&
                !String.IsNullOrEmpty(e.Data.GetData("System.String").ToString()))
            {
                e.Effect = System.Windows.Forms.DragDropEffects.Copy;
            }
            else
            {
                e.Effect = System.Windows.Forms.DragDropEffects.None;
            }
        }

        /// <summary>
        /// Occurs when the mouse pointer enters a cell.
        /// </summary>
        private void datagridviewArtefacts_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (tooltipArtefactsDataGridView == null)
                return;

            string sText = GetArtefactsTooltipText(e.ColumnIndex, e.RowIndex);
            if (String.IsNullOrEmpty(sText))
            {
                if (tooltipArtefactsDataGridView.Active)
                    tooltipArtefactsDataGridView.Active = false;
            }
            else
            {
                if (sText != tooltipArtefactsDataGridView.GetToolTip(datagridviewArtefacts))
                {
                    tooltipArtefactsDataGridView.Active = false;
                    tooltipArtefactsDataGridView.SetToolTip(datagridviewArtefacts, sText);
                    tooltipArtefactsDataGridView.Active = true;
                }
                else
                {
                    tooltipArtefactsDataGridView.Active = true;
                }
            }
        }

        /// <summary>
        /// Occurs when the mouse pointer leaves a cell.
        /// </summary>
        private void datagridviewArtefacts_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (tooltipArtefactsDataGridView == null)
                return;

            if (tooltipArtefactsDataGridView.Active)
                tooltipArtefactsDataGridView.Active = false;
        }

        #region private methods

        /// <summary>
        /// Sets the texts of the dialog and its controls.
        /// </summary>
        private void SetDialogTexts()
        {
            if (m_conference == null)
            {
                this.Text = CREATECONFERENCE;
                this.HelpContextId = (int)HelpContextIDs.ConferenceCreateDlg;
            }
            else
            {
                this.Text = EDITCONFERENCE;
                this.HelpContextId = (int)HelpContextIDs.ConferenceEditDlg;
            }
            buttonMemberSearch1.ToolTipText = SEARCH_CONF;
            buttonMemberAdd1.ToolTipText = l_sTooltipADD_MEMBER_TO_CONF;
            buttonPinGenerate.ToolTipText = GENPIN_CONF;
            buttonDelete.ToolTipText = l_sTooltipDELETECONF_CONF;
        }

        /// <summary>
        /// Initial fill of the UI controls.
        /// </summary>
        private void InitComponentData()
        {
            InitMembersComponent();
            InitArtefactsComponent();
            PopulateSimpleUIComponents();

            // Get all contacts with a callable number and add them to the drop-down menu of the Add Member combo box.
            foreach (Siemens.OptiClient.Base.Contacts.ContactGroup cg in Siemens.OptiClient.Base.Contacts.ContactManager.ContactGroups.Items)
            {
                if (!comboboxMember.Items.Contains(cg.Contact))
                {
                    if (HasCallableNumber(cg.Contact))
                        comboboxMember.Items.Add(cg.Contact);
                }
            }
            // Hide the send notification button.
            buttonSendNotification.Visible = false;
        }

        /// <summary>
        /// Determine whether the contact has callable number
        /// </summary>
        /// <param name="contact">The contact to be checked.</param>
        private bool HasCallableNumber(Contact contact)
        {
            if (!string.IsNullOrEmpty(contact.CustomFields["SymUserId"]))
                return true;

            if (contact.CommAddrs != null)
            {
                foreach (CommAddr commAddr in contact.CommAddrs)
                {
                    if (commAddr.Format.Equals("tel") || commAddr.Format.Equals("sip"))
                    {
                        if(ConnectionServiceManager.CanInitConnection(MediaTypes.VoIP, commAddr.Address))
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Initial fill of the UI controls that do not have any specific sub data lists connected with them.
        /// </summary>
        private void PopulateSimpleUIComponents()
        {
            // Locate the conference service.
            try
            {
                ConferenceService conferenceService = (ConferenceService)Siemens.OptiClient.Plugins.PluginManager.GetService(typeof(ConferenceService));
                if (conferenceService != null)
                {
                    m_dConfiguredWebConferenceProviders = conferenceService.GetValidWebConferenceProviders();
                    m_dAllWebConferenceProviders = conferenceService.GetAllWebConferenceProviders();
                }
            }
            catch { ; }

            comboboxWebConferenceProvider.Items.Clear();
            comboboxWebConferenceProvider.Items.Add(WEB_CONF_NONE);
            // List the configured providers in the drop down.
            if (m_dConfiguredWebConferenceProviders != null &&
                m_dConfiguredWebConferenceProviders.Count > 0)
            {
                foreach (string s in m_dConfiguredWebConferenceProviders.Keys)
                {
                    if (!comboboxWebConferenceProvider.Items.Contains(s))
                        comboboxWebConferenceProvider.Items.Add(s);
                }
            }
            comboboxWebConferenceProvider.SelectedIndex = 0;
        }

        /// <summary>
        /// Initial fill of the members datatable.
        /// </summary>
        private void InitMembersComponent()
        {
            // Setup the columns for the datagridview.
            m_datatableMembers = new DataTable(c_sMembersTableId);
            m_datatableMembers.Columns.Add("Select", typeof(System.Boolean));
            m_datatableMembers.Columns.Add(c_sMembersTableColumnIdType, typeof(System.Object));
            m_datatableMembers.Columns.Add(c_sMembersTableColumnIdText, typeof(System.String));
            m_datatableMembers.Columns.Add(c_sMembersTableColumnIdCallOutAddress, typeof(System.Object));
            m_datatableMembers.Columns.Add(c_sMembersTableColumnIdCallOutAddressImage, typeof(System.Object));
            m_datatableMembers.Columns.Add(c_sMembersTableColumnIdRoleText, typeof(System.String));
            m_datatableMembers.Columns.Add(c_sMembersTableColumnIdSign, typeof(System.Object));
            m_datatableMembers.Columns.Add(c_sMembersTableColumnIdDirection, typeof(System.Object));
            m_datatableMembers.Columns.Add("DeleteButton", typeof(System.Object));
            m_datatableMembers.Columns.Add(c_sMembersTableColumnIdMember, typeof(System.Object));

            // Map the columns to the columns in the datagridview.
            datagridviewMembers.AutoGenerateColumns = false;
            datagridviewcheckboxcolumnMembersSelect.DataPropertyName = "Select";
            datagridviewimagecolumnMembersType.DataPropertyName = c_sMembersTableColumnIdType;
            datagridviewtextboxcolumnMembersText.DataPropertyName = c_sMembersTableColumnIdText;
            datagridviewtextboxcolumnMembersCallOutAddress.DataPropertyName = c_sMembersTableColumnIdCallOutAddress;
            datagridviewimagecolumnMembersCallOutAddress.DataPropertyName = c_sMembersTableColumnIdCallOutAddressImage;
            datagridviewtextboxcolumnMembersRole.DataPropertyName = c_sMembersTableColumnIdRoleText;
            datagridviewimagecolumnMembersSign.DataPropertyName = c_sMembersTableColumnIdSign;
            datagridviewimagecolumnMembersDirection.DataPropertyName = c_sMembersTableColumnIdDirection;
            datagridviewimagecolumnMembersDelete.DataPropertyName = "DeleteButton";

            // Add the datasource last to avoid anomalias in the datagridview.
            datagridviewMembers.DataSource = m_datatableMembers;
        }

        /// <summary>
        /// Initial fill of the artefacts URLs datatable.
        /// </summary>
        private void InitArtefactsComponent()
        {
            // Setup the columns for the datagridview.
            m_datatableArtefacts = new DataTable(c_sArtefactsTableId);
            m_datatableArtefacts.Columns.Add("Select", typeof(System.Boolean));
            m_datatableArtefacts.Columns.Add(c_sArtefactsTableColumnIdUrl, typeof(System.String));
            m_datatableArtefacts.Columns.Add(c_sArtefactsTableColumnIdBrowse, typeof(System.Object));
            m_datatableArtefacts.Columns.Add("DeleteButton", typeof(System.Object));
            m_datatableArtefacts.Columns.Add(c_sArtefactsTableColumnIdArtefact, typeof(System.Object));

            // Map the columns to the columns in the datagridview.
            datagridviewArtefacts.AutoGenerateColumns = false;
            datagridviewcheckboxcolumnArtefactsSelect.DataPropertyName = "Select";
            datagridviewtextboxcolumnArtefactsText.DataPropertyName = c_sArtefactsTableColumnIdUrl;
            datagridviewbuttoncolumnArtefactsBrowse.DataPropertyName = c_sArtefactsTableColumnIdBrowse;
            datagridviewbuttoncolumnArtefactsDelete.DataPropertyName = "DeleteButton";

            // Add the datasource last to avoid anomalias in the datagridview.
            datagridviewArtefacts.DataSource = m_datatableArtefacts;
        }

        /// <summary>
        /// Enables/disables the Apply-button and marks the conference for change when changes
        /// has been made to the conference.
        /// </summary>
        private void SetMadeChanges(bool newValue)
        {
            // Check if the value actualy has changed.
            if (m_bMadeChanges != newValue)
            {
                m_bMadeChanges = newValue;
                buttonApply.Enabled = (m_conference.Changable && m_bLicenseMeetMeConference && m_bMadeChanges);
            }
        }

        /// <summary>
        /// Disable all controls in the dialog when not changed or created by the user.
        /// </summary>
        private void DisableDialogItems()
        {
            textboxDescription.Enabled = false;
            textboxTitle.Enabled = false;
            optionboxAcceptReject.Enabled = false;
            optionboxAddOnAnswer.Enabled = false;
            buttonPinGenerate.Enabled = false;
            comboboxMember.Enabled = false;
            buttonMemberAdd1.Enabled = false;
            buttonMemberSearch1.Enabled = false;
            buttonSendNotification.Enabled = false;
            checkboxRecordName.Enabled = false;
            checkboxPreventServerEmailNotification.Enabled = false;
            checkboxModerated.Enabled = false;
            comboboxWebConferenceProvider.Enabled = false;
        }

        /// <summary>
        /// Load all images that are going to be used from the images table.
        /// </summary>
        private void LoadImages()
        {
            // Presence-images for the members.
            m_imageContactMember = OptiClientSchema.LoadImage("presence.available");
            m_imageOutlookMember = OptiClientSchema.LoadImage("Workgroup.Outlook");
            m_imageExternalMember = OptiClientSchema.LoadImage("presence.unknown");

            m_imageDelete = OptiClientSchema.LoadImage("ContactList.Delete");
            m_imageFileOpen = OptiClientSchema.LoadImage("Workgroup.Fileopen");
            startConferenceImage = OptiClientSchema.LoadImage("Workgroup.Conference.StartConference");
            startWebConferenceImage = OptiClientSchema.LoadImage("Workgroup.Conference.StartWebConference");
            contactListImage = OptiClientSchema.LoadImage("ContactList.Search");

            // Direction-images for the members.
            m_imageDirectionOut = OptiClientSchema.LoadImage("Workgroup.Callout");
            m_imageDirectionIn = OptiClientSchema.LoadImage("Workgroup.Callin");
            m_imageDirectionAllOut = OptiClientSchema.LoadImage("Workgroup.CalloutAll");
            m_imageDirectionAllIn = OptiClientSchema.LoadImage("Workgroup.CallinAll");

            // Image for the combobox drop-down button,
            m_imageCombobox = OptiClientSchema.LoadImage("Workgroup.ComboboxDropDown");

            // Image for the combobox drop-down button if the member needs attention to be able to join the conference.
            m_imageComboboxAttention = OptiClientSchema.LoadImage("Workgroup.ComboboxAttention");
            m_imageAttention = OptiClientSchema.LoadImage("Workgroup.Attention");

            // Image for the selection mark column for the members table.
            m_imageLocked = OptiClientSchema.LoadImage("Workgroup.Lock");

            // Image for the details button.
            m_imageDetailsShow = OptiClientSchema.LoadImage("Workgroup.ShowDetails");
            m_imageDetailsHide = OptiClientSchema.LoadImage("Workgroup.HideDetails");

            m_imageCopyToClipboard = OptiClientSchema.LoadImage("Workgroup.CopyToClipboard");

            m_imageAddToMembers = OptiClientSchema.LoadImage("Workgroup.AddToList");
        }

        /// <summary>
        /// Helper function to get the communications address of a contact member for presence.
        /// </summary>
        private CommAddr GetPresenceCommAddr(Contact contact)
        {
            CommAddr presenceCommAddr = null;
            if (contact != null && contact.CommAddrs != null)
            {
                foreach (CommAddr commaddr in contact.CommAddrs)
                {
                    if (commaddr.Format == "presence")
                    {
                        presenceCommAddr = commaddr;
                        break;
                    }
                }
            }
            return presenceCommAddr;
        }

        /// <summary>
        /// Get the presence image for the specified ConfParticipant object.
        /// </summary>
        private Image GetContactMemberTypeImage(ContactMember contactmember)
        {
            if (contactmember == null)
                return m_imageContactMember;

            // Check if it is me.
            if (contactmember == m_conference.MyOwn)
            {
                if ((m_statusService != null) && (m_statusService.OwnStatus != null) && (!string.IsNullOrEmpty(m_statusService.OwnStatus.Id)))
                    return OptiClientSchema.LoadImage("presence." + m_statusService.OwnStatus.Id);
                return m_imageContactMember;
            }

            // Check if it is an internal known user.
            if (contactmember.Contact == null)
                return m_imageContactMember;

            CommAddr presenceCommAddr = GetPresenceCommAddr(contactmember.Contact);
            if ((presenceCommAddr != null) && (presenceCommAddr.Status != null) && (presenceCommAddr.Status.Image != null))
                return presenceCommAddr.Status.Image;

            return m_imageExternalMember;
        }

        /// <summary>
        /// Get the presence image for the specified ConfParticipant object.
        /// </summary>
        private Image GetExternalMemberTypeImage(ExternalMember participant)
        {
            return m_imageExternalMember;
        }

        /// <summary>
        /// Get the direction-image for the specified ConfParticipant object.
        /// </summary>
        private Image GetContactMemberDirectionImage(ContactMember participant)
        {
            Image image = null;

            if (participant != null)
            {
                if (participant.DialIn)
                    image = OptiClientSchema.LoadImage("Workgroup.Callin");
                else
                    image = OptiClientSchema.LoadImage("Workgroup.Callout");
            }
            return image;
        }

        /// <summary>
        /// Get the direction-image for the specified ConfParticipant object.
        /// </summary>
        private Image GetExternalMemberDirectionImage(ExternalMember participant)
        {
            Image image = null;

            if (participant != null)
            {
                if (participant.DialIn)
                    image = OptiClientSchema.LoadImage("Workgroup.Callin");
                else
                    image = OptiClientSchema.LoadImage("Workgroup.Callout");
            }
            return image;
        }

        /// <summary>
        /// Get the text to display as a tip of the given members grid view cell.
        /// </summary>
        /// <returns>Any text that will be displayed as a cell tool tip, or empty string to not display any tip.</returns>
        private string GetToolTipText(int iColumn, int iRow)
        {
            if ((iColumn < 0) || (iRow < 0) ||
                (iColumn >= datagridviewMembers.Columns.Count) ||
                (iRow >= datagridviewMembers.Rows.Count))
                return "";

            // Get the member object from the datatable.
            DataRowView Row = datagridviewMembers.Rows[iRow].DataBoundItem as System.Data.DataRowView;
            if (Row == null)
                return "";

            // Then get the corresponding grid column for the index given.
            DataGridViewColumn Column = datagridviewMembers.Columns[iColumn];
            if (Column == null)
                return "";

            ContactMember contactmember = Row[c_sMembersTableColumnIdMember] as ContactMember;
            if (contactmember != null)
            {
                if (Column == datagridviewcheckboxcolumnMembersSelect)
                {
                    if ((datagridviewMembers[iColumn, iRow].Value != null) &&
                        (datagridviewMembers[iColumn, iRow].Value is bool))
                    {
                        if ((bool)datagridviewMembers[iColumn, iRow].Value == true)
                            return String.Format(l_sTooltipUNCHECK_MEMBER_CONF, contactmember.Text);
                        else
                            return String.Format(l_sTooltipCHECK_MEMBER_CONF, contactmember.Text);
                    }
                    else
                    {
                        return String.Format(l_sTooltipCHECKUNCHECK_CONF, contactmember.Text);
                    }
                }
                if (Column == datagridviewimagecolumnMembersType)
                {
                    CommAddr presenceCommAddr = GetPresenceCommAddr(contactmember.Contact);
                    if ((presenceCommAddr != null) && (presenceCommAddr.Status != null) && (presenceCommAddr.Status.Text != null))
                        return String.Format(l_sTooltipPRESENCE, presenceCommAddr.Status.Text);
                    else if ((contactmember == m_conference.MyOwn) && (m_statusService != null) && (m_statusService.OwnStatus != null) && (!string.IsNullOrEmpty(m_statusService.OwnStatus.Text)))
                        return String.Format(l_sTooltipPRESENCE, m_statusService.OwnStatus.Text);
                    else
                        return l_sTooltipPRESENCE_UNKNOWN;
                }

                if (Column == datagridviewimagecolumnMembersCallOutAddress && contactmember.Contact != null && contactmember.Contact.Actions.Length > 1 && Conference.Adhoc)
                {
                    return l_sTooltipADHOCSELECTNUMBER;
                }

                if (Column == datagridviewimagecolumnMembersDirection)
                {
                    if (contactmember.DialIn)
                        return String.Format(l_sTooltipCHANGE_CALL, contactmember.Text, l_sTooltipCALL_OUT);
                    else
                        return String.Format(l_sTooltipCHANGE_CALL, contactmember.Text, l_sTooltipCALL_IN);
                }

                if (Column == datagridviewimagecolumnMembersDelete)
                {
                    // Deleting of members is only allowed when changes are allowed.
                    if (m_bChangeAllowed)
                    {
                        if ((datagridviewMembers[iColumn, iRow].Value != null) &&
                            (!(datagridviewMembers[iColumn, iRow].Value is DBNull)))
                            return String.Format(l_sTooltipDELETE_CONF, contactmember.Text);
                    }
                    else
                    {
                        return NOT_ALLOWED_TO_DELETE;
                    }
                }
                return "";
            }

            ExternalMember participant = Row[c_sMembersTableColumnIdMember] as ExternalMember;
            if (participant != null)
            {
                if (Column == datagridviewcheckboxcolumnMembersSelect)
                {
                    if ((datagridviewMembers[iColumn, iRow].Value != null) &&
                        (datagridviewMembers[iColumn, iRow].Value is bool))
                    {
                        if ((bool)datagridviewMembers[iColumn, iRow].Value == true)
                            return String.Format(l_sTooltipUNCHECK_MEMBER_CONF, participant.Text);
                        else
                            return String.Format(l_sTooltipCHECK_MEMBER_CONF, participant.Text);
                    }
                    else
                    {
                        return String.Format(l_sTooltipCHECKUNCHECK_CONF, participant.Text);
                    }
                }
                if (Column == datagridviewimagecolumnMembersType)
                {
                    // External members have always unknown presence.
                    return l_sTooltipPRESENCE_UNKNOWN;
                }
                if (Column == datagridviewimagecolumnMembersDirection)
                {
                    if (participant.DialIn)
                        return String.Format(l_sTooltipCHANGE_CALL, participant.Text, l_sTooltipCALL_OUT);
                    else
                        return String.Format(l_sTooltipCHANGE_CALL, participant.Text, l_sTooltipCALL_IN);
                }

                if (Column == datagridviewimagecolumnMembersDelete)
                {
                    // Deleting of members is only allowed when changes are allowed.
                    if (m_bChangeAllowed)
                    {
                        if ((datagridviewMembers[iColumn, iRow].Value != null) &&
                            (!(datagridviewMembers[iColumn, iRow].Value is DBNull)))
                            return String.Format(l_sTooltipDELETE_CONF, participant.Text);
                    }
                    else
                    {
                        return NOT_ALLOWED_TO_DELETE;
                    }
                }
                return "";
            }
            return "";
        }

        /// <summary>
        /// Get the text to display as a tip of the given artefacts grid view cell.
        /// </summary>
        /// <returns>Any text that will be displayed as a cell tool tip, or empty string to not display any tip.</returns>
        private string GetArtefactsTooltipText(int iColumn, int iRow)
        {
            if ((iColumn < 0) || (iRow < 0) ||
                (iColumn >= datagridviewArtefacts.Columns.Count) ||
                (iRow >= datagridviewArtefacts.Rows.Count))
                return "";

            // Then get the corresponding grid column for the index given.
            DataGridViewColumn Column = datagridviewArtefacts.Columns[iColumn];
            if (Column == null)
                return "";

            if (Column == datagridviewtextboxcolumnArtefactsText)
            {
                return l_sTooltipOPEN_URL;
            }
            if (Column == datagridviewcheckboxcolumnArtefactsSelect)
            {
                if (m_bChangeAllowed)
                    return l_sTooltipSWITCH_URL;
                else
                    return NOT_ALLOWED_TO_CHANGE;
            }
            if (Column == datagridviewbuttoncolumnArtefactsBrowse)
            {
                if (m_bChangeAllowed)
                {
                    if (iRow == 0)
                    {
                        if ((datagridviewArtefacts[iColumn, iRow].Value != null) &&
                            (!(datagridviewArtefacts[iColumn, iRow].Value is DBNull)))
                            return l_sTooltipADD_URL;
                    }
                    else
                    {
                        return l_sTooltipCHANGE_THIS_URL;
                    }
                }
                else
                {
                    if (iRow == 0)
                        return "";
                    else
                        return NOT_ALLOWED_TO_CHANGE;
                }
            }
            if (Column == datagridviewbuttoncolumnArtefactsDelete)
            {
                if (m_bChangeAllowed)
                {
                    if ((datagridviewArtefacts[iColumn, iRow].Value != null) &&
                        (!(datagridviewArtefacts[iColumn, iRow].Value is DBNull)))
                        return l_sTooltipDELETE_URL;
                }
                else
                {
                    return NOT_ALLOWED_TO_DELETE_URL;
                }
            }
            return "";
        }

        /// <summary>
        /// Removes all update notifications from that are an "presence" type of comm addr for this contact.
        /// </summary>
        private void RemovePresenceUpdates(Contact contact)
        {
            if ((contact != null) && (m_dictionaryPresenceSubscribedCommAddrs.ContainsKey(contact)))
            {
                // Remove previous subscription.
                CommAddr commaddr = m_dictionaryPresenceSubscribedCommAddrs[contact];
                commaddr.StatusChanged -= new CommAddrEventHandler(commaddr_StatusChanged);

                m_dictionaryPresenceSubscribedCommAddrs.Remove(contact);
            }
        }

        /// <summary>
        /// Checks if any of the contacts commaddr list is of phone type and if so initiates a
        /// display of any drop down list with the choices.
        /// </summary>
        /// <param name="contact">Contact object.</param>
        /// <param name="row">The current row in the data grid with the contact member being worked.</param>
        private void HandleContactCommAddrs(Contact contact, DataGridViewRow row, DataGridViewColumn column)
        {
            if (contact == null)
                return;

            // Check if this Participant has phone addresses.
            Siemens.Collections.Generic.List<CommAddr> phoneAddresses = new Siemens.Collections.Generic.List<CommAddr>();
            foreach (CommAddr commAddr in contact.CommAddrs)
            {
                if (commAddr.IsPhoneAddress())
                    phoneAddresses.Add(commAddr);
            }

            // If there are phone addresses then set the callout address field and remember this row index
            if (phoneAddresses.Count == 0)
                return;

            m_iEditingRow = row.Index;

            // If there is more than one phone address to be used then a list
            // has to be presented to the user for the selection, otherwise just
            // display the one address above the users text box.
            if (phoneAddresses.Count == 1)
            {
                DataRowView rowView = row.DataBoundItem as DataRowView;
                if (rowView != null)
                    rowView.Row[c_sMembersTableColumnIdCallOutAddress] = phoneAddresses[0].Descr + ": " + phoneAddresses[0].InternationalValue;
            }
            else if (phoneAddresses.Count > 1)
            {
                Rectangle cellRectangle = datagridviewMembers.GetCellDisplayRectangle(column.Index, row.Index, true);
                // The popup menu is shown just below the cell.
                OnPoupMenu(phoneAddresses, new Point(cellRectangle.Left, cellRectangle.Bottom + 1));
            }
        }
        #endregion  private methods
    }

    #endregion  ConferenceDialog
}
