/*
 * Holds the user-facing texts of ConferenceDialog: messages, questions, tooltips, window titles
 * and menu captions. Each text comes from Lng.GetString with the section "ConferenceDialog", a key
 * and an English text. All of them are static field initializers, so they are fetched once when
 * the type is initialized and then shared by every dialog. Many texts contain composite-format
 * placeholders such as {0} and '#' characters between parts. The file also defines two MenuItem
 * subclasses that keep a member object for their click handler. It also defines a DataGridView
 * subclass that draws a direction icon over one column header, chosen by the shared static toggle
 * declared here.
 */
using System;
using Siemens.OptiClient.ConferenceService;
using Siemens.OptiClient.Forms;
using Siemens.Runtime;

namespace Siemens.OptiClient.WorkgroupUtils {
    public partial class ConferenceDialog : Dialog {

        #region
        // All the necessary Get_Strings()

        private static string URL_TOO_LONG = Lng.GetString("ConferenceDialog", "msgBoxURL.Text", "The URL violates the maximal length limit of {0}.");

        /// <summary>
        /// Neither of these two texts has a placeholder, so they can be shown without formatting;
        /// l_sNameOrNumber uses the same angle-bracket prompt form as SELECT_WG_NUMBER and
        /// ENTER_A_NUMBER below.
        /// </summary>
        private static string DIRECTORY_SEARCH = Lng.GetString("ConferenceDialog", "DirectorySearch.Title", "Directory Search");
        private static string l_sNameOrNumber = Lng.GetString("ConferenceDialog", "InputNameOrNumber.Text", "<name or number>");

        //Email-Message
        private static string SEND_NOTIFICATION_SUMMARY = Lng.GetString("ConferenceDialog", "SendNotification.Summary", "Invitation to conference '{0}'");

        //Copy to clipboard
        private static string COPY_TO_CLIPBOARD_GREETING = Lng.GetString("ConferenceDialog","CopyToClipboard.Greeting","Hello everybody,");
        /// <summary>
        /// Only the invitation line takes an argument; with string.Format and "Weekly" it reads:
        /// you are all invited to this conference: 'Weekly'.
        /// </summary>
        private static string COPY_TO_CLIPBOARD_INVITED = Lng.GetString("ConferenceDialog","CopyToClipboard.Invited","you are all invited to this conference: '{0}'");
        /// <summary>
        /// This line and the next have no placeholders, so they need no arguments.
        /// </summary>
        private static string COPY_TO_CLIPBOARD_CALL_IN = Lng.GetString("ConferenceDialog","CopyToClipboard.CallIn", "Please call in with the access obove.");
        private static string COPY_TO_CLIPBOARD_CALL_OUT = Lng.GetString("ConferenceDialog","CopyToClipboard.CallOut", "You will be called when the conference starts.");

        //EditConferenceMessages
        private static string CONFERENCE_CREATED = Lng.GetString("ConferenceDialog", "msgBoxConferenceCreated.Text", "{0} conference created.");
        /// <summary>
        /// With string.Format and "Weekly", this yields "Weekly conference edited.";
        /// CONFERENCE_CREATED above follows the same one-argument pattern.
        /// </summary>
        private static string CONFERENCE_EDITED = Lng.GetString("ConferenceDialog", "msgBoxConferenceEdited.Text", "{0} conference edited.");
        /// <summary>
        /// This error text and the next two put their single argument in parentheses; formatted
        /// with "timeout", this one reads "Failed to save the conference (timeout)."
        /// </summary>
        private static string l_sErrorSaveConferenceText = Lng.GetString("ConferenceDialog", "msgboxFailedConferenceSave.Text", "Failed to save the conference ({0}).");
        private static string l_sErrorDeleteConferenceText = Lng.GetString("ConferenceDialog", "msgboxFailedConferenceDelete.Text", "Failed to delete the conference ({0}).");
        private static string l_sErrorStartConferenceText = Lng.GetString("ConferenceDialog", "msgBoxFailedConferenceStart.Text", "Failed to start the conference ({0}).");
        /// <summary>
        /// The argument comes first in the sentence, so a translation that keeps {0} may move it
        /// anywhere; a translation with {1} would make string.Format throw FormatException when
        /// given one argument.
        /// </summary>
        private static string FAILED_MEMBER_NOPHONE = Lng.GetString("ConferenceDialog", "msgBoxFailedMemberNoPhone", "{0} has no phonenumber, please add the proper information in the related contact.");

