using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Siemens.Collections;
using Siemens.Collections.Generic;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Base.Interoperation;
using Siemens.OptiClient.ConferenceService;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.EventBroker;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.PresenceService;
using Siemens.OptiClient.Runtime;
using Siemens.Runtime;
using Siemens.Windows.Forms;

namespace Siemens.OptiClient.WorkgroupUtils {
   /// <summary>
   /// Dialog for handling conferences.
   /// </summary>
   public partial class ConferenceDialog : Dialog {
      /// <summary>
      /// The WebConferenceProvider from the Configuration should not be overwritten if we change the CallerType to UserDialupNecessary
      /// </summary>
      private const int c_iDontChangeWebConferenceProvider = -2;

      /// <summary>
      /// The requested application does not exist or is not installed on this machine.
      /// </summary>
      private const int c_iApplicationNotFound = -2147221003;
      /// <summary>
      /// An attempt was made to open a document using ShellExecute but the document does not have an application associated with it.
      /// </summary>
      private const int c_iNoApplicationAssociated = 1155;

      /// <summary>
      /// User are alerted if amount of participants in a conference call exceeds this number.
      /// </summary>
      private const int c_AlertParticipantsExceeds = 15;

      /// <summary>
      /// Table identifier for the conference members table.
      /// </summary>
      private const string c_sMembersTableId = "Members";
      /// <summary>
      /// Column identifier for the column, where the conference member's select state is stored.
      /// </summary>
      private const string c_sMembersTableColumnIdSelect = "Select";
      /// <summary>
      /// Column identifier for the column, where the conference member's type is stored.
      /// </summary>
      private const string c_sMembersTableColumnIdType = "Type";
      /// <summary>
      /// Column identifier for the column, where the conference member's text is stored.
      /// </summary>
      private const string c_sMembersTableColumnIdText = "Text";
      /// <summary>
      /// Column identifier for the column, where the conference member's role text is stored.
      /// </summary>
      private const string c_sMembersTableColumnIdRoleText = "RoleText";
      /// <summary>
      /// Column identifier for the column, where the conference member's call out address is stored.
      /// </summary>
      private const string c_sMembersTableColumnIdCallOutAddress = "CallOutAddress";
      /// <summary>
      /// Column identifier for the column, where the conference member's call out address state is stored (state: in conversation or not).
      /// </summary>
      private const string c_sMembersTableColumnIdCallOutAddressImage = "CallOutAddressImage";
      /// <summary>
      /// Column identifier for the column, where the conference member sign is stored.
      /// </summary>
      private const string c_sMembersTableColumnIdSign = "Sign";
      /// <summary>
      /// Column identifier for the column, where the conference member's direction is stored.
      /// </summary>
      private const string c_sMembersTableColumnIdDirection = "Direction";

      /// <summary>
      /// Index of the column, where the conference member's direction is stored.
      /// </summary>
      /// <remarks>
      /// We must use the index of the column here because we recreate this column.
      /// If we use the column's id to refer to it, it is complicated to determine needed index values in the view.
      /// </remarks>
      private const int c_iMembersTableColumnIdDirection = 7;
      /// <summary>
      /// Column identifier for the column, where the conference member delete button is stored.
      /// </summary>
      private const string c_sMembersTableColumnIdDelete = "DeleteButton";
      /// <summary>
      /// Column identifier for the column, where the conference member object is stored (not visible).
      /// </summary>
      private const string c_sMembersTableColumnIdMember = "MemberObject";

      /// <summary>
      /// Table identifier for the conference artefacts table.
      /// </summary>
      private const string c_sArtefactsTableId = "Artefacts";
      /// <summary>
      /// Column identifier for the column, where the conference artefact's select state is stored.
      /// </summary>
      private const string c_sArtefactsTableColumnIdSelect = "Select";
      /// <summary>
      /// Column identifier for the column, where the conference artefact's url is stored.
      /// </summary>
      private const string c_sArtefactsTableColumnIdUrl = "Url";
      /// <summary>
      /// Column identifier for the column, where the conference artefact's browse button is stored.
      /// </summary>
      private const string c_sArtefactsTableColumnIdBrowse = "BrowseButton";
      /// <summary>
      /// Column identifier for the column, where the conference artefact's delete button is stored.
      /// </summary>
      private const string c_sArtefactsTableColumnIdDelete = "DeleteButton";
      /// <summary>
      /// Column identifier for the column, where the conference artefact object is stored (not visible).
      /// </summary>
      private const string c_sArtefactsTableColumnIdArtefact = "ArtefactObject";

