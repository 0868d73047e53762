#pragma warning disable 1591

namespace UCCollaborationLib {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    ///  The set of fields that can be searched with _Contacts:Search
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.SearchFields")]
    public enum SearchFields {
        
        /// <summary>
        ///  First name.
        /// </summary>
        ucSearchFirstName = 1,
        
        /// <summary>
        ///  Last name.
        /// </summary>
        ucSearchLastName = 2,
        
        /// <summary>
        ///  Display name.
        /// </summary>
        ucSearchDisplayName = 4,
        
        /// <summary>
        ///  Company name.
        /// </summary>
        ucSearchCompany = 8,
        
        /// <summary>
        ///  Email address.
        /// </summary>
        ucSearchPrimaryEmailAddress = 16,
        
        /// <summary>
        ///  Email addresses.
        /// </summary>
        ucSearchEmailAddresses = 32,
        
        /// <summary>
        ///  Alias.
        /// </summary>
        ucSearchAlias = 64,
        
        /// <summary>
        ///  Phone numbers.
        /// </summary>
        ucSearchPhoneNumbers = 128,
        
        /// <summary>
        ///  Phone extension.
        /// </summary>
        ucSearchPhoneExtention = 256,
        
        /// <summary>
        ///  All fields.
        /// </summary>
        ucSearchAllFields = -1,
    }
    
    /// <summary>
    /// The options used for searching contacts
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.SearchOptions")]
    public enum SearchOptions {
        
        /// <summary>
        ///  Default search options.
        /// </summary>
        ucSearchDefault = 0,
        
        /// <summary>
        ///  Match whole words. This results in a more restrictive match.
        /// </summary>
        ucSearchMatchWholeWord = 1,
        
        /// <summary>
        ///  Search only contacts. Normally used with resolving a phone number.
        /// </summary>
        ucSearchContactsOnly = 2,
        
        /// <summary>
        ///  Include contacts that do not have a SipUri or TelUri. Default is to ignore contacts without a SipUri or TelUri.
        /// </summary>
        ucSearchIncludeContactsWithoutSipOrTelUri = 4,
        
        /// <summary>
        ///  Progressive search callback-this is an internal enum and most users can safely ignore the field.
        /// </summary>
        ucSearchAllowProgressiveCallback = 268435456,
    }
    
    /// <summary>
    /// The status of the search provider indicating the success or failure of an initial sync and other Provider operations
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.SearchProviderStatusType")]
    public enum SearchProviderStatusType {
        
        /// <summary>
        /// Synchronization has not yet started.
        /// </summary>
        ucProviderStatusSyncNotStarted = 0,
        
        /// <summary>
        /// Synchronization is in progress
        /// </summary>
        ucProviderStatusSyncInProgress = 1,
        
        /// <summary>
        /// Synchronization has succeeded.
        /// </summary>
        ucProviderStatusSyncSucceeded = 2,
        
        /// <summary>
        /// Synchronization has succeeded for internal contacts only.
        /// </summary>
        ucProviderStatusSyncSucceededForInternalOnly = 3,
        
        /// <summary>
        /// Synchronization has succeeded for external contacts only.
        /// </summary>
        ucProviderStatusSyncSucceededForExternalOnly = 4,
        
        /// <summary>
        /// Unknown failure.
        /// </summary>
        ucProviderStatusOtherFailure = 1000,
        
        /// <summary>
        /// A local database failure occurred while processing the providers contacts. Restarting the client may resolve the situation.
        /// </summary>
        ucProviderStatusLocalDatabaseFailure = 1001,
        
        /// <summary>
        /// File not found, the contact file may be corrupted or missing.
        /// </summary>
        ucProviderStatusFileNotFound = 1002,
        
        /// <summary>
        /// The file is corrupted, simply replacing the contact file may not be enough. The contact file may need to be regenerated.
        /// </summary>
        ucProviderStatusFileCorrupted = 1003,
        
        /// <summary>
        /// Needs credentials, the provider needs credentials to proceed.
        /// </summary>
        ucProviderStatusCredentialsNotEntered = 1004,
        
        /// <summary>
        /// Indicates the provider is not configured, this may be the expected behaviour if you have not deployed contact sources
        /// </summary>
        ucProviderStatusNotConfigured = 1005,
        