        //EditWorkgroupMessages
        private static string WORKGROUP_CREATED = Lng.GetString("ConferenceDialog", "msgBoxWorkgroupCreated.Text", "{0} workgroup created.");
        /// <summary>
        /// With string.Format and "Sales", this reads "Sales workgroup edited."
        /// </summary>
        private static string WORKGROUP_EDITED = Lng.GetString("ConferenceDialog", "msgBoxWorkgroupEdited.Text", "{0} workgroup edited.");
        /// <summary>
        /// This text and the next carry no placeholders, unlike the created and edited messages
        /// above them.
        /// </summary>
        private static string FAILED_WORKGROUP_CREATE = Lng.GetString("ConferenceDialog", "msgBoxFailedWorkgroupCreate.Text", "Failed to create workgroup.");
        private static string FAILED_WORKGROUP_EDIT = Lng.GetString("ConferenceDialog", "msgBoxFailedWorkgroupEdit.Text", "Failed to edit workgroup.");
        /// <summary>
        /// A validation text with no arguments.
        /// </summary>
        private static string WORKGROUP_NAME_EMPTY = Lng.GetString("ConferenceDialog", "msgBoxWorkgroupNameEmpty.Text", "Workgroup name can not be empty.");
        /// <summary>
        /// A validation text with no arguments about the participant count.
        /// </summary>
        private static string WORKGROUP_NUMBER_PARTICIPANTS = Lng.GetString("ConferenceDialog", "msgBoxWorkgroupNumberParticipants.Text", "Number of participants has to be more than 1.");

        #endregion



        #region "Tooltipps"

        //Workgroup
        private static string l_sTooltipUNCHECK_MEMBER_WG = Lng.GetString("ConferenceDialog", "datagridviewMembers.UncheckMemberWg.TooltipText", "Uncheck this to not call {0} when a conference of this workgroup is initiated.");

        /// <summary>
        /// Check and uncheck texts come in pairs, one pair for workgroups here and one for
        /// conferences below; each takes one argument in {0}.
        /// </summary>
        private static string l_sTooltipCHECK_MEMBER_WG = Lng.GetString("ConferenceDialog", "datagridviewMembers.CheckMemberWg.TooltipText", "Check this to call {0} when a conference of this workgroup is initiated.");

        //Conference
        private static string l_sTooltipUNCHECK_MEMBER_CONF = Lng.GetString("ConferenceDialog", "datagridviewMembers.UncheckMemberConf.TooltipText", "Uncheck this to not call {0} when this conference is initiated.");

        /// <summary>
        /// The conference counterpart of the workgroup check text, also with one {0}.
        /// </summary>
        private static string l_sTooltipCHECK_MEMBER_CONF = Lng.GetString("ConferenceDialog", "datagridviewMembers.CheckMemberConf.TooltipText", "Check this to call {0} when this conference is initiated.");

        /// <summary>
        /// Takes the status text in {0}; the next field is a fixed variant that needs no argument.
        /// </summary>
        private static string l_sTooltipPRESENCE = Lng.GetString("ConferenceDialog", "datagridviewMembers.Presence.TooltipText", "Presence status: {0}");

        /// <summary>
        /// Has no placeholder, so it can be shown without a status value.
        /// </summary>
        private static string l_sTooltipPRESENCE_UNKNOWN = Lng.GetString("ConferenceDialog","datagridviewMembers.PresenceUnknown.TooltipText","Presence status: Unknown");

        /// <summary>
        /// No placeholder; the text does not name the contact.
        /// </summary>
        private static string l_sTooltipADHOCSELECTNUMBER = Lng.GetString("ConferenceDialog", "datagridviewMembers.NumberSelection.TooltipText", "The contact has more than one phone number, please select one to be called");

        /// <summary>
        /// Needs three arguments in the order name, phone, email; formatted with X, Y and Z it
        /// gives "Name: X#Phone: Y#Email: Z". With fewer than three arguments, string.Format throws
        /// FormatException.
        /// </summary>
        private static string l_sTooltipMEMBER_INFO = Lng.GetString("ConferenceDialog", "datagridviewMembers.MemberInfo.TooltipText", "Name: {0}#Phone: {1}#Email: {2}");

        //Workgroup
        private static string l_sTooltipDELETE_WG = Lng.GetString("ConferenceDialog", "DeleteWorkgroup.TooltipText", "Remove {0} from this workgroup.");

        /// <summary>
        /// One {0}; the conference variant follows further below.
        /// </summary>
        private static string l_sTooltipADD_MEMBER_WG = Lng.GetString("ConferenceDialog", "AddWorkgroupMember.TooltipText", "Add {0} as a member of this workgroup.");

        //Conference
        private static string l_sTooltipDELETE_CONF = Lng.GetString("ConferenceDialog", "DeleteConferenceMember.TooltipText", "Remove {0} from this conference.");

        /// <summary>
        /// One {0}, matching l_sTooltipADD_MEMBER_WG.
        /// </summary>
        private static string l_sTooltipADD_MEMBER_CONF = Lng.GetString("ConferenceDialog", "AddConferenceMember.TooltipText", "Add {0} as a member of this conference.");

        /// <summary>
        /// Has the same English text as ADD_WG further down but a different key, so the two can be
        /// translated independently.
        /// </summary>
        private static string l_sTooltipADD_EXTERNAL_MEMBER_WG = Lng.GetString("ConferenceDialog", "AddWorkgroupExternalMember.TooltipText", "Specify the details of a new member to add to this workgroup.");

