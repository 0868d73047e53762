/*
 * Handles user events in the conference dialog: the moderation, name-recording and
 * email-notification checkboxes, the member combobox, the artefact textbox, and clicks,
 * double-clicks, context menus and drag-and-drop on the members grid. Most handlers pass the
 * user's change to m_conference or one of its member managers as a request and check the returned
 * ResultArgs. On success they call SetMadeChanges(true); on failure they either show
 * GetResultArgsOutput in a message box or reset the control from the conference's current value.
 * Each grid row comes from m_datatableMembers, whose member column holds a ContactMember or an
 * ExternalMember, and the handlers branch on which type it is. DragEnter decodes the dragged data
 * into m_decoderDragDrop, and DragDrop then reads it, so the two depend on that order.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


using Siemens.Collections.Generic;
using Siemens.Runtime;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Base.Interoperation;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.ConferenceService;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.DirectoryService;


namespace Siemens.OptiClient.WorkgroupUtils
{
	public partial class ConferenceDialog : Siemens.OptiClient.Forms.Dialog
	{
		#region Controls of the Dialog

		#endregion

		#region Methods
		
		/// <summary>
		/// With bConfirmation true, the user is asked first; Cancel flips the checkbox back and
		/// returns without sending any request. With false, the request is sent at once.
		/// </summary>
		private void ChangeModeratedConference(bool bConfirmation)
		{
			TWE("ChangeModeratedConference", bConfirmation.ToString());
			if (checkboxModerated.Checked)
			{
				if(	bConfirmation &&
					Siemens.OptiClient.Forms.MessageBox.Show(
						this,
						l_sMsgBoxChangeToModerator,
						MessageBoxButtons.OKCancel,
						MessageBoxIcon.Asterisk) == DialogResult.Cancel)
				{
					checkboxModerated.Checked	= false;

					return;
				}
			}
			else
			{
				if(	bConfirmation &&
					Siemens.OptiClient.Forms.MessageBox.Show(
						this,
						l_sMsgBoxChangeToInvitee,
						MessageBoxButtons.OKCancel,
						MessageBoxIcon.Asterisk) == DialogResult.Cancel)
				{
					checkboxModerated.Checked	= true;

					return;
				}
			}

			ResultArgs resultargs			= m_conference.ChangeModeratedRequest(!checkboxModerated.Checked);
			// On refusal the checkbox is reset to the negation of m_conference.Moderated, matching
			// the negated value the request sends. The Click handler is detached around this reset
			// and attached again after it, which keeps the programmatic change apart from user
			// clicks.
			if (!resultargs.Successful)
			{
				checkboxModerated.Click	-= checkboxModerated_Click;
				checkboxModerated.Checked	= !m_conference.Moderated;
				checkboxModerated.Click	+= checkboxModerated_Click;
			}
			else
			{
				SetMadeChanges(true);

				// After success, each contact member row has its role display refreshed. Rows
				// holding an ExternalMember fail the as-cast and are skipped.
				foreach (DataRow row in m_datatableMembers.Rows)
				{
					ContactMember contactmember	= row[c_sMembersTableColumnIdMember] as ContactMember;
					if (contactmember != null)
					{
						ChangeMemberRoleDisplay(row, contactmember);
					}
				}
				
			}
			TWL("ChangeModeratedConference", null);

		}

		/// <summary>
		/// Sends the new checked state. If the request is refused, the checkbox is reset from
		/// m_conference.RecordName with its Click handler detached, using the same pattern as the
		/// moderated checkbox.
		/// </summary>
		private void checkboxRecordName_Click(object sender, System.EventArgs e)
		{
			ResultArgs resultargs			= m_conference.ChangeRecordNameRequest(checkboxRecordName.Checked);
			if (resultargs.Successful)
				this.SetMadeChanges(true);
			else
			{
				checkboxRecordName.Click	-= checkboxRecordName_Click;
				checkboxRecordName.Checked	= m_conference.RecordName;
				checkboxRecordName.Click	+= checkboxRecordName_Click;
			}
		}

		/// <summary>
		/// Same request-or-reset pattern, with m_conference.PreventServerEmailNotification as the
		/// value to fall back to.
		/// </summary>
		private void checkboxPreventServerEmailNotification_Click(object sender, System.EventArgs e)
		{
			ResultArgs resultargs			= m_conference.ChangePreventServerEmailNotificationRequest(checkboxPreventServerEmailNotification.Checked);
			if (resultargs.Successful)
				this.SetMadeChanges(true);
			else
			{
				checkboxPreventServerEmailNotification.Click	-= checkboxPreventServerEmailNotification_Click;
				checkboxPreventServerEmailNotification.Checked	= m_conference.PreventServerEmailNotification;
				checkboxPreventServerEmailNotification.Click	+= checkboxPreventServerEmailNotification_Click;
			}
		}

		/// <summary>
		/// Gray text marks the l_sNameOrNumber placeholder that Leave puts in the box, so opening
		/// the list switches to normal black text.
		/// </summary>
		private void comboboxMember_DropDown(object sender, System.EventArgs e)
		{
			comboboxMember.ForeColor = Color.Black;
			comboboxMember.Refresh();
		}

		private void comboboxMember_Enter(object sender, System.EventArgs e)
		{
			comboboxMember.ForeColor = Color.Black;
			// Only text exactly equal to the placeholder is cleared, so a name the user typed
			// earlier is kept.
			if(comboboxMember.Text == l_sNameOrNumber)	comboboxMember.Text = string.Empty;
			comboboxMember.Refresh();
			// While the combobox has focus, the Enter key presses buttonMemberAdd1 instead of OK.
			this.AcceptButton = buttonMemberAdd1;
		}

		private void comboboxMember_Leave(object sender, System.EventArgs e)
		{
			this.AcceptButton = buttonOk;
			// An emptied box is refilled with the gray placeholder. For example, the user clears
			// the text and tabs away, and l_sNameOrNumber reappears in gray.
			if(string.IsNullOrEmpty(comboboxMember.Text))
			{
				comboboxMember.ForeColor = Color.Gray;
				comboboxMember.Text = l_sNameOrNumber;
			}
		}
		
		private void textboxArtefact_Enter(object sender, System.EventArgs e)
		{
			// While the artefact textbox has focus, the Enter key presses buttonArtefactAdd.
			this.AcceptButton = buttonArtefactAdd;
		}

		private void textboxArtefact_Leave(object sender, System.EventArgs e)
		{
			this.AcceptButton = buttonOk;
		}

		private void textboxArtefact_TextChanged(object sender, System.EventArgs e)
		{
			buttonArtefactAdd.Enabled = m_bChangeAllowed && !string.IsNullOrEmpty(textboxDocument.Text);
		}

		private void datagridviewMembers_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Acts only on a left double-click, with changes allowed, exactly one selected row,
			// and a hit on a data row in column 2 or 3.
			if (e.Button != MouseButtons.Left)
				return;

			if (!m_bChangeAllowed || datagridviewMembers.SelectedRows.Count != 1)
				return;

			int rowindex = datagridviewMembers.HitTest(e.Location.X, e.Location.Y).RowIndex;
			if (rowindex < 0)
				return;

			int columnindex = datagridviewMembers.HitTest(e.Location.X, e.Location.Y).ColumnIndex;
			if(columnindex != 2 && columnindex != 3)		// RoleText or Sign
				return;
			
			DataRowView dataRowView = datagridviewMembers.Rows[rowindex].DataBoundItem as DataRowView;
			if (dataRowView == null)
				return;

			// Contact member rows have nothing to edit here and return without any action.
			ContactMember contactmember = dataRowView.Row[c_sMembersTableColumnIdMember] as ContactMember;
			if (contactmember != null)
				return;

			ExternalMember externalmember = dataRowView.Row[c_sMembersTableColumnIdMember] as ExternalMember;
			if (externalmember != null)
			{
				// ChangeExternalMember returns an unsuccessful result when the user cancels its
				// dialog, so a cancelled edit skips the remove and re-add below.
				ResultArgs resultargs	= ChangeExternalMember(externalmember);
				if (resultargs.Successful)
				{
					// The member is removed and added again using its edited text, number and
					// email. The dial-in flag is read before removal because the add request takes
					// no dial-in value; it is then applied to the new member.
					bool bDialIn	= externalmember.DialIn;
					resultargs		= m_conference.ExternalMembersManager.RemoveExternalMemberRequest(externalmember);
					if (resultargs.Successful)
					{
						Siemens.OptiClient.ConferenceService.ExternalMembersManager.ExternalMemberResultArgs	externalmemberresultargs
																																		= m_conference.ExternalMembersManager.AddExternalMemberRequest(
																																			externalmember.Text,
																																			externalmember.Tel,
																																			externalmember.Email);
						// The removal has already happened at this point, so SetMadeChanges(true)
						// still records the change before the failure message is shown.
						if (!externalmemberresultargs.Successful || externalmemberresultargs.ExternalMember == null)
						{
							SetMadeChanges(true);
							Siemens.OptiClient.Forms.MessageBox.Show(this, GetResultArgsOutput(externalmemberresultargs), MessageBoxButtons.OK, MessageBoxIcon.Information);
							return;
						}
						externalmemberresultargs.ExternalMember.ChangeDialInRequest(bDialIn);
						SetMadeChanges(true);

						// CheckCallnumbers runs after the re-add. Its failure is shown only as a
						// warning, and the edit stays in place.
						resultargs	= CheckCallnumbers();
						if (!resultargs.Successful)
						{
							Siemens.OptiClient.Forms.MessageBox.Show(this, GetResultArgsOutput(resultargs), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
		}

		private void datagridviewMembers_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Contact-list drops add every decoded contact, including those reached through
			// groups, by calling AddContactToMember once per contact.
			if (m_decoderDragDrop != null && m_decoderDragDrop.SourceType == Siemens.OptiClient.Base.Interoperation.SourceTypes.ContactList)
			{
				foreach (Contact contact in m_decoderDragDrop.ContactsAll)
				{
					AddContactToMember(contact);
				}
			}

			if (m_decoderDragDrop != null && m_decoderDragDrop.IsFlatText)
			{
				// Flat text goes into the combobox as the first communication address in qualified
				// form. Clearing SelectedIndex first leaves no list entry selected. The text is
				// then added through buttonMemberAdd_Click with null event args, the same path the
				// add button uses.
				comboboxMember.SelectedIndex = -1;
				comboboxMember.Text = m_decoderDragDrop.CommAddrs[0].QualifiedAddress;
				buttonMemberAdd_Click(sender, null);
			}
		}

		private void datagridviewMembers_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Reset first, so a drag that carries no string data leaves no decoder for DragDrop to
			// act on.
			m_decoderDragDrop	= null;
			if (e.Data.GetDataPresent(typeof(string)))
			{
				m_decoderDragDrop	= new Decoder((string)e.Data.GetData(typeof(string)));

				if (m_decoderDragDrop.IsFlatText)
				{
					e.Effect = DragDropEffects.Copy;
				}

				if (m_decoderDragDrop.SourceType == Siemens.OptiClient.Base.Interoperation.SourceTypes.ContactList)
				{
					// For contact lists, Copy is allowed as soon as one dragged contact matches no
					// existing contact member under ==. If every contact already matches, the
					// effect is None. For example, a group of three contacts who are all members
					// already cannot be dropped.
					if (m_decoderDragDrop.Contacts.Length > 0 || m_decoderDragDrop.Groups.Length > 0)
					{
						foreach (Contact contact in m_decoderDragDrop.ContactsAll)
						{
							// Becomes true when the contact is found among the existing members,
							// so false after the inner loop means the contact is new.
							bool bContactIsNotMember = false;

							foreach (ContactMember member in m_conference.ContactMembersManager.Items)
							{
								if (member.Contact == contact)
								{
									bContactIsNotMember = true;
									break;
								}
							}

							if (!bContactIsNotMember)
							{
								e.Effect = DragDropEffects.Copy;
								return;
							}
						}

						e.Effect = DragDropEffects.None;
					}
				}
			}
		}

		private void datagridviewMembers_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
				return;

			// The context menu is offered only while the conference is changeable and exactly one
			// row is selected.
			if (!m_conference.Changable || datagridviewMembers.SelectedRows.Count != 1)
				return;

			// Select under the mouse cursor
			int rowindex = datagridviewMembers.HitTest(e.Location.X, e.Location.Y).RowIndex;
			if (rowindex < 0)
				return;
			// A right-click on a row that is not selected clears every selection and selects that
			// row, so the menu applies to the row under the cursor.
			if (!datagridviewMembers.Rows[rowindex].Selected)
			{
				DeSelectAllMembers();
				datagridviewMembers.Rows[rowindex].Selected = true;
			}

			DataRowView dataRowView	= datagridviewMembers.Rows[rowindex].DataBoundItem as DataRowView;
			if (dataRowView == null)
				return;

			ContactMember contactmember = dataRowView.Row[c_sMembersTableColumnIdMember] as ContactMember;
			if (contactmember != null)
			{
				// The conference creator gets no menu.
				if (contactmember == m_conference.Creator)
					return;

				// A new menu is built on each click. Its items carry the member they act on, and
				// it is assigned to the grid's ContextMenu and shown at the click point.
				Siemens.OptiClient.Forms.ContextMenu contextmenu	= new Siemens.OptiClient.Forms.ContextMenu();
				contextmenu.MenuItems.Add(new ContactMemberMenuItem(contactmember, l_sMenuitemMemberDeleteText, new EventHandler(menuitemContactMemberDelete_Click)));
				datagridviewMembers.ContextMenu = contextmenu;
				datagridviewMembers.ContextMenu.Show(datagridviewMembers, e.Location);
				return;
			}

			ExternalMember externalmember = dataRowView.Row[c_sMembersTableColumnIdMember] as ExternalMember;
			if (externalmember != null)
			{
				Siemens.OptiClient.Forms.ContextMenu contextmenu	= new Siemens.OptiClient.Forms.ContextMenu();
				contextmenu.MenuItems.Add(new ExternalMemberMenuItem(externalmember, l_sMenuitemMemberChangeText, new EventHandler(menuitemExternalMemberChange_Click)));
				contextmenu.MenuItems.Add(new ExternalMemberMenuItem(externalmember, l_sMenuitemMemberDeleteText, new EventHandler(menuitemExternalMemberDelete_Click)));
				datagridviewMembers.ContextMenu = contextmenu;
				datagridviewMembers.ContextMenu.Show(datagridviewMembers, e.Location);
			}
		}

		private ResultArgs ChangeExternalMember(ExternalMember externalmember)
		{
			ResultArgs				resultargs;

			// The dialog opens prefilled with the member's current name, number and email, and it
			// receives the external members manager.
			ChangeExternalContactDialog	dialog	= new ChangeExternalContactDialog(
																			externalmember.Text,
																			externalmember.Tel,
																			externalmember.Email,
																			m_conference.ExternalMembersManager);

			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				// On OK, the member is changed to the three textbox values in a single request,
				// and any refusal is shown before it is returned.
				resultargs			= externalmember.ChangeToRequest(
																dialog.textboxName.Text,
																dialog.textboxNumber.Text,
																dialog.textboxEmail.Text);

				if (!resultargs.Successful)
				{
					Siemens.OptiClient.Forms.MessageBox.Show(this, GetResultArgsOutput(resultargs), MessageBoxButtons.OK, MessageBoxIcon.Information);
					return resultargs;
				}
				// A member left with no number and no dial-in is switched to dial-in, and the user
				// is told with l_sNotifyNoNumbers formatted with the member's name.
				if (string.IsNullOrEmpty(externalmember.Tel) && !externalmember.DialIn)
				{
					externalmember.ChangeDialInRequest(true);
					Siemens.OptiClient.Forms.MessageBox.Show(this, string.Format(l_sNotifyNoNumbers, externalmember.Text), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}


				return resultargs;
			}

			// A cancelled dialog yields an unsuccessful result so that callers treat it like a
			// failure.
			return new ResultArgs(false);
		}
 
		private void DeSelectAllMembers()
		{
			foreach (DataGridViewRow row in datagridviewMembers.Rows )
			{
				row.Selected = false;
			}
		}

		private void datagridviewMembers_CellClicked(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			// Clicked on the header?
			if (e.RowIndex < 0)
			{
				// Clicked in the header on the direction image?
				switch (datagridviewMembers.Columns[e.ColumnIndex].DataPropertyName)
				{
					case c_sMembersTableColumnIdDirection:
					{
						#region #5371
						// While m_bLeaderlessAndAllCallIn is set, the user must confirm the switch
						// with l_sMsgBoxChangeToCallOut. Cancel leaves everything unchanged, and
						// OK clears the flag so that later toggles do not ask again.
						if (m_bLeaderlessAndAllCallIn)
						{
							if (Siemens.OptiClient.Forms.MessageBox.Show(
								this,
								l_sMsgBoxChangeToCallOut,
								MessageBoxButtons.OKCancel,
								MessageBoxIcon.Asterisk) == DialogResult.Cancel)
							{
								return;
							}
							m_bLeaderlessAndAllCallIn	= false;
 						}
						#endregion

						// The header toggle flips one shared flag and applies it to every contact
						// and external row. If the flag goes from false to true, every member gets
						// a dial-in request and the tooltip becomes l_sTooltipSWITCH_CALLINOUT_OUT
						// for the next click.
						m_bToogleDirectionToDialIn	= !m_bToogleDirectionToDialIn;

						foreach (DataRow row in m_datatableMembers.Rows)
						{
							ContactMember contactmemberRow	= row[c_sMembersTableColumnIdMember] as ContactMember;
							if (contactmemberRow != null)
							{
								contactmemberRow.ChangeDialInRequest(m_bToogleDirectionToDialIn);
							}
							else
							{
								ExternalMember externalmemberRow	= row[c_sMembersTableColumnIdMember] as ExternalMember;
								if (externalmemberRow != null)
								{
									externalmemberRow.ChangeDialInRequest(m_bToogleDirectionToDialIn);
								}
							}
						}
						
						if (m_bToogleDirectionToDialIn)
							datagridviewimagecolumnMembersDirection.ToolTipText	= l_sTooltipSWITCH_CALLINOUT_OUT;
						else
							datagridviewimagecolumnMembersDirection.ToolTipText	= l_sTooltipSWITCH_CALLINOUT_IN;

						SetMadeChanges(true);

						// Repaints the direction column so that all changed direction images show.
						datagridviewMembers.InvalidateColumn(e.ColumnIndex);

						break;
					}
				}

				return;
			}

			if (e.RowIndex >= datagridviewMembers.Rows.Count)
				return;
			
			DataRowView dataRowView	= datagridviewMembers.Rows[e.RowIndex].DataBoundItem as DataRowView;
			if (dataRowView == null)
				return;

			ContactMember contactmember	= dataRowView.Row[c_sMembersTableColumnIdMember] as ContactMember;
			if (contactmember != null)
			{
				switch (datagridviewMembers.Columns[e.ColumnIndex].DataPropertyName)
				{
					// In a changeable conference, any contact member except the creator can be
					// deleted. Otherwise NOT_ALLOWED_TO_DELETE appears only when the member's
					// Delete command is both enabled and available, and in all other cases the
					// click does nothing.
					case "DeleteButton":
						if (m_conference.Changable)
						{
							if (contactmember == m_conference.Creator)
							{
								Siemens.OptiClient.Forms.MessageBox.Show(this, NOT_ALLOWED_TO_DELETE, MessageBoxButtons.OK, MessageBoxIcon.Information);
								return;
							}
							else
							{
								ResultArgs resultargsRemove	= m_conference.ContactMembersManager.RemoveContactMemberRequest(contactmember);
								if (resultargsRemove.Successful)
									SetMadeChanges(true);
								else
									Siemens.OptiClient.Forms.MessageBox.Show(this, GetResultArgsOutput(resultargsRemove), MessageBoxButtons.OK, MessageBoxIcon.Information);
								return;
							}
						}
						else
						{
							if (contactmember.CommandManager["Delete"].Enabled &&
								contactmember.CommandManager["Delete"].Available)
							{
								Siemens.OptiClient.Forms.MessageBox.Show(this, NOT_ALLOWED_TO_DELETE, MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
						}
						break;
					// A role click toggles moderator. The creator is never changed. A moderator is
					// demoted only while the moderated checkbox is off. A non-moderator is
					// promoted only when the contact's "SymUserId" custom field is non-empty. The
					// error messages are shown only in the unmoderated case.
					case c_sMembersTableColumnIdRoleText:
					{
						if (!m_conference.Changable)
						{
							TW("Try to change role: m_conference.Changable = false");
							Siemens.OptiClient.Forms.MessageBox.Show(this, NOT_ALLOWED_TO_CHANGE, MessageBoxButtons.OK, MessageBoxIcon.Information);
							return;
						}

						if (contactmember == m_conference.Creator)
						{
							if (!checkboxModerated.Checked)
								Siemens.OptiClient.Forms.MessageBox.Show(this, ERR_ROLE_CREATOR, MessageBoxButtons.OK, MessageBoxIcon.Information);
							return;
						}

						if (contactmember.Moderator)
						{
							if (checkboxModerated.Checked)
								return;

							SetMadeChanges(true);
							contactmember.ChangeModeratorRequest(false);
							return;
						}

						if (string.IsNullOrEmpty(contactmember.Contact.CustomFields["SymUserId"]))
						{
							if (!checkboxModerated.Checked)
								Siemens.OptiClient.Forms.MessageBox.Show(this, ERR_ROLE_EXT_MEM, MessageBoxButtons.OK, MessageBoxIcon.Information);
							return;
						}

						SetMadeChanges(true);
						contactmember.ChangeModeratorRequest(true);
						break;
					}
					case c_sMembersTableColumnIdSign:
					{
						// The sign column only reports when dial-in cannot be changed; it changes
						// nothing itself.
						if (!contactmember.DialInChangable)
						{
							TW("Try to change sign_in: contactmember2.DialInChangable = false");
							Siemens.OptiClient.Forms.MessageBox.Show(this, NOT_ALLOWED_TO_CHANGE, MessageBoxButtons.OK, MessageBoxIcon.Information);
							return;
						}
						break;
					}
					case c_sMembersTableColumnIdCallOutAddressImage:
					{
						// Without the general change permission, a call-out address can still be
						// edited in a conference that is both startable and ad hoc.
						if (!m_bChangeAllowed)
						{
							if (!m_conference.Startable || !m_conference.Adhoc)
							{
								TW("Try to change callout_address: m_bChangeAllowed = " + m_bChangeAllowed.ToString() + "; m_conference.Startable = " + m_conference.Startable.ToString() + "; m_conference.Adhoc = " + m_conference.Adhoc.ToString());
								Siemens.OptiClient.Forms.MessageBox.Show(this, NOT_ALLOWED_TO_CHANGE, MessageBoxButtons.OK, MessageBoxIcon.Information);
								return;
							}
						}

						// The address picker opens only when the cell shows one of the two
						// combobox images, compared by reference against m_imageCombobox and
						// m_imageComboboxAttention.
						if (dataRowView.Row[c_sMembersTableColumnIdCallOutAddressImage] == m_imageCombobox ||
							dataRowView.Row[c_sMembersTableColumnIdCallOutAddressImage] == m_imageComboboxAttention)
						{
							HandleContactCommAddrs((dataRowView.Row[c_sMembersTableColumnIdMember] as ContactMember).Contact,
													datagridviewMembers.Rows[e.RowIndex],
													datagridviewMembers.Columns[e.ColumnIndex]);
							SetMadeChanges(true);
						}
						return;		// #22460
					}
					case c_sMembersTableColumnIdDirection:
					{
						// A direction click toggles this one member's DialIn, after the same
						// all-call-in confirmation the header uses.
						if (!contactmember.DialInChangable || !m_bChangeAllowed)
						{
							TW("Try to change dial_in: contactmember2.DialInChangable = false");
							Siemens.OptiClient.Forms.MessageBox.Show(this, NOT_ALLOWED_TO_CHANGE, MessageBoxButtons.OK, MessageBoxIcon.Information);
							return;
						}

						#region #5371
						if (m_bLeaderlessAndAllCallIn)
						{
							if (Siemens.OptiClient.Forms.MessageBox.Show(
								this,
								l_sMsgBoxChangeToCallOut,
								MessageBoxButtons.OKCancel,
								MessageBoxIcon.Asterisk) == DialogResult.Cancel)
							{
								return;
							}
							m_bLeaderlessAndAllCallIn	= false;
						}
						#endregion

						ResultArgs resultargs = contactmember.ChangeDialInRequest(!contactmember.DialIn);
						if (resultargs.Successful)
							SetMadeChanges(true);
						else
							Siemens.OptiClient.Forms.MessageBox.Show(this, GetResultArgsOutput(resultargs), MessageBoxButtons.OK, MessageBoxIcon.Information);
						break;
					}
				}
				return;
			}
		
			// External members follow the same column switch but with no creator check. Their role
			// cannot be changed, so an unmoderated conference only shows ERR_ROLE_EXT_MEM.
			ExternalMember externalmember	= dataRowView.Row[c_sMembersTableColumnIdMember] as ExternalMember;
			if (externalmember != null)
			{
				switch (datagridviewMembers.Columns[e.ColumnIndex].DataPropertyName)
				{
					case "DeleteButton":
						if (m_conference.Changable)
						{
							ResultArgs resultargsRemove	= m_conference.ExternalMembersManager.RemoveExternalMemberRequest(externalmember);
							if (resultargsRemove.Successful)
								SetMadeChanges(true);
							else
								Siemens.OptiClient.Forms.MessageBox.Show(this, GetResultArgsOutput(resultargsRemove), MessageBoxButtons.OK, MessageBoxIcon.Information);
							return;
						}
						else
						{
							if (externalmember.CommandManager["Delete"].Enabled &&
								externalmember.CommandManager["Delete"].Available)
							{
								Siemens.OptiClient.Forms.MessageBox.Show(this, NOT_ALLOWED_TO_DELETE, MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
						}
						break;
					case c_sMembersTableColumnIdRoleText:
					{
						if (!checkboxModerated.Checked)
						{
							// external member messge
							Siemens.OptiClient.Forms.MessageBox.Show(this, ERR_ROLE_EXT_MEM, MessageBoxButtons.OK, MessageBoxIcon.Information);
							return;
						}
						break;
					}
					case c_sMembersTableColumnIdDirection:
					{
						// For external members, only m_bChangeAllowed guards the direction toggle,
						// since they have no DialInChangable check here.
						if (!m_bChangeAllowed)
						{
							TW("Try to change dial_in: m_bChangeAllowed = false");
							Siemens.OptiClient.Forms.MessageBox.Show(this, NOT_ALLOWED_TO_CHANGE, MessageBoxButtons.OK, MessageBoxIcon.Information);
							return;
						}

						#region #5371
						if (m_bLeaderlessAndAllCallIn)
						{
							if (Siemens.OptiClient.Forms.MessageBox.Show(
								this,
								l_sMsgBoxChangeToCallOut,
								MessageBoxButtons.OKCancel,
								MessageBoxIcon.Asterisk) == DialogResult.Cancel)
							{
								return;
							}
							m_bLeaderlessAndAllCallIn	= false;
						}
						#endregion

						ResultArgs resultargs = externalmember.ChangeDialInRequest(!externalmember.DialIn);
						if (resultargs.Successful)
							SetMadeChanges(true);
						else	
							Siemens.OptiClient.Forms.MessageBox.Show(this, GetResultArgsOutput(resultargs), MessageBoxButtons.OK, MessageBoxIcon.Information);
						break;
					}
				}
			}
		}

		private void datagridviewMembers_CellMouseLeave(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			// The tooltip may not exist yet. When it does and is active, leaving a cell turns it
			// off.
			if (datagridviewMembersToolTip == null)
				return;
			if (datagridviewMembersToolTip.Active)
				datagridviewMembersToolTip.Active = false;
		}
		#endregion
	}
}