        /// <summary>
        /// Indicates the provider failed to initialize
        /// </summary>
        ucProviderStatusInitializationFailed = 1006,
    }
    
    /// <summary>
    /// The types of Search providers
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.SearchProviders")]
    public enum SearchProviders {
        
        /// <summary>
        /// Default.
        /// </summary>
        ucSearchProviderDefault = 0,
        
        /// <summary>
        /// Exchange service.
        /// </summary>
        ucSearchProviderExchangeService = 1,
        
        /// <summary>
        /// The Global Address List (GAL) from the Exchange service.
        /// </summary>
        ucSearchProviderGlobalAddressList = 2,
        
        /// <summary>
        /// The Windows Address Book (WAB).
        /// </summary>
        ucSearchProviderWindowsAddressBook = 4,
        
        /// <summary>
        /// Other contacts from the Exchange service.
        /// </summary>
        ucSearchProviderOtherContacts = 8,
        
        /// <summary>
        /// Personal contacts from the Exchange service.
        /// </summary>
        ucSearchProviderPersonalContacts = 16,
        
        /// <summary>
        /// An expert-controlled search provider.
        /// </summary>
        ucSearchProviderExpert = 65535,
        
        /// <summary>
        /// The Lync service.
        /// </summary>
        ucSearchProviderLync = 65534,
    }
    
    /// <summary>
    /// The types of settings supported.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.SettingItemTypeInternal")]
    public enum SettingItemTypeInternal {
        
        /// <summary>
        /// The PC2PC video enable/disable setting.
        /// </summary>
        ucPC2PCVideoEnabled = 0,
        
        /// <summary>
        /// The Lync Server 2010 enable/disable setting.
        /// </summary>
        ucAVConferencingEnable = 1,
        
        /// <summary>
        /// The audio talk listen setting.
        /// </summary>
        ucAudioSetting = 2,
        
        /// <summary>
        /// Allowed app sharing level.
        /// </summary>
        ucAllowedAppSharingLevel = 3,
        
        /// <summary>
        /// The app sharing state.
        /// </summary>
        ucEnableAppSharing = 4,
        
        /// <summary>
        /// The Base-64 presence string.
        /// </summary>
        ucPhotoBase64 = 5,
        
        /// <summary>
        /// The default locale identifier.
        /// </summary>
        ucDefaultLCID = 6,
        
        /// <summary>
        /// The current location.
        /// </summary>
        ucCurrentLocation = 7,
    }
    
    /// <summary>
    /// The list of features supported by the Lync client and/or server.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.SupportedFeatures")]
    public enum SupportedFeatures {
        
        /// <summary>
        ///  No features.
        /// </summary>
        ucNone = 0,
        
        /// <summary>
        ///  Delegator contexts.
        /// </summary>
        ucDelegatorContexts = 1,
        
        /// <summary>
        ///  Instant messaging with GIF-image support.
        /// </summary>
        ucInstantMessageGif = 2,
        
        /// <summary>
        ///  Instant messaging with ink support.
        /// </summary>
        ucInstantMessageInk = 4,
        
        /// <summary>
        ///  Instant messaging with Rich Text Format (RTF) support.
        /// </summary>
        ucInstantMessageRtf = 8,
        
        /// <summary>
        ///  Instant messaging with HTML support.
        /// </summary>
        ucInstantMessageHtml = 16,
        
        /// <summary>
        ///  Mobile phone pairing.
        /// </summary>
        ucPhonePairing = 32,
        
        /// <summary>
        ///  Application sharing.
        /// </summary>
        ucApplicationSharing = 64,
        
        /// <summary>
        ///  Legacy application sharing.
        /// </summary>
        ucLegacyApplicationSharing = 128,
        
        /// <summary>
        ///  Application invite.
        /// </summary>
        ucApplicationInvite = 256,
        
        /// <summary>
        ///  Audio.
        /// </summary>
        ucAudio = 512,
        
        /// <summary>
        ///  File transfer.
        /// </summary>
        ucFileTransfer = 1024,
        
        /// <summary>
        ///  Video.
        /// </summary>
        ucVideo = 2048,
        
        /// <summary>
        ///  Instant messaging.
        /// </summary>
        ucInstantMessage = 4096,
        
        /// <summary>
        ///  Branch Office Resiliency (BOR).
        /// </summary>
        ucBranchOfficeResiliency = 8192,
        