        /// <summary>
        /// Has the same English text as ADD_CONF further down under a different key.
        /// </summary>
        private static string l_sTooltipADD_EXTERNAL_MEMBER_CONF = Lng.GetString("ConferenceDialog", "AddConferenceExternalMember.TooltipText", "Specify the details of a new member to add to this conference.");

        /// <summary>
        /// A short PIN label text with no placeholder.
        /// </summary>
        private static string l_sPinGeneratedText = Lng.GetString("ConferenceDialog", "labelPin.Generated.Text", "new");

        /// <summary>
        /// The Show and Hide captions live under separate keys, so each can be translated on its
        /// own.
        /// </summary>
        private static string l_sButtonDetailsShowText = Lng.GetString("ConferenceDialog", "buttonDetailsShow.Text", "Show Details");

        /// <summary>
        /// The counterpart of l_sButtonDetailsShowText.
        /// </summary>
        private static string l_sButtonDetailsHideText = Lng.GetString("ConferenceDialog", "buttonDetailsHide.Text", "Hide Details");

        #endregion 

        #region "Titletext and Messages"

        /// <summary>
        /// Four titles follow, one for each combination of edit or create with conference or
        /// workgroup.
        /// </summary>
        private static string EDITCONFERENCE = Lng.GetString("ConferenceDialog", "WorkgroupDialogEditConference.Text", "Edit Conference");
        private static string EDITWORKGROUP = Lng.GetString("ConferenceDialog", "WorkgroupDialogEditWorkgroup.Text", "Edit Workgroup");
        private static string CREATECONFERENCE = Lng.GetString("ConferenceDialog", "WorkgroupDialogCreateConference.Text", "Create Conference");
        private static string CREATEWORKGROUP = Lng.GetString("ConferenceDialog", "WorkgroupDialogCreateWorkgroup.Text", "Create Workgroup");
        #endregion 

        #region "Strings for administration window"
        /// <summary>
        /// Has no placeholder and reads naturally in the {0} slot of the member tooltips: formatted
        /// into l_sTooltipCHECKUNCHECK_WG it gives "Check to call, uncheck to not call this member
        /// when a conference of this workgroup is initiated."
        /// </summary>
        private static string THISMEMBER = Lng.GetString("ConferenceDialog", "thisMember.TooltipText", "this member");

        /// <summary>
        /// One {0}; the conference variant follows.
        /// </summary>
        private static string l_sTooltipCHECKUNCHECK_WG = Lng.GetString("ConferenceDialog", "CheckuncheckWorkgroup..TooltipText", "Check to call, uncheck to not call {0} when a conference of this workgroup is initiated.");

        /// <summary>
        /// One {0}, the conference counterpart of the text above.
        /// </summary>
        private static string l_sTooltipCHECKUNCHECK_CONF = Lng.GetString("ConferenceDialog","CheckuncheckConference.TooltipText", "Check to call, uncheck to not call {0} when this conference is initiated.");

        /// <summary>
        /// The texts from here down to REMPIN_CONF come in _WG and _CONF pairs with no
        /// placeholders.
        /// </summary>
        private static string SEARCH_WG = Lng.GetString("ConferenceDialog", "buttonContactList.SearchWorkgroup.TooltipText", "Search for a new member for this workgroup.");

        /// <summary>
        /// The conference counterpart of SEARCH_WG.
        /// </summary>
        private static string SEARCH_CONF = Lng.GetString("ConferenceDialog", "buttonContactList.SearchConference.TooltipText", "Search for a new member for this conference.");

        /// <summary>
        /// The workgroup variant of this add-member text.
        /// </summary>
        private static string ADD_WG = Lng.GetString("ConferenceDialog", "buttonAddMember.Workgroup.ToolTipText", "Specify the details of a new member to add to this workgroup.");

        /// <summary>
        /// The conference variant of this add-member text.
        /// </summary>
        private static string ADD_CONF = Lng.GetString("ConferenceDialog", "buttonAddMember.Conference.ToolTipText", "Specify the details of a new member to add to this conference.");

        /// <summary>
        /// The workgroup variant of the generate-PIN text.
        /// </summary>
        private static string GENPIN_WG = Lng.GetString("ConferenceDialog", "buttonGenerate.Workgroup.ToolTipText", "Generate a new PIN for this workgroup.");

        /// <summary>
        /// The conference variant of the generate-PIN text.
        /// </summary>
        private static string GENPIN_CONF = Lng.GetString("ConferenceDialog", "buttonGenerate.Conference.ToolTipText", "Generate a new PIN for this conference.");

        /// <summary>
        /// The workgroup variant of the remove-PIN text.
        /// </summary>
        private static string REMPIN_WG = Lng.GetString("ConferenceDialog", "buttonDelete.Workgroup.ToolTipText", "Remove PIN access from this workgroup.");

        /// <summary>
        /// The conference variant of the remove-PIN text.
        /// </summary>
        private static string REMPIN_CONF = Lng.GetString("ConferenceDialog", "buttonDelete.Conference.ToolTipText", "Remove PIN access from this conference.");

