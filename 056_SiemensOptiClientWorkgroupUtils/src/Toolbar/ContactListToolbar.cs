/*
 * Provides a toolbar control that sits above a contact list or conference list grid. It offers a
 * search box with a smart-search popup, add-contact, delete and create-conference buttons, and
 * start-conference and web-conference split buttons that carry per-device menus. Each button's
 * enabled state is recomputed from the attached lists' selection and flags, from the conference
 * service's licenses and connection, and from the shared contact service's connection. Service
 * events are posted back to the UI thread before controls are touched. Actions go to the contact
 * list if one is attached, otherwise to the conference list, or are published as broker events.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Siemens.Diagnostics;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.ConferenceService;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.EventBroker;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.WorkgroupUtils.DatagridView;
using Siemens.OptiClient.WorkgroupService;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.UserData;
using Siemens.OptiClient.UserDeviceService;
using Siemens.OptiClient.Plugins.Services;
using Siemens.Runtime;
using String = System.String;
using Siemens.Windows.Forms;

using Application = Siemens.OptiClient.Runtime.Application;
using MenuItem = Siemens.OptiClient.Forms.MenuItem;

namespace Siemens.OptiClient.WorkgroupUtils.Toolbar
{
    public class ContactListToolbar : System.Windows.Forms.UserControl
    {
        #region Eventing

        /// <summary>
        /// Raised by ConferenceManagementExist as a query: a subscriber reports that conference
        /// management is present by setting Handled to true. With no subscriber, the answer is
        /// false.
        /// </summary>
        [EventPublication("conference://ConferenceManagement/Available")]
        public event EventHandler<HandledEventArgs> IsConferenceManagementAvailable;

        /// <summary>
        /// Raised by the add-conference button, carrying the contact list's selected contacts or an
        /// empty array when no contact list is attached.
        /// </summary>
        [EventPublication("conference://ConferenceManagement/Create")]
        public event EventHandler<ContactsEventArgs> ConferenceManagementCreate; 

        /// <summary>
        /// Raised when the smart search falls back to a directory search, carrying the text
        /// currently typed in the search box.
        /// </summary>
        [EventPublication("directorysearch://SearchDialog/OpenEx")]
        public event EventHandler<DirectorySearchEventArgs> DirectorySearchDialogOpen;

        #endregion

        #region class members

        /// <summary>
        /// Device names longer than this are cut in the device menu. A 25-character name becomes
        /// its first 20 characters plus "...", 23 characters in all. A name of exactly 20
        /// characters is kept whole.
        /// </summary>
        private const int _iMaxDisplayNameLength = 20;

        /// <summary>
        /// These texts are resolved once, when the type is initialized, and shared by every toolbar
        /// instance. The constructor copies them over the designer's tooltip values.
        /// </summary>
        private static string l_sWorkgroupStartConference = Lng.GetString("ContactList", "WorkgroupStartConference.Text", "Konferenz starten");
        private static string l_sWorkgroupStarWebConference = Lng.GetString("ContactList", "WorkgroupStartWebConference", "Start Web Conference");

        private static string l_sbuttonDeleteTooltip = Lng.GetString("ContactList", "buttonDelete.ToolTipText", "Entfernen");
        private static string l_sbuttonAddConference = Lng.GetString("ContactList", "buttonAddConference.ToolTipText", "Erstellt eine neue Konferenz");
        private static string l_sbuttonAddContactTooltip = Lng.GetString("ContactList", "buttonAddContact.ToolTipText", "Kontakt hinzufügen");
        private static string l_spanelSearchTooltip = Lng.GetString("ContactList", "panelSearch.ToolTipText", "Name in der Kontaktliste finden");        
        private static string l_scomboBoxSearchInfoText = Lng.GetString("ContactList", "comboBoxSearch.InfoText", "<In Kontaktliste suchen>");
        private static string l_smenuItemHandoverDeviceOther = Lng.GetString("ContactList", "menuItemHandoverDeviceOther.Text", "Other Device...");
        private static string l_stargetDialog = Lng.GetString("ContactList", "targetDialog.Text", "Temporary calling device:");

        private static readonly string l_DirectorySearchDialogText = Lng.GetString("ContactList", "DirectorySearchDialog.Text", "Directory Search");

        /// <summary>
        /// Set from outside through the two grid-view properties below. Either list, both or
        /// neither may be attached. Where both are attached, the contact list takes precedence for
        /// delete and start-conference actions.
        /// </summary>
        private IContactList _contactList;
        private IConferenceList _conferenceList;
        private UserDataService _userDataService;

        /// <summary>
        /// The split buttons and their commands are created only when the conference service exists
        /// at construction time. Otherwise they stay null, which is why later code checks them for
        /// null.
        /// </summary>
        private CommandButton m_commandButtonStartConference = null;
        private CommandButton m_commandButtonStartWebConference = null;
        private Command m_commandStartConference = null;
        private Command m_commandStartWebConference = null;
        /// <summary>
        /// Created on the first non-empty search text and then reused. Null until then, so the hide
        /// helper checks it first.
        /// </summary>
        private ShowPopupWindow _showPopupWindow = null;
        private SmartSearchResultForm _smartSearchResultForm = null;
        private ConferenceService.ConferenceService _conferenceService = null;
        /// <summary>
        /// Fetched again every time the device menu is rebuilt.
        /// </summary>
        private UserDeviceService.UserDeviceService userDeviceService = null;
        /// <summary>
        /// Looked up by id in the constructor. When it is null, contact editing counts as always
        /// allowed.
        /// </summary>
        private Service _sharedServicesContactService;

        /// <summary>
        /// The "other device" entries are kept across menu rebuilds and appended as the last item
        /// of each device menu.
        /// </summary>
        private MenuItem menuItemHandoverDeviceOther;
        private MenuItem menuItemHandoverDeviceOtherWeb;
        /// <summary>
        /// Maximum number of hits the smart search result form is asked for on each search.
        /// </summary>
        private int _iMaxSearchResult = 10;

        #endregion

        #region designer members

        private System.ComponentModel.IContainer components = null;
        private Siemens.OptiClient.Forms.Panel panelContainer;
        private Siemens.OptiClient.Forms.Panel panelSearch;
        private Siemens.OptiClient.Forms.Panel panelConference;
        private ContactInfoTextbox textInfoboxSearch;
        private Siemens.OptiClient.Forms.Button buttonAddConference;
        private Siemens.OptiClient.Forms.Button buttonAddContact;
        private Siemens.OptiClient.Forms.Button buttonDelete;
        private Siemens.OptiClient.Forms.Panel panelComboSearch;

        #endregion

        #region constructor

        /// <summary>
        /// Builds the designer layout first, then inserts the optional conference buttons and sets
        /// tooltips. Finally it computes the initial enabled state of the contact buttons.
        /// </summary>
        public ContactListToolbar()
        {
            // Hands the instance to EventInspector before any of its events can be raised.
            EventInspector.Register(this);

            InitializeComponent();

            // This is the only place the split buttons are created. If the service appears later,
            // they are never built.
            if (ConferenceService != null)
            {
                // With all children docked left, the position in the Controls collection decides
                // layout order. The start button takes the spacer panel's index, and the web
                // button then takes the start button's index, so both sit next to the spacer.
                int iChildIndex = panelContainer.Controls.GetChildIndex(this.panelConference);

                InitializeStartConferenceCommand();
                panelContainer.Controls.Add(this.m_commandButtonStartConference);
                panelContainer.Controls.SetChildIndex(this.m_commandButtonStartConference, iChildIndex);
                iChildIndex = panelContainer.Controls.GetChildIndex(this.m_commandButtonStartConference);

                this.m_commandButtonStartConference.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.m_commandButtonStartConference.TabStop = true;
                this.m_commandButtonStartConference.TabIndex = 10;
                menuItemHandoverDeviceOther = new MenuItem(l_smenuItemHandoverDeviceOther, menuItemHandoverDeviceOther_Click);
                menuItemHandoverDeviceOther.Image = ImageResources.GetImage("Device.OfficePhone");

                InitializeStartWebConferenceCommand();
                panelContainer.Controls.Add(this.m_commandButtonStartWebConference);
                panelContainer.Controls.SetChildIndex(this.m_commandButtonStartWebConference, iChildIndex);

                this.m_commandButtonStartWebConference.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.m_commandButtonStartWebConference.TabStop = true;
                this.m_commandButtonStartWebConference.TabIndex = 11;
                menuItemHandoverDeviceOtherWeb = new MenuItem(l_smenuItemHandoverDeviceOther, menuItemHandoverDeviceOtherWeb_Click);
                menuItemHandoverDeviceOtherWeb.Image = ImageResources.GetImage("Device.OfficePhone");                
            }

            // Stays disabled until an attached list reports DeleteEnabled, which
            // InitializeContactControls and UpdateToolbarItems check.
            this.buttonDelete.Enabled = false;

            this.buttonDelete.ToolTipText = l_sbuttonDeleteTooltip;
            this.buttonAddContact.ToolTipText = l_sbuttonAddContactTooltip;
            this.panelSearch.ToolTipText = l_spanelSearchTooltip;

            this.textInfoboxSearch.InfoText = l_scomboBoxSearchInfoText;
            textInfoboxSearch.ToolTipText = l_spanelSearchTooltip;
            
            this.buttonAddConference.ToolTipText = l_sbuttonAddConference;            

            // Subscribes to the shared contact service's connection changes so the add-contact
            // button follows its availability.
            _sharedServicesContactService = ContactListToolbar.GetServiceById("SharedServices.ContactService");
            if (_sharedServicesContactService != null)
            {
                _sharedServicesContactService.Connected += new EventHandler(SharedServicesContactService_Connected);
                _sharedServicesContactService.Disconnected += new EventHandler(SharedServicesContactService_Disconnected);
            }

            // At this point no list is attached, so delete stays disabled and only the add-contact
            // state is taken from the shared service.
            this.InitializeContactControls(null);
        }

        #endregion

        #region base members

        /// <summary>
        /// Without the conference service the method returns early: service events are never
        /// registered and the license-driven state is never initialized.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            
            if (ConferenceService == null)
            {
                if (Trace.Active)
                {
                    Trace.WriteLine("ConferenceService not available", "CLVCT");
                }

                return;
            }

            this.RegisterEvents();
            this.InitializeControls(null);
            this.InitializeContactListControls();
        }

        #endregion (base members

        #region private properties

        /// <summary>
        /// Editing is allowed when no shared contact service exists. Otherwise it follows that
        /// service's connection state.
        /// </summary>
        private bool ContactListEditEnabled
        {
            get
            {
                if (_sharedServicesContactService == null)
                {
                    return true;
                }
                return _sharedServicesContactService.IsConnected;
            }
        }

        /// <summary>
        /// Resolves the service on first read and caches it. A null lookup is retried on the next
        /// read.
        /// </summary>
        private UserDataService UserDataService
        {
            get
            {
                if (_userDataService == null)
                {
                    _userDataService = PluginManager.GetService(typeof(UserDataService)) as UserDataService;
                }

                return _userDataService;
            }
        }

        /// <summary>
        /// Assigning a different list attaches its SelectionChanged handler and refreshes button
        /// visibility and state. Assigning the same reference does nothing.
        /// </summary>
        public IContactList ContactListDataGridView
        {
            get 
            {
                return _contactList;
            }
            set
            {
                if (_contactList != value)
                {
                    _contactList = value;
                    this.OnContactListDataGridViewChanged();
                }
            }
        }

        /// <summary>
        /// Assigning a different list attaches selection and row-change handlers and refreshes the
        /// conference buttons.
        /// </summary>
        public IConferenceList ConferenceListDataGridView
        {
            get
            {
                return _conferenceList;
            }
            set
            {
                if (_conferenceList != value)
                {
                    _conferenceList = value;
                    this.OnConferenceListDataGridViewChanged();
                }
            }
        }

        /// <summary>
        /// Cached like UserDataService. Every null check in this class reads through this property
        /// and may trigger a lookup.
        /// </summary>
        private ConferenceService.ConferenceService ConferenceService
        {
            get
            {
                if (_conferenceService == null)
                {
                    _conferenceService = PluginManager.GetService(typeof(ConferenceService.ConferenceService)) as ConferenceService.ConferenceService;
                }
                return _conferenceService;
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Returns the first registered service whose Id matches case-insensitively, or null when
        /// none matches.
        /// </summary>
        internal static Service GetServiceById(string sId)
        {
            foreach (Service service in PluginManager.GetServices<Service>())
            {
                if (string.Compare(service.Id, sId, true) == 0)
                {
                    return service;
                }
            }

            return null;
        }

        /// <summary>
        /// The state parameter lets this method be posted through the sync context. Its value is
        /// ignored. The method sets the add-conference button from the meet-me license and then
        /// decides the web-conference controls.
        /// </summary>
        private void InitializeControls(object state)
        {
            if (ConferenceService != null)
            {
                if (ConferenceService == null)
                {
                    return;
                }

                buttonAddConference.Enabled = ConferenceService.LicenseMeetMeConference;
                // Returns when the service was missing at construction time and the web controls
                // were never created.
                if (m_commandButtonStartWebConference == null ||
                    menuItemHandoverDeviceOtherWeb == null)
                {
                    return;
                }

                // With a contact list attached, the web conference is offered only while at least
                // one contact is selected. Licenses are not checked here.
                if (ContactListDataGridView != null)
                {
                    if (ContactListDataGridView.SelectedContacts.Length <= 0)
                    {
                        m_commandButtonStartWebConference.Enabled = false;

                        menuItemHandoverDeviceOtherWeb.Enabled = false;
                    }
                    else
                    {
                        m_commandButtonStartWebConference.Enabled = true;
                        menuItemHandoverDeviceOtherWeb.Enabled = true;
                    }
                }
                else
                {
                    // This path has no contact list: the web controls are disabled unless the
                    // service says a web conference can be joined.
                    if (!ConferenceService.CanJoinWebConference())
                    {
                        m_commandButtonStartWebConference.Enabled = false;
                        menuItemHandoverDeviceOtherWeb.Enabled = false;
                        return;
                    }


                    if (ConferenceListDataGridView != null)
                    {
                        // The first selected conference decides. A WebProvider of "WebConfNone"
                        // disables the web button. An empty selection or any other provider falls
                        // back to the web license.
                        if (ConferenceListDataGridView.SelectedConferences.Length > 0 &&
                            !String.IsNullOrEmpty(ConferenceListDataGridView.SelectedConferences[0].WebProvider) &&
                             ConferenceListDataGridView.SelectedConferences[0].WebProvider.Equals("WebConfNone"))
                        {
                            m_commandButtonStartWebConference.Enabled = false;
                            menuItemHandoverDeviceOtherWeb.Enabled = false;
                        }
                        else
                        {
                            m_commandButtonStartWebConference.Enabled = ConferenceService.LicenseWebConference;
                            menuItemHandoverDeviceOtherWeb.Enabled = true;
                        }
                    }
                    else
                    {
                        m_commandButtonStartWebConference.Enabled = false;
                        menuItemHandoverDeviceOtherWeb.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Called only from OnLoad. UnregisterEvents removes the same handler methods, which works
        /// because delegates to the same method on the same instance compare equal.
        /// </summary>
        private void RegisterEvents()
        {
            if (this.ConferenceService != null)
            {
                this.ConferenceService.Connected         += new EventHandler(ConferenceService_Connected);
                this.ConferenceService.Disconnected      += new EventHandler(ConferenceService_Disconnected);

                this.ConferenceService.LicenseChanged    += new EventHandler(ConferenceService_LicenseChanged);
            }
        }

        private void UnregisterEvents()
        {
            if (this.ConferenceService != null)
            {
                this.ConferenceService.Connected -= new EventHandler(ConferenceService_Connected);
                this.ConferenceService.Disconnected -= new EventHandler(ConferenceService_Disconnected);

                this.ConferenceService.LicenseChanged -= new EventHandler(ConferenceService_LicenseChanged);
            }
        }

        /// <summary>
        /// Matches the SendOrPostCallback shape so the shared-service handlers can post it. Delete
        /// is enabled if either attached list allows it.
        /// </summary>
        private void InitializeContactControls(object state)
        {
            this.buttonAddContact.Enabled = ContactListEditEnabled;
            this.buttonDelete.Enabled = _contactList == null ? false : _contactList.DeleteEnabled;
            this.buttonDelete.Enabled |= _conferenceList == null ? false : _conferenceList.DeleteEnabled;
        }

        /// <summary>
        /// Shows the contact-only controls (add contact and search) only when a contact list is
        /// attached. It sizes buttons to their images and recomputes the add-conference state.
        /// </summary>
        private void InitializeContactListControls()
        {
            if (ConferenceService != null)
            {
                this.InitializeWorkgroupConference();
            }
            else
            {
                this.buttonAddConference.Visible = false;
            }

            if (ContactListDataGridView != null)
            {
                // Each button's width follows its image width. When an image lookup returns null,
                // the designer width of 24 remains.
                this.buttonAddContact.BackImage = ImageResources.GetImage("ContactList.AddContact_en_24x24_32");
                if (this.buttonAddContact.BackImage != null)
                {
                    this.buttonAddContact.Width = this.buttonAddContact.BackImage.Width;
                }
            }

            this.buttonAddContact.Visible       = ContactListDataGridView == null ? false : true;
            this.panelComboSearch.Visible       = ContactListDataGridView == null ? false : true;
            this.panelSearch.Visible            = ContactListDataGridView == null ? false : true;

            this.buttonDelete.BackImage = ImageResources.GetImage("ContactList.Delete_en_24x24_32");
            if (this.buttonDelete.BackImage != null)
            {
                this.buttonDelete.Width = this.buttonDelete.BackImage.Width;
            }

            // Needs an answering subscriber, an available service and the meet-me license. If any
            // one is missing, the button is disabled.
            this.buttonAddConference.Enabled = ConferenceManagementExist() && (ConferenceService != null) && ConferenceService.LicenseMeetMeConference;
        }

        /// <summary>
        /// Makes the add-conference button visible and reapplies the same three-part enable rule as
        /// InitializeContactListControls.
        /// </summary>
        private void InitializeWorkgroupConference()
        {
            bool bConferenceManagementExist = ConferenceManagementExist();

            this.buttonAddConference.BackImage = ImageResources.GetImage("ContactList.CreateConference_24x24_32");
            if (this.buttonAddConference.BackImage != null)
            {
                this.buttonAddConference.Width = this.buttonAddConference.BackImage.Width;
            }
            this.buttonAddConference.Visible = true;
            this.buttonAddConference.Enabled = bConferenceManagementExist && (ConferenceService != null) && ConferenceService.LicenseMeetMeConference;
        }

        /// <summary>
        /// Synchronous query through an event: the result is whatever Handled holds once all
        /// subscribers have run.
        /// </summary>
        private bool ConferenceManagementExist()
        {
            HandledEventArgs args = new HandledEventArgs();
            if (IsConferenceManagementAvailable != null)
            {
                IsConferenceManagementAvailable(this, args);
            }
            return args.Handled;
        }

        /// <summary>
        /// The Click handler starts a conference with no call-out device. The Popup handler
        /// rebuilds the device menu each time it opens, so it lists the current devices.
        /// </summary>
        private void InitializeStartConferenceCommand()
        {
            this.m_commandButtonStartConference = new CommandButton();
            this.m_commandStartConference = new Command("startconference", (int)Command.Features.Default, l_sWorkgroupStartConference, l_sWorkgroupStartConference);
            this.m_commandButtonStartConference.Command = this.m_commandStartConference;
            this.m_commandButtonStartConference.BackgroundType = Siemens.OptiClient.Forms.ButtonBackgroundTypes.Default;
            this.m_commandButtonStartConference.Width = 24;
            this.m_commandButtonStartConference.Click += new System.EventHandler(this.CommandButtonStartConference_Click);
            m_commandButtonStartConference.Popup += new EventHandler(m_commandButtonStartConference_Popup);
        }

        /// <summary>
        /// Same construction as the start-conference button, but wired to the web handlers.
        /// </summary>
        private void InitializeStartWebConferenceCommand()
        {
            this.m_commandButtonStartWebConference = new CommandButton(); ;
            this.m_commandStartWebConference = new Command("startwebconference", (int)Command.Features.Default, l_sWorkgroupStarWebConference, l_sWorkgroupStarWebConference);
            this.m_commandButtonStartWebConference.Command = this.m_commandStartWebConference;
            this.m_commandButtonStartWebConference.BackgroundType = ButtonBackgroundTypes.Default;
            this.m_commandButtonStartWebConference.Width = 24;
            this.m_commandButtonStartWebConference.Click += new EventHandler(CommandButtonStartWebConference_Click);
            m_commandButtonStartWebConference.Popup += new EventHandler(m_commandButtonStartWebConference_Popup);
        }

        void m_commandButtonStartConference_Popup(object sender, EventArgs e)
        {
            UpdateDeviceMenu();
        }

        void m_commandButtonStartWebConference_Popup(object sender, EventArgs e)
        {
            UpdateDeviceMenu(); 
        }

        /// <summary>
        /// Start-conference is offered if either attached list reports StartConferenceEnabled.
        /// Delete uses the same either-list rule as InitializeContactControls.
        /// </summary>
        private void UpdateToolbarItems()
        {
            bool enabled = _conferenceList != null && _conferenceList.StartConferenceEnabled;
            enabled |= _contactList != null && _contactList.StartConferenceEnabled;
            this.UpdateConferenceButtons(enabled);
            this.buttonDelete.Enabled = _contactList == null ? false : _contactList.DeleteEnabled;
            this.buttonDelete.Enabled |= _conferenceList == null ? false : _conferenceList.DeleteEnabled;
        }

        /// <summary>
        /// Applies the combined enable flag together with the licenses. Returns at once when the
        /// service is unavailable, since the buttons then do not exist.
        /// </summary>
        private void UpdateConferenceButtons(bool bEnabled)
        {
            if (ConferenceService == null) return;

            if (m_commandButtonStartConference != null)
            {
                if (ContactListDataGridView != null)
                {
                    m_commandButtonStartConference.Enabled = bEnabled && ConferenceService.LicenseAdHocConference;
                }
                // This branch runs after the contact-list branch, so when both lists are attached
                // its result is the one that stays.
                if (ConferenceListDataGridView != null)
                {
                    m_commandButtonStartConference.Enabled = (Enabled && ConferenceService.LicenseMeetMeConference) ? true : false;
                }
                // The button image is chosen from two different resources depending on the flag
                // alone, independent of the license result above.
                m_commandButtonStartConference.BackImage = bEnabled ? ImageResources.GetImage("ContactList.InitiateConference_en_24x24_32") : ImageResources.GetImage("ContactList.InitiateConference_da_24x24_32");
            }
            if (m_commandButtonStartWebConference != null)
            {
                if (ConferenceListDataGridView != null)
                {
                    // Same "WebConfNone" test on the first selected conference as in
                    // InitializeControls. Only the non-matching path touches the web "other
                    // device" item.
                    if (ConferenceListDataGridView.SelectedConferences.Length > 0 &&
                        !String.IsNullOrEmpty(ConferenceListDataGridView.SelectedConferences[0].WebProvider) &&
                         ConferenceListDataGridView.SelectedConferences[0].WebProvider.Equals("WebConfNone"))
                    {
                        m_commandButtonStartWebConference.Enabled = false;
                    }
                    else
                    {
                        m_commandButtonStartWebConference.Enabled = (bEnabled && ConferenceService.CanJoinWebConference() && ConferenceService.LicenseWebConference) ? true : false;
                        menuItemHandoverDeviceOtherWeb.Enabled = bEnabled;
                    }
                }
                else if (ContactListDataGridView != null)
                {
                    // For a contact list, the web button needs a non-empty selection, a joinable
                    // web conference and the web license.
                    m_commandButtonStartWebConference.Enabled = (ContactListDataGridView.SelectedContacts.Length > 0 && ConferenceService.CanJoinWebConference() && ConferenceService.LicenseWebConference) ? true : false;
                }

 
            }
        }

        /// <summary>
        /// Rebuilds both split buttons' device menus from scratch. Both buttons must exist or
        /// nothing happens.
        /// </summary>
        private void UpdateDeviceMenu()
        {
            if (m_commandButtonStartConference == null)
            {
                return;
            }

            if (m_commandButtonStartWebConference == null)
            {
                return;
            }

            // Old per-device items are disconnected before the clear. The reusable "other device"
            // item is skipped because it is added back below.
            foreach (MenuItem oMenuItem in m_commandButtonStartConference.MenuItems)
            {
                if (oMenuItem != menuItemHandoverDeviceOther)
                {
                    oMenuItem.Disconnect();
                }
            }
            m_commandButtonStartConference.MenuItems.Clear();
            m_commandButtonStartWebConference.MenuItems.Clear();

            // Devices
            userDeviceService = (UserDeviceService.UserDeviceService)PluginManager.GetService(typeof(UserDeviceService.UserDeviceService));

            // Without the device service, or when it returns no devices, each menu ends up holding
            // only the "other device" entry.
            if (userDeviceService != null)
            {
                DeviceInfo[] userDeviceInfos = userDeviceService.GetAllDevices();
                if (userDeviceInfos != null)
                {
                    foreach (DeviceInfo userDeviceInfo in userDeviceInfos)
                    {
                        // Only devices whose Type is one of these three codes get a menu entry.
                        // All other devices are left out.
                        if (userDeviceInfo.Type == "0" ||
                            userDeviceInfo.Type == "2" ||
                            userDeviceInfo.Type == "7")
                        {
                            string sName = userDeviceInfo.Name;
                            if (!string.IsNullOrEmpty(sName) && sName.Length > _iMaxDisplayNameLength)
                            {
                                sName = string.Format("{0}...", sName.Substring(0, _iMaxDisplayNameLength));
                            }

                            // Each device gets one entry per button. The entry carries its
                            // DeviceInfo so the click handler can read the address.
                            DeviceMenuItem oMenuItem = new DeviceMenuItem(sName, userDeviceInfo, CommandButtonStartConferenceMenuItem_Click);
                            DeviceMenuItem oMenuItemWeb = new DeviceMenuItem(sName, userDeviceInfo, CommandButtonStartWebConferenceMenuItem_Click);
                            if(oMenuItem != null && oMenuItemWeb != null)
                            {
                                m_commandButtonStartConference.AddMenuItem(oMenuItem);
                                m_commandButtonStartWebConference.AddMenuItem(oMenuItemWeb);
                            }
                            else
                            {
                                if (Trace.Active)
                                {
                                    Trace.WriteLine("UpdateDeviceMenu NewMenuItem == null", "CLVCT");
                                }
                            }
                        }
                    }
                }
            }

            // The "other device" entry always comes last, after the listed devices.
            m_commandButtonStartConference.AddMenuItem(menuItemHandoverDeviceOther);
            m_commandButtonStartWebConference.AddMenuItem(menuItemHandoverDeviceOtherWeb);
            m_commandButtonStartConference.BackgroundType = ButtonBackgroundTypes.Default;
            m_commandButtonStartWebConference.BackgroundType = ButtonBackgroundTypes.Default;
        }

        /// <summary>
        /// Only the newly assigned list gets the handler. A null assignment just hides the
        /// contact-only controls and refreshes the buttons.
        /// </summary>
        private void OnContactListDataGridViewChanged()
        {
            if (ContactListDataGridView != null)
            {
                this.ContactListDataGridView.SelectionChanged += new EventHandler(ContactListDataGridView_SelectionChanged);
            }

            InitializeContactListControls();
            UpdateToolbarItems();
        }

        /// <summary>
        /// The conference list shares the contact list's selection handler. Its RowChanged event
        /// drives the start button from the changed conference's active state.
        /// </summary>
        private void OnConferenceListDataGridViewChanged()
        {
            if (ConferenceListDataGridView != null)
            {
                this.ConferenceListDataGridView.SelectionChanged += new EventHandler(ContactListDataGridView_SelectionChanged);
                this.ConferenceListDataGridView.RowChanged += new System.EventHandler(this.ConferenceListDataGridView_RowChanged);
            }
            InitializeWorkgroupConference();
            UpdateToolbarItems();
        }
        #endregion

        #region eventhandling methods

        #region override

        /// <summary>
        /// Hides the popup only if it was ever created and is currently shown.
        /// </summary>
        private void CloseSmartSearchResultForm()
        {
            if (_showPopupWindow != null)
            {
                if (_showPopupWindow.IsShown)
                {
                    _showPopupWindow.Hide();
                }
            }
        }

        /// <summary>
        /// Height is pinned to 25. The search panel gets half of the width beyond 100, capped at
        /// 160. At width 480, (380)/2 = 190 gives 160. At 300 it gives 100. At 221, 121/2 gives 60
        /// by integer division. At 220 or less it is fixed at 60.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            this.Height = 25;
            if (this.Width > 220)
            {
                panelComboSearch.Width = Math.Min(160, (this.Width - 100) / 2);
            }
            else
            {
                panelComboSearch.Width = 60;
            }
            // Centers the text box vertically by top padding. With the designer heights of 24 and
            // 20 this is (24-20)/2 = 2.
            panelComboSearch.Padding = new System.Windows.Forms.Padding(0, (panelComboSearch.Height - textInfoboxSearch.Height) / 2, 0, 0);

            base.OnResize(e);
        }

        #endregion

        /// <summary>
        /// Service events can arrive off the UI thread, so the refresh is posted to the
        /// application's sync context instead of touching controls here.
        /// </summary>
        void SharedServicesContactService_Disconnected(object sender, EventArgs e)
        {
            Application.SyncContext.Post(InitializeContactControls, e);
        }

        void SharedServicesContactService_Connected(object sender, EventArgs e)
        {
            Application.SyncContext.Post(InitializeContactControls, e);
         }

        /// <summary>
        /// License, connect and disconnect changes all re-run the same control initialization on
        /// the UI thread.
        /// </summary>
        private void ConferenceService_LicenseChanged(object sender, EventArgs e)
        {
            Application.SyncContext.Post(InitializeControls, e);
        }

        private void ConferenceService_Connected(object sender, EventArgs e)
        {
            Application.SyncContext.Post(InitializeControls, e);
        }

        private void ConferenceService_Disconnected(object sender, EventArgs e)
        {
            Application.SyncContext.Post(InitializeControls, e);
        }

        private void OptiClientSchema_Changed(EventArgs e)
        {
            this.InitializeContactListControls();
        }

        /// <summary>
        /// Event ContactListDataGridView_CellValueChanged
        /// </summary>
        private void ContactListDataGridView_CellValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            this.UpdateToolbarItems();
        }

        /// <summary>
        /// Marshals synchronously to the UI thread, passing the sender as state so the overload
        /// below can inspect it.
        /// </summary>
        void ConferenceListDataGridView_RowChanged(object sender, EventArgs e)
        {
            Application.SyncContext.Send(ConferenceListDataGridView_RowChanged, sender);
        }

        /// <summary>
        /// Only a Conference sender has an effect: the start button is disabled while that
        /// conference is active and enabled otherwise.
        /// </summary>
        void ConferenceListDataGridView_RowChanged(object state)
        {
            if (state is Conference)
            {
                Conference conference = state as Conference;
                if (conference != null)
                {
                    m_commandButtonStartConference.Enabled = conference.Active ? false : true;
                }
            }
        }

        /// <summary>
        /// Event ContactListDataGridView_SelectionChanged
        /// </summary>
        private void ContactListDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // With exactly one conference row selected, nothing is refreshed when all three
            // conference licenses are absent. Otherwise the conference buttons are forced enabled
            // and then recomputed from the lists.
            if (ConferenceListDataGridView != null && ConferenceListDataGridView.SelectedRows.Count == 1)
            {
                if (ConferenceService != null &&
                   !ConferenceService.LicenseMeetMeConference && !ConferenceService.LicenseWebConference && !ConferenceService.LicenseAdHocConference)
                {
                    return;
                }
                else
                {
                    UpdateConferenceButtons(true);
                    UpdateToolbarItems();
                }
            }
            else
            {
                UpdateToolbarItems();
            }

            // Any selection change clears the search box, which also hides the popup through the
            // TextChanged handler.
            this.textInfoboxSearch.Text = String.Empty;
        }

        /// <summary>
        /// Does nothing when no one subscribes. Without a contact list, an empty contact array is
        /// sent.
        /// </summary>
        private void buttonAddConference_Click(object sender, EventArgs e)
        {
            if (ConferenceManagementCreate != null)
            {
                ContactsEventArgs args = null;
                if (_contactList == null)
                {
                    args = new ContactsEventArgs(new Contact[0]);
                }
                else
                {
                    args = new ContactsEventArgs(_contactList.SelectedContacts);
                }
                ConferenceManagementCreate(this, args);
            }
        }

        private void buttonAddContact_Click(object sender, EventArgs e)
        {
            if (_contactList == null)
            {
                return;
            }

            _contactList.CreateNewContact();
        }

        /// <summary>
        /// When both lists are attached, only the contact list deletes.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (_contactList != null)
            {
                _contactList.Delete();
            }
            else if (_conferenceList != null)
            {
                _conferenceList.Delete();
            }
        }

        /// <summary>
        /// Asks for a dial target. On OK it starts the conference toward a tel URI of that target
        /// and then records it in the dialog's last-number list.
        /// </summary>
        private void menuItemHandoverDeviceOther_Click(object sender, System.EventArgs e)
        {
            using (NameOrNumberTargetDialog dlg = new NameOrNumberTargetDialog())
            {
                dlg.Text = l_stargetDialog;
                DialogResult res = dlg.ShowDialog(this);
                if (res == DialogResult.OK)
                {
                    this.StartConference(new Siemens.Runtime.Uri("tel", dlg.DialableTarget, String.Empty, String.Empty, String.Empty), false);
                    dlg.UpdateLastDialNumberList();
                }
            }
        }

        private void menuItemHandoverDeviceOtherWeb_Click(object sender, System.EventArgs e)
        {
            using (NameOrNumberTargetDialog dlg = new NameOrNumberTargetDialog())
            {
                dlg.Text = l_stargetDialog;
                DialogResult res = dlg.ShowDialog(this);
                if (res == DialogResult.OK)
                {
                    this.StartConference(new Siemens.Runtime.Uri("tel", dlg.DialableTarget, String.Empty, String.Empty, String.Empty), true);
                    dlg.UpdateLastDialNumberList();
                }
            }
        }

        
        /// <summary>
        /// If called off the UI thread, it re-invokes itself synchronously on the control's thread
        /// with the same arguments, then refreshes the toolbar items there.
        /// </summary>
        void WorkgroupService_WorkgroupChanged(object sender, WorkgroupEventArgs e)
        {
            if (this.InvokeRequired == true)
            {
                WorkgroupEventHandler e1 = new WorkgroupEventHandler(this.WorkgroupService_WorkgroupChanged);
                object[] args2 = new object[2];
                args2[0] = sender;
                args2[1] = e;
                base.Invoke(e1, args2);
            }
            else
            {
                this.UpdateToolbarItems();
            }
        }

        #region start conference
        /// <summary>
        /// A null call-out address leaves the choice of device to the list's StartConference.
        /// </summary>
        private void CommandButtonStartConference_Click(object sender, EventArgs e)
        {
            this.StartConference(null, true);
        }
        private void CommandButtonStartWebConference_Click(object sender, EventArgs e)
        {
            this.StartConference(null, false);
        }

        /// <summary>
        /// Ignores senders that are not device entries, or entries without a DeviceInfo. Otherwise
        /// it dials out to the device's address, with the device name in the URI.
        /// </summary>
        private void CommandButtonStartConferenceMenuItem_Click(object sender, System.EventArgs e)
        {
            DeviceMenuItem deviceMenuItem = sender as DeviceMenuItem;
            if (deviceMenuItem == null)
            {
                return;
            }
            DeviceInfo oDeviceInfo = deviceMenuItem.Device as DeviceInfo;
            if (oDeviceInfo == null)
            {
                return;
            }
            StartConference(new Siemens.Runtime.Uri("tel", oDeviceInfo.Address, String.Empty, String.Empty, oDeviceInfo.Name), true);
        }

        private void CommandButtonStartWebConferenceMenuItem_Click(object sender, EventArgs e)
        {
            DeviceMenuItem deviceMenuItem = sender as DeviceMenuItem;
            if (deviceMenuItem == null)
            {
                return;
            }
            DeviceInfo oDeviceInfo = deviceMenuItem.Device as DeviceInfo;
            if (oDeviceInfo == null)
            {
                return;
            }
            StartConference(new Siemens.Runtime.Uri("tel", oDeviceInfo.Address, String.Empty, String.Empty, oDeviceInfo.Name), false);
        }

        /// <summary>
        /// Routes to the contact list when attached, otherwise to the conference list. The
        /// conference list receives the negated flag. With no list attached, nothing happens.
        /// </summary>
        private void StartConference(Siemens.Runtime.Uri CallOutAddress, bool bWithWebPart)
        {
            if (_contactList != null)
            {
                _contactList.StartConference(CallOutAddress, bWithWebPart);
            }
            else if (_conferenceList != null)
            {
                //workaround
                _conferenceList.StartConference(CallOutAddress, !bWithWebPart);
            }
        }
        #endregion

        #region smart search

        /// <summary>
        /// A Tab while TabIsInputKey is false is left unhandled, so focus moves on normally.
        /// </summary>
        private void ComboBoxSearch_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab && !this.textInfoboxSearch.TabIsInputKey)
            {
                e.Handled = false;
                return;
            }

            switch (e.KeyCode)
            {
                case Keys.Return:

                  if (Trace.Active)
                  {
                    Trace.WriteLine("ComboBoxSearch_KeyDown enter", "COLST");
                  }

                  break;


                case Keys.Tab:
                case Keys.Down:

                  if (Trace.Active)
                  {
                    Trace.WriteLine("ComboBoxSearch_KeyDown tab or keyDown key clicked", "COLST");
                  }

                  // With text present, Tab or Down re-runs the search and opens the popup under
                  // the search panel. Focus moves into the results, and Tab is marked as an input
                  // key so the next Tab stays inside the search.
                  if (this.textInfoboxSearch.TextLength > 0)
                  {
                    _smartSearchResultForm.Search(this.textInfoboxSearch.Text, _iMaxSearchResult);

                    // Screen position of the toolbar, shifted right to the search panel's left
                    // edge and down by the toolbar height, so the popup opens just below the
                    // search box.
                    Point oPoint = this.PointToScreen(this.Location);
                    oPoint.Offset(new System.Drawing.Point(this.panelComboSearch.Left, this.Height));
                    _showPopupWindow.Show(this.textInfoboxSearch, this.PointToScreen(this.Location), _smartSearchResultForm, oPoint);

                    this._smartSearchResultForm.Focus();
                    this._smartSearchResultForm.SelectPanel();
                    this.textInfoboxSearch.TabIsInputKey = true;
                    e.Handled = true;
                  }
                  else
                  {
                    e.Handled = false;
                  }

                  break;
            }
        }

        /// <summary>
        /// Empty text hides the popup. Otherwise the popup window and result form are created once
        /// and reused, and the search runs on every text change.
        /// </summary>
        private void comboBoxSearch_TextChanged(object sender, EventArgs e)
        {
            Trace.WriteLine("comboBoxSearch_TextChanged enter", "COLST");

            if (String.IsNullOrEmpty(this.textInfoboxSearch.Text))
            {
                CloseSmartSearchResultForm();
                return;
            }

            if (_showPopupWindow == null)
            {
                _showPopupWindow = new ShowPopupWindow(this.ParentForm);
                _showPopupWindow.WindowHide += new ShowPopupWindow.WindowHideHandler(_showPopupWindow_WindowHide);
                // The popup hides itself when another window is activated or on a click outside
                // it, which the two combined flags request.
                _showPopupWindow.HideOption = (ShowPopupWindow.HideOptions)(ShowPopupWindow.HideOptions.HandleActivated | ShowPopupWindow.HideOptions.HandleClick);
            }

            if (_smartSearchResultForm == null)
            {
                _smartSearchResultForm = new SmartSearchResultForm();
                _smartSearchResultForm.ContactClick += new ContactEventHandler(SmartSearchResultForm_ContactClick);
                _smartSearchResultForm.DirectorySearchClick += new EventHandler(SmartSearchResultForm_DirectorySearchClick);
            }

            // Runs on every keystroke and returns at most _iMaxSearchResult hits.
            _smartSearchResultForm.Search(this.textInfoboxSearch.Text, _iMaxSearchResult);

            string sCultureIsoLanguageName = System.Windows.Forms.InputLanguage.CurrentInputLanguage.Culture.TwoLetterISOLanguageName;
            if ((!_showPopupWindow.IsShown) &&
               (sCultureIsoLanguageName.CompareTo("ja") != 0) &&       // Focus doesn't work dureing the WM_IME_SETCOMPOSITION (Char written in CJ) 
               (sCultureIsoLanguageName.CompareTo("ko") != 0) &&       // and when the keyboard language is Japanaise, Korea, Chine
               (sCultureIsoLanguageName.CompareTo("zh") != 0))
            {
                Point oPoint = this.PointToScreen(this.Location);
                oPoint.Offset(new System.Drawing.Point(this.panelComboSearch.Left, this.Height));
                _showPopupWindow.Show(this.textInfoboxSearch, this.PointToScreen(this.Location), _smartSearchResultForm, oPoint);

                // Focus goes back to the text box with the caret at the end, so typing continues
                // while the popup is open.
                this.textInfoboxSearch.Focus();
                textInfoboxSearch.SelectionStart = this.textInfoboxSearch.Text.Length;
                this.textInfoboxSearch.TabIsInputKey = true;
            }
        }

        /// <summary>
        /// Once the popup closes, Tab moves focus normally again.
        /// </summary>
        private void _showPopupWindow_WindowHide(System.Windows.Forms.Form window)
        {
            this.textInfoboxSearch.TabIsInputKey = false;
        }

        /// <summary>
        /// On Enter, exactly one hit from the last search selects that contact. Zero or several
        /// hits open the directory search instead. Before the first search, the result form is null
        /// and Enter does nothing.
        /// </summary>
        private void ComboBoxSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            char cReturn = (char)Keys.Return;

            if ((e.KeyChar == cReturn) &&
                (_smartSearchResultForm != null))
            {
                if (_smartSearchResultForm.LastNumberOfContactsFoundBySearch != 1)
                {
                    SmartSearchResultForm_DirectorySearchClick(sender, e);
                }
                else
                {
                    _smartSearchResultForm.OnSelectContact(_smartSearchResultForm.LastUniqueContactReturnedBySearch);
                }
            }
        }

        /// <summary>
        /// Hides the popup first, then publishes the directory search request with the dialog title
        /// and the result form's current search text.
        /// </summary>
        private void SmartSearchResultForm_DirectorySearchClick(object sender, EventArgs e)
        {
            CloseSmartSearchResultForm();
            if (DirectorySearchDialogOpen != null)
            {
                DirectorySearchEventArgs args = new DirectorySearchEventArgs(l_DirectorySearchDialogText, _smartSearchResultForm.SearchText, true, true, false);
                DirectorySearchDialogOpen(this, args);
            }
        }

        /// <summary>
        /// Only acts on a contact list. It fills the box with the contact's sort name, clears the
        /// grid selection, then brings the contact's row into view.
        /// </summary>
        private void SmartSearchResultForm_ContactClick(object sender, ContactEventArgs e)
        {
            if (_contactList != null)
            {
                // Setting Text raises TextChanged, which searches again. The popup is hidden at
                // the end of this method, so it ends up closed.
                this.textInfoboxSearch.Text = e.Contact.SortName;

                foreach (DataGridViewRow row in _contactList.SelectedRows)
                {
                    row.Selected = false;
                }

                _contactList.SetRowVisible(e.Contact);
            }
            CloseSmartSearchResultForm();
        }
        #endregion smart search

        /// <summary>
        /// Delivered on the main thread, so controls can be updated directly. Refreshes the
        /// add-conference button once the conference UI has started.
        /// </summary>
        [EventSubscription("conferenceui://Lifecycle/Started", ThreadOption.Main)]
        public void OnConferenceUIStarted(object sender, EventArgs e)
        {
            if (this.ConferenceService != null)
            {
                this.InitializeWorkgroupConference();
            }
        }

        #endregion eventhandling methods

        #region dispose

        /// <summary>
        /// Unhooks the result form's handlers and disposes the designer components, but only when
        /// disposing and components is non-null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                if(_smartSearchResultForm != null)
                {
                    _smartSearchResultForm.ContactClick -= new ContactEventHandler(SmartSearchResultForm_ContactClick);
                    _smartSearchResultForm.DirectorySearchClick -= new EventHandler(SmartSearchResultForm_DirectorySearchClick);
                }
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion dispose

        #region designer

        /// <summary>
        /// All children of panelContainer dock left, so the order they are added in decides their
        /// left-to-right layout. The constructor later inserts the conference split buttons and
        /// overwrites several designer tooltips.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelContainer = new Siemens.OptiClient.Forms.Panel();
            this.panelConference = new Siemens.OptiClient.Forms.Panel();
            this.panelComboSearch = new Siemens.OptiClient.Forms.Panel();
            this.panelSearch = new Siemens.OptiClient.Forms.Panel();
            this.buttonDelete = new Siemens.OptiClient.Forms.Button();
            this.buttonAddContact = new Siemens.OptiClient.Forms.Button();
            this.buttonAddConference = new Siemens.OptiClient.Forms.Button();
            this.textInfoboxSearch = new ContactInfoTextbox();
            this.panelContainer.SuspendLayout();
            this.panelComboSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContainer
            // 
            this.panelContainer.Controls.Add(this.buttonDelete);
            this.panelContainer.Controls.Add(this.buttonAddContact);
            this.panelContainer.Controls.Add(this.buttonAddConference);
            this.panelContainer.Controls.Add(this.panelConference);
            this.panelContainer.Controls.Add(this.panelComboSearch);
            this.panelContainer.Controls.Add(this.panelSearch);
            this.panelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContainer.Location = new System.Drawing.Point(0, 0);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Padding = new System.Windows.Forms.Padding(0, 2, 2, 2);
            this.panelContainer.Size = new System.Drawing.Size(480, 28);
            this.panelContainer.TabIndex = 0;
            // 
            // panelConference
            // 
            this.panelConference.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelConference.Location = new System.Drawing.Point(176, 2);
            this.panelConference.Name = "panelConference";
            this.panelConference.Size = new System.Drawing.Size(16, 24);
            this.panelConference.TabIndex = 2;
            // 
            // panelComboSearch
            // 
            this.panelComboSearch.Controls.Add(this.textInfoboxSearch);
            this.panelComboSearch.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelComboSearch.Location = new System.Drawing.Point(16, 2);
            this.panelComboSearch.Name = "panelComboSearch";
            this.panelComboSearch.Padding = new System.Windows.Forms.Padding(1, 1, 1, 2);
            this.panelComboSearch.Size = new System.Drawing.Size(160, 24);
            this.panelComboSearch.TabIndex = 1;
            // 
            // panelSearch
            // 
            this.panelSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panelSearch.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelSearch.Location = new System.Drawing.Point(0, 2);
            this.panelSearch.MinimumSize = new System.Drawing.Size(16, 20);
            this.panelSearch.Name = "panelSearch";
            this.panelSearch.Size = new System.Drawing.Size(16, 24);
            this.panelSearch.TabIndex = 0;
            this.panelSearch.ToolTipText = "Name in der Kontaktliste finden";
            // 
            // buttonDelete
            // 
            this.buttonDelete.BackgroundType = ButtonBackgroundTypes.Default;
            this.buttonDelete.BackImage = Properties.Resources.ContactList_Delete_en_24x24_32;
            this.buttonDelete.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonDelete.DragSize = new System.Drawing.Size(4, 4);
            this.buttonDelete.DropDownArrowColor = System.Drawing.Color.Black;
            this.buttonDelete.Location = new System.Drawing.Point(240, 2);
            this.buttonDelete.MinimumSize = new System.Drawing.Size(21, 21);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(24, 24);
            this.buttonDelete.TabIndex = 22;
            this.buttonDelete.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDelete.ToolTipText = "Löschen";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonAddContact
            // 
            this.buttonAddContact.BackgroundType = ButtonBackgroundTypes.Default;
            this.buttonAddContact.BackImage = Properties.Resources.ContactList_AddContact_en_24x24_32;
            this.buttonAddContact.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonAddContact.DragSize = new System.Drawing.Size(4, 4);
            this.buttonAddContact.DropDownArrowColor = System.Drawing.Color.Black;
            this.buttonAddContact.Location = new System.Drawing.Point(216, 2);
            this.buttonAddContact.MinimumSize = new System.Drawing.Size(21, 21);
            this.buttonAddContact.Name = "buttonAddContact";
            this.buttonAddContact.Size = new System.Drawing.Size(24, 24);
            this.buttonAddContact.TabIndex = 21;
            this.buttonAddContact.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonAddContact.ToolTipText = "Erstellt eine neue Kontakt";
            this.buttonAddContact.Click += new System.EventHandler(this.buttonAddContact_Click);
            // 
            // buttonAddConference
            // 
            this.buttonAddConference.BackgroundType = ButtonBackgroundTypes.Default;
            this.buttonAddConference.BackImage = Properties.Resources.ContactList_CreateConference_24x24_32;
            this.buttonAddConference.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonAddConference.DragSize = new System.Drawing.Size(4, 4);
            this.buttonAddConference.DropDownArrowColor = System.Drawing.Color.Black;
            this.buttonAddConference.Location = new System.Drawing.Point(192, 2);
            this.buttonAddConference.MinimumSize = new System.Drawing.Size(21, 21);
            this.buttonAddConference.Name = "buttonAddConference";
            this.buttonAddConference.Size = new System.Drawing.Size(24, 24);
            this.buttonAddConference.TabIndex = 20;
            this.buttonAddConference.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonAddConference.ToolTipText = "Erstellt eine neue Konferenz";
            this.buttonAddConference.Click += new System.EventHandler(this.buttonAddConference_Click);
            // 
            // textInfoboxSearch
            // 
            this.textInfoboxSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textInfoboxSearch.ForeColor = System.Drawing.Color.Gray;
            this.textInfoboxSearch.InfoColor = System.Drawing.Color.Gray;
            this.textInfoboxSearch.InfoText = "";
            this.textInfoboxSearch.Location = new System.Drawing.Point(1, 1);
            this.textInfoboxSearch.Name = "textInfoboxSearch";
            this.textInfoboxSearch.Size = new System.Drawing.Size(158, 20);
            this.textInfoboxSearch.TabIndex = 0;
            this.textInfoboxSearch.TextColor = System.Drawing.SystemColors.WindowText;
            this.textInfoboxSearch.TextChanged += new System.EventHandler(this.comboBoxSearch_TextChanged);
            this.textInfoboxSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ComboBoxSearch_KeyDown);
            this.textInfoboxSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboBoxSearch_KeyPress);
            // 
            // ContactListToolbar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.Controls.Add(this.panelContainer);
            this.MinimumSize = new System.Drawing.Size(0, 28);
            this.Name = "ContactListToolbar";
            this.Size = new System.Drawing.Size(480, 28);
            this.panelContainer.ResumeLayout(false);
            this.panelComboSearch.ResumeLayout(false);
            this.panelComboSearch.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion designer
    }
}