        /// <summary>
        ///  Registrar clustering.
        /// </summary>
        ucRegistrarClustering = 16384,
        
        /// <summary>
        ///  Dynamic Host Configuration Protocol (DHCP) server discovery.
        /// </summary>
        ucDhcpServerDiscovery = 32768,
        
        /// <summary>
        ///  PIN-based bootstrapping.
        /// </summary>
        ucPinBasedBootstrapping = 65536,
        
        /// <summary>
        ///  Trust-model prompt.
        /// </summary>
        ucTrustModelPrompt = 131072,
        
        /// <summary>
        ///  Data conferencing.
        /// </summary>
        ucDataConferencing = 262144,
        
        /// <summary>
        ///  Recording.
        /// </summary>
        ucRecording = 524288,
        
        /// <summary>
        ///  Indicates whether the lobby feature displays.
        /// </summary>
        ucCanShowLobby = 1048576,
        
        /// <summary>
        ///  Whether ProcessLogonEvents is enabled.
        /// </summary>
        ucProcessLogonEvents = 2097152,
        
        /// <summary>
        ///  All features.
        /// </summary>
        ucAllFeatures = -1,
    }
    
    /// <summary>
    /// Specifies whether unified communication features are enabled for the user.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.UnifiedCommunicationType")]
    public enum UnifiedCommunicationType {
        
        /// <summary>
        /// Unknown status.
        /// </summary>
        ucUnifiedCommunicationUnknown = 0,
        
        /// <summary>
        /// Unified communication is enabled for the user.
        /// </summary>
        ucUnifiedCommunicationEnabled = 1,
        
        /// <summary>
        /// Unified communication is not enabled for the user.
        /// </summary>
        ucUnifiedCommunicationNotEnabled = 2,
    }
    
    /// <summary>
    /// Provides events associated with the _Contact object.
    /// </summary>
    [ComImport]
    [Guid("B1C6ECC3-1EA7-495D-9337-02FE4FB723F0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier()]
    public interface _IContactEvents {
        
        /// <summary>
        /// Notifies a _Contact object that the contact's card, photos or other information may have changed. Also called when contact was changed.
        /// </summary>
        [DispId(400)]
        void OnContactInformationChanged([In, MarshalAs(UnmanagedType.Interface)] Contact _eventSource, [In, MarshalAs(UnmanagedType.Interface)] ContactInformationChangedEventData _eventData);

        /// <summary>
        /// Raised after a scoped setting value changes.
        /// </summary>
        [DispId(401)]
        void OnSettingChanged([In, MarshalAs(UnmanagedType.Interface)] Contact _eventSource, [In, MarshalAs(UnmanagedType.Interface)] ContactSettingChangedEventData _eventData);

        /// <summary>
        /// Raised when a URI of the Contact has changed.
        /// </summary>
        [DispId(402)]
        void OnUriChanged([In, MarshalAs(UnmanagedType.Interface)] Contact _eventSource, [In, MarshalAs(UnmanagedType.Interface)] UriChangedEventData _eventData);
    }

    /// <summary>
    /// Event source that provides events associated with the _Contact object.
    /// </summary>
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib._IContactEvents_Event")]
    [ComEventInterface(typeof(_IContactEvents), typeof(_IContactEvents))]
    public interface _IContactEvents_Event {
        
        /// <summary>
        /// Notifies a _Contact object that the contact's card, photos or other information may have changed. Also called when contact was changed.
        /// </summary>
        event _IContactEvents_OnContactInformationChangedEventHandler OnContactInformationChanged;
        
        /// <summary>
        /// Raised after a scoped setting value changes.
        /// </summary>
        event _IContactEvents_OnSettingChangedEventHandler OnSettingChanged;
        
        /// <summary>
        /// Raised when a URI of the Contact has changed.
        /// </summary>
        event _IContactEvents_OnUriChangedEventHandler OnUriChanged;
    }
    
    /// <summary>
    /// Notifies a _Contact object that the contact's card, photos or other information may have changed. Also called when contact was changed.
    /// </summary>
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib._IContactEvents_OnContactInformationChangedEventHandler")]
    public delegate void _IContactEvents_OnContactInformationChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Contact _eventSource, [In, MarshalAs(UnmanagedType.Interface)] ContactInformationChangedEventData _eventData);
    
    /// <summary>
    /// Raised after a scoped setting value changes.
    /// </summary>
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib._IContactEvents_OnSettingChangedEventHandler")]
    public delegate void _IContactEvents_OnSettingChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Contact _eventSource, [In, MarshalAs(UnmanagedType.Interface)] ContactSettingChangedEventData _eventData);
    