        /// <summary>
        /// This permission text and the next take no arguments.
        /// </summary>
        private static string NOT_ALLOWED_TO_CHANGE = Lng.GetString("ConferenceDialog", "msgBoxNotAllowedToChange.Text", "You are not allowed to change this value.");

        /// <summary>
        /// A permission text for deleting a member.
        /// </summary>
        private static string NOT_ALLOWED_TO_DELETE = Lng.GetString("ConferenceDialog", "msgBoxNotAllowedToDelete.Text", "You are not allowed to delete this member.");

        /// <summary>
        /// An angle-bracket prompt text, like ENTER_A_NUMBER below.
        /// </summary>
        private static string SELECT_WG_NUMBER = Lng.GetString("ConferenceDialog", "combobox.WorkgroupNumber.Text", "<Select a workgroup number>");

        /// <summary>
        /// An angle-bracket prompt text.
        /// </summary>
        private static string ENTER_A_NUMBER = Lng.GetString("ConferenceDialog", "editField.DefaultDestination.Text", "<Enter a phone number>");

        /// <summary>
        /// Singular and plural keys are separate entries with different texts, not two forms of one
        /// text.
        /// </summary>
        private static string WORKGROUP_NO_WG_CALLNUMBER = Lng.GetString("ConferenceDialog", "msgBoxWorkgroupNoCallNumber.Text", "A formal workgroup always needs a workgroup number");

        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string WORKGROUP_NO_WG_CALLNUMBERS = Lng.GetString("ConferenceDialog", "msgBoxWorkgroupNoCallNumbers.Text", "No Workgroup Phone Number can be assigned at this point in time. Please contact your system Administrator.");

        /// <summary>
        /// This text and the next form a pair about changing all members at once.
        /// </summary>
        private static string NOT_ALLOWED_TO_CHANGE_ALL = Lng.GetString("ConferenceDialog", "buttonSetCallOut.NotAllowedToChangeAll.ToolTipText", "You are not allowed to change the values of the members.");

        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string l_sTooltipCHANGE_ALL = Lng.GetString("ConferenceDialog", "buttonSetCallOut.TooltipChangeAll.ToolTipText", "Change all members calling preference to 'Call-Out'.");

        /// <summary>
        /// This question and the next end in a question mark and take no arguments.
        /// </summary>
        private static string UPGRADE_QUESTION = Lng.GetString("ConferenceDialog", "msgBoxUpgradeQuestion.Text", "Are you sure to upgrade this Conference to a Workgroup?");

        /// <summary>
        /// A question with no arguments.
        /// </summary>
        private static string DELETE_AND_UPGRADE_QUESTION = Lng.GetString("ConferenceDialog", "msgBoxDeleteAndUpgradeQuestion.Text", "Are you sure to delete this Conference and upgrade it to a Workgroup?");

        /// <summary>
        /// Takes two arguments, member then target role; with "Ann" and l_sRoleModeratorText it
        /// reads "Click here to change the role of Ann to Moderator".
        /// </summary>
        private static string l_sTooltipCHANGE_ROLE = Lng.GetString("ConferenceDialog", "datagridviewMembers.ChangeRole.ToolTipText", "Click here to change the role of {0} to {1}");
        /// <summary>
        /// The role names below carry no placeholders and fit the {1} slot of
        /// l_sTooltipCHANGE_ROLE.
        /// </summary>
        private static string l_sRoleAdminText = Lng.GetString("ConferenceDialog", "datagridviewMembers.RoleAdmin.ToolTipText", "Administrator");
        /// <summary>
        /// A role name.
        /// </summary>
        private static string l_sRoleMemberText = Lng.GetString("ConferenceDialog", "datagridviewMembers.RoleMember.ToolTipText", "Member");
        /// <summary>
        /// A role name.
        /// </summary>
        private static string l_sRoleModeratorText = Lng.GetString("ConferenceDialog", "datagridviewMembers.RoleModerator.ToolTipText", "Moderator");
        /// <summary>
        /// A role name.
        /// </summary>
        private static string l_sRoleInviteeText = Lng.GetString("ConferenceDialog", "datagridviewMembers.RoleInvitee.ToolTipText", "Invitee");
        /// <summary>
        /// A role name.
        /// </summary>
        private static string l_sRoleExternalText = Lng.GetString("ConferenceDialog", "datagridviewMembers.RoleExternal.ToolTipText", "External");
        /// <summary>
        /// A role name.
        /// </summary>
        private static string l_sRoleCreatorText = Lng.GetString("ConferenceDialog", "datagridviewMembers.RoleCreator.ToolTipText", "Creator");
        /// <summary>
        /// Same two-argument pattern as the role tooltip; l_sTooltipSIGN_AVAIL and
        /// l_sTooltipSIGN_AWAY fit {1}.
        /// </summary>
        private static string l_sTooltipCHANGE_SIGN = Lng.GetString("ConferenceDialog", "datagridviewMembers.ChangeSign.ToolTipText", "Click here to change the status of {0} to {1}");
        /// <summary>
        /// A status word.
        /// </summary>
        private static string l_sTooltipSIGN_AVAIL = Lng.GetString("ConferenceDialog", "datagridviewMembers.SignAvail.ToolTipText", "Available");
        /// <summary>
        /// A status word.
        /// </summary>
        private static string l_sTooltipSIGN_AWAY = Lng.GetString("ConferenceDialog", "datagridviewMembers.SignAway.ToolTipText", "Away");
        /// <summary>
        /// Same two-argument pattern; l_sTooltipCALL_IN or l_sTooltipCALL_OUT fit {1}, giving for
        /// example "Click here to change the calling preference of Ann to Call-Out".
        /// </summary>
        private static string l_sTooltipCHANGE_CALL = Lng.GetString("ConferenceDialog", "datagridviewMembers.ChangeCall.ToolTipText", "Click here to change the calling preference of {0} to {1}");
        /// <summary>
        /// A calling preference word.
        /// </summary>
        private static string l_sTooltipCALL_IN = Lng.GetString("ConferenceDialog", "datagridviewMembers.CallIn.ToolTipText", "Call-In");
        /// <summary>
        /// A calling preference word.
        /// </summary>
        private static string l_sTooltipCALL_OUT = Lng.GetString("ConferenceDialog", "datagridviewMembers.CallOut.ToolTipText", "Call-Out");

