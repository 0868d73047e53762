/*
 * Keeps the conference dialog's member and artefact tables and its add-member combo box in step
 * with events from the conference's list managers, the contact manager and the presence service,
 * and handles the member menu items and the add and search buttons. Handlers that can run off the
 * UI thread re-post themselves with BeginInvoke before touching DataTable rows or controls, and
 * they report exceptions through Failure.DoException. Each table row stores its member or artefact
 * object in a column, so the lookup helpers find rows by scanning for that object. User actions go
 * through the conference managers' request methods, mark the dialog as changed with
 * SetMadeChanges, run CheckCallnumbers where numbers may change, and scroll to and select the
 * affected grid row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Siemens.Collections.Generic;
using Siemens.Diagnostics;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.ConferenceService;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.PresenceService;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.UserDeviceService;
using Siemens.OptiClient.WorkgroupService;
using Siemens.Runtime;
using Siemens.OptiClient.Serialization;
using Application = Siemens.OptiClient.Runtime.Application;
using MessageBox = Siemens.OptiClient.Forms.MessageBox;

namespace Siemens.OptiClient.WorkgroupUtils
{
  /// <summary>
  /// Manages a conference.
  /// </summary>
  public partial class ConferenceDialog : Dialog
  {
    #region OpenScapeContext

    #region event handler

    /// <summary>
    /// Builds one members-table row for a newly added external member, picks the number shown as
    /// its call-out address, subscribes to its change events and then selects the new row in the
    /// grid.
    /// </summary>
    private void ExternalMembersManager_ItemAdded(object sender, ListManager<ExternalMember>.ItemEventArgs e)
    {
      try
      {
        // The row may only be added on the UI thread, so the same handler is queued there with the
        // same arguments and this call returns at once.
        if (InvokeRequired)
        {
          BeginInvoke(new ListManager<ExternalMember>.ItemEventHandler(ExternalMembersManager_ItemAdded), sender, e);
          return;
        }

        DataRow dataRow;

        dataRow = m_datatableMembers.NewRow();
        // New member rows start checked; artefact rows start unchecked.
        dataRow["Select"] = true;
        dataRow[c_sMembersTableColumnIdType] = GetExternalMemberTypeImage(e.Value);
        dataRow[c_sMembersTableColumnIdText] = e.Value.Text;
        dataRow[c_sMembersTableColumnIdRoleText] = l_sRoleExternalText;
        dataRow[c_sMembersTableColumnIdDirection] = GetExternalMemberDirectionImage(e.Value);
        // The delete image appears only when the conference can be changed and the member's
        // command list holds a command with Id "Delete". Otherwise the cell stays empty.
        if (m_conference.Changable)
        {
          bool canDelete = false;
          foreach (Command command in ((MemberNew)e.Value).CommandManager.Items)
          {
            if (command.Id == "Delete")
              canDelete = true;
          }

          if (canDelete)
            dataRow["DeleteButton"] = m_imageDelete;
        }
        dataRow[c_sMembersTableColumnIdMember] = e.Value;

        // Counts phone addresses that have an international value. The first one found is the
        // default call-out address, and one equal to the member's Uri replaces it. Example: phone
        // A, then phone B equal to Uri, then an email address gives a count of 2 with B shown.
        // With a null Uri, A is shown.
        int nrCommAddrs = 0;
        CommAddr commaddrCallOut = null;
        foreach (CommAddr commAddr in e.Value.Contact.CommAddrs)
        {
          if (commAddr.IsPhoneAddress() && !string.IsNullOrEmpty(commAddr.InternationalValue))
          {
            if (nrCommAddrs == 0 || commAddr == e.Value.Uri)
            {
              commaddrCallOut = commAddr;
              // This writes the placeholder description into the contact's address object itself,
              // not just into the row text.
              if (string.IsNullOrEmpty(commaddrCallOut.Descr))
                commaddrCallOut.Descr = l_sUnknown;
            }
            nrCommAddrs++;
          }
        }
        // With no usable phone address, the row falls back to the member's Tel under the unknown
        // label. If Tel is also empty, the cell is left unset.
        if (commaddrCallOut != null)
          dataRow[c_sMembersTableColumnIdCallOutAddress] = commaddrCallOut.Descr + ": " + commaddrCallOut.InternationalValue;
        else if (!string.IsNullOrEmpty(e.Value.Tel))
          dataRow[c_sMembersTableColumnIdCallOutAddress] = l_sUnknown + ": " + e.Value.Tel;

        // The combo-box image marks members with more than one number to choose from. Ad hoc
        // conferences get the attention variant.
        if (nrCommAddrs > 1)
        {
          if (!m_conference.Adhoc)
            dataRow[c_sMembersTableColumnIdCallOutAddressImage] = m_imageCombobox;
          else
            dataRow[c_sMembersTableColumnIdCallOutAddressImage] = m_imageComboboxAttention;
          // With no Uri yet, none of the addresses matched it, so the first phone address is
          // requested as the Uri.
          if (e.Value.Uri == null)
            e.Value.ChangeUriRequest(commaddrCallOut);
        }

        // The row must be in the table before the grid loop below can find its bound grid row.
        m_datatableMembers.Rows.Add(dataRow);

        ((MemberNew)e.Value).TextChanged += ExternalMember_TextChanged;
        ((MemberNew)e.Value).DialInChanged += ExternalMember_DialInChanged;

        // Finds the grid row bound to the new DataRow, scrolls it to the top of the view and makes
        // it the only selected row. Grid rows without a DataRowView are skipped.
        foreach (DataGridViewRow dataGridViewRow in datagridviewMembers.Rows)
        {
          DataRowView datarowview = dataGridViewRow.DataBoundItem as DataRowView;
          if (datarowview != null)
          {
            if (datarowview.Row == dataRow)
            {
              datagridviewMembers.FirstDisplayedScrollingRowIndex = dataGridViewRow.Index;
              DeSelectAllMembers();
              dataGridViewRow.Selected = true;
              break;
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
    /// Removes the row of an external member that has left the conference list and re-runs
    /// CheckCallnumbers, whose result is not used here. A member with no row is ignored.
    /// </summary>
    private void ExternalMembersManager_ItemRemoved(object sender, ListManager<ExternalMember>.ItemEventArgs e)
    {
      try
      {
        if (InvokeRequired)
        {
          BeginInvoke(new ListManager<ExternalMember>.ItemEventHandler(ExternalMembersManager_ItemRemoved), sender, e);
          return;
        }

        DataRow dataRow = GetExternalMemberRow(e.Value);
        if (dataRow == null)
          return;

        ((MemberNew)e.Value).DialInChanged -= ExternalMember_DialInChanged;

        m_datatableMembers.Rows.Remove(dataRow);

        CheckCallnumbers();
      }
      catch (Exception ex)
      {
        Failure.DoException(ex);
      }
    }

    /// <summary>
    /// Refreshes only the direction image of the member's row when its dial-in state changes. A
    /// sender that is not an ExternalMember, or one with no row, is ignored.
    /// </summary>
    private void ExternalMember_DialInChanged(object sender, EventArgs e)
    {
      if (InvokeRequired)
      {
        BeginInvoke(new EventHandler(ExternalMember_DialInChanged), sender, e);
        return;
      }

      try
      {
        ExternalMember externalMember = sender as ExternalMember;
        if (externalMember == null)
          return;

        DataRow dataRow = GetExternalMemberRow(externalMember);
        if (dataRow == null)
          return;

        dataRow[c_sMembersTableColumnIdDirection] = GetExternalMemberDirectionImage(externalMember);
      }
      catch (Exception ex)
      {
        Failure.DoException(ex);
      }
    }

    /// <summary>
    /// Copies the member's new Text into the text column of its row. A sender that is not an
    /// ExternalMember, or one with no row, is ignored.
    /// </summary>
    private void ExternalMember_TextChanged(object sender, EventArgs e)
    {
      if (InvokeRequired)
      {
        BeginInvoke(new EventHandler(ExternalMember_TextChanged), sender, e);
        return;
      }

      try
      {
        ExternalMember externalMember = sender as ExternalMember;
        if (externalMember == null)
          return;

        DataRow dataRow = GetExternalMemberRow(externalMember);
        if (dataRow == null)
          return;

        dataRow[c_sMembersTableColumnIdText] = externalMember.Text;
      }
      catch (Exception ex)
      {
        Failure.DoException(ex);
      }
    }

    /// <summary>
    /// Linear scan that compares the stored member object with the searched one using ==. It
    /// returns null when no row holds it, and callers treat null as "nothing to update".
    /// </summary>
    private DataRow GetExternalMemberRow(ExternalMember externalmemberSearch)
    {
      foreach (DataRow dataRow in m_datatableMembers.Rows)
      {
        ExternalMember externalMember = dataRow[c_sMembersTableColumnIdMember] as ExternalMember;
        if (externalMember != null)
          if (externalMember == externalmemberSearch)
            return dataRow;
      }
      return null;
    }

    /// <summary>
    /// Adds one artefact row, unchecked and always with a delete image. The Artefact itself is
    /// stored so GetArtefactRow can find the row later.
    /// </summary>
    private void ArtefactsManager_ItemAdded(object sender, ListManager<Artefact>.ItemEventArgs e)
    {
      try
      {
        if (InvokeRequired)
        {
          BeginInvoke(new ListManager<Artefact>.ItemEventHandler(ArtefactsManager_ItemAdded), sender, e);
          return;
        }

        DataRow dataRow;

        dataRow = m_datatableArtefacts.NewRow();
        dataRow["Select"] = false;
        dataRow[c_sArtefactsTableColumnIdUrl] = e.Value.Url;
        dataRow["DeleteButton"] = m_imageDelete;
        dataRow[c_sArtefactsTableColumnIdArtefact] = e.Value;

        m_datatableArtefacts.Rows.Add(dataRow);
      }
      catch (Exception ex)
      {
        Failure.DoException(ex);
      }
    }

    /// <summary>
    /// Removes the row of a removed artefact. An artefact with no row is ignored.
    /// </summary>
    private void ArtefactsManager_ItemRemoved(object sender, ListManager<Artefact>.ItemEventArgs e)
    {
      try
      {
        if (InvokeRequired)
        {
          BeginInvoke(new ListManager<Artefact>.ItemEventHandler(ArtefactsManager_ItemRemoved), sender, e);
          return;
        }

        DataRow dataRow = GetArtefactRow(e.Value);
        if (dataRow == null)
          return;

        m_datatableArtefacts.Rows.Remove(dataRow);
      }
      catch (Exception ex)
      {
        Failure.DoException(ex);
      }
    }

    /// <summary>
    /// Same scan as GetExternalMemberRow, over the artefacts table and its artefact column.
    /// </summary>
    private DataRow GetArtefactRow(Artefact artefactSearch)
    {
      foreach (DataRow dataRow in m_datatableArtefacts.Rows)
      {
        Artefact artefact = dataRow[c_sArtefactsTableColumnIdArtefact] as Artefact;
        if (artefact != null)
          if (artefact == artefactSearch)
            return dataRow;
      }
      return null;
    }

    #endregion

    #endregion

    /// <summary>
    /// Drops a removed contact from the member combo box if it is listed there.
    /// </summary>
    private void ContactManager_ContactRemoved(object sender, ContactEventArgs e)
    {
      if (InvokeRequired)
      {
        BeginInvoke(new ContactEventHandler(ContactManager_ContactRemoved), sender, e);
        return;
      }

      try
      {
        if (comboboxMember.Items.Contains(e.Contact))
          comboboxMember.Items.Remove(e.Contact);
      }
      catch (Exception ex)
      {
        Failure.DoException(ex);
      }
    }

    /// <summary>
    /// Offers a new contact in the member combo box unless it is already a member. A contact with
    /// an empty "SymUserId" field is matched as an external member through its addresses; one with
    /// a "SymUserId" is matched against contact members.
    /// </summary>
    private void ContactManager_ContactAdded(object sender, ContactEventArgs e)
    {
      if (InvokeRequired)
      {
        BeginInvoke(new ContactEventHandler(ContactManager_ContactAdded), sender, e);
        return;
      }
      try
      {
        if (!comboboxMember.Items.Contains(e.Contact))
        {
          // Example: the contact has addresses "123" and "456" and an external member has Tel
          // "456", so the handler returns and the contact is not added.
          if (string.IsNullOrEmpty(e.Contact.CustomFields["SymUserId"]))
          {
            foreach (ExternalMember externalMember in m_conference.ExternalMembersManager.Items)
            {
              foreach (CommAddr commAddr in e.Contact.CommAddrs)
              {
                if (externalMember.Tel == commAddr.Address)
                {
                  return;
                }
              }
            }
          }
          else
          {
            foreach (ContactMember contactMember in m_conference.ContactMembersManager.Items)
            {
              if (contactMember.Contact == e.Contact)
              {
                return;
              }
            }

          }
          comboboxMember.Items.Add(e.Contact);
        }
      }
      catch (Exception ex)
      {
        Failure.DoException(ex);
      }
    }

    /// <summary>
    /// Only memberships in the group with this fixed name matter. The group's contact is taken out
    /// of the combo box when it is listed there.
    /// </summary>
    private void ContactManager_ContactGroupRemoved(object sender, ContactGroupEventArgs e)
    {
      if (InvokeRequired)
      {
        BeginInvoke(new ContactGroupEventHandler(ContactManager_ContactGroupRemoved), sender, e);
        return;
      }

      try
      {
        if (e.ContactGroup.Group == null || e.ContactGroup.Group.Name != "OpenScape")
          return;

        if (comboboxMember.Items.Contains(e.ContactGroup.Contact))
          comboboxMember.Items.Remove(e.ContactGroup.Contact);
      }
      catch (Exception ex)
      {
        Failure.DoException(ex);
      }
    }

    /// <summary>
    /// Like ContactManager_ContactAdded, but only for the fixed-name group. The external-member
    /// check compares only the contact's first "tel" address.
    /// </summary>
    private void ContactManager_ContactGroupAdded(object sender, ContactGroupEventArgs e)
    {
      if (InvokeRequired)
      {
        BeginInvoke(new ContactGroupEventHandler(ContactManager_ContactGroupAdded), sender, e);
        return;
      }

      try
      {
        if (e.ContactGroup == null || e.ContactGroup.Group == null || e.ContactGroup.Group.Name != "OpenScape")
          return;

        if (!comboboxMember.Items.Contains(e.ContactGroup.Contact))
        {
          if (string.IsNullOrEmpty(e.ContactGroup.Contact.CustomFields["SymUserId"]))
          {
            e.ContactGroup.Contact.ToString();
            string telephone = "";
            string email = "";
            // Keeps the first "tel" and the first "mailto" address. If the contact has no "tel"
            // address, telephone stays empty and then matches any external member whose Tel is
            // empty.
            foreach (CommAddr commAddr in e.ContactGroup.Contact.CommAddrs)
            {
              switch (commAddr.Format)
              {
                case "tel":
                  if (string.IsNullOrEmpty(telephone))
                    telephone = commAddr.Address;
                  break;

                case "mailto":
                  if (string.IsNullOrEmpty(email))
                    email = commAddr.Address;
                  break;
              }
            }

            foreach (ExternalMember externalMember in m_conference.ExternalMembersManager.Items)
            {
              if (externalMember.Tel == telephone)
              {
                return;
              }
            }
          }
          else
          {
            foreach (ContactMember contactMember in m_conference.ContactMembersManager.Items)
            {
              if (contactMember.Contact == e.ContactGroup.Contact)
              {
                return;
              }
            }
          }
          comboboxMember.Items.Add(e.ContactGroup.Contact);
        }
      }
      catch (Exception ex)
      {
        Failure.DoException(ex);
      }
    }

    /// <summary>
    /// Closes the dialog when its own conference is removed from the templates list. The check runs
    /// before marshalling, so removals of other conferences never reach the UI thread.
    /// </summary>
    private void TemplatesManager_ItemRemoved(object sender, ListManager<Conference>.ItemEventArgs e)
    {
      try
      {
        if (e.Value != m_conference)
          return;

        if (InvokeRequired)
        {
          BeginInvoke(new ListManager<Conference>.ItemEventHandler(TemplatesManager_ItemRemoved), sender, e);
          return;
        }
        // The notice is skipped while the application is shutting down, but the dialog is closed
        // in either case.
        if (!Application.ShutingDown)
          MessageBox.Show(this, string.Format(MSGBOX_CONFERNCE_DELETED, m_conference.Title), MessageBoxButtons.OK, MessageBoxIcon.Information);
        Close();
      }
      catch (Exception ex)
      {
        Failure.DoException(ex);
      }
    }

    /// <summary>
    /// Refreshes the type image of the user's own member row after an own-status change. Nothing
    /// happens if that member has no row.
    /// </summary>
    private void PresenceService_OwnStatusChanged(object sender, EventArgs e)
    {
      Trace.WriteLine(TraceCategory.Info, "PresenceService_OwnStatusChanged", "Own status changed, so updating members list images.");
      DataRow dataRow = GetContactMemberRow(m_conference.MyOwn);
      if (dataRow != null)
      {
        dataRow[c_sMembersTableColumnIdType] = GetContactMemberTypeImage(m_conference.MyOwn);
      }
    }


    private void ConferenceDialog_Closed(object sender, EventArgs e)
    {
      CloseMe();
    }

    /// <summary>
    /// Requests removal of the contact member carried by the clicked menu item, marks the dialog
    /// changed and clears the grid selection.
    /// </summary>
    private void menuitemContactMemberDelete_Click(object sender, EventArgs e)
    {
      ContactMemberMenuItem menuItem = sender as ContactMemberMenuItem;
      if (menuItem == null)
        return;
      m_conference.ContactMembersManager.RemoveContactMemberRequest(menuItem.ContactMember);

      SetMadeChanges(true);

      DeSelectAllMembers();
    }

    /// <summary>
    /// Same steps as the contact-member delete, for the external member carried by the menu item.
    /// </summary>
    private void menuitemExternalMemberDelete_Click(object sender, EventArgs e)
    {
      ExternalMemberMenuItem menuItem = sender as ExternalMemberMenuItem;
      if (menuItem == null)
        return;
      m_conference.ExternalMembersManager.RemoveExternalMemberRequest(menuItem.ExternalMember);

      SetMadeChanges(true);


      DeSelectAllMembers();
    }

    /// <summary>
    /// Edits an external member by removing it and adding a new one with its updated Text, Tel and
    /// Email, then restores the earlier dial-in state on the new member.
    /// </summary>
    private void menuitemExternalMemberChange_Click(object sender, EventArgs e)
    {
      ExternalMemberMenuItem menuItem = sender as ExternalMemberMenuItem;
      if (menuItem == null)
        return;

      ResultArgs result = ChangeExternalMember(menuItem.ExternalMember);
      if (result.Successful)
      {
        // The dial-in state must be read before removal, because the re-added member is a
        // different object.
        bool moderated = ((MemberNew)menuItem.ExternalMember).DialIn;

        result = m_conference.ExternalMembersManager.RemoveExternalMemberRequest(menuItem.ExternalMember);
        if (result.Successful)
        {
          ExternalMembersManager.ExternalMemberResultArgs externalMemberResult = m_conference.ExternalMembersManager.AddExternalMemberRequest(menuItem.ExternalMember.Text, menuItem.ExternalMember.Tel, menuItem.ExternalMember.Email);
          // The old member is already removed at this point, so the dialog is marked changed even
          // though the add failed.
          if (!externalMemberResult.Successful || externalMemberResult.ExternalMember == null)
          {
            SetMadeChanges(true);
            MessageBox.Show(this, GetResultArgsOutput(externalMemberResult), MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
          }

          ((MemberNew)externalMemberResult.ExternalMember).ChangeDialInRequest(moderated);

          SetMadeChanges(true);

          // A failed number check only warns, and the replacement member stays in place.
          result = CheckCallnumbers();
          if (!result.Successful)
          {
            string displayText;
            if (string.IsNullOrEmpty(result.SolutionText))
              displayText = result.ProblemText;
            else
              displayText = string.Format(l_sSolution, result.ProblemText, result.SolutionText);

            MessageBox.Show(this, displayText, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
        }
      }
    }

    /// <summary>
    /// Opens the add-external-contact dialog with the typed text as both name and number, adds the
    /// entered member on OK, applies the dial-in defaults, validates numbers, selects the new row
    /// and always resets the input box to its placeholder.
    /// </summary>
    private void buttonMemberAdd_Click(object sender, EventArgs e)
    {
      TWE("buttonAddMemberAdd_Click", null);
      ResultArgs result = new ResultArgs(false);

      CloseSmartSearchResultForm();

      string nameOrNumber = "";
      // The grey placeholder text counts as empty input.
      if (textboxAddMember.Text != l_sNameOrNumber)
        nameOrNumber = textboxAddMember.Text;
      AddExternalContactDialog addExternalContactDialog = new AddExternalContactDialog(nameOrNumber, nameOrNumber, "", m_conference.ExternalMembersManager);
      if (addExternalContactDialog.ShowDialog(this) == DialogResult.OK)
      {
        ExternalMembersManager.ExternalMemberResultArgs externalMemberResult = m_conference.ExternalMembersManager.AddExternalMemberRequest(addExternalContactDialog.textboxName.Text, addExternalContactDialog.textboxNumber.Text, addExternalContactDialog.textboxEmail.Text);
        if (!externalMemberResult.Successful)
        {
          MessageBox.Show(this, GetResultArgsOutput(externalMemberResult), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        else
        {
          SetMadeChanges(true);

          // With the moderated box checked, dial-in is set to the service's default for open
          // conferences.
          if (checkboxModerated.Checked)
          {
            ((MemberNew)externalMemberResult.ExternalMember).ChangeDialInRequest(m_conference.ConferenceService.DialInDefaultOpenConference);
          }
          // A member without a number and without dial-in could not be reached, so dial-in is
          // switched on and the user is told.
          if (string.IsNullOrEmpty(externalMemberResult.ExternalMember.Tel) && !((MemberNew)externalMemberResult.ExternalMember).DialIn)
          {
            ((MemberNew)externalMemberResult.ExternalMember).ChangeDialInRequest(true);
            MessageBox.Show(this, string.Format(l_sNotifyNoNumbers, externalMemberResult.ExternalMember.Text), MessageBoxButtons.OK, MessageBoxIcon.Information);
          }

          ResultArgs result2 = CheckCallnumbers();
          if (!result2.Successful)
          {
            MessageBox.Show(this, GetResultArgsOutput(result2), MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }

          // Selects the grid row that holds the new member. If no such row exists yet, nothing is
          // selected.
          foreach (DataGridViewRow dataGridViewRow in datagridviewMembers.Rows)
          {
            DataRowView datarowview = dataGridViewRow.DataBoundItem as DataRowView;
            if (datarowview != null)
            {
              ExternalMember externalMember = datarowview.Row[c_sMembersTableColumnIdMember] as ExternalMember;
              if (externalMember != null)
              {
                if (externalMemberResult.ExternalMember == externalMember)
                {
                  datagridviewMembers.FirstDisplayedScrollingRowIndex = dataGridViewRow.Index;
                  DeSelectAllMembers();
                  dataGridViewRow.Selected = true;
                  break;
                }
              }
            }
          }
        }
      }

      textboxAddMember.ForeColor = Color.Gray;
      textboxAddMember.Text = l_sNameOrNumber;
      buttonMemberAdd1.Focus();

      TWL("buttonAddMember_Click", null);
    }

    /// <summary>
    /// Returns ProblemText alone when there is no SolutionText. Otherwise l_sSolution formats
    /// ProblemText as argument 0 and SolutionText as argument 1.
    /// </summary>
    private string GetResultArgsOutput(ResultArgs r2)
    {
      string text;
      if (string.IsNullOrEmpty(r2.SolutionText))
        text = r2.ProblemText;
      else
        text = string.Format(l_sSolution, r2.ProblemText, r2.SolutionText);
      return text;
    }

    private void buttonMemberSearch_Click(object sender, EventArgs e)
    {
      bool show = true;
      // Nothing happens when no search handler is attached to DirectorySearchDialogOpen.
      if (DirectorySearchDialogOpen != null)
      {
        string search = textboxAddMember.Text;
        if (search == l_sNameOrNumber)
          search = "";

        // The event handlers fill Contacts and SelectedCommAddrs on these args, and they are read
        // back after the synchronous call below.
        DirectorySearchEventArgs directorySearchEventArgs = new DirectorySearchEventArgs(DIRECTORY_SEARCH, search, false, false, false);

        DirectorySearchDialogOpen(this, directorySearchEventArgs);

        if (directorySearchEventArgs != null && directorySearchEventArgs.Contacts != null && directorySearchEventArgs.Contacts.Length > 0)
        {
          // A result with a "SymUserId" is added as a contact member, taken from the contact
          // groups with the same "SymUserId". Only the first returned contact is used.
          if (!string.IsNullOrEmpty(directorySearchEventArgs.Contacts[0].CustomFields["SymUserId"]))
          {
            foreach (ContactGroup contactGroup in ContactManager.ContactGroups.Items)
            {
              if (contactGroup.Contact.CustomFields["SymUserId"] == directorySearchEventArgs.Contacts[0].CustomFields["SymUserId"])
              {
                ContactMembersManager.ContactMemberResultArgs contactMemberResult = m_conference.ContactMembersManager.AddContactMemberRequest(contactGroup.Contact);
                if (!contactMemberResult.Successful)
                {
                  MessageBox.Show(this, GetResultArgsOutput(contactMemberResult), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                  SetMadeChanges(true);

                  // Checked means the new member is a moderator with the open-conference dial-in
                  // default. Unchecked means not a moderator, with the moderated-conference
                  // dial-in default.
                  if (checkboxModerated.Checked)
                  {
                    contactMemberResult.ContactMember.ChangeModeratorRequest(true);
                    ((MemberNew)contactMemberResult.ContactMember).ChangeDialInRequest(m_conference.ConferenceService.DialInDefaultOpenConference);
                  }
                  else
                  {
                    contactMemberResult.ContactMember.ChangeModeratorRequest(false);
                    ((MemberNew)contactMemberResult.ContactMember).ChangeDialInRequest(m_conference.ConferenceService.DialInDefaultModeratedConference);
                  }
                  foreach (DataGridViewRow dataGridViewRow in datagridviewMembers.Rows)
                  {
                    DataRowView datarowview = dataGridViewRow.DataBoundItem as DataRowView;
                    if (datarowview != null)
                    {
                      ContactMember contactMember = datarowview.Row[c_sMembersTableColumnIdMember] as ContactMember;
                      if (contactMember != null)
                      {
                        if (contactMemberResult.ContactMember == contactMember)
                        {
                          datagridviewMembers.FirstDisplayedScrollingRowIndex = dataGridViewRow.Index;
                          DeSelectAllMembers();
                          dataGridViewRow.Selected = true;
                          break;
                        }
                      }
                    }
                  }
                }

                // Any matching group, whether or not the add worked, stops the fallback to
                // AddContactToMember below.
                show = false;

              }
            }
          }

          // With no matching group, or no "SymUserId", the contact and its chosen addresses go
          // through AddContactToMember.
          if (show)
          {
            AddContactToMember(directorySearchEventArgs.Contacts[0], directorySearchEventArgs.SelectedCommAddrs);
          }
        }

        // The placeholder is restored only when a search handler was attached. Otherwise the whole
        // method does nothing.
        textboxAddMember.Text = l_sNameOrNumber;
        textboxAddMember.ForeColor = Color.Gray;
        datagridviewMembers.Focus();
      }
    }

    /// <summary>
    /// Convenience overload that passes no selected addresses.
    /// </summary>
    private void AddContactToMember(Contact contact)
    {
      AddContactToMember(contact, null);
    }

  }
}