    /// <summary>
    /// Raised when a URI of the Contact has changed.
    /// </summary>
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib._IContactEvents_OnUriChangedEventHandler")]
    public delegate void _IContactEvents_OnUriChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Contact _eventSource, [In, MarshalAs(UnmanagedType.Interface)] UriChangedEventData _eventData);

    /// <summary>
    /// Provides events associated with the _ContactManager object.
    /// </summary>
    [ComImport]
    [Guid("50D86EE2-288F-44F5-8144-69F6E3B24B90")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier]
    public interface _IContactManagerEvents {

        /// <summary>
        /// Optional. Notifies a _ContactManager object that new custom group have been added.
        /// </summary>
        [DispId(200)]
        void OnGroupAdded([In, MarshalAs(UnmanagedType.Interface)] ContactManager _eventSource, [In, MarshalAs(UnmanagedType.Interface)] GroupCollectionChangedEventData _eventData);

        /// <summary>
        /// Optional. Notifies a _ContactManager object that a custom group have been removed.
        /// </summary>
        [DispId(201)]
        void OnGroupRemoved([In, MarshalAs(UnmanagedType.Interface)] ContactManager _eventSource, [In, MarshalAs(UnmanagedType.Interface)] GroupCollectionChangedEventData _eventData);

        /// <summary>
        /// Notification of a state change of a search provider.
        /// </summary>
        [DispId(202)]
        void OnSearchProviderStateChanged([In, MarshalAs(UnmanagedType.Interface)] ContactManager _eventSource, [In, MarshalAs(UnmanagedType.Interface)] SearchProviderStateChangedEventData _eventData);
    }

    /// <summary>
    /// Event source that provides events associated with the _ContactManager object.
    /// </summary>
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib._IContactManagerEvents_Event")]
    [ComEventInterface(typeof(_IContactManagerEvents), typeof(_IContactManagerEvents))]
    public interface _IContactManagerEvents_Event {
        
        /// <summary>
        /// Optional. Notifies a _ContactManager object that new custom group have been added.
        /// </summary>
        event _IContactManagerEvents_OnGroupAddedEventHandler OnGroupAdded;
        
        /// <summary>
        /// Optional. Notifies a _ContactManager object that a custom group have been removed.
        /// </summary>
        event _IContactManagerEvents_OnGroupRemovedEventHandler OnGroupRemoved;
        
        /// <summary>
        /// Notification of a state change of a search provider.
        /// </summary>
        event _IContactManagerEvents_OnSearchProviderStateChangedEventHandler OnSearchProviderStateChanged;
    }
    
    /// <summary>
    /// Optional. Notifies a _ContactManager object that new custom group have been added.
    /// </summary>
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib._IContactManagerEvents_OnGroupAddedEventHandler")]
    public delegate void _IContactManagerEvents_OnGroupAddedEventHandler([In, MarshalAs(UnmanagedType.Interface)] ContactManager _eventSource, [In, MarshalAs(UnmanagedType.Interface)] GroupCollectionChangedEventData _eventData);
    
    /// <summary>
    /// Optional. Notifies a _ContactManager object that a custom group have been removed.
    /// </summary>
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib._IContactManagerEvents_OnGroupRemovedEventHandler")]
    public delegate void _IContactManagerEvents_OnGroupRemovedEventHandler([In, MarshalAs(UnmanagedType.Interface)] ContactManager _eventSource, [In, MarshalAs(UnmanagedType.Interface)] GroupCollectionChangedEventData _eventData);
    
    /// <summary>
    /// Notification of a state change of a search provider.
    /// </summary>
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib._IContactManagerEvents_OnSearchProviderStateChangedEventHandler")]
    public delegate void _IContactManagerEvents_OnSearchProviderStateChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] ContactManager _eventSource, [In, MarshalAs(UnmanagedType.Interface)] SearchProviderStateChangedEventData _eventData);

    /// <summary>
    /// Interface that notifies an application that a search has been performed.
    /// </summary>
    [ComImport]
    [Guid("ABF012A2-2068-4B4D-80D7-6D386BA7C8A2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier()]
    public interface _IContactsAndGroupsCallback {
        
        /// <summary>
        /// Notification of an add operation confirming the add of a custom group.
        /// </summary>
        [DispId(252)]
        void OnAddCustomGroup([In, MarshalAs(UnmanagedType.Interface)] ContactManager _source, [In, MarshalAs(UnmanagedType.Interface)] AsynchronousOperation _asyncOperation);

        /// <summary>
        /// Notification of an add operation confirming the add of a distribution group.
        /// </summary>
        [DispId(253)]
        void OnAddDistributionGroup([In, MarshalAs(UnmanagedType.Interface)] ContactManager _source, [In, MarshalAs(UnmanagedType.Interface)] AsynchronousOperation _asyncOperation);

        /// <summary>
        /// Notification of a remove operation confirming that a contact was removed from all groups.
        /// </summary>
        [DispId(255)]
        void OnRemoveContactFromAllGroups([In, MarshalAs(UnmanagedType.Interface)] ContactManager _source, [In, MarshalAs(UnmanagedType.Interface)] AsynchronousOperation _asyncOperation);

        /// <summary>
        /// Notification of a remove operation confirming that a group was removed.
        /// </summary>
        [DispId(254)]
        void OnRemoveGroup([In, MarshalAs(UnmanagedType.Interface)] ContactManager _source, [In, MarshalAs(UnmanagedType.Interface)] AsynchronousOperation _asyncOperation);

        /// <summary>
        /// Notifies an application that a caller has requested search results.
        /// </summary>
        [DispId(250)]
        void OnSearch([In, MarshalAs(UnmanagedType.Interface)] ContactManager _source, [In, MarshalAs(UnmanagedType.Interface)] SearchResults _searchResults, [In, MarshalAs(UnmanagedType.Interface)] AsynchronousOperation _asyncOperation);

        /// <summary>
        /// Notifies an application that a caller has completed a contact lookup.
        /// </summary>
        [DispId(251)]
        void OnLookup([In, MarshalAs(UnmanagedType.Interface)] ContactManager _source, [In, MarshalAs(UnmanagedType.IDispatch)] object _lookupResult, [In, MarshalAs(UnmanagedType.Interface)] AsynchronousOperation _asyncOperation);
    }
    
    /// <summary>
    /// Provides events associated with the _ConversationManager object.
    /// </summary>
    [ComImport]
    [Guid("25025B1B-0084-44D1-B383-9FFC9A99ABCD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier]
    public interface _IConversationManagerEvents {

        /// <summary>
        /// Notifies a _ConversationManager object that a contact was added to a _Conversation object.
        /// </summary>
        [DispId(900)]
        void OnConversationAdded([In, MarshalAs(UnmanagedType.Interface)] ConversationManager _eventSource, [In, MarshalAs(UnmanagedType.Interface)] ConversationManagerEventData _eventData);

        /// <summary>
        /// Notifies a _ConversationManager object that a contact was removed from a _Conversation object.
        /// </summary>
        [DispId(901)]
        void OnConversationRemoved([In, MarshalAs(UnmanagedType.Interface)] ConversationManager _eventSource, [In, MarshalAs(UnmanagedType.Interface)] ConversationManagerEventData _eventData);

        /// <summary>
        /// Notifies a _ConversationManager object that the state of the formal summary has changed.
        /// </summary>
        [DispId(902)]
        void OnSummarizerStatesChanged([In, MarshalAs(UnmanagedType.Interface)] ConversationManager _eventSource, [In, MarshalAs(UnmanagedType.Interface)] SummarizerStatesChangedEventData _eventData);
    }

    /// <summary>
    /// Event source that provides events associated with the _ConversationManager object.
    /// </summary>
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib._IConversationManagerEvents_Event")]
    [ComEventInterface(typeof(_IConversationManagerEvents), typeof(_IConversationManagerEvents))]
    public interface _IConversationManagerEvents_Event {
        
        /// <summary>
        /// Notifies a _ConversationManager object that a contact was added to a _Conversation object.
        /// </summary>
        event _IConversationManagerEvents_OnConversationAddedEventHandler OnConversationAdded;
        
        /// <summary>
        /// Notifies a _ConversationManager object that a contact was removed from a _Conversation object.
        /// </summary>
        event _IConversationManagerEvents_OnConversationRemovedEventHandler OnConversationRemoved;
        
        /// <summary>
        /// Notifies a _ConversationManager object that the state of the formal summary has changed.
        /// </summary>
        event _IConversationManagerEvents_OnSummarizerStatesChangedEventHandler OnSummarizerStatesChanged;
    }
    
    /// <summary>
    /// Notifies a _ConversationManager object that a contact was added to a _Conversation object.
    /// </summary>
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib._IConversationManagerEvents_OnConversationAddedEventHandler")]
    public delegate void _IConversationManagerEvents_OnConversationAddedEventHandler([In, MarshalAs(UnmanagedType.Interface)] ConversationManager _eventSource, [In, MarshalAs(UnmanagedType.Interface)] ConversationManagerEventData _eventData);
    
    /// <summary>
    /// Notifies a _ConversationManager object that a contact was removed from a _Conversation object.
    /// </summary>
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib._IConversationManagerEvents_OnConversationRemovedEventHandler")]
    public delegate void _IConversationManagerEvents_OnConversationRemovedEventHandler([In, MarshalAs(UnmanagedType.Interface)] ConversationManager _eventSource, [In, MarshalAs(UnmanagedType.Interface)] ConversationManagerEventData _eventData);
    
    /// <summary>
    /// Notifies a _ConversationManager object that the state of the formal summary has changed.
    /// </summary>
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib._IConversationManagerEvents_OnSummarizerStatesChangedEventHandler")]
    public delegate void _IConversationManagerEvents_OnSummarizerStatesChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] ConversationManager _eventSource, [In, MarshalAs(UnmanagedType.Interface)] SummarizerStatesChangedEventData _eventData);

    /// <summary>
    /// Provides events associated with the _ConversationWindow object.
    /// </summary>
    [ComImport]
    [Guid("9E0F8FCA-D9C9-47CD-87F4-5554217DFFCC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier()]
    public interface _IConversationWindowEvents {

        /// <summary>
        /// Notifies a _ConversationWindow object that the optimal size of a window has changed. The _ConversationWindow object will report a zero optimal height when it is not visible.
        /// </summary>
        [DispId(4000)]
        void OnNeedsSizeChange([In, MarshalAs(UnmanagedType.Interface)] ConversationWindow _eventSource, [In, MarshalAs(UnmanagedType.Interface)] ConversationWindowNeedsSizeChangeEventData _eventData);

        /// <summary>
        /// Notifies a _ConversationWindow object that the window may need attention from a user.
        /// </summary>
        [DispId(4001)]
        void OnNeedsAttention([In, MarshalAs(UnmanagedType.Interface)] ConversationWindow _eventSource, [In, MarshalAs(UnmanagedType.Interface)] ConversationWindowNeedsAttentionEventData _eventData);
    }

    /// <summary>
    /// Event source that provides events associated with the _ConversationWindow object.
    /// </summary>
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib._IConversationWindowEvents_Event")]
    [ComEventInterface(typeof(_IConversationWindowEvents), typeof(_IConversationWindowEvents))]
    public interface _IConversationWindowEvents_Event {
        
        /// <summary>
        /// Notifies a _ConversationWindow object that the optimal size of a window has changed. The _ConversationWindow object will report a zero optimal height when it is not visible.
        /// </summary>
        event _IConversationWindowEvents_OnNeedsSizeChangeEventHandler OnNeedsSizeChange;
        
        /// <summary>
        /// Notifies a _ConversationWindow object that the window may need attention from a user.
        /// </summary>
        event _IConversationWindowEvents_OnNeedsAttentionEventHandler OnNeedsAttention;
    }
    
    /// <summary>
    /// Notifies a _ConversationWindow object that the optimal size of a window has changed. The _ConversationWindow object will report a zero optimal height when it is not visible.
    /// </summary>
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib._IConversationWindowEvents_OnNeedsSizeChangeEventHandler")]
    public delegate void _IConversationWindowEvents_OnNeedsSizeChangeEventHandler([In, MarshalAs(UnmanagedType.Interface)] ConversationWindow _eventSource, [In, MarshalAs(UnmanagedType.Interface)] ConversationWindowNeedsSizeChangeEventData _eventData);
    
    /// <summary>
    /// Notifies a _ConversationWindow object that the window may need attention from a user.
    /// </summary>
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib._IConversationWindowEvents_OnNeedsAttentionEventHandler")]
    public delegate void _IConversationWindowEvents_OnNeedsAttentionEventHandler([In, MarshalAs(UnmanagedType.Interface)] ConversationWindow _eventSource, [In, MarshalAs(UnmanagedType.Interface)] ConversationWindowNeedsAttentionEventData _eventData);

    /// <summary>
    /// Provides events associated with the _Client object.
    /// </summary>
    [ComImport]
    [Guid("953AE732-F53A-4116-AC1B-0321B3FB3DBA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier]
    public interface _ILyncClientEvents {
        
        /// <summary>
        /// Notifies a _Client object that the client state has changed.
        /// </summary>
        [DispId(100)]
        void OnStateChanged([In, MarshalAs(UnmanagedType.Interface)] Client _eventSource, [In, MarshalAs(UnmanagedType.Interface)] ClientStateChangedEventData _eventData);

        /// <summary>
        /// Raised when a client notification has been received.
        /// </summary>
        [DispId(101)]
        void OnNotificationReceived([In, MarshalAs(UnmanagedType.Interface)] LyncClient _eventSource, [In, MarshalAs(UnmanagedType.Interface)] LyncClientNotificationReceivedEventData _eventData);

        /// <summary>
        /// Indicates to the client that new credentials may be required to sign in to the UCS.
        /// </summary>
        [DispId(103)]
        void OnCredentialRequested([In, MarshalAs(UnmanagedType.Interface)] LyncClient _eventSource, [In, MarshalAs(UnmanagedType.Interface)] CredentialRequestedEventData _eventData);

        /// <summary>
        /// Raised while delaying sign-in is enabled and Lync is starting due to user login. The delay is up to 900 seconds while waiting for Outlook to start.
        /// </summary>
        [DispId(102)]
        void OnSignInDelayed([In, MarshalAs(UnmanagedType.Interface)] LyncClient _eventSource, [In, MarshalAs(UnmanagedType.Interface)] SignInDelayedEventData _eventData);

        /// <summary>
        /// Notifies a _LyncClient object that the preferred capabilities have changed.
        /// </summary>
        [DispId(105)]
        void OnCapabilitiesChanged([In, MarshalAs(UnmanagedType.Interface)] LyncClient _eventSource, [In, MarshalAs(UnmanagedType.Interface)] PreferredCapabilitiesChangedEventData _eventData);

        /// <summary>
        /// Notifies a _LyncClient object that a delegator client has been added.
        /// </summary>
        [DispId(106)]
        void OnDelegatorClientAdded([In, MarshalAs(UnmanagedType.Interface)] LyncClient _eventSource, [In, MarshalAs(UnmanagedType.Interface)] DelegatorClientCollectionEventData _eventData);

        /// <summary>
        /// Notifies a _LyncClient object that a delegator client has been removed.
        /// </summary>
        [DispId(107)]
        void OnDelegatorClientRemoved([In, MarshalAs(UnmanagedType.Interface)] LyncClient _eventSource, [In, MarshalAs(UnmanagedType.Interface)] DelegatorClientCollectionEventData _eventData);
    }
    
    /// <summary>
    /// Provides events associated with the _Self object.
    /// </summary>
    [ComImport]
    [Guid("06437ABB-C419-4B11-A474-1A2B02FBD646")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeIdentifier]
    public interface _ISelfEvents {

        /// <summary>
        /// Notifies a _Self object that a phone number has been added or removed.
        /// </summary>
        [DispId(1700)]
        void OnPhonesChanged([In, MarshalAs(UnmanagedType.Interface)] Self _eventSource, [In, MarshalAs(UnmanagedType.Interface)] PhonesChangedEventData _eventData);

        /// <summary>
        /// Notifies a _Self object that BOR operation mode has changed.
        /// </summary>
        [DispId(1701)]
        void OnResiliencyModeChanged([In, MarshalAs(UnmanagedType.Interface)] Self _eventSource, [In, MarshalAs(UnmanagedType.Interface)] ResiliencyModeChangedEventData _eventData);
    }
}
#pragma warning restore 1591