        /// <summary>
        /// This error text and the next name the two roles whose member role text is fixed.
        /// </summary>
        private static string ERR_ROLE_EXT_MEM = Lng.GetString("ConferenceDialog", "msgBoxErrRoleExtMem.Text", "The role of an external member cannot be changed.");
        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string ERR_ROLE_CREATOR = Lng.GetString("ConferenceDialog", "msgBoxErrRoleCreator.Text", "The role of the creator can not be changed.");

        /// <summary>
        /// A pair of delete tooltips, one for workgroups and one for conferences.
        /// </summary>
        private static string l_sTooltipDELETECONF_WG = Lng.GetString("ConferenceDialog", "buttonDeleteConf.Workgroup.ToolTipText", "Delete this workgroup.");
        /// <summary>
        /// The conference delete tooltip.
        /// </summary>
        private static string l_sTooltipDELETECONF_CONF = Lng.GetString("ConferenceDialog", "buttonDeleteConf.Conference.ToolTipText", "Delete this conference.");

        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string WORKGROUP_NO_DEFAULT_DESTINATION = Lng.GetString("ConferenceDialog", "msgBoxWorkgroupNoDefaultDestination.Text", "A formal workgroup always needs a default destination");

        /// <summary>
        /// This question and the next take no arguments.
        /// </summary>
        private static string WORKGROUP_DELETE = Lng.GetString("ConferenceDialog", "msgBoxWorkgroupDelete.Text", "Do you want to delete this workgroup?");

        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string CONFERENCE_DELETE = Lng.GetString("ConferenceDialog", "msgBoxConferenceDelete.Text", "Do you want to delete this conference?");

        //Delete Conference Messages
        private static string FAILED_CONFERENCE_DELETE = Lng.GetString("ConferenceDialog", "msgBoxFailedConferenceDelete.Text", "Failed to delete conference.");

        //Delete Workgroup Messages
        private static string FAILED_WORKGROUP_DELETE = Lng.GetString("ConferenceDialog", "msgBoxFailedWorkgroupDelete.Text", "Failed to delete workgroup.");

        //Delete Messages
        private static string CONFERENCE_DELETED = Lng.GetString("ConferenceDialog", "msgBoxConferenceDeleted.Text", "{0} conference deleted.");
        /// <summary>
        /// One {0}, like CONFERENCE_DELETED above.
        /// </summary>
        private static string WORKGROUP_DELETED = Lng.GetString("ConferenceDialog", "msgBoxWorkgroupDeleted.Text", "{0} workgroup deleted.");

        //Start Web part
        private static string DISCARD_CHANGES = Lng.GetString("ConferenceDialog", "msgBoxDiscardChanges.Text", "Discard changes?");
        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string FEATURE_NOT_SUPPORTED = Lng.GetString("ConferenceDialog", "msgBoxFeatureNotSupported.Text", "This feature is not supported yet.");
        /// <summary>
        /// The item text for the "-none-" choice of the web conference provider list.
        /// </summary>
        private static string WEB_CONF_NONE = Lng.GetString("ConferenceDialog", "comboBoxWebConferenceProvider.WebConfNone.Item", "-none-");

        /// <summary>
        /// These two texts take no arguments.
        /// </summary>
        private static string l_sMsgBoxChangeToModerator = Lng.GetString("ConferenceDialog", "msgbox.ChangeToModerator.Text", "All OpenScape users in an Open Conference will be made Moderators so that any of them can start and control the conference.");
        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string l_sMsgBoxChangeToInvitee = Lng.GetString("ConferenceDialog", "msgbox.ChangeToInvitee.Text", "All OpenScape users in a Moderated Conference will be assigned as Invitees except the Creator. Additional Moderators can be defined afterwards.");

