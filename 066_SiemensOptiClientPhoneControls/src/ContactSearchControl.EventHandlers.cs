/*
 * Handles the contact search control's UI and contact-manager events. Hover handlers swap button
 * images. Contact and group notifications keep the private-contact dictionaries, labels and counts
 * in step. Group/team actions (call, mail, chat, app sharing, edit, add to board) turn a group's
 * members or the selected contacts into participant lists or semicolon-joined address strings and
 * raise them through OnClickEvent. State shared between handlers includes
 * _dictDisplayUserContactEx and _dictMyContacts keyed by ExternalId, _listSelectedContacts, the
 * last-selected type and group id, and the single _makeCallMenu instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.ConferenceService;
using Siemens.OptiClient.DeviceService;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.PhoneControls.Properties;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.UserDeviceService;
using Siemens.Communication;
using Siemens.Diagnostics;
using Siemens.Platform;
using Siemens.Windows.Forms;
using UserControl = System.Windows.Forms.UserControl;

namespace Siemens.OptiClient.PhoneControls
{
	public partial class ContactSearchControl : UserControl
	{
		private void SearchClean_MouseEnter(object sender, EventArgs e)
		{
			this.pbSearchClean.Image = Properties.Resources.Button_Close_Hover;
		}

		private void SearchClean_MouseLeave(object sender, EventArgs e)
		{
			this.pbSearchClean.Image = Properties.Resources.Button_Close;
		}

		/// <summary>
		/// Refreshes the displayed entry for a private contact whose value changed, matching it by
		/// ExternalId in _dictDisplayUserContactEx. A contact with a null or empty ExternalId
		/// cannot be looked up, so it is skipped. A contact that is not currently displayed is only
		/// traced.
		/// </summary>
		private void DictPrivateContactsCommAddr_UserValueChanged(object sender, CommAddrEventArgs e)
		{
			bool hasExternalId = !string.IsNullOrEmpty(e.CommAddr.Contact.ExternalId);
			if (hasExternalId)
			{
				UserContactEx userContactEx = null;
				// The lock covers only the lookup; the ContactInfo assignment below runs after it
				// is released.
				lock (this._dictDisplayUserContactEx)
				{
					bool isDisplayed = this._dictDisplayUserContactEx.ContainsKey(e.CommAddr.Contact.ExternalId);
					if (isDisplayed)
					{
						userContactEx = this._dictDisplayUserContactEx[e.CommAddr.Contact.ExternalId];
					}
				}
				bool found = userContactEx != null;
				if (found)
				{
					Trace.WriteLine("ContactSearchControl, dictPrivateContactsCommAddr_UserValueChanged Update ExtenalId:" + e.CommAddr.Contact.ExternalId);
					// The entry gets a new Participant built from the changed contact; the old
					// ContactInfo object is not edited.
					userContactEx.ContactInfo = new Participant(e.CommAddr.Contact);
				}
				else
				{
					Trace.WriteLine("ContactSearchControl, dictPrivateContactsCommAddr_UserValueChanged ExtenalId:" + e.CommAddr.Contact.ExternalId + " is not found");
				}
			}
		}

		/// <summary>
		/// Refreshes a displayed entry when a contact's image changes. The sender must be a Contact
		/// with a non-empty ExternalId, otherwise nothing happens. Here the ContactInfo replacement
		/// happens inside the lock.
		/// </summary>
		private void DisplayedUserContactEx_ImageChanged(object sender, EventArgs e)
		{
			Siemens.OptiClient.Base.Contacts.Contact contact = sender as Siemens.OptiClient.Base.Contacts.Contact;
			bool hasExternalId = contact != null && !string.IsNullOrEmpty(contact.ExternalId);
			if (hasExternalId)
			{
				UserContactEx userContactEx = null;
				lock (this._dictDisplayUserContactEx)
				{
					bool isDisplayed = this._dictDisplayUserContactEx.ContainsKey(contact.ExternalId);
					if (isDisplayed)
					{
						// The null check after TryGetValue also covers a key that is present but
						// maps to a null value.
						this._dictDisplayUserContactEx.TryGetValue(contact.ExternalId, out userContactEx);
						bool found = userContactEx != null;
						if (found)
						{
							userContactEx.ContactInfo = new Participant(contact);
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds the new contact to the my-contacts dictionary and re-sorts it. While the "All"
		/// selection is active, it refreshes the shown count and raises the selection change so
		/// listeners can collapse or expand. Any exception goes to Failure.DoException, so the
		/// event raiser never sees it.
		/// </summary>
		private void ContactManager_ContactsAdded(object sender, ContactEventArgs e)
		{
			Trace.WriteLine("ContactSearchControl, ContactManager_ContactsAdded:" + e.Contact.DisplayName + ", ExternalId: " + e.Contact.ExternalId);
			try
			{
				this.AddDictMyContacts(e.Contact);
				// Sorting after the add places the new entry in order before any view reads the
				// dictionary.
				this.SortDictMyContacts();
				bool allSelected = this.m_eLastSelectedType == SelectionType.All;
				if (allSelected)
				{
					// The count is taken from the whole ContactManager list, not from
					// _dictMyContacts.
					this._currentContactListCount = ContactManager.Contacts.Items.Length;
					this.OnContactSelectionChanged(this.ShouldCollapseOrExpand());
				}
				// The private search result refresh is scheduled whatever the current selection
				// is.
				this.UpdatePrivateSearchResultTimer();
			}
			catch (Exception exception)
			{
				Failure.DoException(exception);
			}
		}

		/// <summary>
		/// Mirrors the add handler. The contact's ExternalId is removed under the dictionary lock,
		/// and an id that is not present is simply skipped. No re-sort is needed after a removal.
		/// </summary>
		private void ContactManager_ContactsRemoved(object sender, ContactEventArgs e)
		{
			Trace.WriteLine("ContactSearchControl, ContactManager_ContactsRemoved:" + e.Contact.DisplayName + ", ExternalId: " + e.Contact.ExternalId);
			try
			{
				lock (this._dictMyContacts)
				{
					bool isKnown = this._dictMyContacts.ContainsKey(e.Contact.ExternalId);
					if (isKnown)
					{
						this._dictMyContacts.Remove(e.Contact.ExternalId);
					}
				}
				bool allSelected = this.m_eLastSelectedType == SelectionType.All;
				if (allSelected)
				{
					this._currentContactListCount = ContactManager.Contacts.Items.Length;
					this.OnContactSelectionChanged(this.ShouldCollapseOrExpand());
				}
				this.UpdatePrivateSearchResultTimer();
			}
			catch (Exception exception)
			{
				Failure.DoException(exception);
			}
		}

		/// <summary>
		/// When the changed group is the selected one, the handler renames the selection labels and
		/// reloads the selected contacts. It sets the header to name plus member count, so a group
		/// "Sales" with 3 contacts shows "Sales (3)", and it rebuilds the group picture. Changes to
		/// any other group only schedule the group/team timer.
		/// </summary>
		private void ContactManager_GroupChanged(object sender, UCGroupEventArgs e)
		{
			Trace.WriteLine("ContactSearchControl, ContactManager_GroupChanged:" + e.UCGroup.DisplayName + ", ExternalId: " + e.UCGroup.GroupId);
			try
			{
				bool isSelectedGroup = e.UCGroup.GroupId == this.m_sLastSelectedGroupId;
				if (isSelectedGroup)
				{
					this.m_sCurrentContactSelection = e.UCGroup.DisplayName;
					this.ChangeLabelTextProperty(this.m_sCurrentContactSelection, this.lbGroupTeamSelection);
					this.ChangeLabelTextProperty(this.m_sCurrentContactSelection, this.lbSearchOrDial);
					this.SetDictPrivateSelectedContacts(e.UCGroup.Contacts);
					this.ChangeLabelTextProperty(e.UCGroup.DisplayName + " (" + e.UCGroup.Contacts.Length.ToString() + ")", this.lbGroupTeamName);
					this.OnContactSelectionChanged(this.ShouldCollapseOrExpand());
					this.UpdatePrivateSearchResultTimer();
					// Only members with a non-empty ExternalId go into the mosaic, so a group of 4
					// where one member has no id yields a 3-id list.
					List<string> list = new List<string>();
					foreach (Siemens.OptiClient.Base.Contacts.Contact contact in e.UCGroup.Contacts)
					{
						bool hasExternalId = !string.IsNullOrEmpty(contact.ExternalId);
						if (hasExternalId)
						{
							list.Add(contact.ExternalId);
						}
					}
					// The mosaic is built on the calling thread; only the PictureBox assignment is
					// marshalled, through Invoke, when the event arrives off the UI thread.
					Image mosaic = Utils.getInstance().MosaicImageByContactId(list, true);
					bool invokeRequired = base.InvokeRequired;
					if (invokeRequired)
					{
						MethodInvoker method = delegate()
						{
							this.pbTeamGroup.BackgroundImage = Utils.getInstance().OvalImage(mosaic);
						};
						base.Invoke(method);
					}
					else
					{
						this.pbTeamGroup.BackgroundImage = Utils.getInstance().OvalImage(mosaic);
					}
				}
				// Every group change, selected or not, starts the group/team update timer, and its
				// interval is then set to 500.
				this.m_updateGroupTeamTimer.Start();
				this.m_updateGroupTeamTimer.Interval = 500.0;
			}
			catch (Exception exception)
			{
				Failure.DoException(exception);
			}
		}

		/// <summary>
		/// If the removed group was selected, the selection falls back to all contacts. The
		/// selection is reset to _idAll, both labels show l_sMyContacs, and the contact views are
		/// rebuilt before the selection change is raised.
		/// </summary>
		private void ContactManager_GroupRemoved(object sender, UCGroupEventArgs e)
		{
			Trace.WriteLine("ContactSearchControl, ContactManager_GroupRemoved:" + e.UCGroup.DisplayName + ", ExternalId: " + e.UCGroup.GroupId);
			try
			{
				bool isSelectedGroup = e.UCGroup.GroupId == this.m_sLastSelectedGroupId;
				if (isSelectedGroup)
				{
					this.m_sCurrentContactSelection = _idAll;
					this.ChangeLabelTextProperty(l_sMyContacs, this.lbGroupTeamSelection);
					this.ChangeLabelTextProperty(l_sMyContacs, this.lbSearchOrDial);
					this.HandleContactsGroupsTeamsBasedOnSelection(false);
					this.OnContactSelectionChanged(this.ShouldCollapseOrExpand());
				}
				this.m_updateGroupTeamTimer.Start();
				this.m_updateGroupTeamTimer.Interval = 500.0;
			}
			catch (Exception exception)
			{
				Failure.DoException(exception);
			}
		}

		/// <summary>
		/// A new group only schedules the group/team update timer; no labels or lists change here.
		/// </summary>
		private void ContactManager_GroupAdded(object sender, UCGroupEventArgs e)
		{
			this.m_updateGroupTeamTimer.Start();
			this.m_updateGroupTeamTimer.Interval = 500.0;
		}

		/// <summary>
		/// Resizing does not lay out immediately; the reposition goes through the delayed path.
		/// </summary>
		private void ContactSearchControl_Resize(object sender, EventArgs e)
		{
			this.RepositionControlsDelay();
		}

		/// <summary>
		/// Each group button hover handler swaps its own image and then re-checks the panel
		/// highlight. Moving between child picture boxes fires enter and leave on the children,
		/// while the highlight depends on where the cursor is over pnGroupTeam.
		/// </summary>
		private void PbGroupTeamSelection_MouseEnter(object sender, EventArgs e)
		{
			this.pbGroupTeamSelection.BackgroundImage = Properties.Resources.Button_ExpandHover;
			this.GroupTeam_MouseEnterLeave(sender, e);
		}

		private void PbGroupTeamSelection_MouseLeave(object sender, EventArgs e)
		{
			this.pbGroupTeamSelection.BackgroundImage = Properties.Resources.Button_Expand;
			this.GroupTeam_MouseEnterLeave(sender, e);
		}

		private void PbGroupMakeCall_MouseEnter(object sender, EventArgs e)
		{
			this.pbGroupMakeCall.Image = Properties.Resources.makeCallHover;
			this.GroupTeam_MouseEnterLeave(sender, e);
		}

		private void PbGroupMakeCall_MouseLeave(object sender, EventArgs e)
		{
			this.pbGroupMakeCall.Image = Properties.Resources.makeCall;
			this.GroupTeam_MouseEnterLeave(sender, e);
		}

		private void PbGroupHamburger_MouseEnter(object sender, EventArgs e)
		{
			this.pbGroupHamburger.Image = Properties.Resources.HamburgerHover;
			this.GroupTeam_MouseEnterLeave(sender, e);
		}

		private void PbGroupHamburger_MouseLeave(object sender, EventArgs e)
		{
			this.pbGroupHamburger.Image = Properties.Resources.Hamburger;
			this.GroupTeam_MouseEnterLeave(sender, e);
		}

		private void PbGroupAddToBoard_MouseEnter(object sender, EventArgs e)
		{
			this.pbGroupAddToBoard.Image = Properties.Resources.add2BoardHover;
			this.GroupTeam_MouseEnterLeave(sender, e);
		}

		private void PbGroupAddToBoard_MouseLeave(object sender, EventArgs e)
		{
			this.pbGroupAddToBoard.Image = Properties.Resources.add2Board;
			this.GroupTeam_MouseEnterLeave(sender, e);
		}

		private void PbSearchMakeCall_MouseEnter(object sender, EventArgs e)
		{
			this.pbSearchMakeCall.BackgroundImage = Properties.Resources.makeCallSearch_hover;
		}

		private void PbSearchMakeCall_MouseLeave(object sender, EventArgs e)
		{
			this.pbSearchMakeCall.BackgroundImage = Properties.Resources.makeCallSearch;
		}

		private void PbSearchAddToBoard_MouseEnter(object sender, EventArgs e)
		{
			this.pbSearchAddToBoard.BackgroundImage = Properties.Resources.addToBoardSearch_hover;
		}

		private void PbSearchAddToBoard_MouseLeave(object sender, EventArgs e)
		{
			this.pbSearchAddToBoard.BackgroundImage = Properties.Resources.addToBoardSearch;
		}

		/// <summary>
		/// Shows the group action buttons and the Gainsboro highlight only when a Group or Team is
		/// selected, the control contains focus and the cursor is inside pnGroupTeam. Otherwise it
		/// hides them and restores the 230,230,230 background. With any other selection type
		/// nothing is changed. Calls from other threads re-invoke this method on the UI thread with
		/// the same arguments.
		/// </summary>
		private void GroupTeam_MouseEnterLeave(object sender, EventArgs e)
		{
			bool invokeRequired = base.InvokeRequired;
			if (invokeRequired)
			{
				base.Invoke(new EventHandler(this.GroupTeam_MouseEnterLeave), new object[]
				{
					sender,
					e
				});
			}
			else
			{
				SelectionType selectionType = this.m_selectedType;
				if (selectionType == SelectionType.Group || selectionType == SelectionType.Team)
				{
					// Control.MousePosition is in screen coordinates, so it is converted to the
					// panel's client coordinates before the rectangle test.
					bool mouseOverPanel = this.ContainsFocus && this.pnGroupTeam.ClientRectangle.Contains(this.pnGroupTeam.PointToClient(Control.MousePosition));
					if (mouseOverPanel)
					{
						this.ChangeControlBackColorProperty(Color.Gainsboro, this.pnGroupTeam);
						this.ChangeControlsVisibleProperty(true, false, new Control[]
						{
							this.pbGroupMakeCall,
							this.pbGroupHamburger,
							this.pbGroupAddToBoard
						});
					}
					else
					{
						this.ChangeControlBackColorProperty(Color.FromArgb(230, 230, 230), this.pnGroupTeam);
						this.ChangeControlsVisibleProperty(false, false, new Control[]
						{
							this.pbGroupMakeCall,
							this.pbGroupHamburger,
							this.pbGroupAddToBoard
						});
					}
				}
			}
		}

		/// <summary>
		/// Toggles the group/team selection popup on a left click, or on a non-mouse click where e
		/// is not MouseEventArgs. The popup is at most 250 wide, right-aligned to the panel with a
		/// 5 pixel inset, and placed just below it. Example: a panel at screen X 100 and width 400
		/// gives width 250 and X = 100 + 400 - 250 - 5 = 245.
		/// </summary>
		private void PbGroupTeamSelection_Click(object sender, EventArgs e)
		{
			MouseEventArgs mouseEventArgs = e as MouseEventArgs;
			bool isLeftClick = mouseEventArgs == null || mouseEventArgs.Button == MouseButtons.Left;
			if (isLeftClick)
			{
				bool visible = this._groupTeamSelection.Visible;
				if (visible)
				{
					this._groupTeamSelection.Close();
				}
				else
				{
					int width = this.pnGroupTeamSelection.Width;
					bool tooWide = width > 250;
					if (tooWide)
					{
						width = 250;
					}
					this._groupTeamSelection.SetInitialLocationAndWidth(new Point(this.PointToScreen(this.pnGroupTeamSelection.Location).X + this.pnGroupTeamSelection.Width - width - 5, this.PointToScreen(this.pnGroupTeamSelection.Location).Y + this.pnGroupTeamSelection.Height), width);
					this._groupTeamSelection.TopMost = true;
					this._groupTeamSelection.Show();
				}
			}
		}

		/// <summary>
		/// Starts a call to every member of a group or team picked in the selection tab, looked up
		/// by id in UCGroups or UCTeams. Other selection types are only traced.
		/// </summary>
		private void GroupTeamTabSelectionMakeCall(object sender, EventArgs e)
		{
			GroupTeamTabEventArgs groupTeamTabEventArgs = (GroupTeamTabEventArgs)e;
			bool isGroupOrTeam = groupTeamTabEventArgs.type == SelectionType.Group || groupTeamTabEventArgs.type == SelectionType.Team;
			if (isGroupOrTeam)
			{
				Trace.WriteLine("ContactSearchControl, GroupTeamTabSelectionMakeCall - id:" + groupTeamTabEventArgs.id);
				Siemens.OptiClient.Base.Contacts.UCGroup uCGroup = null;
				bool isGroupType = groupTeamTabEventArgs.type == SelectionType.Group;
				if (isGroupType)
				{
					uCGroup = ContactManager.UCGroups.GetGroup(groupTeamTabEventArgs.id);
				}
				else
				{
					uCGroup = ContactManager.UCTeams.GetGroup(groupTeamTabEventArgs.id);
				}
				bool needsConferenceCreate = false;
				List<ConferenceSettingsParticipant> list = new List<ConferenceSettingsParticipant>();
				foreach (Siemens.OptiClient.Base.Contacts.Contact contact in uCGroup.Contacts)
				{
					Participant participant = new Participant(contact);
					// A single member whose Dial is not a phone number switches the whole group to
					// conference creation. For example, with three members of whom one has no
					// dialable number, all three go to phoneConferenceCreate.
					bool notPhoneNumber = !Utils.getInstance().IsPhoneNumber(participant.Dial);
					if (notPhoneNumber)
					{
						needsConferenceCreate = true;
					}
					list.Add(new ConferenceSettingsParticipant(participant));
				}
				// An empty group also takes the create path, because there is nobody to dial.
				bool isEmpty = list.Count == 0;
				if (isEmpty)
				{
					needsConferenceCreate = true;
				}
				if (needsConferenceCreate)
				{
					this.OnClickEvent(new SearchEventArgs(SearchAction.phoneConferenceCreate, list.ToArray()));
				}
				else
				{
					// A PreferredWayOutgoingCall value of 2 asks for the make-call menu. The menu
					// point is the event's point offset by this control's screen origin.
					bool showMakeCallMenu = this.userProfiles.PreferredWayOutgoingCall == 2;
					if (showMakeCallMenu)
					{
						Trace.WriteLine("ContactSearchControl, GroupTeamTabSelectionMakeCall");
						this.OnClickEvent(new SearchEventArgs(SearchAction.phoneConference, list.ToArray(), new Point(this.PointToScreen(Point.Empty).X + groupTeamTabEventArgs.point.X, this.PointToScreen(Point.Empty).Y + groupTeamTabEventArgs.point.Y), MenuType.MakeCall));
					}
					else
					{
						this.OnClickEvent(new SearchEventArgs(SearchAction.phoneConference, list.ToArray()));
					}
				}
			}
			else
			{
				Trace.WriteLine("ContactSearchControl, GroupTeamTabSelectionMakeCall - Ignored");
			}
		}

		/// <summary>
		/// Runs a hamburger-menu action for a group or team picked in the selection tab. It builds
		/// the member participant list, a mail list and a chat list. The mail list uses each
		/// member's Mail, or their Chat when Mail is empty. For example, A with Mail m1, B with
		/// only Chat c2 and C with neither give mail "m1;c2" and chat "c2".
		/// </summary>
		private void GroupTeamTabSelectionHamburger(object sender, EventArgs e)
		{
			GroupTeamTabEventArgs groupTeamTabEventArgs = (GroupTeamTabEventArgs)e;
			bool isGroupOrTeam = groupTeamTabEventArgs.type == SelectionType.Group || groupTeamTabEventArgs.type == SelectionType.Team;
			if (isGroupOrTeam)
			{
				Trace.WriteLine("ContactSearchControl, GroupTeamTabSelectionHamburger - id:" + groupTeamTabEventArgs.id);
				Siemens.OptiClient.Base.Contacts.UCGroup uCGroup = null;
				int mailCount = 0;
				int chatCount = 0;
				string mailAddresses = string.Empty;
				string chatAddresses = string.Empty;
				bool isGroupType = groupTeamTabEventArgs.type == SelectionType.Group;
				if (isGroupType)
				{
					uCGroup = ContactManager.UCGroups.GetGroup(groupTeamTabEventArgs.id);
				}
				else
				{
					uCGroup = ContactManager.UCTeams.GetGroup(groupTeamTabEventArgs.id);
				}
				List<ConferenceSettingsParticipant> list = new List<ConferenceSettingsParticipant>();
				foreach (Siemens.OptiClient.Base.Contacts.Contact contact in uCGroup.Contacts)
				{
					Participant participant = new Participant(contact);
					list.Add(new ConferenceSettingsParticipant(participant));
					bool noMail = string.IsNullOrEmpty(participant.Mail);
					if (noMail)
					{
						bool noChat = string.IsNullOrEmpty(participant.Chat);
						if (noChat)
						{
							Trace.WriteLine("ContactSearchControl, User: " + participant.DisplayName + " has no email");
						}
						else
						{
							Trace.WriteLine("ContactSearchControl, User: " + participant.DisplayName + " using chat as mail address");
							// The separator is added only after the first appended entry. Members
							// skipped for having no address leave no empty slots such as ";;".
							if (mailCount != 0)
							{
								mailAddresses += ";";
							}
							mailAddresses += participant.Chat;
							mailCount++;
						}
					}
					else
					{
						if (mailCount != 0)
						{
							mailAddresses += ";";
						}
						mailAddresses += participant.Mail;
						mailCount++;
					}
					bool hasNoChat = string.IsNullOrEmpty(participant.Chat);
					if (hasNoChat)
					{
						Trace.WriteLine("ContactSearchControl, User: " + participant.DisplayName + " has no chat");
					}
					else
					{
						if (chatCount != 0)
						{
							chatAddresses += ";";
						}
						chatAddresses += participant.Chat;
						chatCount++;
					}
				}
				// Dispatches on the action carried by the tab event. Edit actions open the
				// extended view with the group or team id appended after "&", and any action not
				// listed does nothing.
				if (groupTeamTabEventArgs.action == SearchAction.phoneConferenceCreate)
				{
					this.OnClickEvent(new SearchEventArgs(groupTeamTabEventArgs.action, list.ToArray()));
				}
				else if (groupTeamTabEventArgs.action == SearchAction.mailGroup)
				{
					this.OnClickEvent(new SearchEventArgs(groupTeamTabEventArgs.action, mailAddresses));
				}
				else if (groupTeamTabEventArgs.action == SearchAction.chatGroup)
				{
					// When link chat is allowed, a group chat is raised with the mail list, which
					// already falls back to chat addresses, and without the participant array.
					bool linkChatAllowed = Utils.getInstance().isLinkChatAllowed();
					if (linkChatAllowed)
					{
						this.OnClickEvent(new SearchEventArgs(groupTeamTabEventArgs.action, mailAddresses));
					}
					else
					{
						this.OnClickEvent(new SearchEventArgs(groupTeamTabEventArgs.action, chatAddresses, list.ToArray()));
					}
				}
				else if (groupTeamTabEventArgs.action == SearchAction.appSharingGroup)
				{
					this.OnClickEvent(new SearchEventArgs(groupTeamTabEventArgs.action, chatAddresses, list.ToArray()));
				}
				else if (groupTeamTabEventArgs.action == SearchAction.editGroup)
				{
					this.OpenExtendedView("contactsCreateGroup&" + groupTeamTabEventArgs.id);
				}
				else if (groupTeamTabEventArgs.action == SearchAction.editTeam)
				{
					this.OpenExtendedView("contactsCreateTeam&" + groupTeamTabEventArgs.id);
				}
			}
			else
			{
				Trace.WriteLine("ContactSearchControl, GroupTeamTabSelectionHamburger - Ignored");
			}
		}

		/// <summary>
		/// Resolves IViewManager from the plugin service manager and asks it to create the named
		/// view. If no view manager is registered, only the two trace lines are written.
		/// </summary>
		private void OpenExtendedView(string view)
		{
			IViewManager viewManager = Siemens.Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(IViewManager)) as IViewManager;
			Trace.WriteLine("ContactSearchControl, OpenExtendedView - AppStarting: " + view);
			bool hasViewManager = viewManager != null;
			if (hasViewManager)
			{
				viewManager.CreateExternalCallControl(view);
			}
			Trace.WriteLine("ContactSearchControl, OpenExtendedView - Finish: " + view);
		}

		/// <summary>
		/// Adds every member of the picked group or team to contactBoard as a Participant, then
		/// makes the board visible.
		/// </summary>
		private void GroupTeamTabSelectionAdd2Board(object sender, EventArgs e)
		{
			GroupTeamTabEventArgs groupTeamTabEventArgs = (GroupTeamTabEventArgs)e;
			bool isGroupOrTeam = groupTeamTabEventArgs.type == SelectionType.Group || groupTeamTabEventArgs.type == SelectionType.Team;
			if (isGroupOrTeam)
			{
				Trace.WriteLine("ContactSearchControl, GroupTeamTabSelectionAdd2Board - id:" + groupTeamTabEventArgs.id);
				Siemens.OptiClient.Base.Contacts.UCGroup uCGroup = null;
				bool isGroupType = groupTeamTabEventArgs.type == SelectionType.Group;
				if (isGroupType)
				{
					uCGroup = ContactManager.UCGroups.GetGroup(groupTeamTabEventArgs.id);
				}
				else
				{
					uCGroup = ContactManager.UCTeams.GetGroup(groupTeamTabEventArgs.id);
				}
				foreach (Siemens.OptiClient.Base.Contacts.Contact contact in uCGroup.Contacts)
				{
					Participant participant = new Participant(contact);
					this.contactBoard.add(participant);
				}
				this.ChangeControlsVisibleProperty(true, true, new Control[]
				{
					this.contactBoard
				});
			}
			else
			{
				Trace.WriteLine("ContactSearchControl, GroupTeamTabSelectionMakeCall - Ignored");
			}
		}

		/// <summary>
		/// Calls the contacts currently selected in the group panel. Their ids in
		/// _listSelectedContacts are resolved through _dictMyContacts, and ids with no participant
		/// there are skipped. Any non-dialable participant switches the call to
		/// phoneConferenceCreate; otherwise the preferred outgoing way decides between the
		/// make-call menu and a direct conference.
		/// </summary>
		private void PbGroupMakeCall_Click(object sender, EventArgs e)
		{
			MouseEventArgs mouseEventArgs = e as MouseEventArgs;
			bool isLeftClick = mouseEventArgs == null || mouseEventArgs.Button == MouseButtons.Left;
			if (isLeftClick)
			{
				Trace.WriteLine("ContactSearchControl, PbGroupMakeCall_Click");
				bool needsConferenceCreate = false;
				List<ConferenceSettingsParticipant> list = new List<ConferenceSettingsParticipant>();
				// The selection list stays locked while it is enumerated and resolved into
				// participants.
				lock (this._listSelectedContacts)
				{
					foreach (string current in this._listSelectedContacts)
					{
						Participant participant = null;
						this._dictMyContacts.TryGetValue(current, out participant);
						bool found = participant != null;
						if (found)
						{
							bool notPhoneNumber = !Utils.getInstance().IsPhoneNumber(participant.Dial);
							if (notPhoneNumber)
							{
								needsConferenceCreate = true;
							}
							list.Add(new ConferenceSettingsParticipant(participant));
						}
					}
				}
				if (needsConferenceCreate)
				{
					this.OnClickEvent(new SearchEventArgs(SearchAction.phoneConferenceCreate, list.ToArray()));
				}
				else
				{
					bool showMakeCallMenu = this.userProfiles.PreferredWayOutgoingCall == 2;
					if (showMakeCallMenu)
					{
						Trace.WriteLine("ContactSearchControl, PbGroupMakeCall_Click");
						// The make-call menu is anchored at pbGroupMakeCallSmall's location,
						// offset by this control's screen origin.
						this.OnClickEvent(new SearchEventArgs(SearchAction.phoneConference, list.ToArray(), new Point(this.PointToScreen(Point.Empty).X + this.pbGroupMakeCallSmall.Location.X, this.PointToScreen(Point.Empty).Y + this.pbGroupMakeCallSmall.Location.Y), MenuType.MakeCall));
					}
					else
					{
						this.OnClickEvent(new SearchEventArgs(SearchAction.phoneConference, list.ToArray()));
					}
				}
			}
		}

		/// <summary>
		/// Opens the group hamburger menu modally for m_selectedGroupId and passes isGroup() as the
		/// third flag. The menu sits right of pbGroupMakeCallSmall and 5 pixels below the panel
		/// top, after fixFormLocation adjusts it. Its choices come back through
		/// HamburgerMenu_HamburgerMenuGroupEvent, which is subscribed before ShowDialog blocks.
		/// </summary>
		private void hamburgerSmaller_Click(object sender, EventArgs e)
		{
			MouseEventArgs mouseEventArgs = e as MouseEventArgs;
			bool isLeftClick = mouseEventArgs == null || mouseEventArgs.Button == MouseButtons.Left;
			if (isLeftClick)
			{
				Trace.WriteLine("ContactSearchControl, PbGroupHamburger_Click");
				HamburgerMenuGroup hamburgerMenuGroup = new HamburgerMenuGroup(this.m_selectedGroupId, true, this.isGroup());
				hamburgerMenuGroup.Location = new Point(this.pnGroupTeamSelection.PointToScreen(Point.Empty).X + this.pbGroupMakeCallSmall.Right, this.pnGroupTeamSelection.PointToScreen(Point.Empty).Y + 5);
				Utils.getInstance().fixFormLocation(hamburgerMenuGroup, true);
				hamburgerMenuGroup.HamburgerMenuGroupEvent += this.HamburgerMenu_HamburgerMenuGroupEvent;
				hamburgerMenuGroup.ShowDialog();
			}
		}

		/// <summary>
		/// Returns true only for SelectionType.Group; Team and every other type give false.
		/// </summary>
		internal bool isGroup()
		{
			bool result;
			if (this.m_selectedType == SelectionType.Group)
			{
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		private void hamburgerSmall_MouseHover(object sender, EventArgs e)
		{
			this.hamburgerSmall.BackgroundImage = Properties.Resources.HamburgerHover;
		}

		private void hamburgerSmall_MouseLeave(object sender, EventArgs e)
		{
			this.hamburgerSmall.BackgroundImage = Properties.Resources.Hamburger;
		}

		/// <summary>
		/// Opens the same menu modally with an empty id and flags false and true. It is anchored
		/// beside pbGroupMakeCall inside pnGroupTeam.
		/// </summary>
		private void PbGroupHamburger_Click(object sender, EventArgs e)
		{
			MouseEventArgs mouseEventArgs = e as MouseEventArgs;
			bool isLeftClick = mouseEventArgs == null || mouseEventArgs.Button == MouseButtons.Left;
			if (isLeftClick)
			{
				Trace.WriteLine("ContactSearchControl, PbGroupHamburger_Click");
				HamburgerMenuGroup hamburgerMenuGroup = new HamburgerMenuGroup("", false, true);
				hamburgerMenuGroup.Location = new Point(this.pnGroupTeam.PointToScreen(Point.Empty).X + this.pbGroupMakeCall.Right, this.pnGroupTeam.PointToScreen(Point.Empty).Y + 5);
				Utils.getInstance().fixFormLocation(hamburgerMenuGroup, true);
				hamburgerMenuGroup.HamburgerMenuGroupEvent += this.HamburgerMenu_HamburgerMenuGroupEvent;
				hamburgerMenuGroup.ShowDialog();
			}
		}

		/// <summary>
		/// Handles a hamburger-menu choice for the selected contacts, not for a group's members. It
		/// builds the participant list and the semicolon-joined mail and chat lists the same way as
		/// the tab version, with Chat standing in for a missing Mail. Edit actions use the
		/// GroupTeamId carried by the event.
		/// </summary>
		private void HamburgerMenu_HamburgerMenuGroupEvent(SearchEventArgs e)
		{
			Trace.WriteLine("ContactSearchControl, hamburgermenu_HamburgerMenuGroupEvent");
			int mailCount = 0;
			int chatCount = 0;
			string mailAddresses = string.Empty;
			string chatAddresses = string.Empty;
			List<ConferenceSettingsParticipant> list = new List<ConferenceSettingsParticipant>();
			lock (this._listSelectedContacts)
			{
				foreach (string current in this._listSelectedContacts)
				{
					Participant participant = null;
					this._dictMyContacts.TryGetValue(current, out participant);
					bool found = participant != null;
					if (found)
					{
						list.Add(new ConferenceSettingsParticipant(participant));
						bool noMail = string.IsNullOrEmpty(participant.Mail);
						if (noMail)
						{
							bool noChat = string.IsNullOrEmpty(participant.Chat);
							if (noChat)
							{
								Trace.WriteLine("ContactSearchControl, User: " + participant.DisplayName + " has no email");
							}
							else
							{
								Trace.WriteLine("ContactSearchControl, User: " + participant.DisplayName + " using chat as mail address");
								if (mailCount != 0)
								{
									mailAddresses += ";";
								}
								mailAddresses += participant.Chat;
								mailCount++;
							}
						}
						else
						{
							if (mailCount != 0)
							{
								mailAddresses += ";";
							}
							mailAddresses += participant.Mail;
							mailCount++;
						}
						bool hasNoChat = string.IsNullOrEmpty(participant.Chat);
						if (hasNoChat)
						{
							Trace.WriteLine("ContactSearchControl, User: " + participant.DisplayName + " has no chat");
						}
						else
						{
							if (chatCount != 0)
							{
								chatAddresses += ";";
							}
							chatAddresses += participant.Chat;
							chatCount++;
						}
					}
				}
			}
			// The chosen action decides which list is sent. phoneConferenceCreate gets
			// participants and mailGroup gets the mail string. chatGroup depends on whether link
			// chat is allowed, and appSharingGroup gets chat addresses plus participants.
			if (e.Action == SearchAction.phoneConferenceCreate)
			{
				this.OnClickEvent(new SearchEventArgs(e.Action, list.ToArray()));
			}
			else if (e.Action == SearchAction.mailGroup)
			{
				this.OnClickEvent(new SearchEventArgs(e.Action, mailAddresses));
			}
			else if (e.Action == SearchAction.chatGroup)
			{
				bool linkChatAllowed = Utils.getInstance().isLinkChatAllowed();
				if (linkChatAllowed)
				{
					this.OnClickEvent(new SearchEventArgs(e.Action, mailAddresses));
				}
				else
				{
					this.OnClickEvent(new SearchEventArgs(e.Action, chatAddresses, list.ToArray()));
				}
			}
			else if (e.Action == SearchAction.appSharingGroup)
			{
				this.OnClickEvent(new SearchEventArgs(e.Action, chatAddresses, list.ToArray()));
			}
			else if (e.Action == SearchAction.editGroup)
			{
				this.OpenExtendedView("contactsCreateGroup&" + e.GroupTeamId);
			}
			else if (e.Action == SearchAction.editTeam)
			{
				this.OpenExtendedView("contactsCreateTeam&" + e.GroupTeamId);
			}
		}

		/// <summary>
		/// Adds each selected contact that resolves in _dictMyContacts to the board, skipping ids
		/// with no participant, then shows the board.
		/// </summary>
		private void PbGroupAddToBoard_Click(object sender, EventArgs e)
		{
			MouseEventArgs mouseEventArgs = e as MouseEventArgs;
			bool isLeftClick = mouseEventArgs == null || mouseEventArgs.Button == MouseButtons.Left;
			if (isLeftClick)
			{
				Trace.WriteLine("ContactSearchControl, GroupAddToBoard_Click");
				foreach (string current in this._listSelectedContacts)
				{
					Participant participant = null;
					this._dictMyContacts.TryGetValue(current, out participant);
					bool found = participant != null;
					if (found)
					{
						this.contactBoard.add(participant);
					}
				}
				this.ChangeControlsVisibleProperty(true, true, new Control[]
				{
					this.contactBoard
				});
			}
		}

		/// <summary>
		/// When the search box is not focused, the handler simulates a left click at the control's
		/// Location plus the text box's location. It then clears any text and gives the box focus.
		/// </summary>
		private void SearchLabel_Click(object sender, EventArgs e)
		{
			bool notFocused = !this.tbSearchText.Focused;
			if (notFocused)
			{
				Trace.WriteLine("ContactSearchControl, SearchLabel_Click - Set Focus on SearchText field");
				LeftMouseClick(base.Location.X + this.tbSearchText.Location.X, base.Location.Y + this.tbSearchText.Location.Y);
				this.tbSearchText.Text = "";
				this.tbSearchText.Focus();
			}
		}

		/// <summary>
		/// Dials what is typed in the search box after trimming, so empty or whitespace-only text
		/// does nothing. A preferred way of 2 opens the make-call menu at the button without
		/// participants. Otherwise a dial is raised through OnKeyEnterEvent and the search result
		/// is cleared.
		/// </summary>
		private void PbSearchMakeCall_Click(object sender, EventArgs e)
		{
			MouseEventArgs mouseEventArgs = e as MouseEventArgs;
			bool isLeftClick = mouseEventArgs == null || mouseEventArgs.Button == MouseButtons.Left;
			if (isLeftClick)
			{
				Trace.WriteLine("ContactSearchControl, PbSearchMakeCall_Click: " + this.tbSearchText.Text);
				string text = this.tbSearchText.Text.Trim();
				bool hasText = !string.IsNullOrEmpty(text);
				if (hasText)
				{
					bool showMakeCallMenu = this.userProfiles.PreferredWayOutgoingCall == 2;
					if (showMakeCallMenu)
					{
						Trace.WriteLine("ContactSearchControl, PbSearchMakeCall_Click - text:  " + text);
						this.OpenMakeCallMenu(text, new Point(this.PointToScreen(Point.Empty).X + this.pbSearchMakeCall.Location.X, this.PointToScreen(Point.Empty).Y + this.pbSearchMakeCall.Location.Y), null);
					}
					else
					{
						this.OnKeyEnterEvent(new SearchEventArgs(SearchAction.dial, text));
						this.SearchCleanResult();
					}
				}
			}
		}

		/// <summary>
		/// Opens the make-call menu for the preferred outgoing device. Without a UserDeviceService
		/// or a preferred DeviceInfo, no menu opens. An open menu is closed and replaced, so only
		/// one instance is held in _makeCallMenu. The participant constructor is used only when the
		/// array is non-null.
		/// </summary>
		private void OpenMakeCallMenu(string text, Point point, ConferenceSettingsParticipant[] conferenceSettingsParticipant)
		{
			Siemens.OptiClient.UserDeviceService.DeviceInfo deviceInfo = null;
			bool hasDeviceService = this.UserDeviceService != null;
			if (hasDeviceService)
			{
				deviceInfo = this.UserDeviceService.GetPreferredDeviceForOutgoingCall() as Siemens.OptiClient.UserDeviceService.DeviceInfo;
				bool hasDevice = deviceInfo != null;
				if (hasDevice)
				{
					bool menuOpen = this._makeCallMenu != null;
					if (menuOpen)
					{
						this._makeCallMenu.Close();
						this._makeCallMenu = null;
					}
					bool hasParticipants = conferenceSettingsParticipant != null;
					if (hasParticipants)
					{
						this._makeCallMenu = new MakeCallMenu(deviceInfo, text, conferenceSettingsParticipant);
					}
					else
					{
						this._makeCallMenu = new MakeCallMenu(deviceInfo, text);
					}
					this._makeCallMenu.Location = new Point(point.X, point.Y);
					Utils.getInstance().fixFormLocation(this._makeCallMenu, true);
					// Handlers are attached before Show so no click, leave or closing event from
					// the new menu is missed.
					this._makeCallMenu.ClickToMakeCallEvent += this.OnClickToMakeCallEvent;
					this._makeCallMenu.MouseLeaveButtonEvent += this.MakeCallMenu_MouseLeaveButtonEvent;
					this._makeCallMenu.FormClosing += this._makeCallMenu_FormClosing;
					this._makeCallMenu.Show();
					// The opened notification is raised only if the menu is actually visible after
					// Show.
					bool visible = this._makeCallMenu.Visible;
					if (visible)
					{
						Trace.WriteLine("ContactSearchControl, OnMakeCallMenuOpened");
						this.OnMakeCallMenuOpened(new EventArgs());
					}
				}
			}
		}

		/// <summary>
		/// Passes the menu's FormClosing args through to OnMakeCallMenuClosed, so listeners are
		/// told before the menu finishes closing.
		/// </summary>
		private void _makeCallMenu_FormClosing(object sender, FormClosingEventArgs e)
		{
			Trace.WriteLine("ContactSearchControl, _makeCallMenu_FormClosing");
			this.OnMakeCallMenuClosed(e);
		}

		/// <summary>
		/// Closes the make-call menus when the cursor leaves a menu button. If both the main menu
		/// and its submenu are live and the cursor is outside both, the submenu is closed first and
		/// then the main menu. Otherwise the main menu closes only when the cursor is outside it
		/// and there is no live submenu. A cursor still inside the submenu therefore keeps both
		/// open.
		/// </summary>
		private void MakeCallMenu_MouseLeaveButtonEvent(object sender, EventArgs e)
		{
			Trace.WriteLine("ContactSearchControl, MakeCallMenu_MouseLeaveButtonEvent");
			bool closeBoth = this._makeCallMenu != null && !this._makeCallMenu.IsDisposed && !this._makeCallMenu.RectangleToScreen(this._makeCallMenu.DisplayRectangle).Contains(Cursor.Position) && this._makeCallSubMenu != null && !this._makeCallSubMenu.IsDisposed && !this._makeCallSubMenu.RectangleToScreen(this._makeCallSubMenu.DisplayRectangle).Contains(Cursor.Position);
			if (closeBoth)
			{
				this._makeCallSubMenu.Close();
				this._makeCallMenu.Close();
			}
			// After the first branch closes the shown menu, it reads as disposed here, so the
			// close is not repeated.
			bool closeMenu = this._makeCallMenu != null && !this._makeCallMenu.IsDisposed && (!this._makeCallMenu.RectangleToScreen(this._makeCallMenu.DisplayRectangle).Contains(Cursor.Position) && (this._makeCallSubMenu == null || (this._makeCallSubMenu != null && this._makeCallSubMenu.IsDisposed)));
			if (closeMenu)
			{
				this._makeCallMenu.Close();
			}
		}
	}
}
