using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace UCCollaborationLib
{
    /// <summary>
    /// Represents the conversation window.
    /// </summary>
    [ComImport, Guid("B1F5BCD8-69A6-4FC3-9EF0-9BD4AD999061"), TypeIdentifier]
    public interface IConversationWindow
    {
        /// <summary>
        /// The underlying conversation object.
        /// </summary>
        Conversation Conversation { [return: MarshalAs(UnmanagedType.Interface)] [DispId(1610743808)] get; }

        /// <summary>
        /// Returns the screen left coordinate of the conversation window.
        /// </summary>
        int Left { [DispId(1610743809)] get; }

        /// <summary>
        /// Returns the screen top coordinate of the conversation window.
        /// </summary>
        int Top { [DispId(1610743810)] get; }

        /// <summary>
        /// Returns the width of the conversation window.
        /// </summary>
        int Width { [DispId(1610743811)] get; }

        /// <summary>
        /// Returns the height of the conversation window.
        /// </summary>
        int Height { [DispId(1610743812)] get; }

        /// <summary>
        /// Moves the conversation window to the specified location on the screen.
        /// </summary>
        /// <param name="_left">Screen left coordinate for the window.</param>
        /// <param name="_top">Screen top coordinate for the window.</param>
        [DispId(1610743813)]
        void Move([In] int _left, [In] int _top);

        /// <summary>
        /// Resizes the conversation window to the specified size.
        /// </summary>
        /// <param name="_width">New width fo rthe window.</param>
        /// <param name="_height">New heigth for the window.</param>
        [DispId(1610743814)]
        void Resize([In] int _width, [In] int _height);

        /// <summary>
        /// Simultaneously moves and resizes the conversation window.
        /// </summary>
        /// <param name="_left">Screen left coordinate for the window.</param>
        /// <param name="_top">Screen top coordinate for the window.</param>
        /// <param name="_width">New width for the window.</param>
        /// <param name="_height">New height for the window.</param>
        [DispId(1610743815)]
        void MoveAndResize([In] int _left, [In] int _top, [In] int _width, [In] int _height);

        /// <summary>
        /// Closes the conversation window.
        /// </summary>
        [DispId(1610743816)]
        void Close();

        /// <summary>
        /// Docks the conversation window in the specified parent window.
        /// </summary>
        /// <param name="_parentHWND">The handle of the parent window.</param>
        [DispId(1610743817)]
        void Dock([In] long _parentHWND);

        /// <summary>
        /// If the conversation window is already docked in a parent window, undocks it.
        /// </summary>
        [DispId(1610743818)]
        void Undock();

        /// <summary>
        /// Returns whether the window is docked.
        /// </summary>
        bool IsDocked { [DispId(1610743819)] get; }

        /// <summary>
        /// Returns whether the window is maximized or not.
        /// </summary>
        bool IsFullScreen { [DispId(1610743820)] get; }

        /// <summary>
        /// Unique handle of this window
        /// </summary>
        long Handle { [DispId(1610743821)] get; }

        /// <summary>
        /// Handle of the parent window
        /// </summary>
        long ParentWindow { [DispId(1610743822)] get; }

        /// <summary>
        /// Opens a conversation extensibility window.
        /// </summary>
        /// <param name="_applicationId">Unique application ID.</param>
        /// <param name="_callback">Callback object that will be notified when the operation is completed.</param>
        /// <param name="_state">State object that will be passed as an argument of the callback method.</param>
        /// <returns>An AsynchronousOperation object that can be used to track the status of the operation.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610743823)]
        AsynchronousOperation OpenExtensibilityWindow([In][MarshalAs(UnmanagedType.BStr)]string _applicationId, [In, Optional][MarshalAs(UnmanagedType.IUnknown)]object _callback, [In, Optional][MarshalAs(UnmanagedType.Struct)]object _state);

        /// <summary>
        /// Closes an open extensibility window.
        /// </summary>
        /// <param name="_applicationId">Unique application ID</param>
        [DispId(1610743824)]
        void CloseExtensibilityWindow([In][MarshalAs(UnmanagedType.BStr)]string _applicationId);

        /// <summary>
        /// Flashes the extensibility window in the Windows taskbar.
        /// </summary>
        /// <param name="_applicationId">Unique application ID.</param>
        /// <param name="_flash">If true, the window is flashed in the taskbar. If false, the window is restored to normal.</param>
        [DispId(1610743825)]
        void FlashExtensibilityWindow([In][MarshalAs(UnmanagedType.BStr)]string _applicationId, [In]bool _flash = true);
    }

    /// <summary>
    /// Represents a group of contacts.
    /// </summary>
    [ComImport, Guid("F97973D7-9436-4A3E-A802-F6EA172A0425"), TypeIdentifier]
    public interface IGroup : IContactCollection, IEnumerable
    {
        /// <summary>
        /// Gets an object that implements the IEnumerator interface that can be used to iterate through 
        /// the contacts contained in the collection.
        /// </summary>
        /// <returns>An object that implements the IEnumerator interface that can be used to iterate through 
        /// the contacts contained in the collection.</returns>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [DispId(-4)]
        new IEnumerator GetEnumerator();

        /// <summary>
        /// Returns the number of contacts in the collection
        /// </summary>
        int Count { [DispId(1610743809)] get; }

        /// <summary>
        /// Looks up contacts by their URI and returns a Boolean value depending on whether the 
        /// contact was found or not. 
        /// </summary>
        /// <param name="_uri">URI of the contact to find (obtained using contact.URI from a previous contacts 
        /// enumeration or GetContactByURI).</param>
        /// <param name="_value">Out parameter that will contain the object if the method succeeds.</param>
        /// <returns>Returns true if the object was found or false if not.</returns>
        [DispId(1610743810)]
        bool TryGetContact([In][MarshalAs(UnmanagedType.BStr)]string _uri, [MarshalAs(UnmanagedType.Interface)]out Contact _value);

        /// <summary>
        /// Returns the type of this group.
        /// </summary>
        GroupType Type { [DispId(1610809344)] get; }

        /// <summary>
        /// Returns the name of this group.
        /// </summary>
        string Name { [return: MarshalAs(UnmanagedType.BStr)][DispId(1610809345)] get; }

        /// <summary>
        /// Returns the URI ID of this group.
        /// </summary>
        string Id { [return: MarshalAs(UnmanagedType.BStr)][DispId(1610809346)] get; }

        /// <summary>
        /// Adds the contact to this group.
        /// </summary>
        /// <param name="_contact">The <see cref="Contact"/> object representing the contatct to add.</param>
        /// <param name="_groupCallback">Callback object that will be notified when the operation is completed.</param>
        /// <param name="_state">State object that will be passed as an argument of the callback method.</param>
        /// <returns>An object that represents the state of the asynchronous operation.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610809347)]
        AsynchronousOperation AddContact([In][MarshalAs(UnmanagedType.Interface)]Contact _contact, [In, Optional][MarshalAs(UnmanagedType.IUnknown)]object _groupCallback, [In, Optional][MarshalAs(UnmanagedType.Struct)]object _state);

        /// <summary>
        /// Removes the specified contact from this group.
        /// </summary>
        /// <param name="pContact">The <see cref="Contact"/> object representing the contact to remove.</param>
        /// <param name="_groupCallback">Callback object that will be notified when the operation is completed.</param>
        /// <param name="_state">State object that will be passed as an argument of the callback method.</param>
        /// <returns>An object that represents the state of the asynchronous operation.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610809348)]
        AsynchronousOperation RemoveContact([In][MarshalAs(UnmanagedType.Interface)]Contact pContact, [In, Optional][MarshalAs(UnmanagedType.IUnknown)]object _groupCallback, [In, Optional][MarshalAs(UnmanagedType.Struct)]object _state);

        /// <summary>
        /// Gets the contact manager associated with this group.
        /// </summary>
        ContactManager ContactManager { [return: MarshalAs(UnmanagedType.Interface)][DispId(1610809349)] get; }

        /// <summary>
        /// This method returns true if it is possible to do the specified action,
        /// and if any required parameters are valid and false if it is not. 
        /// </summary>
        /// <param name="_action">The action that is to be verified</param>
        /// <param name="_contact">The contact object if required by the action, otherwise NULL</param>
        /// <returns>
        /// A Boolean value indicating whether the action can be performed against this group.
        /// </returns>
        [DispId(1610809350)]
        bool CanInvoke([In]GroupAction _action, [In][MarshalAs(UnmanagedType.Interface)]Contact _contact = null);
    }

    /// <summary>
    /// Represents a collection of groups.
    /// </summary>
    [ComImport, Guid("0C81EC90-9469-4ED4-ACAD-ADB86E11039C"), TypeIdentifier]
    public interface IGroupCollection : IEnumerable
    {
        /// <summary>
        /// Gets an object that implements the IEnumerator interface that can be used to iterate through 
        /// the groups contained in the collection.
        /// </summary>
        /// <returns>An object that implements the IEnumerator interface that can be used to iterate through 
        /// the groups contained in the collection.</returns>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [DispId(-4)]
        new IEnumerator GetEnumerator();

        /// <summary>
        /// Gets the number of groups in the collection.
        /// </summary>
        int Count { [DispId(1610743809)] get; }

        /// <summary>
        /// Gets the group at the specified index.
        /// </summary>
        /// <param name="_index">The index of the group.</param>
        Group this[[In]int _index] { [return: MarshalAs(UnmanagedType.Interface)][DispId(0)] get; }

        /// <summary>
        /// Looks up groupss by their name and returns a Boolean value depending on whether the 
        /// group was found or not. 
        /// </summary>
        /// <param name="_groupName">The name of the group to find.</param>
        /// <param name="_value">Out parameter that will contain the object if the method succeeds.</param>
        /// <returns>Returns true if the object was found or false if not.</returns>
        [DispId(1610743811)]
        bool TryGetGroup([In][MarshalAs(UnmanagedType.BStr)]string _groupName, [MarshalAs(UnmanagedType.Interface)]out Group _value);

        /// <summary>
        /// Returns all the groups in the collection matching a particular group type.
        /// </summary>
        /// <param name="_groupType">The type of groups to be retrieved.</param>
        /// <returns>The groups of the given type.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610743812)]
        GroupCollection GetGroupsByType([In]GroupType _groupType);

        /// <summary>
        /// Returns the index of the supplied group in the collection.
        /// </summary>
        /// <param name="_group">A <see cref="Group"/> object.</param>
        /// <returns>The index of the supplied group object, or -1 if the group object does not exist in the collection.</returns>
        [DispId(1610743813)]
        int IndexOf([In][MarshalAs(UnmanagedType.Interface)]Group _group);
    }

    /// <summary>
    /// Contains localized values of strings.
    /// </summary>
    [ComImport, Guid("C12F0DE5-9A7D-425C-B391-8BE004EAA2F6"), TypeIdentifier]
    public interface ILocaleString
    {
        /// <summary>
        /// Local ID (LCID) for the locale. The local ID is unique for each language. 
        /// This parameter will contain 0 if the locale was not successfully identified.
        /// </summary>
        int LocaleId { [DispId(1610743808)] get; }

        /// <summary>
        /// String value corresponding to the LocaleId parameter. 
        /// The value of this parameter informs you of the string values that some methods, such as 
        /// SelfPhone.SetCustomAvailabilityState, might require. 
        /// </summary>
        string Value { [return: MarshalAs(UnmanagedType.BStr)][DispId(1610743809)] get; }
    }

    /// <summary>
    /// Represents the main communications client.
    /// </summary>
    [ComImport, Guid("C413A27F-601E-4261-B9E3-0EB966F4E7D1"), TypeIdentifier]
    public interface ILyncClient : IClient
    {
        /// <summary>
        /// Gets the allowed values and returns a value of the ClientType data type.
        /// </summary>
        ClientType Type { [DispId(1610743808)] get; }

        /// <summary>
        /// Gets the allowed values and returns a value of the ClientState data type.
        /// </summary>
        ClientState State { [DispId(1610743809)] get; }

        /// <summary>
        /// Uniquely identifies the client within the private line account and/or the 
        /// enterprise telephony network prefix.
        /// </summary>
        string Uri { [return: MarshalAs(UnmanagedType.BStr)][DispId(1610743810)] get; }

        /// <summary>
        /// Returns the current Self object for this client.
        /// </summary>
        Self Self { [return: MarshalAs(UnmanagedType.Interface)][DispId(1610743811)] get; }

        /// <summary>
        /// Returns a singleton instance of the internal ContactManager object that provides access to local contacts, groups,
        /// LDAP, SharePoint, and internal shared memory contact search.
        /// </summary>
        /// <returns>ContactManager object for the client.</returns>
        ContactManager ContactManager { [return: MarshalAs(UnmanagedType.Interface)][DispId(1610743812)] get; }

        /// <summary>
        /// Returns a singleton instance of the internal ConversationManager object.
        /// </summary>
        /// <returns>ConversationManager object for the client.</returns>
        ConversationManager ConversationManager { [return: MarshalAs(UnmanagedType.Interface)][DispId(1610743813)] get; }

        /// <summary>
        /// Returns the ConferenceScheduler object.
        /// </summary>
        ConferenceScheduler ConferenceScheduler { [return: MarshalAs(UnmanagedType.Interface)][DispId(1610743814)] get; }

        /// <summary>
        /// Signs the person in to UCC.
        /// </summary>
        /// <param name="_userUri">Non-localized, non-formatted user identifier that uniquely corresponds to a 
        /// roaming identity. This parameter, if supplied, must be a UPN style user name (UserPrincipalName 
        /// of an Active Directory Domain Services account).</param>
        /// <param name="_domainAndUsername">Active Directory Account SAM Name (Alias).</param>
        /// <param name="_password">Active Directory Account Password.</param>
        /// <param name="_CommunicatorClientCallback">Callback object that will be notified when the operation is completed.</param>
        /// <param name="_state">State object that will be passed as an argument of the callback method.</param>
        /// <returns>The AsynchronousOperation object that is used to identify and control the asynchronous method.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610809344)]
        AsynchronousOperation SignIn([In, Optional, DefaultParameterValue("0")][MarshalAs(UnmanagedType.BStr)]string _userUri, [In, Optional, DefaultParameterValue("0")][MarshalAs(UnmanagedType.BStr)]string _domainAndUsername, [In, Optional, DefaultParameterValue("0")][MarshalAs(UnmanagedType.BStr)]string _password, [In, Optional][MarshalAs(UnmanagedType.IUnknown)]object _CommunicatorClientCallback, [In, Optional][MarshalAs(UnmanagedType.Struct)]object _state);

        /// <summary>
        /// Signs out of UCC.
        /// </summary>
        /// <param name="_CommunicatorClientCallback">Callback object that will be notified when the operation is completed.</param>
        /// <param name="_state">State object that will be passed as an argument of the callback method.</param>
        /// <returns>The AsynchronousOperation object that is used to identify and control the asynchronous method.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610809345)]
        AsynchronousOperation SignOut([In, Optional][MarshalAs(UnmanagedType.IUnknown)]object _CommunicatorClientCallback, [In, Optional][MarshalAs(UnmanagedType.Struct)]object _state);

        /// <summary>
        /// Gets an instance of a <see cref="SignInConfiguration"/> object.
        /// </summary>
        SignInConfiguration SignInConfiguration { [return: MarshalAs(UnmanagedType.Interface)][DispId(1610809346)] get; }

        /// <summary>
        /// <para>This method is obsolete, and is only included for compatibility. Use the <see cref="Initialize"/> method
        /// to register your OIL client capabilities with the server.</para>
        /// <para>Returns the capabilities your application has identified for the server.</para>
        /// </summary>
        LyncClientCapabilityTypes Capabilities { [DispId(1610809347)] get; }

        /// <summary>
        /// Returns the DeviceManager object.
        /// </summary>
        DeviceManager DeviceManager { [return: MarshalAs(UnmanagedType.Interface)][DispId(1610809348)] get; }

        /// <summary>
        /// Returns the collection of secondary OIL clients
        /// </summary>
        Array DelegatorClients { [DispId(1610809349)] get; }

        /// <summary>
        /// Members of a ComImport interface are bound by their position, so this getter must stay
        /// between DelegatorClients and CreateApplicationRegistration. Its DispId, 1610809350,
        /// fills the gap between their ids, 1610809349 and 1610809351. Moving, removing or
        /// reordering it would shift every later call onto the wrong slot.
        /// </summary>
        Utilities Utilities { [return: MarshalAs(UnmanagedType.Interface)][DispId(1610809350)] get; }

        /// <summary>
        /// Creates an ApplicationRegistration object to enable the use of delegated OIL provider and OIL service provider functionality 
        /// on a host server for this client. The server must be running UCC 2.0 or UCOM 14.0.4.539 or later.
        /// </summary>
        /// <param name="_appGuid">GUID to use when registering the service</param>
        /// <param name="_appName">Application name to be displayed at provider authentication time</param>
        /// <returns>An ApplicationRegistration object for hosting or specifying providers</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610809351)]
        ApplicationRegistration CreateApplicationRegistration([In][MarshalAs(UnmanagedType.BStr)]string _appGuid, [In][MarshalAs(UnmanagedType.BStr)]string _appName);

        /// <summary>
        /// Returns true if this client is running in the space of an exclusive UC application 
        /// (if this instance was launched by another client in this process space), 
        /// or returns false if it is not running in an application-specific space. 
        /// </summary>
        bool InSuppressedMode { [DispId(1610809352)] get; }

        /// <summary>
        /// Initializes the OIL client.
        /// </summary>
        /// <param name="_clientName">Name of the client to be used as the user-agent.</param>
        /// <param name="_version">Version of the client to be displayed to the user.</param>
        /// <param name="_clientShortName">The short name of the client, to be displayed to the user. This name might be truncated. 
        /// The short name should only be used when diplayign the name would cause extremely long names. This name must be non-empty.</param>
        /// <param name="_clientNameAbbreviation">The abbreviated version of the name, for locales where a single character is supported.</param>
        /// <param name="_clientLongName">The full name of the application, which could be up to 150 characters.</param>
        /// <param name="_supportedFeatures">Telephony interface feature that your client uses, if any. 
        /// The typical choice for this parameter is ucAllFeatures.</param>
        /// <param name="_CommunicatorClientCallback">Callback object that will be notified when the operation is completed.</param>
        /// <param name="_state">State object that will be passed as an argument of the callback method.</param>
        /// <returns>An AsynchronousOperation object that is used to identify and control the asynchronous method.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610809353)]
        AsynchronousOperation Initialize([In][MarshalAs(UnmanagedType.BStr)]string _clientName, [In, Optional, DefaultParameterValue("0")][MarshalAs(UnmanagedType.BStr)]string _version, [In, Optional, DefaultParameterValue("0")][MarshalAs(UnmanagedType.BStr)]string _clientShortName, [In, Optional, DefaultParameterValue("0")][MarshalAs(UnmanagedType.BStr)]string _clientNameAbbreviation, [In, Optional, DefaultParameterValue("0")][MarshalAs(UnmanagedType.BStr)]string _clientLongName, [In, Optional, DefaultParameterValue(SupportedFeatures.ucAllFeatures)]SupportedFeatures _supportedFeatures, [In, Optional][MarshalAs(UnmanagedType.IUnknown)]object _CommunicatorClientCallback, [In, Optional][MarshalAs(UnmanagedType.Struct)]object _state);

        /// <summary>
        /// Shuts down the client.
        /// </summary>
        /// <param name="_CommunicatorClientCallback">Callback object that will be notified when the operation is completed.</param>
        /// <param name="_state">State object that will be passed as an argument of the callback method.</param>
        /// <returns>An AsynchronousOperation object that is used to identify and control the asynchronous method.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610809354)]
        AsynchronousOperation Shutdown([In, Optional][MarshalAs(UnmanagedType.IUnknown)]object _CommunicatorClientCallback, [In, Optional][MarshalAs(UnmanagedType.Struct)]object _state);
    }

    /// <summary>
    /// Represents a telephone.
    /// </summary>
    [ComImport, Guid("7693221D-7E9F-47D3-8782-6437CF3D4C0C"), TypeIdentifier]
    public interface IPhone
    {
        /// <summary>
        /// The ContactEndpoint object that represents the phone
        /// </summary>
        ContactEndpoint Endpoint { [return: MarshalAs(UnmanagedType.Interface)][DispId(1610743808)] get; }

        /// <summary>
        /// Indicates whether the phone will be published if the PublishContactInformation
        /// method is called.
        /// You must only set this property if the phone endpoint is an internal phone.
        /// You must only get this property if the phone endpoint is an internal phone
        /// or an external phone.
        /// </summary>
        bool Published { [DispId(1610743809)] get; [param: In][DispId(1610743809)] set; }
    }

    /// <summary>
    /// Represents the results of a search operation; for instance, a search initiated through ContactManager.
    /// </summary>
    [ComImport, Guid("7356D7BB-FD71-4554-84A1-3BBE28726551"), TypeIdentifier]
    public interface ISearchResults
    {
        /// <summary>
        /// Returns whether additional results are available or not. 
        /// </summary>
        bool IsMoreAvailable { [DispId(1610743808)] get; }

        /// <summary>
        /// Returns the search results in both contacts and groups.
        /// </summary>
        Array AllContactsAndGroups { [DispId(1610743809)] get; }

        /// <summary>
        /// Returns the search results whose source is contacts.
        /// </summary>
        Array Contacts { [DispId(1610743810)] get; }

        /// <summary>
        /// Returns the seach results whose source is groups.
        /// </summary>
        Array Groups { [DispId(1610743811)] get; }

        /// <summary>
        /// Returns all search results.
        /// </summary>
        Array AllResults { [DispId(1610743812)] get; }
    }

    /// <summary>
    /// Represents the Self instance of the communications client.
    /// </summary>
    [ComImport, Guid("4DA899D3-FAC7-4F43-8E4A-1987988FBC9B"), TypeIdentifier]
    public interface ISelf
    {
        /// <summary>
        /// Allows you to set (publish) the presence of a user.
        /// </summary>
        /// <param name="_publishablePresenceItemTypes">An array value of PublishableContactInformationType that controls contents of _publishablePresenceItemValues.</param>
        /// <param name="_publishablePresenceItemValues">Array of values corresponding to the types indicated.</param>
        /// <param name="_selfCallback">Callback object that will be notified when the operation is completed.</param>
        /// <param name="_state">State object that will be passed as an argument of the callback method.</param>
        /// <returns>An AsynchronousOperation object that is used to identify and control the asynchronous method.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610743808)]
        AsynchronousOperation PublishContactInformation([In]Array _publishablePresenceItemTypes, [In]Array _publishablePresenceItemValues, [In, Optional][MarshalAs(UnmanagedType.IUnknown)]object _selfCallback, [In, Optional][MarshalAs(UnmanagedType.Struct)]object _state);

        /// <summary>
        /// Returns the Contact object associated with this user.
        /// </summary>
        Contact Contact { [return: MarshalAs(UnmanagedType.Interface)][DispId(1610743809)] get; }

        /// <summary>
        /// Creates a new instance of the <see cref="Phone"/> class.
        /// </summary>
        /// <param name="_phoneType">The type of phone to create.</param>
        /// <param name="_phoneUri">Phone number for the phone.</param>
        /// <param name="_toBePublished">A Boolean value indicating whether or not the phone is published and showable in the Phones UI</param>
        /// <returns>A Phone object.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610743810)]
        Phone CreatePhone([In]ContactEndpointType _phoneType, [In, MarshalAs(UnmanagedType.BStr)]string _phoneUri, [In]bool _toBePublished = false);

        /// <summary>
        /// Returns True if the user can set the specified phone type.
        /// </summary>
        /// <param name="_phoneType">Type of phone to be tested.</param>
        /// <returns>Returns True if the user can set the specified phone type.</returns>
        [DispId(1610743811)]
        bool CanSetPhone([In]ContactEndpointType _phoneType);

        /// <summary>
        /// Returns a collection of Phone objects associated with this user.
        /// </summary>
        Array Phones { [DispId(1610743812)] get; }

        /// <summary>
        /// Sets the phone numbers to be associated with the current user. When a currently 
        /// signed-in user sets new phone numbers, the OIL Service will modify the corresponding 
        /// entries in the user's Lync Server account. If the user record does not exist, a new record
        /// will be created the next time the user signs in.
        /// </summary>
        /// <param name="_phones">The array of phones to set for the current user.</param>
        /// <param name="_selfCallback">Callback object that will be notified when the operation is completed.</param>
        /// <param name="_state">State object that will be passed as an argument of the callback method.</param>
        /// <returns>An AsynchronousOperation object that is used to identify and control the asynchronous method.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(1610743813)]
        AsynchronousOperation SetPhones([In]Array _phones, [In, Optional][MarshalAs(UnmanagedType.IUnknown)]object _selfCallback, [In, Optional][MarshalAs(UnmanagedType.Struct)]object _state);

        /// <summary>
        /// Returns the LocaleStrings instance containing custom availability states supported by the server.
        /// </summary>
        /// <param name="_localeId">The locale in which the state is being represented.</param>
        /// <returns>A list of strings of the custom availability states.</returns>
        [DispId(1610743814)]
        Array GetPublishableCustomAvailabilityStates([In]int _localeId = 0);

        /// <summary>
        /// Array of values that indicate which permission your client has. Returns an empty array 
        /// if the self object has not yet been successfully initialized.
        /// Correspond to Whitelisted Action Default Values property of the <see cref="PermissionType"/> enum.
        /// </summary>
        Array Permissions { [DispId(1610743815)] get; }

        /// <summary>
        /// Returns whether the photo is displayed on a remote server. Returns True if the 
        /// user's photo is published on a remote server.
        /// </summary>
        bool PhotoDisplayed { [DispId(1610743816)] get; }

        /// <summary>
        /// Returns the Contact object for the test call endpoint.
        /// </summary>
        ContactEndpoint TestCallEndpoint { [return: MarshalAs(UnmanagedType.Interface)][DispId(1610743817)] get; }

        /// <summary>
        /// Sets the specified phone number to be associated with the current user. 
        /// If the user already has a phone number for that phone number type, the current
        /// phone number will be replaced with the new one. When a currently signed-in 
        /// user sets a new phone number, the OIL Service will modify the corresponding
        /// entry in the user's Lync Server account. If the user record does not exist, 
        /// a new record will be created the next time the user signs in.
        /// </summary>
        /// <param name="_phoneType">Type of phone to be added.</param>
        /// <param name="_phoneUri">Phone number to be added (must be in a valid phone URI format; for example, "tel:+14255550123").</param>
        /// <param name="_toBePublished">Optional. Returns a Boolean value indicating whether or not the phone is published and showable in the Phones UI</param>
        /// <param name="_selfCallback">Optional. Callback object that will be notified when the operation is completed.</param>
        /// <param name="_state">Optional. State object that will be passed as an argument of the callback method.</param>
        /// <returns>An AsynchronousOperation object that is used to identify and control the asynchronous method.</returns>
        [DispId(1610743818)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AsynchronousOperation SetPhone([In]ContactEndpointType _phoneType, [In, MarshalAs(UnmanagedType.BStr)]string _phoneUri, [In, Optional, DefaultParameterValue(false)]bool _toBePublished, [In, Optional][MarshalAs(UnmanagedType.IUnknown)]object _selfCallback, [In, Optional][MarshalAs(UnmanagedType.Struct)]object _state);

        /// <summary>
        /// Removes a phone from the specified phone number type with the associated current user. 
        /// You must refresh the list of phones (Phone array) to retrieve the latest phone information. 
        /// The new information also includes and is marked by a new refreshed availability state. 
        /// </summary>
        /// <param name="_phoneType">The type of phone to be removed.</param>
        /// <param name="_selfCallback">Callback object that will be notified when the operation is completed.</param>
        /// <param name="_state">State object that will be passed as an argument of the callback method.</param>
        /// <returns>An AsynchronousOperation object that is used to identify and control the asynchronous method.</returns>
        [DispId(1610743819)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AsynchronousOperation RemovePhone([In]ContactEndpointType _phoneType, [In, Optional][MarshalAs(UnmanagedType.IUnknown)]object _selfCallback, [In, Optional][MarshalAs(UnmanagedType.Struct)]object _state);

        /// <summary>
        /// Returns the specified Phone object given the ContactEndpointType.
        /// </summary>
        /// <param name="_phoneType">Type of phone to be returned.</param>
        /// <returns>Phone object.</returns>
        [DispId(1610743820)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Phone GetPhone([In]ContactEndpointType _phoneType);

        /// <summary>
        /// Returns a Boolean value indicating whether the OIL client is currently 
        /// in UCC resiliency mode. When the Lync Server is running in server resiliency mode, 
        /// contact list, group, and presence services are not available, and OIL.dll returns 
        /// reasonable defaults.
        /// </summary>
        bool IsInResiliencyMode { [DispId(1610743821)] get; }

        /// <summary>
        /// Internal use only.
        /// </summary>
        /// <param name="_settingItem">The setting to read.</param>
        /// <returns>The value of the setting.</returns>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1610743822)]
        object GetSettingInternal([In]SettingItemTypeInternal _settingItem);
    }

    /// <summary>
    /// Represents the top-level object in OIL used to access all namespaces 
    /// and create commonly used objects.
    /// </summary>
    [ComImport, Guid("6A222195-F65E-467F-8F77-EB180BD85288"), TypeIdentifier]
    public interface IUCOfficeIntegration
    {
        /// <summary>
        /// Gets the features supported by OIL for the specified interface version.
        /// </summary>
        /// <param name="_version">Version string that identifies the product version interface.</param>
        [DispId(1610743808)]
        OIFeature GetSupportedFeatures([In][MarshalAs(UnmanagedType.BStr)]string _version);

        /// <summary>
        /// Gets the UCC authentication information from OIL for silent sign-in.
        /// </summary>
        /// <param name="_version">Version string that identifies the product version interface.</param>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1610743809)]
        string GetAuthenticationInfo([In][MarshalAs(UnmanagedType.BStr)]string _version);

        /// <summary>
        /// Gets the initial interface for the specified version.
        /// </summary>
        /// <param name="_version">Version string that identifies the product version interface.</param>
        /// <param name="_interface">OIInterface type of interface to return.</param>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1610743810)]
        object GetInterface([In][MarshalAs(UnmanagedType.BStr)]string _version, [In]OIInterface _interface);
    }

    /// <summary>
    /// Capabilities a client can register with the server.
    /// </summary>
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.LyncClientCapabilityTypes")]
    public enum LyncClientCapabilityTypes
    {
        /// <summary>
        /// User activity.
        /// </summary>
        ucCapabilityUserActivity = 1,

        /// <summary>
        /// Text (IM).
        /// </summary>
        ucCapabilityText = 2,

        /// <summary>
        /// GIF ink.
        /// </summary>
        ucCapabilityGifInk = 4,

        /// <summary>
        /// ISF ink.
        /// </summary>
        ucCapabilityIsfInk = 8,

        /// <summary>
        /// Audio.
        /// </summary>
        ucCapabilityAudio = 16,

        /// <summary>
        /// Video.
        /// </summary>
        ucCapabilityVideo = 32,

        /// <summary>
        /// Content.
        /// </summary>
        ucCapabilityCccp = 64,

        /// <summary>
        /// Calendaring supported.
        /// </summary>
        ucCapabilityCalendar = 128,

        /// <summary>
        /// Remote call control supported.
        /// </summary>
        ucCapabilityRemoteCallControl = 256,

        /// <summary>
        /// Breakthrough supported.
        /// </summary>
        ucCapabilityBreakthrough = 512,

        /// <summary>
        /// Application sharing supported
        /// </summary>
        ucCapabilityApplicationSharing = 1024,
    }

    /// <summary>
    /// Represents the kind of communication channel that is being used.
    /// </summary>
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.ModalityTypes")]
    public enum ModalityTypes
    {
        /// <summary>
        /// None (nothing is allowed or being used).
        /// </summary>
        ucModalityNone = 0,

        /// <summary>
        /// Instant messaging.
        /// </summary>
        ucModalityInstantMessage = 1,

        /// <summary>
        /// Eithe audio or videoconference.
        /// </summary>
        ucModalityAudioVideo = 2,
        /// <summary>
        /// The values continue doubling from ucModalityAudioVideo, so each modality owns a single
        /// bit. For example, ucModalityInstantMessage | ucModalityAudioVideo gives 3, and adding
        /// this member gives 7. Because the enum is matched to the COM type through TypeIdentifier,
        /// each number must equal the one the client uses, or a value read back will land on a
        /// different member.
        /// </summary>
        ucModalityApplicationSharing = 4,
        /// <summary>
        /// A bit of value 8. Two members have sharing-style names, so code that tests for one kind
        /// of sharing has to check this bit and ucModalityApplicationSharing separately; a test for
        /// one never matches the other.
        /// </summary>
        ucModalityContentSharing = 8,
        /// <summary>
        /// A bit of value 16, distinct from ucModalityApplicationSharing (4) despite the similar
        /// name. A mask of 4 | 16 = 20 is needed to catch either one.
        /// </summary>
        ucModalityAppSharing = 16,
        /// <summary>
        /// This is the highest bit here, 32, so the six members together add up to 63. Any new
        /// member would need 64 to keep the bits disjoint.
        /// </summary>
        ucModalityContent = 32,
    }

    /// <summary>
    /// Features supported by the office integration.
    /// </summary>
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.OIFeature")]
    public enum OIFeature
    {
        /// <summary>
        /// Integration with UCC Fast Search.
        /// </summary>
        oiFeatureFastSearch = 1,

        /// <summary>
        /// Integration with UCC display pictures.
        /// </summary>
        oiFeaturePictures = 2,

        /// <summary>
        /// Integration with UCC Presence for users outside your buddy list.
        /// </summary>
        oiFeatureNonBuddyPresence = 4,

        /// <summary>
        /// Ability to tag an individual or group of contacts in UCC.
        /// </summary>
        oiFeatureContactTagging = 8,

        /// <summary>
        /// Ability to send one file to one user via IM.
        /// </summary>
        oiFeatureSinglePartyFileTransfer = 16,

        /// <summary>
        /// Ability to send one or more files to users in a conversation via IM.
        /// </summary>
        oiFeatureMultipartyFileTransfer = 32,

        /// <summary>
        /// Ability to open a UCC contact card.
        /// </summary>
        oiFeatureQuickContacts = 64,

        /// <summary>
        /// Ability to resolve a specific string into the appropriate Contact member.
        /// </summary>
        oiFeatureResolveContact = 128,

        /// <summary>
        /// Ability to open a PowerPoint document from My Documents in conversation
        /// </summary>
        oiFeatureAddPowerPointToConversation = 256,

        /// <summary>
        /// Ability to open a OneNote document from My Documents in conversation.
        /// </summary>
        oiFeatureAddOneNoteToConversation = 512,

        /// <summary>
        /// Enables UCC to access Free Busy information for a contact.
        /// </summary>
        oiFeatureFreeBusyIntegration = 1024,

        /// <summary>
        /// Ability to allow UCC to normalize a selected phone number for a contact using 
        /// e.g. the CountryCode and areaCode (if provided in the <see cref="UCOfficeIntegration.GetInterface"/> method call).
        /// This feature is not relevant to Open Integration.
        /// </summary>
        oiFeaturePhoneNormalization = 2048,
    }

    /// <summary>
    /// Enumeration values used to specify OIL primary interface versions.
    /// </summary>
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.OIInterface")]
    public enum OIInterface
    {
        /// <summary>
        /// Gets the <see cref="ILyncClient"/> interface.
        /// </summary>
        oiInterfaceILyncClient = 1,

        /// <summary>
        /// Gets the <see cref="IAutomation"/> interface.
        /// </summary>
        oiInterfaceIAutomation = 2,

        /// <summary>
        /// Gets the iInteropHelper interface. 
        /// </summary>
        oiInterfaceIInteropHelper = 3,

        /// <summary>
        /// Gets the ILyncClientRaw interface. 
        /// </summary>
        oiInterfaceILyncClientRaw = 256,

        /// <summary>
        /// Gets the IAutomationRaw interface. 
        /// </summary>
        oiInterfaceIAutomationRaw = 257,
    }

    /// <summary>
    /// Enumeration values that represent the organization structure types of the roaming identity recognized by the name service.
    /// </summary>
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.OrganizationStructureTypes")]
    public enum OrganizationStructureTypes
    {
        /// <summary>
        /// Manager(s).
        /// </summary>
        ucOrganizationInfoManagers = 1,

        /// <summary>
        /// Peer(s).
        /// </summary>
        ucOrganizationInfoPeers = 2,

        /// <summary>
        /// Direct report(s).
        /// </summary>
        ucOrganizationInfoDirectReports = 4,
    }

    /// <summary>
    /// Enumeration values that specify the presence type that can be published.
    /// </summary>
    [TypeIdentifier("b671c7cc-5a79-4a56-b39c-ca761c0e9280", "UCCollaborationLib.PublishableContactInformationType")]
    public enum PublishableContactInformationType
    {
        /// <summary>
        /// Current user's availability state.
        /// </summary>
        ucPresenceUpdateAvailability = 0,

        /// <summary>
        /// Current user's activity ID.
        /// </summary>
        ucPresenceUpdateActivityId = 1,

        /// <summary>
        /// Current user's custom activity ID.
        /// </summary>
        ucPresenceUpdateCustomActivityId = 2,

        /// <summary>
        /// Current user's location.
        /// </summary>
        ucPresenceUpdateLocationName = 3,

        /// <summary>
        /// Current user's personal note.
        /// </summary>
        ucPresenceUpdatePersonalNote = 4,

        /// <summary>
        /// Current user's display photo.
        /// </summary>
        ucPresenceUpdateDisplayPhoto = 5,

        /// <summary>
        /// URL for the current user's photo.
        /// </summary>
        ucPresenceUpdatePhotoUrl = 6,

        /// <summary>
        /// Publishable presence item count.
        /// </summary>
        ucPublishablePresenceItemTypeMax = 7,
    }
}