        /// <summary>
        /// A question with no placeholder.
        /// </summary>
        private static string l_sMsgboxLargeNumberPeople = Lng.GetString("ConferenceDialog", "msgboxLargeNumberPeople", "You have invited a large number of people. Should I turn this conference into a moderated one, for your convenience?");

        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string CANT_CHANGE_ROLE = Lng.GetString("ConferenceDialog","msgBoxCantChangeRole.Text","In an Open Conference there is no user role which can be changed.");

        /// <summary>
        /// CHANGE_FROM_LEADERLESS and ASK_CONTINUE are separate texts; a caller can join them into
        /// one question.
        /// </summary>
        private static string CHANGE_FROM_LEADERLESS = Lng.GetString("ConferenceDialog", "msgBoxChangeFromLeaderless.Text", "This setting will make this conference not to be leaderless any more.");

        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string ASK_CONTINUE = Lng.GetString("ConferenceDialog", "msgBoxAskContinue.Text", "Do you want to continue?");

        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string URL_ALREADY_EXIST = Lng.GetString("ConferenceDialog", "msgBoxURLAlreadyExist.Text", "The artefact/URL already exist.");

        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string NOT_ALLOWED_TO_DELETE_URL = Lng.GetString("ConferenceDialog", "msgBoxNotAllowedToDeleteURL.Text", "You are not allowed to delete an artefact/URL.");
        #endregion

        #region Tooltipps


        /// <summary>
        /// The artefact tooltips below carry no placeholders.
        /// </summary>
        private static string l_sTooltipADD_URL = Lng.GetString("ConferenceDialog", "Tooltip_Add_URL","Search and add a new artefact/URL.");

        /// <summary>
        /// This text uses file-dialog filter form, description then '|' then pattern. If it is
        /// assigned to a FileDialog.Filter, a translation that breaks the pairing of '|' parts
        /// makes that assignment throw ArgumentException.
        /// </summary>
        private static string l_sADD_URLDlgFilter = Lng.GetString("ConferenceDialog", "ADD_URLDlgFilter","All files (*.*)|*.*");
        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string l_sTooltipDELETE_URL = Lng.GetString("ConferenceDialog", "datagridviewArtefacts.DeleteURL.ToolTipText", "Delete this artefact/URL.");

        /// <summary>
        /// The text refers to a CTRL-click on the cell.
        /// </summary>
        private static string l_sTooltipEDIT_URL = Lng.GetString("ConferenceDialog", "datagridviewArtefacts.EditURL.ToolTipText", "Edit this artefact/URL. Press <CTRL> and click to open document.");

        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string l_sTooltipOPEN_URL = Lng.GetString("ConferenceDialog", "datagridviewArtefacts.OpenURL.ToolTipText", "Open this artefact/URL.");

        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string l_sTooltipSWITCH_URL = Lng.GetString("ConferenceDialog", "datagridviewArtefacts.SwitchURL.ToolTipText", "Use this artefact/URL for next conference.");

        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string l_sTooltipINPUT_URL = Lng.GetString("ConferenceDialog", "datagridviewArtefacts.InputURL.ToolTipText", "Add a new artefact/URL here.");

        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string l_sTooltipCHANGE_THIS_URL = Lng.GetString("ConferenceDialog", "datagridviewArtefacts.ChangeURL.ToolTipText", "Search and replace this artefact/URL.");
        /// <summary>
        /// The texts from here through l_sTooltipSWITCH_SIGNINOUT are column-header tooltips of the
        /// members grid.
        /// </summary>
        private static string l_sTooltipPRESENCE_STATUS = Lng.GetString("ConferenceDialog", "dataGridMemebers.PresenceStatus.ToolTipText", "Presence Status");
        /// <summary>
        /// The In and Out variants pair up with the two icons DataGridViewEx draws for the shared
        /// direction toggle.
        /// </summary>
        private static string l_sTooltipSWITCH_CALLINOUT_IN = Lng.GetString("ConferenceDialog", "dataGridMemebers.CallInOutIcon.ToolTipText.In", "Call In/Out: click here to switch all members to Call-In");
        /// <summary>
        /// The Out counterpart of l_sTooltipSWITCH_CALLINOUT_IN.
        /// </summary>
        private static string l_sTooltipSWITCH_CALLINOUT_OUT = Lng.GetString("ConferenceDialog", "dataGridMemebers.CallInOutIcon.ToolTipText.Out", "Call In/Out: click here to switch all members to Call-Out");
        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string l_sTooltipSORT_NAME = Lng.GetString("ConferenceDialog", "dataGridMemebers.Name.ToolTipText.", "Name - click here to sort");
        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string l_sTooltipROLE = Lng.GetString("ConferenceDialog", "dataGridMemebers.Role.ToolTipText.Out", "Role");
        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string l_sTooltipSWITCH_SIGNINOUT = Lng.GetString("ConferenceDialog", "dataGridMemebers.SignInOutIcon.ToolTipText", "Sign In/Out");
        /// <summary>
        /// Menu captions that match the two menu item classes below.
        /// </summary>
        private static string l_sMenuitemMemberDeleteText = Lng.GetString("ConferenceDialog", "menuitemMemberDelete.Text", "Delete Member");
        /// <summary>
        /// A menu caption.
        /// </summary>
        private static string l_sMenuitemMemberChangeText = Lng.GetString("ConferenceDialog", "menuitemMemberChange.Text", "Edit Member");
        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string l_sTooltipADD_MEMBER_TO_WG = Lng.GetString("ConferenceDialog", "AddMemberToWorkgroup.TooltipText", "Add member to this workgroup.");

        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string l_sTooltipADD_MEMBER_TO_CONF = Lng.GetString("ConferenceDialog", "AddMemberToConference.TooltipText", "Add member to this conference.");
        
