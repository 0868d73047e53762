/*
 * Event handlers for the conference dialog's buttons and its moderated checkbox, which edit,
 * check, save, start, delete and share the conference held in m_conference. Editing handlers send
 * change requests to m_conference and call SetMadeChanges(true). Apply, OK and Start first run
 * checkParticipantsExceeds and then ApplyProperties, which pushes the form values, checks
 * moderators and calls CheckCallnumbers before SaveChanges runs with m_bEnableCallnumberCheck
 * switched off. CheckCallnumbers rewrites the image column of m_datatableMembers to flag duplicate
 * addresses. ConstructText builds one invitation text that both the clipboard copy and the mail
 * notification use.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Siemens.Collections.Generic;
using Siemens.Diagnostics;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.ConferenceService;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Serialization;
using Siemens.Runtime;
using String = System.String;
using Siemens.Windows.Forms;
using Clipboard = System.Windows.Forms.Clipboard;
using Form = System.Windows.Forms.Form;
using Image = System.Drawing.Image;
using MessageBox = Siemens.OptiClient.Forms.MessageBox;
using Process = System.Diagnostics.Process;

namespace Siemens.OptiClient.WorkgroupUtils
{
	public partial class ConferenceDialog : Dialog
		{

			/// <summary>
			/// User has selected a contact to become a new participant of the conference.
			/// </summary>
			private void AddContactToMember(Contact contact, CommAddr[] acommaddrSelected)
			{
				// The contact's "SymUserId" custom field picks the path. If it is empty, the
				// contact's phone addresses are checked, call-out or dial-in is chosen and
				// duplicates are checked. If it is set, the member is only added and given the
				// moderator flag and the dial-in default.
				if (string.IsNullOrEmpty(contact.CustomFields["SymUserId"]))
				{
					int iCommAddrCount = 0;
					// Set only when exactly one address was selected, its format is "tel" or
					// "sip", and telephony can start a connection to it.
					bool bUseSelectedAddress = false;

					// if there is a valid tel or sip call out number we will use this address first
					if (acommaddrSelected != null && acommaddrSelected.Length == 1)
					{
						if (acommaddrSelected[0].Format.Equals("tel") || acommaddrSelected[0].Format.Equals("sip"))
						{
							// Check if this commaddress is valid for calling
							if (ConnectionServiceManager.CanInitConnection(MediaTypes.Telephony, acommaddrSelected[0].Address))
							{
								bUseSelectedAddress = true;
							}
						}
					}

					// count valid tel commaddresses.
					foreach (CommAddr commAddr in contact.CommAddrs)
					{
						// Only phone addresses that telephony can actually dial are counted. The
						// count decides whether to warn about several numbers, to apply the
						// selected address, or to force dial-in.
						if (commAddr.IsPhoneAddress())
						{
							if (ConnectionServiceManager.CanInitConnection(MediaTypes.Telephony, commAddr.Address))
							{
								iCommAddrCount++;
							}
						}
					}

					// Insert only external contact with a valid name
					if (string.IsNullOrEmpty(contact.ToString()))
					{
						// A contact whose text is empty is rejected before any member is created,
						// so nothing needs undoing.
						TW("External contact can no be inserted, because Text empty");
						return;
					}

					// if there is no valid phone comm address
					if (iCommAddrCount == 0)
					{
						// A count of zero doesn't stop the add. It is handled after the add by
						// switching the member to dial-in.
						TW("Warning: Tel is empty");
					}

					ContactMembersManager.ContactMemberResultArgs resultArgs;

					// Add the chosen external participant
					resultArgs = m_conference.ContactMembersManager.AddContactMemberRequest(contact);

					// On failure the method returns before SetMadeChanges, so the dialog's changed
					// state stays as it was.
					if (!resultArgs.Successful)
					{
						MessageBox.Show(this, GetResultArgsOutput(resultArgs), MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}

					SetMadeChanges(true);

					// The selected address only matters when there is more than one choice. For
					// example, with two dialable numbers and one dialable sip address selected,
					// the notice is shown and the member's URI becomes that address. With one
					// dialable number, the member keeps its URI.
					if (iCommAddrCount > 1)
					{
						MessageBox.Show(this, string.Format(l_sNotifyMultipleNumbers, contact.FullName), MessageBoxButtons.OK, MessageBoxIcon.Information);
						if (bUseSelectedAddress)
						{
							((ContactMember) resultArgs.ContactMember).ChangeUriRequest(acommaddrSelected[0]);
						}
					}


					// Has user checked the restricted checkbox?
					if (((CheckBox) checkboxModerated).Checked)
					{
						((MemberNew) resultArgs.ContactMember).ChangeDialInRequest(m_conference.ConferenceService.DialInDefaultOpenConference);
					}
					else
					{
						((MemberNew) resultArgs.ContactMember).ChangeDialInRequest(m_conference.ConferenceService.DialInDefaultModeratedConference);
					}

					// The dial-in default from the checkbox is applied first. Only when no number
					// is dialable and that default left the member on call-out is dial-in forced
					// and the user told.
					if ((iCommAddrCount == 0) && (!(((MemberNew) resultArgs.ContactMember).DialIn)))
					{
						// no call-out number selected, so use dial-in
						((MemberNew) resultArgs.ContactMember).ChangeDialInRequest(true);

						MessageBox.Show(this, string.Format(l_sNotifyNoNumbers, contact.FullName), MessageBoxButtons.OK, MessageBoxIcon.Information);
					}


					// Check call out addresses
					ResultArgs r = CheckCallnumbers();

					// Duplicate numbers only raise a warning here. The member has already been
					// added and stays in the list.
					if (!r.Successful)
					{
						MessageBox.Show(this, GetResultArgsOutput(r), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}

					// Finds the grid row bound to the new member by reference and scrolls it into
					// view, leaving it as the only selected row. The break stops at the first
					// match.
					foreach (DataGridViewRow row in datagridviewMembers.Rows)
					{
						DataRowView rowView = row.DataBoundItem as DataRowView;

						if (rowView != null)
						{
							ContactMember member = rowView.Row[c_sMembersTableColumnIdMember] as ContactMember;

							if (member != null)
							{
								if (resultArgs.ContactMember == member)
								{
									datagridviewMembers.FirstDisplayedScrollingRowIndex = row.Index;

									DeSelectAllMembers();
									row.Selected = true;

									break;
								}
							}
						}
					}
				}
				else
				{
					ContactMembersManager.ContactMemberResultArgs resultArgs;

					resultArgs = m_conference.ContactMembersManager.AddContactMemberRequest(contact);

					if (!resultArgs.Successful)
					{
						MessageBox.Show(this, GetResultArgsOutput(resultArgs), MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}

					SetMadeChanges(true);

					// Has user checked the restricted checkbox?
					if (((CheckBox)checkboxModerated).Checked)
					{
						// Unlike the other path, this one also sets the moderator flag to match
						// the checkbox, and it runs neither the number check nor the dial-in
						// fallback.
						resultArgs.ContactMember.ChangeModeratorRequest(true);
						((MemberNew)resultArgs.ContactMember).ChangeDialInRequest(m_conference.ConferenceService.DialInDefaultOpenConference);
					}
					else
					{
						resultArgs.ContactMember.ChangeModeratorRequest(false);
						((MemberNew)resultArgs.ContactMember).ChangeDialInRequest(m_conference.ConferenceService.DialInDefaultModeratedConference);
					}

					

					foreach (DataGridViewRow row in datagridviewMembers.Rows)
					{
						DataRowView rowView = row.DataBoundItem as DataRowView;

						if (rowView != null)
						{
							ContactMember member = rowView.Row[c_sMembersTableColumnIdMember] as ContactMember;

							if (member != null)
							{
								if (resultArgs.ContactMember == member)
								{
									datagridviewMembers.FirstDisplayedScrollingRowIndex = row.Index;

									DeSelectAllMembers();
									row.Selected = true;

									break;
								}
							}
						}
					}
				}

				
			}

			/// <summary>
			/// Shows or hides the conference detail panel and changes the form height by the
			/// panel's height, so the other controls keep their size. The label text and the button
			/// image are swapped to match the new state.
			/// </summary>
			private void buttonDetails_Click(object sender, EventArgs e)
			{

				TWE("buttonDetails_Click", null);
			

				if (panelConference.Visible)
				{
					panelConference.Visible = false;
					Height -= panelConference.Height;
					labelDetails.Text = l_sButtonDetailsShowText;
					buttonDetails.BackImage = m_imageDetailsShow;
				}
				else
				{
					panelConference.Visible = true;
					Height += panelConference.Height;
					labelDetails.Text = l_sButtonDetailsHideText;
					buttonDetails.BackImage = m_imageDetailsHide;
				}


				TWL("buttonDetails_Click", null);
			}

			/// <summary>
			/// Send email notification to all contact and external members
			/// </summary>
			private void buttonSendNotification_Click(object sender, EventArgs e)
			{

				bool b_invalidMailBodyLength = false;
				

				TWE("buttonSendNotification_Click", null);

								
				Mail mail = new Mail("");

				// A PIN box still reading "New" or an empty bridge number lets the user cancel.
				// Answering Yes sends the notification anyway.
				if (textboxPin.Text == "New" || string.IsNullOrEmpty(textboxBridgeNumber.Text) )
				{
					if (MessageBox.Show(this, l_sConferenceNotApplied, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{
						return;
					}
				}

				// The body is the same text that the clipboard copy produces.
				string sMailBody = ConstructText();

				mail.Subject = string.Format(SEND_NOTIFICATION_SUMMARY, textboxTitle.Text.ToString());
				mail.Body = sMailBody;

				foreach (ContactMember member in m_conference.ContactMembersManager.Items)
				{
					if (member.Contact != null)
					{
						foreach (CommAddr commAddr in member.Contact.CommAddrs)
						{
							// For contact members, each "mailto" address adds one recipient. The
							// international form is used when present, otherwise the user form.
							// Addresses with both forms empty are skipped.
							if (commAddr.Format == "mailto")
							{
								if (!string.IsNullOrEmpty(commAddr.InternationalValue))
								{
									mail.AddRecipient(commAddr.InternationalValue);
								}
								else
								{
									if (!string.IsNullOrEmpty(commAddr.UserValue))
									{
										mail.AddRecipient(commAddr.UserValue);
									}
								}
							}
						}

					}
				}

				// External members add their Email value when it is not empty. Duplicate addresses
				// across members are not filtered here.
				foreach (ExternalMember member in m_conference.ExternalMembersManager.Items)
				{
					if (!string.IsNullOrEmpty(member.Email))
					{
						mail.AddRecipient(member.Email);
					}
				}

				//Start default Email client

				try
				{
					// A mailto string longer than 2000 characters is not launched. It takes the
					// same fallback as a failed launch.
					if (mail.MailTo.Length > 2000)
					{
						b_invalidMailBodyLength = true;
					}
					else
					{
						Process.Start("mailto:" + mail.MailTo);
					}
				}
				catch
				{
					//In case User is not logged on or mailto link is empty
					b_invalidMailBodyLength = true;
				}

				// The fallback replaces the body with l_sSendMailErrorText and opens the mail
				// client again. It then copies the full invitation text to the clipboard so the
				// user can paste it.
				if (b_invalidMailBodyLength)
				{
					try
					{
						mail.Body = l_sSendMailErrorText;
						Process.Start("mailto:" + mail.MailTo);
						buttonCopyToClipboard_Click(this, null);
					}
					catch (Win32Exception w)
					{
						// Only the two "no mail client" error codes become a user message. Any
						// other Win32Exception is rethrown, and other exceptions go to
						// Failure.DoException.
						if (w.NativeErrorCode == c_iApplicationNotFound || w.NativeErrorCode == c_iNoApplicationAssociated)
						{
							MessageBox.Show(this, l_sNoEmailClient, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else
						{
							throw w;
						}
					}
					catch (Exception exc)
					{
						Failure.DoException(exc);
					}
				}
			}



		
			/// <summary>
			/// Copies the invitation text from ConstructText to the clipboard.
			/// buttonSendNotification_Click also calls it with null event args, which it doesn't
			/// read.
			/// </summary>
			private void buttonCopyToClipboard_Click(object sender, EventArgs e)
			{
				TraceCategory traceCategory = TraceCategory.Main;
				string methinfo = "WorkgroupDialog.OnCopyToClipboard_Click";

				Trace.WriteLine(traceCategory, methinfo,
					"User requested copy conferencing parameters to clipboard.");

				//sText will later contains the text to copy to the clipboard
				string sText = ConstructText();

				try
				{
					// Clipboard.SetText throws ExternalException when the clipboard can't be
					// opened. Both catch blocks show the same error text, and the failure is
					// passed to Failure only while Trace.Active is set.
					Clipboard.SetText(sText);
				}
				catch (ExternalException exc)
				{
					// Only log this exception if verbose trace enabled
					if (Trace.Active)
					{
						Failure.DoDevelopmentRequest(exc, "Clipboard.SetText");
					}

					MessageBox.Show(l_sCopyTextErrorText, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch (Exception exc)
				{
					// Only log this exception if verbose trace enabled
					if (Trace.Active)
					{
						Failure.DoDevelopmentRequest(exc, "Clipboard.SetText");
					}

					MessageBox.Show(l_sCopyTextErrorText, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			/// <summary>
			/// Builds the invitation text as blocks separated by blank lines: the greeting, the
			/// invitation line with the title, the bridge number lines, the PIN line, the web
			/// provider line, one line per member, then the artefact URLs. For example, with a toll
			/// bridge number only, the PIN "New", no web URL and one dial-in contact, the output
			/// has the bridge line, a PIN line holding only its label, and one line "Name: "
			/// followed by the call-in text.
			/// </summary>
			private string ConstructText()
			{
				string sText = string.Format(COPY_TO_CLIPBOARD_INVITED, textboxTitle.Text.ToString());

				sText = COPY_TO_CLIPBOARD_GREETING 	
					+ Environment.NewLine 
					+ Environment.NewLine 
					+ sText 
					+ Environment.NewLine 
					+ Environment.NewLine;

				string sBridgeNumber = textboxBridgeNumber.Text;
				if (!string.IsNullOrEmpty(sBridgeNumber))
				{
					// Each bridge number line appears only when its textbox is filled. The label
					// text from the form is used as the caption.
					sText += labelBridgeNumber.Text 
						+ " " 
						+ sBridgeNumber 
						+ Environment.NewLine;
				}

				string sBridgeNumberTollfree = textboxBridgeNumberTollfree.Text;
				if (!string.IsNullOrEmpty(sBridgeNumberTollfree))
				{
					sText += labelBridgeNumberTollfree.Text 
						+ " " 
						+ sBridgeNumberTollfree 
						+ Environment.NewLine;
				}

				sText += Environment.NewLine 
					+ labelPin.Text 
					+ " "; 

				// The placeholder "New" is not written out, so an unassigned PIN leaves just the
				// label.
				if (textboxPin.Text != "New")
				{
					sText += string.IsNullOrEmpty(textboxPin.Text) ? "" : textboxPin.Text;
				}

				sText += Environment.NewLine 
					+ Environment.NewLine;

				// The web provider line is written only when an attend URL exists, whatever
				// provider name is set.
				if (!string.IsNullOrEmpty(m_conference.WebProviderAttendURL))
				{
					sText += labelWebConferenceProvider.Text 
						+ " " 
						+ m_conference.WebProvider 
						+ "; URL: " 
						+ m_conference.WebProviderAttendURL 
						+ Environment.NewLine 
						+ Environment.NewLine;
				}

				// Contact members come first, then external members. Each member's line says
				// call-in or call-out according to its DialIn flag.
				foreach (ContactMember cm in m_conference.ContactMembersManager.Items)
				{
					sText += cm.Text + ": ";

					if (cm.DialIn)
					{
						sText += COPY_TO_CLIPBOARD_CALL_IN;
					}
					else
					{
						sText += COPY_TO_CLIPBOARD_CALL_OUT;
					}

					sText += Environment.NewLine;
				}

				foreach (ExternalMember em in m_conference.ExternalMembersManager.Items)
				{
					sText += em.Text + ": ";

					if (em.DialIn)
					{
						sText += COPY_TO_CLIPBOARD_CALL_IN;
					}
					else
					{
						sText += COPY_TO_CLIPBOARD_CALL_OUT;
					}
					sText += Environment.NewLine;
				}

				// CopyToClipboard Artefacts
				sText += Environment.NewLine;
				// Each artefact URL goes on its own line after one blank line. The blank line is
				// written even when there are no artefacts.
				foreach (Artefact arte in m_conference.ArtefactsManager.Items)
				{
					sText += arte.Url;
					sText += Environment.NewLine;
				}
				return sText;
			}

			/// <summary>
			/// Delete PIN button has been clicked.
			/// </summary>
			private void buttonPinDelete_Click(object sender, EventArgs e)
			{

				// Passes null, while the generate button passes an empty string. Both only record
				// a request and mark the dialog changed. The save happens later through Apply, OK
				// or Start.
				m_conference.ChangePinRequest(null);
				SetMadeChanges(true);

			}

			/// <summary>
			/// Generate PIN button has been clicked.
			/// </summary>
			private void buttonPinGenerate_Click(object sender, EventArgs e)
			{
				m_conference.ChangePinRequest("");

				SetMadeChanges(true);
			}

		



			/// <summary>
			/// Add artefact button has been clicked.
			/// </summary>
			private void buttonArtefactAdd_Click(object sender, EventArgs e)
			{
				// A failed add keeps the typed text so the user can correct it. Only a successful
				// add clears the textbox.
				ResultArgs resultArgs = m_conference.ArtefactsManager.AddArtefactRequest(textboxDocument.Text);

				if (!resultArgs.Successful)
				{
					MessageBox.Show(this, GetResultArgsOutput(resultArgs), MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				SetMadeChanges(true);

				// Clear document name textbox
				textboxDocument.Text = "";
			}

			/// <summary>
			/// Handles the Click event of the buttonApply control.
			/// </summary>
			/// <param name="sender">The source of the event.</param>
			/// <param name="e">The details of the event.</param>
			private void buttonApply_Click(object sender, EventArgs e)
			{
				TWE("buttonApply_Click", null);
				// Runs before ApplyChanges, so a Yes answer has already switched off the moderated
				// setting when the properties are applied.
				checkParticipantsExceeds();
				ApplyChanges();
				
				TWL("buttonApply_Click", null);
			}

			/// <summary>
			/// Validates if the number of participants reaches the alert limit on restricted conferences. 
			/// Unchecks the restricted conferences checkbox when the user agrees.
			/// </summary>
			private void checkParticipantsExceeds()
			{
				TWE("checkParticipantsExceeds", null);
				// Counts the rows of the members table, which hold contact and external members.
				// The prompt appears only while the moderated checkbox is checked. Answering No
				// changes nothing.
				if (m_datatableMembers.Rows.Count >= c_AlertParticipantsExceeds && ((CheckBox)checkboxModerated).Checked)
				{
					if (MessageBox.Show(this, l_sMsgboxLargeNumberPeople, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						TW(string.Format("checkParticipantsExceeds - Number of participants {0}", ContactManager.ContactGroups.Items.Length));
						((CheckBox)checkboxModerated).Checked = false;
						ChangeModeratedConference(false);
						TW("checkParticipantsExceeds - ChangeModeratedConference OK");
					}

				}
				TWL("checkParticipantsExceeds", null);
			}

			/// <summary>
			/// Applies the changes.
			/// </summary>
			/// <returns></returns>
			private ResultArgs ApplyChanges()
			{
				TWE("ApplyChanges", null);
				// Properties are applied and validated first. If they fail, their message is shown
				// and SaveChanges is never called.
				ResultArgs resultArgs = ApplyProperties();

				if (!resultArgs.Successful)
				{
					MessageBox.Show(this, GetResultArgsOutput(resultArgs), MessageBoxButtons.OK, MessageBoxIcon.Warning);

					return resultArgs;
				}

				Form dialog = FindForm();

				if (dialog != null)
				{
					dialog.Cursor = Cursors.WaitCursor;
				}

				// While this flag is false, CheckCallnumbers returns success at once without
				// touching the table. So any call that reaches it during the save skips the
				// duplicate check, and the flag is restored right after.
				m_bEnableCallnumberCheck = false;

				// Save changes to the conference
				// Changes in data begin sent to the conference server
				resultArgs = m_conference.SaveChanges();

				m_bEnableCallnumberCheck = true;

				if (dialog != null)
				{
					dialog.Cursor = null;
				}

				if (resultArgs.Successful)
				{
					// Only a successful save clears the changed state. A failed save leaves it
					// set, so OK and Start still treat the dialog as changed.
					SetMadeChanges(false);
				}
				else
				{
					string sProblemText = resultArgs.ProblemText;

					// An empty problem text is replaced by l_sNoProblemText so the formatted
					// message never has a blank reason.
					if (string.IsNullOrEmpty(sProblemText))
					{
						sProblemText = l_sNoProblemText;
					}

					string sMessage = string.Format(l_sErrorSaveConferenceText, sProblemText);

					MessageBox.Show(this, sMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				TWL("ApplyChanges", null);
				return resultArgs;
			}


			/// <summary>
			/// Applies the properties.
			/// </summary>
			/// <returns></returns>
			private ResultArgs ApplyProperties()
			{
				// Set the title first so it can take more time to propagate to other conf monitors
				ResultArgs resultArgs = m_conference.ChangeTitleRequest(textboxTitle.Text);

				// Each step returns on its first failure, so later properties are not sent. A
				// title or description failure also moves the focus to the field that caused it.
				if (!resultArgs.Successful)
				{
					textboxTitle.Focus();

					return resultArgs;
				}

				// Make the conference description available to other conf monitors
				resultArgs = m_conference.ChangeDescriptionRequest(textboxDescription.Text);

				if (!resultArgs.Successful)
				{
					textboxDescription.Focus();

					return resultArgs;
				}
				

				// Set how a participant may join the conference
				if (optionboxAddOnAnswer.Checked)
				{
					resultArgs = m_conference.ChangeJoinOptionRequest(Conference.JoinOptions.AddMultipliedNoChoice);
				}

				if (optionboxAcceptReject.Checked)
				{
					resultArgs = m_conference.ChangeJoinOptionRequest(Conference.JoinOptions.WaitForAcceptance);
				}

				// If neither join option is checked, resultArgs still holds the successful
				// description result and the join option is left unchanged.
				if (!resultArgs.Successful)
				{
					return resultArgs;
				}

				// A return value of -2 means the selected text is neither the "none" entry nor a
				// configured provider. In that case both web provider requests are skipped and the
				// conference keeps its current provider.
				int iWebProvider = GetWebProviderTypeFromSelectedText(comboboxWebConferenceProvider.SelectedItem.ToString());
				if (iWebProvider != -2)
				{
					resultArgs = m_conference.ChangeWebProviderTypeRequest(iWebProvider);
					if (!resultArgs.Successful)
					{
						return resultArgs;
					}
					resultArgs = m_conference.ChangeWebProviderRequest(GetWebProviderFromSelectedText(comboboxWebConferenceProvider.SelectedItem.ToString()));
					if (!resultArgs.Successful)
					{
						return resultArgs;
					}
				}

				// In a moderated conference, at least one contact member must be a moderator whose
				// DialIn is false. Otherwise the result carries l_sCheckCallOutForModerators.
				// External members are not checked here.
				if (m_conference.Moderated)
				{
					bool bModeratorIsDialInOnly = false;
					foreach (Member member in m_conference.Members)
					{
						ContactMember contactMember = member as ContactMember;

						if (contactMember != null)
						{

							// If we have a moderator
							if (contactMember.Moderator)
							{
								// check call state
								if (!contactMember.DialIn)
								{
									bModeratorIsDialInOnly = true;
								}
							}

				}
			}

					if (!bModeratorIsDialInOnly)
					{
						return new ResultArgs(l_sCheckCallOutForModerators);
					}

				}

				// The duplicate number check is the last step. Its result becomes the result of
				// the whole apply.
				return CheckCallnumbers();
			}

			/// <summary>
			/// Checks the callnumbers may not be the same for one and more participants (not only call-in/call-out)
			/// </summary>
			/// <returns></returns>
			private ResultArgs CheckCallnumbers()
			{
				bool bFound = false;
				// Returns success without touching the table while a save is running. The same
				// flag also skips the image reset below.
				if (!m_bEnableCallnumberCheck)
				{
					return new ResultArgs(true);
				}
				// Resets the flags before comparing. Rows that showed the combobox image, with or
				// without the attention mark, go back to the plain combobox image, and all other
				// rows lose their image. The == test compares object references, so this only
				// works when the stored images are these same field instances.
				for (int row = 0; row < m_datatableMembers.Rows.Count; row++)
				{
					// Reset all rows
					if (((m_datatableMembers.Rows[row][c_sMembersTableColumnIdCallOutAddressImage] == m_imageCombobox)) || (m_datatableMembers.Rows[row][c_sMembersTableColumnIdCallOutAddressImage] == m_imageComboboxAttention))
					{
						m_datatableMembers.Rows[row][c_sMembersTableColumnIdCallOutAddressImage] = m_imageCombobox;
					}
					else
					{
						m_datatableMembers.Rows[row][c_sMembersTableColumnIdCallOutAddressImage] = null;
					}
				}

				// compare the members
				for (int control = 0; control < m_datatableMembers.Rows.Count - 1; control++)
				{
					DataRow rowControl = m_datatableMembers.Rows[control];
					for (int compare = control + 1; compare < m_datatableMembers.Rows.Count; compare++)
					{
						DataRow rowCompare = m_datatableMembers.Rows[compare];

						String sControlTel;
						// External members supply their Tel value. Contact members supply their
						// URI address, or an empty string when there is no URI or address.
						if (!(rowCompare[c_sMembersTableColumnIdMember] is ContactMember))
						{
							ExternalMember externalMemberControl = (ExternalMember)rowCompare[c_sMembersTableColumnIdMember];
							sControlTel = externalMemberControl.Tel;
						}
						else
						{
							ContactMember contactMemberControl = (ContactMember)rowCompare[c_sMembersTableColumnIdMember];
							if ((contactMemberControl.Uri != null) && (!(string.IsNullOrEmpty(contactMemberControl.Uri.Address))))
							{
								sControlTel = contactMemberControl.Uri.Address;
							}
							else
							{

								sControlTel = "";
							}
						}

						String sCompareTel;
						if (!(rowControl[c_sMembersTableColumnIdMember] is ContactMember))
						{
							ExternalMember externalMemberCompare = (ExternalMember)rowControl[c_sMembersTableColumnIdMember];
							sCompareTel = externalMemberCompare.Tel;
						}
						else
						{
							ContactMember contactMemberCompare = (ContactMember)rowControl[c_sMembersTableColumnIdMember];
							if ((contactMemberCompare.Uri != null) && (!(string.IsNullOrEmpty(contactMemberCompare.Uri.Address))))
							{
								sCompareTel = contactMemberCompare.Uri.Address;
							}
							else
							{
								sCompareTel = "";
							}
						}

						if (sControlTel == sCompareTel)
						{
							// Equal empty addresses don't count as duplicates. For example, two
							// dial-in contacts without a URI are not flagged.
							if (sControlTel != "")
							{
								
								bFound = true;

								// overload exisiting images
								if (rowCompare[c_sMembersTableColumnIdCallOutAddressImage] == m_imageCombobox)
								{
									rowCompare[c_sMembersTableColumnIdCallOutAddressImage] = m_imageComboboxAttention;
								}
								else
								{
									rowCompare[c_sMembersTableColumnIdCallOutAddressImage] = m_imageAttention;
								}
								if (rowControl[c_sMembersTableColumnIdCallOutAddressImage] == m_imageCombobox)
								{
									rowControl[c_sMembersTableColumnIdCallOutAddressImage] = m_imageComboboxAttention;
								}
								else
								{
									rowControl[c_sMembersTableColumnIdCallOutAddressImage] = m_imageAttention;
								}
							}
						}

					}
				}

				if (bFound)
				{
					// Any duplicate pair turns the whole result into a failure carrying both the
					// problem text and the solution text. The rows are still flagged.
					return new ResultArgs(l_sCheckCallnumberProblem, l_sCheckCallnumberSolution);

				}

				return new ResultArgs(true);
			}

			/// <summary>
			/// Gets the type web provider from selected text.
			/// </summary>
			/// <param name="sText">The s text.</param>
			/// <returns></returns>
			private int GetWebProviderTypeFromSelectedText(string sText)
			{
				// Returns -1 for the "none" entry, the configured type for a known provider, and
				// -2 for text that matches neither.
				if (sText == WEB_CONF_NONE)
				{
					return -1;
				}

				int iWebProviderType;

				if (m_dConfiguredWebConferenceProviders.TryGetValue(sText, out iWebProviderType))
				{
					return iWebProviderType;
				}
				else
				{
					return -2;
				}
			}

			/// <summary>
			/// Gets the web provider name from selected text.
			/// </summary>
			/// <param name="sText">The s text.</param>
			/// <returns></returns>
			private string GetWebProviderFromSelectedText(string sText)
			{
				// The "none" display text is replaced by the fixed value "WebConfNone". Any other
				// text is passed through unchanged.
				if (sText == WEB_CONF_NONE)
				{
					return "WebConfNone";
				}

				return sText;
			}

			/// <summary>
			/// Cancel button has been clicked.
			/// </summary>
			private void buttonCancel_Click(object sender, EventArgs e)
			{
				TWE("buttonCancel_Click", null);
				// Closes without setting m_bDialogClosedByCode, unlike the successful paths in OK
				// and Start.
				Close();
				TWL("buttonCancel_Click", null);
			}

			/// <summary>
			/// Delete button has been clicked
			/// </summary>
			private void buttonDelete_Click(object sender, EventArgs e)
			{
				TWE("buttonDelete_Click", null);
				if (MessageBox.Show(this, CONFERENCE_DELETE, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// The dialog stays open after the delete request, whether it succeeds or
					// fails. Only a message reports the outcome.
					ResultArgs resultArgs = m_conference.ConferenceService.DeleteConferenceRequest(m_conference);

					if (resultArgs.Successful)
					{
						MessageBox.Show(this, string.Format(CONFERENCE_DELETED, textboxTitle.Text.ToString()), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					else
					{
						string sProblemText = resultArgs.ProblemText;
						if (string.IsNullOrEmpty(sProblemText))
						{
							sProblemText = l_sNoProblemText;
						}

						string sMessage = string.Format(l_sErrorDeleteConferenceText, sProblemText);
						MessageBox.Show(this, sMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}

				}
				TWL("buttonDelete_Click", null);
			}

			/// <summary>
			/// OK button has been clicked.
			/// </summary>
			private void buttonOk_Click(object sender, EventArgs e)
			{
				TWE("buttonOk_Click", null);
				// Runs even when nothing changed. A Yes answer changes the moderated setting, but
				// unless that marks the dialog changed, the shortcut below can still close without
				// saving.
				checkParticipantsExceeds();
				// The dialog closes without saving only when nothing changed and the conference
				// already has a title. An untitled conference always goes through apply and save.
				if (!m_bMadeChanges && !string.IsNullOrEmpty(m_conference.Title))
				{
					Close();
					return;
				}

				Form dialog = FindForm();
				// Repeats ApplyChanges step by step but closes on success instead of clearing the
				// changed state. Any change to one should be mirrored in the other.
				ResultArgs resultArgs = ApplyProperties();

				if (!resultArgs.Successful)
				{
					MessageBox.Show(this, GetResultArgsOutput(resultArgs), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				if (dialog != null)
				{
					dialog.Cursor = Cursors.WaitCursor;
				}
				m_bEnableCallnumberCheck = false;

				// Save changes to the conference
				// Changes in data begin sent to the conference server
				resultArgs = m_conference.SaveChanges();

				m_bEnableCallnumberCheck = true;

				if (dialog != null)
				{
					dialog.Cursor = null;
				}

				if (resultArgs.Successful)
				{
					// Set before Close so that a successful OK can be told apart from a plain
					// close.
					m_bDialogClosedByCode = true;
					Close();
				}
				else
				{
					// Conference was not created
					string sProblemText = resultArgs.ProblemText;

					if (string.IsNullOrEmpty(sProblemText))
					{
						sProblemText = l_sNoProblemText;
					}

					string sMessage = string.Format(l_sErrorSaveConferenceText, sProblemText);

					MessageBox.Show(this, sMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				TWL("buttonOk_Click", null);
			}

			/// <summary>
			/// Start button has been clicked. It both creates a non-existent conference or starts an existing
			/// conference.
			/// </summary>
			private void buttonStart_Click(object sender, EventArgs e)
			{
				TWE("buttonStart_Click", null);
				ResultArgs resultArgs = new ResultArgs(true);

				// If there are changes, and we're called from ad-hoc conf, we need to commit
				// the property changes, else commit property changes + title, independent of mode

				checkParticipantsExceeds();
				// Ad-hoc or non-startable conferences only get their properties applied, without a
				// save. Other conferences are fully saved through ApplyChanges, which shows its
				// own failure message. Without changes, the start uses the settings already in
				// place.
				if (m_bMadeChanges)
				{
					if (m_conference.Adhoc || !m_conference.Startable)
					{
						resultArgs = ApplyProperties();
					}
					else
					{
						resultArgs = ApplyChanges();

						// Need to save webconf setting for later start, because a saved confernce will not changed the previous set speak property
						m_bVoiceOnly = comboboxWebConferenceProvider.SelectedItem.ToString() == WEB_CONF_NONE;
					}
				}

				if (resultArgs.Successful)
				{
					// start a new conference or attend a running conference
					if (m_conference.Startable)
					{
						// A startable conference is started with the stored call-out address. The
						// web part is requested unless m_bVoiceOnly is set.
						resultArgs = m_conference.Start(m_sCalloutAddress, !m_bVoiceOnly);

					}
					else
					{
						string sProvider = comboboxWebConferenceProvider.SelectedItem.ToString();

						// A conference that is already running can only gain a web part from a
						// configured provider. Any other selection, including "none", shows a
						// message and returns without closing the dialog.
						if (m_dConfiguredWebConferenceProviders.ContainsKey(sProvider))
						{
							resultArgs = m_conference.AddWebPartToRunningConference(sProvider, GetWebProviderTypeFromSelectedText(sProvider));
						}
						else
						{
							MessageBox.Show(this, l_sNoValidWebProviderSelected, MessageBoxButtons.OK, MessageBoxIcon.Information);
							return;
						}
					}
						
					if (resultArgs.Successful)
					{
						// by hiding the dialog, the conference monitor display should just spring to life
						// providing the start request was accepted and the monitor's Show() method is
						// called.
						m_bDialogClosedByCode = true;
						// The dialog is closed only after a successful start or web part request.
						// Any failure keeps it open and shows the problem text.
						Close();
					}
					else
					{
						// Conference was not created
						string sProblemText = resultArgs.ProblemText;

						if (string.IsNullOrEmpty(sProblemText))
						{
							sProblemText = l_sNoProblemText;
						}

						string sMessage = string.Format(l_sErrorStartConferenceText, sProblemText);

						MessageBox.Show(this, sMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
				TWL("buttonStart_Click", null);
			}

			/// <summary>
			/// Restricted checkbox has been clicked.
			/// </summary>
			private void checkboxModerated_Click(object sender, EventArgs e)
			{
				TWE("ChangeModeratedConference", null);
				// Clicking the checkbox passes true to ChangeModeratedConference, while
				// checkParticipantsExceeds passes false when it unchecks the box.
				ChangeModeratedConference(true);
				TWL("ChangeModeratedConference", null);
			}

		}
	}