      private Forms.ContextMenu contextMenuCommAddr;
      #region Controls
      private Forms.Panel panelConference;
      private Forms.Textbox textboxDocument;
      private Forms.Label labelDocument;
      private Forms.Textbox textboxPin;
      private Forms.Combobox comboboxWebConferenceProvider;
      private Forms.Label labelWebConferenceProvider;
      private Forms.Button buttonSendNotification;
      private Forms.Checkbox checkboxModerated;
      private Forms.Checkbox checkboxRecordName;
      private Forms.Label labelArtefacts;
      private Forms.Simplelabel labelPin;
      private Forms.DataGridView datagridviewArtefacts;
      private Forms.Button buttonPinGenerate;
      private DataGridViewCheckBoxColumn datagridviewcheckboxcolumnArtefactsSelect;
      private DataGridViewTextBoxColumn datagridviewtextboxcolumnArtefactsText;
      private Forms.DataGridViewButtonColumn datagridviewbuttoncolumnArtefactsBrowse;
      private Forms.DataGridViewButtonColumn datagridviewbuttoncolumnArtefactsDelete;
      private Forms.Textbox textboxBridgeNumber;
      private Forms.Label labelBridgeNumber;
      private Forms.Textbox textboxBridgeNumberTollfree;
      private Forms.Label labelBridgeNumberTollfree;
      private Forms.Panel panelCommands;
      private Forms.Textbox textboxPinModerator;
      private Forms.Simplelabel labelPinModerator;
      private Forms.Picturebox pictureboxAttention;
      private Forms.Label labelJoinOptions;
      private Forms.Label labelOptions;
      private System.Windows.Forms.Panel panel1;
      private Forms.Optionbox optionboxAcceptReject;
      private Forms.Optionbox optionboxAddOnAnswer;
      private Forms.Button buttonArtefactAdd;
      private Forms.Textbox textboxAddMember;
      private DataGridViewCheckBoxColumn datagridviewcheckboxcolumnMembersSelect;
      private DataGridViewImageColumn datagridviewimagecolumnMembersType;
      private DataGridViewTextBoxColumn datagridviewtextboxcolumnMembersText;
      private DataGridViewTextBoxColumn datagridviewtextboxcolumnMembersCallOutAddress;
      private DataGridViewImageColumn datagridviewimagecolumnMembersCallOutAddress;
      private DataGridViewTextBoxColumn datagridviewtextboxcolumnMembersRole;
      private DataGridViewImageColumn datagridviewimagecolumnMembersSign;
      private DataGridViewImageColumn datagridviewimagecolumnMembersDirection;
      private Forms.DataGridViewButtonColumn datagridviewimagecolumnMembersDelete;
      private Forms.Checkbox checkboxPreventServerEmailNotification;
      private Forms.Button buttonCopyToClipboard1;
      #endregion Controls

      #region Fields
      /// <summary>
      /// List of all web conference providers with the graduation beeing a bitflag combination of the following:
      /// if it is configured completely, the bit 0x02 is set
      /// if it is the default, bit 0x01 is set.
      /// </summary>
      private System.Collections.Generic.Dictionary<string, int> m_dConfiguredWebConferenceProviders;
      /// <summary>
      /// Holds every known web conference provider, unlike m_dConfiguredWebConferenceProviders,
      /// which is limited to configured ones with their bit flags.
      /// </summary>
      private System.Collections.Generic.Dictionary<string, int> m_dAllWebConferenceProviders;

      /// <summary>
      /// Unsaved-change state. It is cleared after construction and when the user's edits are
      /// discarded on close.
      /// </summary>
      private bool m_bMadeChanges;
      /// <summary>
      /// Set when the dialog is closed by the program rather than the user. CloseMe then keeps the
      /// conference changes instead of discarding them.
      /// </summary>
      private bool m_bDialogClosedByCode;
      private bool m_bEnableCallnumberCheck;

      /// <summary>
      /// One subscribed address per contact, so a contact can be subscribed for presence at most
      /// once at a time.
      /// </summary>
      private System.Collections.Generic.Dictionary<Contact, CommAddr> m_dictionaryPresenceSubscribedCommAddrs = new System.Collections.Generic.Dictionary<Contact, CommAddr>();

      private bool m_bLicenseMeetMeConference;
      private bool m_bLicenseWebConference;

      // to handle join option change, or to prevent endless recursion.
      private bool m_bChangeAllowed = true;
      private bool m_bLeaderlessAndAllCallIn;