                #endregion
        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string FAILED_CONFERENCE_CREATE_UDS_MISSING = Lng.GetString("ConferenceDialog", "msgBoxFailedConferenceCreateUDSMissing", "Failed to create conference - serious problem: UserDataService not reachable!");
        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string FAILED_CONFERENCE_CREATE_CREATOR_MISSING = Lng.GetString("ConferenceDialog", "msgBoxFailedConferenceCreateUDSMissing", "Failed to create conference - serious problem: Creator could not be determined!");
        /// <summary>
        /// Takes one argument in {0}, followed by a '#' and a second sentence.
        /// </summary>
        private static string MSGBOX_CONFERNCE_DELETED = Lng.GetString("ConferenceDialog", "msgBoxConferenceDeleted", "The conference {0} has been removed.#The editing window must be closed, your changes are discarded.");

        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string l_sMsgBoxChangeToCallOut = Lng.GetString("ConferenceDialog", "msgbox.ChangeToCallOut.Text", "Warning: all Call-outs are initiated automatically after ANY first caller enters the conference.");
        /// <summary>
        /// Short single words with no placeholders.
        /// </summary>
        private static string l_sONS = Lng.GetString("ConferenceDialog", "text.ONS", "ONS");
        /// <summary>
        /// A single word.
        /// </summary>
        private static string l_sUnknown = Lng.GetString("ConferenceDialog", "text.unknown", "unknown");

        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string l_sCopyTextErrorText = Lng.GetString("ConferenceDialog", "msgbox.CopyToClipboard.ErrorText", "An error occured when trying to copy the conference information to the clipboard. Please retry...");

        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string l_sSendMailErrorText = Lng.GetString("ConferenceDialog", "msgbox.SendMail.ErrorText", "An error occured when trying to create an email from this conference. Normally that means that the information for the body of the email is too large. So it had been copied to the clipboard. Please use clipboard paste function to insert it here.");
        /// <summary>
        /// One {0} for the contact, with three '#' separators splitting four sentences.
        /// </summary>
        private static string l_sNotifyMultipleNumbers = Lng.GetString("ConferenceDialog", "msgbox.AddContact.Notification", "You added the non-OpenScape contact '{0}'#with more than one callnumber to this conference.#You can now choose which number of this contact shall be used for this conference.#The other callnumbers will get lost for this conference when you save the conference.");
        /// <summary>
        /// One {0} and one '#'.
        /// </summary>
        private static string l_sNotifyNoNumbers = Lng.GetString("ConferenceDialog", "msgbox.AddContact.NoNumberNotification", "The added contact '{0}' has no call number.#You can only use it as 'call-in'.");

        /// <summary>
        /// Static, so every dialog and every DataGridViewEx share one value; false at start.
        /// DataGridViewEx draws m_imageDirectionAllIn while it is false and m_imageDirectionAllOut
        /// while it is true.
        /// </summary>
        private static bool m_bToogleDirectionToDialIn = false;
        #region Menu item classes

        /// <summary>
        /// A MenuItem that keeps the ContactMember it was built for. A click handler receiving it
        /// as sender can read the member back without looking it up.
        /// </summary>
        internal class ContactMemberMenuItem : MenuItem {
            /// <summary>
            /// Set only in the constructor; no check rejects null.
            /// </summary>
            private ContactMember m_contactmember;

            /// <summary>
            /// Passes the caption and click handler to MenuItem(string, EventHandler) and keeps the
            /// member.
            /// </summary>
            internal ContactMemberMenuItem(ContactMember contactmember, string sText, EventHandler eventhandler) : base(sText, eventhandler) {
                m_contactmember = contactmember;
            }

            /// <summary>
            /// Read-only, so the item stays bound to the member given at construction.
            /// </summary>
            internal ContactMember ContactMember {
                get {
                    return m_contactmember;
                }
            }
        }

        /// <summary>
        /// The same pattern as ContactMemberMenuItem, but for ExternalMember.
        /// </summary>
        internal class ExternalMemberMenuItem : MenuItem {
            /// <summary>
            /// Set only in the constructor.
            /// </summary>
            private ExternalMember m_externalmember;

