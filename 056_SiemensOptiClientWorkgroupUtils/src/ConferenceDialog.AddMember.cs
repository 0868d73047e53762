/*
 * Runs the member-entry part of the conference dialog. Typing in the add-member box starts a smart
 * search whose results pop up under the box. Picking a contact adds it as a member, and the
 * directory entry passes the typed text on to the member search. A context menu built from a
 * member's communication addresses sets the call-out address of the grid row being edited, after
 * which call numbers are rechecked. The box swaps a grey placeholder in and out on focus changes
 * and switches the dialog's accept button, while the remaining handlers only mark the dialog as
 * changed.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Collections.Generic;
using Siemens.Diagnostics;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.ConferenceService;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.TellMeWhenService;
using Siemens.Runtime;
using Siemens.Windows.Forms;
using Uri = Siemens.Runtime.Uri;
using MenuItem = Siemens.OptiClient.Forms.MenuItem;
using MessageBox = Siemens.OptiClient.Forms.MessageBox;

namespace Siemens.OptiClient.WorkgroupUtils
{
	public partial class ConferenceDialog : Dialog
	{
		private void OnPoupMenu(List<CommAddr> listCommAddrs, Point location)
		{
			// Each old item is unhooked from menuItemCommAddr_Click before removal, so the menu
			// can be rebuilt on every popup without leaving handlers wired to discarded items.
			while (contextMenuCommAddr.MenuItems.Count > 0)
			{
				contextMenuCommAddr.MenuItems[0].Click -= menuItemCommAddr_Click;
				contextMenuCommAddr.MenuItems.RemoveAt(0);
			}
			foreach (CommAddr listCommAddr in listCommAddrs)
			{
				string text = "";
				// The international value wins and the user value is the fallback; an address with
				// neither is skipped. Example: Descr "Office" with international value "+1 555
				// 0100" gives "Office: +1 555 0100".
				if (string.IsNullOrEmpty(listCommAddr.InternationalValue))
				{
					if (string.IsNullOrEmpty(listCommAddr.UserValue))
					{
						continue;
					}
					text = string.Format("{0}: {1}", listCommAddr.Descr, listCommAddr.UserValue);
				}
				else
				{
					text = string.Format("{0}: {1}", listCommAddr.Descr, listCommAddr.InternationalValue);
				}
				MenuItem menuItem = new MenuItem(text);
				menuItem.Text = text;
				// The click handler reads the address back from Tag.
				menuItem.Tag = listCommAddr;
				menuItem.Click += menuItemCommAddr_Click;
				contextMenuCommAddr.MenuItems.Add(menuItem);
			}
			contextMenuCommAddr.Show(this, location);
		}

		private void comboboxWebConferenceProvider_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetMadeChanges(true);
			if (comboboxWebConferenceProvider.SelectedIndex >= 0)
			{
				pictureboxAttention.Visible = false;
			}
			// Only ad hoc conferences change m_bVoiceOnly: choosing the WEB_CONF_NONE entry sets
			// it, and any other entry clears it.
			if (m_conference.Adhoc && comboboxWebConferenceProvider.SelectedItem != null)
			{
				m_bVoiceOnly = comboboxWebConferenceProvider.SelectedItem.ToString() == WEB_CONF_NONE;
			}
		}

		private void menuItemCommAddr_Click(object sender, EventArgs e)
		{
			if (!(sender is MenuItem menuItem))
			{
				return;
			}
			// m_iEditingRow must still point at the row the menu was opened for. The full "Descr:
			// value" label becomes the call-out text.
			DataRowView dataRowView = datagridviewMembers.Rows[m_iEditingRow].DataBoundItem as DataRowView;
			dataRowView[c_sMembersTableColumnIdCallOutAddress] = menuItem.Text;
			dataRowView[c_sMembersTableColumnIdCallOutAddressImage] = m_imageCombobox;
			if (dataRowView[c_sMembersTableColumnIdMember] is ContactMember contactMember)
			{
				contactMember.ChangeUriRequest(menuItem.Tag as Uri);
			}
			SetMadeChanges(true);
			datagridviewMembers.InvalidateRow(m_iEditingRow);
			// A failed recheck only shows a warning; the new address stays in the row.
			ResultArgs resultArgs = CheckCallnumbers();
			if (!resultArgs.Successful)
			{
				MessageBox.Show(this, GetResultArgsOutput(resultArgs), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		private Conference Conference
		{
			get
			{
				return m_conference;
			}
			set
			{
				// Assigning the instance already held returns without touching the field.
				if (m_conference == value)
				{
					return;
				}
				if (value == null)
				{
					m_conference = null;
				}
				else
				{
					m_conference = value;
				}
			}
		}

		private void calcAndShowSmartSearch()
		{
			// The popup is anchored at the box's screen position, and the results sit 2 px right
			// of it and 1 px below its bottom edge. Example: a box at (100, 200) with height 20
			// places the results at (102, 221).
			Point point = PointToScreen(textboxAddMember.Location);
			point.Offset(new Point(2, textboxAddMember.Height + 1));
			_showPopupWindow.Show(textboxAddMember, PointToScreen(textboxAddMember.Location), _smartSearchResultForm, point);
		}

		private void textboxAddMember_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
			// Return reruns the search exactly as if the text had changed.
			case Keys.Return:
				TW("textboxAddMember_KeyDown keyEnter");
				textboxAddMember_TextChanged(sender, e);
				break;
			case Keys.Tab:
			case Keys.Down:
				TW("textboxAddMember_KeyDown tab or keyDown key clicked");
				// Tab and Down only move focus into the results after an earlier search has
				// created the popup.
				if (_showPopupWindow != null)
				{
					calcAndShowSmartSearch();
					_smartSearchResultForm.Focus();
					_smartSearchResultForm.SelectPanel();
				}
				break;
			}
		}

		private void textboxAddMember_TextChanged(object sender, EventArgs e)
		{
			TWE("comboBoxSearch_TextChanged", null);
			// Empty text or the placeholder closes the popup rather than searching for it.
			if (string.IsNullOrEmpty(textboxAddMember.Text) || textboxAddMember.Text == l_sNameOrNumber)
			{
				CloseSmartSearchResultForm();
			}
			else
			{
				textboxAddMember.ForeColor = Color.Black;
				// The popup and result form are created on the first real text and then reused, so
				// their event handlers are attached only once.
				if (_showPopupWindow == null)
				{
					_showPopupWindow = new ShowPopupWindow(ParentForm);
					_showPopupWindow.HideOption = ShowPopupWindow.HideOptions.KEYDOWN | ShowPopupWindow.HideOptions.MOUSECLICK_OUTSIDE;
				}
				if (_smartSearchResultForm == null)
				{
					_smartSearchResultForm = new SmartSearchResultForm();
					_smartSearchResultForm.ContactClick += SmartSearchResultForm_ContactClick;
					_smartSearchResultForm.DirectorySearchClick += SmartSearchResultForm_DirectorySearchClick;
				}
				_smartSearchResultForm.Search(textboxAddMember.Text, _iMaxSearchResult);
				// Only the first showing positions the popup. Focus and the caret go back to the
				// end of the text so typing can continue.
				if (!_showPopupWindow.IsShown)
				{
					calcAndShowSmartSearch();
					textboxAddMember.Focus();
					textboxAddMember.SelectionStart = textboxAddMember.Text.Length;
				}
			}
			TWL("comboBoxSearch_TextChanged", null);
		}

		private void SmartSearchResultForm_DirectorySearchClick(object sender, EventArgs e)
		{
			CloseSmartSearchResultForm();
			if (DirectorySearchDialogOpen != null)
			{
				// The search text is read from the result form before the box is cleared. The
				// search runs only when DirectorySearchDialogOpen has a subscriber, but the box is
				// cleared either way.
				DirectorySearchEventArgs bEvent = new DirectorySearchEventArgs("", _smartSearchResultForm.SearchText, bSelectAll: true, bSetFocus: true, bUseUnifiedOnlySearch: false);
				buttonMemberSearch_Click(this, bEvent);
			}
			textboxAddMember.Text = "";
			textboxAddMember.Focus();
		}

		private void SmartSearchResultForm_ContactClick(object sender, ContactEventArgs e)
		{
			CloseSmartSearchResultForm();
			AddContactToMember(e.Contact);
			textboxAddMember.Text = "";
			textboxAddMember.Focus();
		}

		private void CloseSmartSearchResultForm()
		{
			if (_showPopupWindow != null && _showPopupWindow.IsShown)
			{
				_showPopupWindow.Hide();
			}
		}

		private void textboxAddMember_DragDrop(object sender, DragEventArgs e)
		{
			textboxAddMember.ForeColor = Color.Black;
			textboxAddMember.Refresh();
		}

		private void textboxAddMember_Enter(object sender, EventArgs e)
		{
			textboxAddMember.ForeColor = Color.Black;
			// The placeholder is removed on entry, and Enter triggers buttonMemberAdd1 while the
			// box has focus.
			if (textboxAddMember.Text == l_sNameOrNumber)
			{
				textboxAddMember.Text = string.Empty;
			}
			textboxAddMember.Refresh();
			base.AcceptButton = buttonMemberAdd1;
		}

		private void textboxAddMember_Leave(object sender, EventArgs e)
		{
			// Leaving restores buttonOk as the accept button and puts the grey placeholder back if
			// the box is empty.
			base.AcceptButton = buttonOk;
			if (string.IsNullOrEmpty(textboxAddMember.Text))
			{
				textboxAddMember.ForeColor = Color.Gray;
				textboxAddMember.Text = l_sNameOrNumber;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Unregistering happens only on an explicit dispose, not on the finalizer path.
				UnregisterForUpdates();
			}
			base.Dispose(disposing);
		}

		private void TWE(string sName, string sParameters)
		{
			// Entry and leave markers are appended to the name. Example: TWE("x", null) writes "x
			// (E)", and TWL("x", 5) writes "x (L) - Return = 5".
			if (string.IsNullOrEmpty(sParameters))
			{
				TW(sName + " (E)");
			}
			else
			{
				TW(sName + " (E) - " + sParameters);
			}
		}

		private void TWL(string sName, object oReturn)
		{
			if (oReturn == null)
			{
				TW(sName + " (L)");
			}
			else
			{
				TW(sName + " (L) - Return = " + oReturn.ToString());
			}
		}

		private void TW(string sText)
		{
			// Nothing is written unless tracing is active; lines go under the "WGUWD" category.
			if (Trace.Active)
			{
				Trace.WriteLine(sText, "WGUWD");
			}
		}

		/// <summary>
		/// These option, checkbox and text handlers only flag unsaved changes.
		/// </summary>
		private void optionboxAddOnAnswer_CheckedChanged(object sender, EventArgs e)
		{
			SetMadeChanges(true);
		}

		private void optionboxAcceptReject_CheckedChanged(object sender, EventArgs e)
		{
			SetMadeChanges(true);
		}

		private void checkboxRecordName_CheckedChanged(object sender, EventArgs e)
		{
			SetMadeChanges(true);
		}

		private void textboxTitle_TextChanged(object sender, EventArgs e)
		{
			SetMadeChanges(true);
		}

		private void textboxDescription_TextChanged(object sender, EventArgs e)
		{
			SetMadeChanges(true);
		}

		private void checkboxPreventServerEmailNotification_CheckedChanged(object sender, EventArgs e)
		{
			SetMadeChanges(true);
		}
	}
}