      private static Conference m_static_conference; // workaround to be able to close all opend contact dialogs without the need to create this class

      private string m_sCalloutAddress = "";
      private bool m_bVoiceOnly = true;
      private Conference m_conference;

      private StatusService m_statusService;

      private DataTable m_datatableMembers;
      private DataTable m_datatableArtefacts;
      private Image m_imageCopyToClipboard;
      private Image m_imageAddToMembers;
      private Image m_imageContactMember;
      private Image m_imageExternalMember;
      private Image m_imageOutlookMember;
      private Image m_imageDelete;
      private Image m_imageFileOpen;
      private Image startConferenceImage;
      private Image startWebConferenceImage;
      private Image m_imageDetailsShow;
      private Image m_imageDetailsHide;
      private Image contactListImage;
      private Image m_imageLocked;

      private static Image m_imageDirectionOut;
      private static Image m_imageDirectionIn;
      private static Image m_imageDirectionAllOut;
      private static Image m_imageDirectionAllIn;

      private static Image m_imageCombobox;
      private static Image m_imageComboboxAttention;
      private static Image m_imageAttention;
      #endregion Fields

      #region Dialog Controls
      private Forms.Panel panelMain;
      private Forms.Textbox textboxDescription;
      private Forms.Textbox textboxTitle;
      private Forms.Label labelMembers;
      private Forms.Label labelDescription;
      private Forms.Label labelName;
      private Forms.Button buttonCancel;
      private Forms.Button buttonOk;
      private Forms.Button buttonDelete;
      private Forms.Combobox comboboxMember;
            private Forms.Label labelMember;
            private Forms.Button buttonMemberAdd1;
            private Forms.Button buttonMemberSearch1;
            private DataGridViewEx datagridviewMembers;
      private Forms.Tooltip datagridviewMembersToolTip;
      private Forms.Tooltip tooltipArtefactsDataGridView;
      private Forms.Button buttonStart;
      private Forms.Button buttonDetails;
      private Forms.Label labelDetails;
      private Forms.Button buttonApply;
      #endregion Dialog Controls

      /// <summary>
      /// Decodes data dropped onto the dialog.
      /// </summary>
      private Decoder m_decoderDragDrop;

      private SmartSearchResultForm _smartSearchResultForm;
      private ShowPopupWindow _showPopupWindow;

      // flag to indicate, if the contact can be modified
      // only set to false, when the contact is providered and not settable
      private bool m_bEnableWebConferenceProvider = false;
      /// <summary>
      /// Row of the members grid that is being edited.
      /// </summary>
      private int m_iEditingRow;
      /// <summary>
      /// Upper bound of results shown by the smart search.
      /// </summary>
      private int _iMaxSearchResult = 10;

      #region Events
      /// <summary>
      /// Event publication of opening the OptiClient contact search dialog.
      /// </summary>
      [EventPublication("directorysearch://SearchDialog/OpenEx")]
      public event EventHandler<DirectorySearchEventArgs> DirectorySearchDialogOpen;
      #endregion Events

      #region Ctor
      /// <summary>
      /// Constructs an instance of the dialog.
      /// </summary>
      /// <param name="conference"> The Conference </param>
      public ConferenceDialog(Conference conference)
         : this(conference, "", true) {
      }