            /// <summary>
            /// Hands caption and handler to the MenuItem base constructor.
            /// </summary>
            internal ExternalMemberMenuItem(ExternalMember externalmember, string sText, EventHandler eventhandler) : base(sText, eventhandler) {
                m_externalmember = externalmember;
            }

            /// <summary>
            /// Read-only access to the member given at construction.
            /// </summary>
            internal ExternalMember ExternalMember {
                get {
                    return m_externalmember;
                }
            }
        }
        #endregion
        /// <summary>
        /// Takes two arguments separated by '#'. With l_sCheckCallnumberProblem and
        /// l_sCheckCallnumberSolution it yields "At least two participants have the same call
        /// number selected.#Solution:#Change one of the call numbers or delete one of the duplicate
        /// participants."
        /// </summary>
        private static string l_sSolution = Lng.GetString("ConferenceDialog", "msgbox.Solution", "{0}#Solution:#{1}");
        /// <summary>
        /// A problem text that fits {0} of l_sSolution.
        /// </summary>
        private static string l_sCheckCallnumberProblem = Lng.GetString("ConferenceDialog", "msgbox.CheckCallnumber.Problem", "At least two participants have the same call number selected.");
        /// <summary>
        /// A solution text that fits {1} of l_sSolution.
        /// </summary>
        private static string l_sCheckCallnumberSolution = Lng.GetString("ConferenceDialog", "msgbox.CheckCallnumber.Solution", "Change one of the call numbers or delete one of the duplicate participants.");
        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string l_sNoProblemText = Lng.GetString("ConferenceDialog", "msgbox.CheckCallnumber.NoProblemText", "no additional problem information available");

        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string l_sCheckCallOutForModerators = Lng.GetString("ConferenceDialog", "msgbox.CheckCallOutForModerators", "At least one moderator must be 'Call-Out' in a moderated conference.");

        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string l_sNoValidWebProviderSelected = Lng.GetString("ConferenceDialog", "msgbox.NoValidWebProviderSelected", "You did not select a valid web connector.");
        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string l_sStartWebPart = Lng.GetString("ConferenceDialog", "buttonToolTipp.StartWebPart", "Start the web part for this conference.");

        /// <summary>
        /// Has no placeholder.
        /// </summary>
        private static string l_sNoEmailClient = Lng.GetString("ConferenceDialog", "buttonSendNotification.NoEmailClient", "There is no email client set up. You must install and configure a email client to be able to send a conference notification.");

        /// <summary>
        /// Ends in a question, so it suits a yes/no prompt; it takes no arguments.
        /// </summary>
        private static string l_sConferenceNotApplied = Lng.GetString("ConferenceDialog", "buttonSendNotification.ConferenceNotApplied", "The conference is not yet applied, so it may not be possible to add all conference data (e.g. PIN) automaticaly. Do you want to create the message anyway?");

        //DataGridViewEx is needed for we need to handle OnCellPainting to display the proper Icon
        internal class DataGridViewEx : DataGridView {
            /// <summary>
            /// Extends the default painting for one header cell. The outer members it reads,
            /// m_static_conference and both images, are used without an instance, so they are
            /// static members of ConferenceDialog and shared by all grids.
            /// </summary>
            protected override void OnCellPainting(System.Windows.Forms.DataGridViewCellPaintingEventArgs e) {
                // The header cell is painted first, so the icon is drawn on top of the
                // already-painted header and fills the whole cell bounds.
                base.OnCellPainting(e);
                // A RowIndex of -1 is the column header row, and only the header at index 7 is
                // affected. The cast to object makes the null test a reference comparison that
                // skips any overloaded == on the conference type. The icon is drawn only for a
                // conference that is not Active and is Changable.
                if ((e.RowIndex == -1) && (e.ColumnIndex == 7) && ((object)m_static_conference != null) && (!m_static_conference.Active) && m_static_conference.Changable) {
                    // Repaints the whole header, background, border and text, before the icon is
                    // drawn over the cell bounds.
                    e.Paint(e.CellBounds, System.Windows.Forms.DataGridViewPaintParts.All);
                    // Marks the event handled so the grid does not paint this cell again over the
                    // icon.
                    e.Handled = true;
                    // True selects the all-out image and false the all-in image; the toggle starts
                    // false, so the all-in image shows first.
                    if (m_bToogleDirectionToDialIn) {
                        // When the image is null the header keeps its repainted look with no icon,
                        // and the event is still marked handled.
                        if (m_imageDirectionAllOut != null) {
                            e.Graphics.DrawImage(m_imageDirectionAllOut, e.CellBounds);
                        }
                    } else {
                        // The same null guard for the all-in image.
                        if (m_imageDirectionAllIn != null) {
                            e.Graphics.DrawImage(m_imageDirectionAllIn, e.CellBounds);
                        }
                    }
                }
            }
        }

    }
}
