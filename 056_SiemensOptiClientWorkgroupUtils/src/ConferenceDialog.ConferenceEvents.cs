/*
 * Keeps the conference dialog's controls in step with a conference and its members by handling
 * change events from the conference, its member list, each member, presence addresses and the
 * contact store. RegisterForUpdates attaches the dialog-level handlers. UnregisterForUpdates
 * detaches them, along with the per-address presence handlers held in
 * m_dictionaryPresenceSubscribedCommAddrs. Each conference or member handler that can be raised
 * off the UI thread first re-posts itself through BeginInvoke, then updates text boxes, check
 * boxes, enabled states or rows of m_datatableMembers, and passes any exception to
 * Failure.DoException. Member rows are found through GetContactMemberRow, which the row-adding,
 * role, direction and removal handlers all share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Net.Mail;
using System.Linq;

using Siemens.Collections.Generic;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.Windows.Forms;
using Siemens.Runtime;
using String = System.String;
using Siemens.Diagnostics;

using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.PresenceService;

using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.WorkgroupService;

using Siemens.OptiClient.ConferenceService;


using Siemens.OptiClient.Serialization;


namespace Siemens.OptiClient.WorkgroupUtils
{
    public partial class ConferenceDialog : Dialog
    {
        #region Events

        /// <summary>
        /// Attaches the handlers for closing, the member search button, own presence changes and
        /// contact or group add and remove. UnregisterForUpdates detaches the same set, so
        /// StatusService and ContactManager stop holding delegates to this dialog once it is done.
        /// </summary>
        private void RegisterForUpdates()
        {
            Closed += new EventHandler(ConferenceDialog_Closed);
			
			buttonMemberSearch1.Click += new EventHandler(buttonMemberSearch_Click);

            // GetService can yield null here. The as-cast plus the null check then simply skips
            // the own-status subscription instead of throwing.
            StatusService statusservice = PluginManager.GetService(typeof(StatusService)) as StatusService;
            if (statusservice != null)
            {
                statusservice.OwnStatusChanged += new EventHandler(PresenceService_OwnStatusChanged);
            }

            ContactManager.ContactGroups.Added += new ContactGroupEventHandler(ContactManager_ContactGroupAdded);
            ContactManager.ContactGroups.Removed += new ContactGroupEventHandler(ContactManager_ContactGroupRemoved);
            ContactManager.Contacts.Added += new ContactEventHandler(ContactManager_ContactAdded);
            ContactManager.Contacts.Removed += new ContactEventHandler(ContactManager_ContactRemoved);

            ConferenceService.ConferenceService conferenceService = PluginManager.GetService(typeof(ConferenceService.ConferenceService)) as ConferenceService.ConferenceService;
        }

        /// <summary>
        /// Detaches grid, button, presence, contact, template and smart search handlers. Removing
        /// with a freshly built delegate works because delegate equality compares target and
        /// method, so each -= drops the matching +=. Removing a handler that was never added does
        /// nothing.
        /// </summary>
        private void UnregisterForUpdates()
        {
            datagridviewMembers.CellClick -= new DataGridViewCellEventHandler(datagridviewMembers_CellClicked);
            datagridviewMembers.CellMouseEnter -= new DataGridViewCellEventHandler(datagridviewMembers_CellMouseEnter);
            datagridviewMembers.CellMouseLeave -= new DataGridViewCellEventHandler(datagridviewMembers_CellMouseLeave);

            datagridviewArtefacts.CellClick -= new DataGridViewCellEventHandler(datagridviewArtefacts_CellClicked);
            datagridviewArtefacts.CellMouseEnter -= new DataGridViewCellEventHandler(datagridviewArtefacts_CellMouseEnter);
            datagridviewArtefacts.CellMouseLeave -= new DataGridViewCellEventHandler(datagridviewArtefacts_CellMouseLeave);

            buttonMemberSearch1.Click -= new EventHandler(buttonMemberSearch_Click);
                        
            StatusService statusservice = PluginManager.GetService(typeof(StatusService)) as StatusService;
            // Every address kept in m_dictionaryPresenceSubscribedCommAddrs has a StatusChanged
            // subscription. Each one is detached before Clear, so none stays attached after the
            // dictionary forgets it.
            foreach (CommAddr commaddr in m_dictionaryPresenceSubscribedCommAddrs.Values)
            {
                commaddr.StatusChanged -= new CommAddrEventHandler(commaddr_StatusChanged);
            }
            m_dictionaryPresenceSubscribedCommAddrs.Clear();
            if (statusservice != null)
            {
                statusservice.OwnStatusChanged -= new EventHandler(PresenceService_OwnStatusChanged);
            }
            
            ContactManager.ContactGroups.Added -= new ContactGroupEventHandler(ContactManager_ContactGroupAdded);
            ContactManager.ContactGroups.Removed -= new ContactGroupEventHandler(ContactManager_ContactGroupRemoved);
            ContactManager.Contacts.Added -= new ContactEventHandler(ContactManager_ContactAdded);
            ContactManager.Contacts.Removed -= new ContactEventHandler(ContactManager_ContactRemoved);

            // m_conference is dereferenced without a check, so this method expects a conference to
            // have been assigned to the dialog.
            m_conference.ConferenceService.TemplatesManager.ItemRemoved -= new ListManager<Conference>.ItemEventHandler(TemplatesManager_ItemRemoved);

            // The smart search form may not exist. Its two click handlers are detached only when
            // it does.
            if (_smartSearchResultForm != null)
            {
                _smartSearchResultForm.ContactClick -= SmartSearchResultForm_ContactClick;
                _smartSearchResultForm.DirectorySearchClick -= SmartSearchResultForm_DirectorySearchClick;
            }
        }

        /// <summary>
        /// Stores the focused dialog's conference in the static m_static_conference, so readers of
        /// that field see the conference of the dialog that last got focus. The cast expects the
        /// sender to be a ConferenceDialog.
        /// </summary>
        private void ConferenceDialog_GotFocus(object sender, EventArgs e)
        {
            m_static_conference = ((ConferenceDialog)sender).m_conference;
        }

        /// <summary>
        /// BridgeNumber is a comma-separated list of type:value pairs. For example,
        /// "toll:12345,tollfree:null" puts 12345 in textboxBridgeNumber and leaves the toll-free
        /// box empty, because the literal value "null" is shown as empty text.
        /// </summary>
        private void Conference_BridgeNumberChanged(object sender, EventArgs e)
        {
            // Conference events may arrive on another thread. BeginInvoke queues this same handler
            // on the UI thread with the original arguments and returns, so the control updates
            // below run only on the UI thread. Every handler below that checks InvokeRequired
            // follows this pattern.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(Conference_BridgeNumberChanged), new object[] { sender, e });
                return;
            }

            try
            {
                // Both boxes are cleared first, so a type missing from the new string leaves its
                // box empty rather than showing an old number.
                textboxBridgeNumber.Text = "";
                textboxBridgeNumberTollfree.Text = "";

                if (!string.IsNullOrEmpty(m_conference.BridgeNumber))
                {
                    var numbers = m_conference.BridgeNumber.Split(',');

                    foreach (var number in numbers)
                    {
                        // The type is the text before the first ':' and the value is everything
                        // after it. An entry with an empty value, such as "toll:", is skipped and
                        // its box stays cleared. Types other than toll and tollfree are ignored.
                        var type = number.Substring(0, number.IndexOf(':'));
                        var value = number.Substring(number.IndexOf(':') + 1);
                        if (!string.IsNullOrEmpty(value))
                        {
                            if (type == "toll")
                            {
                                textboxBridgeNumber.Text = value == "null" ? "" : value;
                            }
                            if (type == "tollfree")
                            {
                                textboxBridgeNumberTollfree.Text = value == "null" ? "" : value;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }

        /// <summary>
        /// Updates the role text of the creator's row. When checkboxModerated is checked, the
        /// creator text is shown. Otherwise the moderator text is set only if the creator is a
        /// moderator, and the row is left as it was if not.
        /// </summary>
        private void Conference_CreatorChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(Conference_CreatorChanged), new object[] { sender, e });
                return;
            }

            try
            {
                // Returns early when there is no creator, because both the row lookup and the
                // Moderator read below need one.
                if(m_conference != null && m_conference.Creator == null)
                {
                    return;
                }

                DataRow datarow = GetContactMemberRow(m_conference.Creator);

                if (checkboxModerated.Checked)
                {
                    datarow[c_sMembersTableColumnIdRoleText] = l_sRoleCreatorText;
                }
                else if (m_conference.Creator.Moderator)
                {
                    datarow[c_sMembersTableColumnIdRoleText] = l_sRoleModeratorText;
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }

        private void Conference_DescriptionChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(Conference_DescriptionChanged), new object[] { sender, e });
                return;
            }

            try
            {
                textboxDescription.Text = m_conference.Description;
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }

        /// <summary>
        /// Maps JoinOption onto the two option buttons. Automatic selects add-on-answer and any
        /// other value selects accept/reject. Both buttons are set explicitly, so exactly one ends
        /// up checked.
        /// </summary>
        private void Conference_JoinOptionChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(Conference_JoinOptionChanged), new object[] { sender, e });
                return;
            }

            try
            {
                if (m_conference.JoinOption == Conference.JoinOptions.Automatic)
                {
                    optionboxAddOnAnswer.Checked = true;
                    optionboxAcceptReject.Checked = false;
                }
                else
                {
                    optionboxAddOnAnswer.Checked = false;
                    optionboxAcceptReject.Checked = true;
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }

        private void Conference_ModeratedChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(Conference_ModeratedChanged), new object[] { sender, e });
                return;
            }

            try
            {
                // The Click handler is detached while Checked is set and attached again
                // afterwards. This keeps the programmatic change from reaching
                // checkboxModerated_Click and feeding back into the conference.
                checkboxModerated.Click -= new EventHandler(checkboxModerated_Click);
                // The box shows the inverse of Moderated, so a moderated conference leaves it
                // unchecked. ChangeMemberRoleDisplay and Conference_CreatorChanged read this box,
                // so role texts follow it rather than Moderated directly.
                checkboxModerated.Checked = !m_conference.Moderated;
                checkboxModerated.Click += new EventHandler(checkboxModerated_Click);
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }

        private void Conference_RecordNameChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(Conference_RecordNameChanged), new object[] { sender, e });
                return;
            }

            try
            {
                // Same detach, set and reattach as for the moderated box, so mirroring RecordName
                // does not run the click handler.
                checkboxRecordName.Click -= new EventHandler(checkboxRecordName_Click);
                checkboxRecordName.Checked = m_conference.RecordName;
                checkboxRecordName.Click += new EventHandler(checkboxRecordName_Click);
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }

        private void Conference_PreventServerEmailNotificationChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(Conference_PreventServerEmailNotificationChanged), new object[] { sender, e });
                return;
            }

            try
            {
                // Mirrors PreventServerEmailNotification with the click handler detached, for the
                // same reason as above.
                checkboxPreventServerEmailNotification.Click -= new EventHandler(checkboxPreventServerEmailNotification_Click);
                checkboxPreventServerEmailNotification.Checked = m_conference.PreventServerEmailNotification;
                checkboxPreventServerEmailNotification.Click += new EventHandler(checkboxPreventServerEmailNotification_Click);
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }

        private void Conference_TitleChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(Conference_TitleChanged), new object[] { sender, e });
                return;
            }
            
            try
            {
                textboxTitle.Text = m_conference.Title;
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }

        private void Conference_WebProviderChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(Conference_WebProviderChanged), new object[] { sender, e });
                return;
            }

            try
            {
                // Hides the attention icon. A provider that appears in
                // m_dAllWebConferenceProviders but is not yet listed in the combo box is appended
                // before selection, so SelectedItem can find it.
                pictureboxAttention.Visible = false;
                if (m_dAllWebConferenceProviders.ContainsKey(m_conference.WebProvider))
                {
                    if (!comboboxWebConferenceProvider.Items.Contains(m_conference.WebProvider))
                        comboboxWebConferenceProvider.Items.Add(m_conference.WebProvider);
                }
                comboboxWebConferenceProvider.SelectedItem = m_conference.WebProvider;
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }

        private void Conference_PinChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(Conference_PinChanged), new object[] { sender, e });
                return;
            }

            try
            {
                // A null or empty Pin shows l_sPinGeneratedText rather than an empty box.
                if (String.IsNullOrEmpty(m_conference.Pin))
                {
                    textboxPin.Text = l_sPinGeneratedText; //default
                }
                else
                {
                    textboxPin.Text = m_conference.Pin;
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }

        private void Conference_ChangableChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(Conference_ChangableChanged), new object[] { sender, e });
                return;
            }

            try
            {
                // Editing requires both a changeable conference and the MeetMe license; the
                // enabled states below are derived from this flag. Copy, notification and bridge
                // number follow the license alone. The web provider combo is also enabled by
                // m_bEnableWebConferenceProvider. Adding an artefact additionally needs text in
                // textboxDocument.
                m_bChangeAllowed = m_conference.Changable && m_bLicenseMeetMeConference;

                textboxDescription.Enabled = m_bChangeAllowed;
                textboxTitle.Enabled = m_bChangeAllowed;
                optionboxAcceptReject.Enabled = m_bChangeAllowed;
                optionboxAddOnAnswer.Enabled = m_bChangeAllowed;
                buttonPinGenerate.Enabled = m_bChangeAllowed;
                comboboxMember.Enabled = m_bChangeAllowed;
                textboxAddMember.Enabled = m_bChangeAllowed;
                buttonMemberAdd1.Enabled = m_bChangeAllowed;
                buttonMemberSearch1.Enabled = m_bChangeAllowed;
                buttonCopyToClipboard1.Enabled = m_bLicenseMeetMeConference;
                buttonSendNotification.Enabled = m_bLicenseMeetMeConference;
                checkboxRecordName.Enabled = m_bChangeAllowed;
                checkboxPreventServerEmailNotification.Enabled = m_bChangeAllowed;
                checkboxModerated.Enabled = m_bChangeAllowed;
                textboxBridgeNumber.Enabled = m_bLicenseMeetMeConference;
                comboboxWebConferenceProvider.Enabled = m_bChangeAllowed || m_bEnableWebConferenceProvider;
                buttonArtefactAdd.Enabled = m_bChangeAllowed && !String.IsNullOrEmpty(textboxDocument.Text);
                textboxDocument.Enabled = m_bChangeAllowed;
                buttonApply.Enabled = m_conference.Changable && m_bLicenseMeetMeConference;
                // Since && binds tighter than ||, OK needs the license plus either a non-adhoc
                // startable conference or a non-startable one with a known web provider type.
                // Example: an adhoc, startable conference with provider type Unknown fails both
                // branches, so OK is disabled.
                buttonOk.Enabled = m_bLicenseMeetMeConference &&
				(!m_conference.Adhoc && m_conference.Startable ||
                 (m_conference.WebProviderType != ConferenceService.Conference.WebProviderTypes.Unknown) && !m_conference.Startable);

                // The direction column tooltip explains that changes are not allowed while the
                // conference is active. Otherwise it describes the switch that
                // m_bToogleDirectionToDialIn selects.
                if (m_conference.Active)
                {
                    datagridviewimagecolumnMembersDirection.ToolTipText = NOT_ALLOWED_TO_CHANGE_ALL;
                }
                else
                {
                    if (m_bToogleDirectionToDialIn)
                    {
                        datagridviewimagecolumnMembersDirection.ToolTipText = l_sTooltipSWITCH_CALLINOUT_OUT;
                    }
                    else
                    {
                        datagridviewimagecolumnMembersDirection.ToolTipText = l_sTooltipSWITCH_CALLINOUT_IN;
                    }
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }

        private void Conference_DeletableChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(Conference_DeletableChanged), new object[] { sender, e });
                return;
            }

            try
            {
                // The delete button is only ever made visible here, when the conference is
                // deletable and its creator is MyOwn. A later change to not deletable only
                // disables it through the line below.
                if (m_conference.Deletable && (m_conference.Creator == m_conference.MyOwn))
                {
                    buttonDelete.Visible = true;
                }
                buttonDelete.Enabled = m_conference.Deletable && m_bLicenseMeetMeConference;
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }

        private void Conference_StartableChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(Conference_StartableChanged), new object[] { sender, e });
                return;
            }

            try
            {
                // Start needs the license or an adhoc conference, and then either Startable, or an
                // active conference whose web provider type is Unknown. Example: licensed, not
                // startable, active, Unknown gives an enabled button. The web-part tooltip is set
                // when not startable and is not reset when Startable returns.
                buttonStart.Enabled = (m_bLicenseMeetMeConference || m_conference.Adhoc) && 
                                      (m_conference.Startable || (m_conference.Active && m_conference.WebProviderType == ConferenceService.Conference.WebProviderTypes.Unknown));
                if (!m_conference.Startable)
                {
                    buttonStart.ToolTipText = l_sStartWebPart;
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }

        /// <summary>
        /// Builds a table row for a newly added member, chooses the number to dial out to,
        /// subscribes to the member's dial-in and moderator changes, and removes the contact from
        /// the add-member combo box.
        /// </summary>
        private void ContactMembersManager_ItemAdded(object sender, ListManager<ContactMember>.ItemEventArgs e)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new ListManager<ContactMember>.ItemEventHandler(ContactMembersManager_ItemAdded), new object[] { sender, e });
                    return;
                }

                DataRow datarow = m_datatableMembers.NewRow();

                // New members start with the Select cell ticked.
                datarow["Select"] = true;
                datarow[c_sMembersTableColumnIdType] = GetContactMemberTypeImage(e.Value);
                datarow[c_sMembersTableColumnIdText] = e.Value.Text;
                // The delete image is shown only for non-creator members of a changeable
                // conference, and only when the member's CommandManager holds a command with Id
                // "Delete". Otherwise the DeleteButton cell stays empty.
                if (m_conference.Creator != e.Value && m_conference.Changable)
                {
                    bool bAllowToShowDeleteButton = false;
                    foreach (Command command in e.Value.CommandManager.Items)
                    {
                        if (command.Id == "Delete")
                        {
                            bAllowToShowDeleteButton = true; //delete not allowed for creator
                        }
                    }
                    if(bAllowToShowDeleteButton)
                        datarow["DeleteButton"] = m_imageDelete;
                }
                datarow[c_sMembersTableColumnIdMember] = e.Value;
                // Dial-out choice: among the contact's phone addresses that have an international
                // value, the first is taken, but a later one equal to the member's Uri replaces
                // it. Example: for A, B equal to Uri, then C, A is chosen at count 0, B overrides
                // at count 1, C is skipped, and phonenumbercount ends at 3.
                CommAddr commaddrDialOut = null;
                int phonenumbercount = 0;
                bool phonenumber_invited_found = false;
                bool phonenumber_exists_in_contact = false;
                foreach (CommAddr commaddr in e.Value.Contact.CommAddrs)
                {
                    if (commaddr.IsPhoneAddress() && !string.IsNullOrEmpty(commaddr.InternationalValue))
                    {
                        if (phonenumbercount == 0 || commaddr == e.Value.Uri)
                        {
                            if (commaddr == e.Value.Uri)
                            {
                                    phonenumber_invited_found = true;
                            }
                            commaddrDialOut = commaddr;
                            if (String.IsNullOrEmpty(commaddrDialOut.Descr))
                            {
                                // An address without a description is labelled l_sUnknown so the
                                // call-out text never starts with an empty label.
                                commaddrDialOut.Descr = l_sUnknown;
                            }
                            // For the first usable phone address of a contact with a non-empty
                            // SymUserId, the description becomes l_sONS, overriding l_sUnknown or
                            // any existing description.
                            if (phonenumbercount == 0 && !String.IsNullOrEmpty(e.Value.Contact.CustomFields["SymUserId"]))
                            {
                                //ONS contacts always has at least one phonenumber
                                //Especially if user was logged in at another device
                                commaddrDialOut.Descr = l_sONS;
                            }
                        }
                        phonenumbercount++;
                    }
                    else if (commaddr.IsPhoneAddress())
                    {
                        // Phone addresses lacking an international value are not counted. They
                        // only record that the contact has some phone number, which feeds the
                        // check below.
                        phonenumber_exists_in_contact = true;
                    }
                }
                // If the Uri was not matched in the loop, and it is a tel URI or the contact has a
                // phone address without an international value, a new address built from the Uri
                // replaces any choice made above. It takes the Uri's address as its international
                // value and is labelled l_sONS.
                if (e.Value.Uri != null && (e.Value.Uri.Format == "tel" || phonenumber_exists_in_contact) && !phonenumber_invited_found)
                {
                    commaddrDialOut = new CommAddr(e.Value.Uri.FullUri, "", "");
                    commaddrDialOut.InternationalValue = e.Value.Uri.Address;
                    commaddrDialOut.Descr = l_sONS;
                }
                if (commaddrDialOut != null)
                {
                    // Stored as "Descr: InternationalValue"; when no address was chosen, the
                    // call-out cell stays empty.
                    datarow[c_sMembersTableColumnIdCallOutAddress] = commaddrDialOut.Descr + ": " + commaddrDialOut.InternationalValue;
                }
                // With more than one usable number, the image marks that another number can be
                // picked. Adhoc conferences use the attention image for every member except the
                // creator.
                if (phonenumbercount > 1)
                {
                    if (!m_conference.Adhoc || m_conference.Creator == e.Value)
                    {
                        datarow[c_sMembersTableColumnIdCallOutAddressImage] = m_imageCombobox;
                    }
                    else
                    {
                        datarow[c_sMembersTableColumnIdCallOutAddressImage] = m_imageComboboxAttention;
                    }
                    if (e.Value.Uri == null) //this should never happen..
                    {
                        // When the member has no Uri, the chosen dial-out address is requested as
                        // its Uri.
                        e.Value.ChangeUriRequest(commaddrDialOut);
                    }
                }
                // The row is added before the two handlers below are called, because they find it
                // through GetContactMemberRow and return early if it is missing.
                m_datatableMembers.Rows.Add(datarow);

                e.Value.DialInChanged += new EventHandler(ContactMember_DialInChanged);
                // Calling the handlers directly fills the direction and role cells with current
                // values instead of waiting for the first change event.
                ContactMember_DialInChanged(e.Value, EventArgs.Empty);
                e.Value.ModeratorChanged += new EventHandler(ContactMember_ModeratorChanged);
                ContactMember_ModeratorChanged(e.Value, EventArgs.Empty);

                // Each member's contact is taken out of comboboxMember so it cannot be added
                // twice. ContactMembersManager_ItemRemoved puts it back.
                if (comboboxMember.Items.Contains(e.Value.Contact))
                    comboboxMember.Items.Remove(e.Value.Contact);
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }

        /// <summary>
        /// Undoes a member addition. It returns when the member has no row, otherwise detaches the
        /// dial-in handler, drops presence updates for the contact, removes the row, offers the
        /// contact in the combo box again and then runs CheckCallnumbers.
        /// </summary>
        private void ContactMembersManager_ItemRemoved(object sender, ListManager<ContactMember>.ItemEventArgs e)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new ListManager<ContactMember>.ItemEventHandler(ContactMembersManager_ItemRemoved), new object[] { sender, e });
                    return;
                }

                DataRow datarow = GetContactMemberRow(e.Value);
                if (datarow == null)
                    return;

                e.Value.DialInChanged -= new EventHandler(ContactMember_DialInChanged);
                RemovePresenceUpdates(e.Value.Contact);
                m_datatableMembers.Rows.Remove(datarow);
                if (!comboboxMember.Items.Contains(e.Value.Contact))
                    comboboxMember.Items.Add(e.Value.Contact);

                CheckCallnumbers();
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }

        private void ContactMember_DialInChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(ContactMember_DialInChanged), new object[] { sender, e });
                return;
            }

            try
            {
                ContactMember contactmember = sender as ContactMember;
                if (contactmember == null)
                    return;

                DataRow datarow = GetContactMemberRow(contactmember);
                if (datarow == null)
                    return;

                // Only the direction image cell is refreshed. A sender that is not a
                // ContactMember, or a member without a row, is ignored.
                datarow[c_sMembersTableColumnIdDirection] = GetContactMemberDirectionImage(contactmember);
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }

        private void ContactMember_ModeratorChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(ContactMember_ModeratorChanged), new object[] { sender, e });
                return;
            }

            try
            {
                ContactMember contactmember = sender as ContactMember;
                if (contactmember == null)
                    return;

                DataRow datarow = GetContactMemberRow(contactmember);
                if (datarow == null)
                    return;

                ChangeMemberRoleDisplay(datarow, contactmember);
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }

        /// <summary>
        /// Role rules in order: a contact with empty SymUserId is external whatever else holds.
        /// With checkboxModerated checked, the creator gets the creator text and everyone else an
        /// empty cell. Otherwise Moderator decides between moderator and invitee. Example:
        /// unchecked box, a non-creator internal moderator gives the moderator text.
        /// </summary>
        private void ChangeMemberRoleDisplay(DataRow datarow, ContactMember contactmember)
        {
           
            if (string.IsNullOrEmpty(contactmember.Contact.CustomFields["SymUserId"]))
            {
                datarow[c_sMembersTableColumnIdRoleText] = l_sRoleExternalText;

                return;
            }
           

            if (checkboxModerated.Checked)
            {
                if (contactmember == m_conference.Creator)
                {
                    datarow[c_sMembersTableColumnIdRoleText] = l_sRoleCreatorText;

                    return;
                }

                datarow[c_sMembersTableColumnIdRoleText] = "";

                return;
            }

            if(contactmember.Moderator)
            {
                datarow[c_sMembersTableColumnIdRoleText] = l_sRoleModeratorText;

                return;
            }

            datarow[c_sMembersTableColumnIdRoleText] = l_sRoleInviteeText;
        }

        /// <summary>
        /// Linear scan of the member rows comparing the stored member with == against the search
        /// value. Returns the first match, or null when none is found; callers check for null.
        /// </summary>
        private DataRow GetContactMemberRow(ContactMember contactmemberSearch)
        {
            foreach (DataRow datarow in m_datatableMembers.Rows)
            {
                ContactMember contactmember = datarow[c_sMembersTableColumnIdMember] as ContactMember;
                if (contactmember != null && contactmember == contactmemberSearch)
                    return datarow;
            }
            return null;
        }

        private void commaddr_StatusChanged(object sender, CommAddrEventArgs e)
        {
            // Malformed events are dropped before the thread check, so they are never marshalled
            // to the UI thread.
            if (e == null || e.CommAddr == null || e.CommAddr.Contact == null)
                return;

            if (InvokeRequired)
            {
                BeginInvoke(new CommAddrEventHandler(commaddr_StatusChanged), new object[] { sender, e });
                return;
            }

            try
            {
                // Only the first row whose contact owns the changed address is refreshed. Its type
                // image is recomputed, and the loop stops there.
                foreach (DataRow datarow in m_datatableMembers.Rows)
                {
                    ContactMember contactmember = datarow[c_sMembersTableColumnIdMember] as ContactMember;
                    if (contactmember != null && contactmember.Contact == e.CommAddr.Contact)
                    {
                            datarow[c_sMembersTableColumnIdType] = GetContactMemberTypeImage(contactmember);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
        }

        #endregion
    }
}