      /// <summary>
      /// Constructs an instance of the dialog.
      /// </summary>
      /// <param name="conference"> Already existing Conference or null </param>
      /// <param name="sCallOutAddress"> Address of the callout </param>
      /// <param name="bVoiceOnly"> Type of conference </param>
      public ConferenceDialog(Conference conference, string sCallOutAddress, bool bVoiceOnly) {
         TWE("ConferenceDialog.ctor", null);

         // With no conference the constructor stops here, so no control is created and no handler
         // is attached; every later step assumes m_conference is set.
         m_conference = conference;

         if (m_conference == null) {
            return;
         }

         m_sCalloutAddress = sCallOutAddress;

         // When no call-out address is passed in, the address of the own member's URI is used
         // instead. It is used only if MyOwn, its Uri and the address are all present; otherwise
         // the empty string passed in stays.
         if (string.IsNullOrEmpty(sCallOutAddress) && m_conference.MyOwn != null && m_conference.MyOwn.Uri != null && !string.IsNullOrEmpty(m_conference.MyOwn.Uri.Address)) {
            m_sCalloutAddress = m_conference.MyOwn.Uri.Address;
         }

         m_bVoiceOnly = bVoiceOnly;
         m_bLicenseMeetMeConference = m_conference.ConferenceService.LicenseMeetMeConference;
         m_bLicenseWebConference = m_conference.ConferenceService.LicenseWebConference;
         foreach (StatusService statusService in Plugins.PluginManager.GetServices<StatusService>()) {
            if (statusService.Id == "OpenScapeUserStatus") {
               m_statusService = statusService;
               break;
            }
         }

         // load all images before initalize component!!
         LoadImages();

         // LoadImages has to run first because the designer code assigns these images to controls,
         // and a null image there would leave the controls blank.
         InitializeComponent();

         // Both tooltips start inactive and are switched on only when a cell needs one. The 400 ms
         // delay keeps them from popping up while the pointer just passes over the grid.
         datagridviewMembersToolTip = new Forms.Tooltip();
         datagridviewMembersToolTip.Active = false;
         datagridviewMembersToolTip.InitialDelay = 400;
         tooltipArtefactsDataGridView = new Forms.Tooltip();
         tooltipArtefactsDataGridView.Active = false;
         tooltipArtefactsDataGridView.InitialDelay = 400;

         // set DefaultCelStyle NullValue set to null to support legacy code layers
         datagridviewimagecolumnMembersType.DefaultCellStyle.NullValue = null;
         datagridviewimagecolumnMembersDirection.DefaultCellStyle.NullValue = null;
         datagridviewimagecolumnMembersSign.DefaultCellStyle.NullValue = null;
         datagridviewtextboxcolumnMembersCallOutAddress.DefaultCellStyle.NullValue = null;
         datagridviewimagecolumnMembersCallOutAddress.DefaultCellStyle.NullValue = null;
         datagridviewtextboxcolumnArtefactsText.DefaultCellStyle.NullValue = null;

         buttonMemberSearch1.BackImage = contactListImage;
         buttonCopyToClipboard1.BackImage = m_imageCopyToClipboard;

         // Registering with the event inspector wires attributed publications such as
         // DirectorySearchDialogOpen, so it must run before anything raises them.
         EventInspector.Register(this);

         RegisterForUpdates();

         SetDialogTexts();

         // The grey hint text marks the box as empty. Input handling has to treat this exact text
         // as "nothing entered" and not as a name or number.
         comboboxMember.Text = l_sNameOrNumber;
         comboboxMember.ForeColor = System.Drawing.Color.Gray;
         textboxAddMember.Text = l_sNameOrNumber;
         textboxAddMember.ForeColor = System.Drawing.Color.Gray;

         m_bToogleDirectionToDialIn = false;

         InitComponentData();

         GotFocus += new EventHandler(ConferenceDialog_GotFocus);

         m_conference.ConferenceService.TemplatesManager.ItemRemoved += new ListManager<Conference>.ItemEventHandler(TemplatesManager_ItemRemoved);

         #region Set initial control data from Conference after everything is initialized

         // Each handler is attached first and then called once with a null sender, which copies
         // the current conference value into its control. Attaching before seeding means a change
         // that arrives in between is not lost.
         m_conference.BridgeNumberChanged += new EventHandler(Conference_BridgeNumberChanged);
         Conference_BridgeNumberChanged(null, EventArgs.Empty);
         m_conference.DescriptionChanged += new EventHandler(Conference_DescriptionChanged);
         Conference_DescriptionChanged(null, EventArgs.Empty);
         m_conference.JoinOptionChanged += new EventHandler(Conference_JoinOptionChanged);
         Conference_JoinOptionChanged(null, EventArgs.Empty);
         m_conference.ModeratedChanged += new EventHandler(Conference_ModeratedChanged);
         Conference_ModeratedChanged(null, EventArgs.Empty);
         m_conference.PinChanged += new EventHandler(Conference_PinChanged);
         Conference_PinChanged(null, EventArgs.Empty);
         m_conference.RecordNameChanged += new EventHandler(Conference_RecordNameChanged);
         Conference_RecordNameChanged(null, EventArgs.Empty);
         m_conference.PreventServerEmailNotificationChanged += new EventHandler(Conference_PreventServerEmailNotificationChanged);
         Conference_PreventServerEmailNotificationChanged(null, EventArgs.Empty);
         m_conference.TitleChanged += new EventHandler(Conference_TitleChanged);
         Conference_TitleChanged(null, EventArgs.Empty);
         // The web provider handler fills and selects the provider combobox, so it must run before
         // m_bEnableWebConferenceProvider is computed below from Items.Count and SelectedIndex.
         m_conference.WebProviderChanged += new EventHandler(Conference_WebProviderChanged);
         Conference_WebProviderChanged(null, EventArgs.Empty);
         // The provider can be chosen only if there are more than two entries and either a
         // startable ad hoc conference already has a provider other than the first entry selected,
         // or a conference that is not startable still shows the first entry.
         m_bEnableWebConferenceProvider =
          (m_conference.Startable && m_conference.Adhoc && comboboxWebConferenceProvider.Items.Count > 2 && comboboxWebConferenceProvider.SelectedIndex > 0) ||
          (!m_conference.Startable && comboboxWebConferenceProvider.Items.Count > 2 && comboboxWebConferenceProvider.SelectedIndex == 0);

         // The changeable, deletable and startable handlers run after the data handlers, so the
         // enabled states they set are not overridden by the seeding above.
         m_conference.ChangableChanged += new EventHandler(Conference_ChangableChanged);
         Conference_ChangableChanged(null, EventArgs.Empty);
         m_conference.DeletableChanged += new EventHandler(Conference_DeletableChanged);
         Conference_DeletableChanged(null, EventArgs.Empty);
         m_conference.StartableChanged += new EventHandler(Conference_StartableChanged);
         Conference_StartableChanged(null, EventArgs.Empty);
         #endregion

         // The member table must exist before the existing members are added through the ItemAdded
         // handlers below.
         InitMembersComponent();

         // The flag starts as "not moderated" and is cleared by any member who does not dial in.
         // So it stays true only for an unmoderated conference where every member dials in, and
         // with no members at all it is just !Moderated.
         m_bLeaderlessAndAllCallIn = !m_conference.Moderated;
         m_conference.ContactMembersManager.ItemAdded += new ListManager<ContactMember>.ItemEventHandler(ContactMembersManager_ItemAdded);
         m_conference.ContactMembersManager.ItemRemoved += new ListManager<ContactMember>.ItemEventHandler(ContactMembersManager_ItemRemoved);

         foreach (ContactMember contactMember in m_conference.ContactMembersManager.Items) {
            // Existing members go through the same ItemAdded handler as live additions, so the
            // table fills in one way only.
            ContactMembersManager_ItemAdded(null, new ListManager<ContactMember>.ItemEventArgs(contactMember));
            if (conference.Adhoc) {
               // For an ad hoc conference every earlier dial-in request is reset. A failed reset
               // is reported, but the loop goes on with the remaining members.
               ResultArgs result = contactMember.ChangeDialInRequest(false); // reset all requested call ins
               if (!result.Successful) {
                  Forms.MessageBox.Show(this, GetResultArgsOutput(result), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
               }
            }
            // DialIn is read after the reset, so for an ad hoc conference the flag reflects the
            // state after the reset.
            if (!contactMember.DialIn) {
               m_bLeaderlessAndAllCallIn = false;
            }
         }

         // The creator is seeded only after the contact members are in the table, because the
         // creator may be one of those rows.
         m_conference.CreatorChanged += new EventHandler(Conference_CreatorChanged);
         Conference_CreatorChanged(null, EventArgs.Empty);

         m_conference.ExternalMembersManager.ItemAdded += new ListManager<ExternalMember>.ItemEventHandler(ExternalMembersManager_ItemAdded);
         m_conference.ExternalMembersManager.ItemRemoved += new ListManager<ExternalMember>.ItemEventHandler(ExternalMembersManager_ItemRemoved);

         foreach (ExternalMember externalMember in m_conference.ExternalMembersManager.Items) {
            ExternalMembersManager_ItemAdded(null, new ListManager<ExternalMember>.ItemEventArgs(externalMember));
            if (conference.Adhoc) {
               ResultArgs result = externalMember.ChangeDialInRequest(false); // reset all requested call ins
               if (!result.Successful) {
                  Forms.MessageBox.Show(this, GetResultArgsOutput(result), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
               }
            }

            if (!externalMember.DialIn) {
               m_bLeaderlessAndAllCallIn = false;
            }
         }

         // As with the members, the artefact table is built before the existing artefacts are
         // replayed into it.
         InitArtefactsComponent();

         // register to receive events for all artefact lists
         m_conference.ArtefactsManager.ItemAdded += new ListManager<Artefact>.ItemEventHandler(ArtefactsManager_ItemAdded);
         m_conference.ArtefactsManager.ItemRemoved += new ListManager<Artefact>.ItemEventHandler(ArtefactsManager_ItemRemoved);

         foreach (Artefact artefact in conference.ArtefactsManager.Items) {
            ArtefactsManager_ItemAdded(null, new ListManager<Artefact>.ItemEventArgs(artefact));
         }

         if (m_bEnableWebConferenceProvider) {
            pictureboxAttention.Visible = true;
         }

         buttonSendNotification.Visible = true;
         textboxDocument.Text = "";

         // The seeding above goes through the same handlers as user edits. Clearing the flag here
         // makes the dialog open with no unsaved changes.
         SetMadeChanges(false);
         m_bDialogClosedByCode = false;
         // The call number check is switched on only now, so the values seeded into the controls
         // are not checked as user input.
         m_bEnableCallnumberCheck = true;

         TWL("ConferenceDialog._ctor", null);
      }
      #endregion Ctor

      #region Methods
      /// <summary>
      /// Closes me.
      /// </summary>
      private void CloseMe() {
         // Every handler attached in the constructor is detached here. Otherwise the conference
         // and its managers keep a reference to this dialog and keep calling it after it is
         // closed. Removing with a new delegate works because delegates compare equal by target
         // and method.
         Closed -= new EventHandler(ConferenceDialog_Closed);
         GotFocus -= new EventHandler(ConferenceDialog_GotFocus);
         m_conference.ConferenceService.TemplatesManager.ItemRemoved -= new ListManager<Conference>.ItemEventHandler(TemplatesManager_ItemRemoved);
         ContactManager.ContactGroups.Added -= new ContactGroupEventHandler(ContactManager_ContactGroupAdded);
         ContactManager.ContactGroups.Removed -= new ContactGroupEventHandler(ContactManager_ContactGroupRemoved);
         m_conference.ChangableChanged -= new EventHandler(Conference_ChangableChanged);
         m_conference.DeletableChanged -= new EventHandler(Conference_DeletableChanged);
         m_conference.StartableChanged -= new EventHandler(Conference_StartableChanged);
         m_conference.BridgeNumberChanged -= new EventHandler(Conference_BridgeNumberChanged);
         m_conference.CreatorChanged -= new EventHandler(Conference_CreatorChanged);
         m_conference.DescriptionChanged -= new EventHandler(Conference_DescriptionChanged);
         m_conference.JoinOptionChanged -= new EventHandler(Conference_JoinOptionChanged);
         m_conference.ModeratedChanged -= new EventHandler(Conference_ModeratedChanged);
         m_conference.PinChanged -= new EventHandler(Conference_PinChanged);
         m_conference.PreventServerEmailNotificationChanged -= new EventHandler(Conference_PreventServerEmailNotificationChanged);
         m_conference.TitleChanged -= new EventHandler(Conference_TitleChanged);
         m_conference.TitleChanged -= new EventHandler(Conference_TitleChanged);
         m_conference.DescriptionChanged -= new EventHandler(Conference_DescriptionChanged);
         m_conference.ModeratedChanged -= new EventHandler(Conference_ModeratedChanged);
         m_conference.RecordNameChanged -= new EventHandler(Conference_RecordNameChanged);
         m_conference.PinChanged -= new EventHandler(Conference_PinChanged);
         m_conference.WebProviderChanged -= new EventHandler(Conference_WebProviderChanged);
         m_conference.ContactMembersManager.ItemAdded -= new ListManager<ContactMember>.ItemEventHandler(ContactMembersManager_ItemAdded);
         m_conference.ContactMembersManager.ItemRemoved -= new ListManager<ContactMember>.ItemEventHandler(ContactMembersManager_ItemRemoved);
         m_conference.ExternalMembersManager.ItemAdded -= new ListManager<ExternalMember>.ItemEventHandler(ExternalMembersManager_ItemAdded);
         m_conference.ExternalMembersManager.ItemRemoved -= new ListManager<ExternalMember>.ItemEventHandler(ExternalMembersManager_ItemRemoved);
         m_conference.ArtefactsManager.ItemAdded -= new ListManager<Artefact>.ItemEventHandler(ArtefactsManager_ItemAdded);
         m_conference.ArtefactsManager.ItemRemoved -= new ListManager<Artefact>.ItemEventHandler(ArtefactsManager_ItemRemoved);

         // When the user closes the dialog, pending edits on the conference are thrown away. When
         // code closes it, m_bDialogClosedByCode is set and the changes are kept for whoever
         // closed it.
         if (!m_bDialogClosedByCode) {
            m_conference.DiscardChanges();
            SetMadeChanges(false);
         }
      }

      #endregion Methods
   }
}
