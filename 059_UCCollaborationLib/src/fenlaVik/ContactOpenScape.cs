using System;
using System.Linq;
using System.Timers;
using UCCollaborationLib;
using System.Diagnostics;
using System.Reflection;
using System.Drawing;
using System.Threading;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace fenlaVik
{
    /// <summary>
    /// ContactOpen implements UCCollaborationLib.IContact and 
    /// provides a bare implementation of the OpenConnect Contact interface. 
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class ContactOpenScape : Contact, IContact, _IContactEvents_Event, System.Runtime.InteropServices.ComTypes.IConnectionPointContainer, System.Runtime.InteropServices.ComTypes.IConnectionPoint, _IContactEvents
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("Contact");

        #region private variables
          
        /// <summary>
        /// The sink object from the most recent Advise call. While it is null, ChangePresence sends
        /// nothing.
        /// </summary>
        public object myCallback = null;
        // local sample contact properties
        public string _uri;
        string _name;
        /// <summary>
        /// Always one element. Element 0 is the instant messaging address reported by
        /// GetContactInformation.
        /// </summary>
        public string[] _address = new string[1];

        // collection of custom groups and sample contact manager
        public ContactManagerOpenScape _contactManager;
        ContactInformationDictionaryPridaLor _dictionary;

        // presence simulation and realtime messaging
        // for a true client implementation, please
        // remove this code
        ContactAvailability _presenceStatus;
        public System.Drawing.Bitmap _photo = null;
        string _presenceCustomLocation;
        System.Timers.Timer presenceSimulateTimer;
        string _presenceNote;

        // initialize the Contact settings dictionary
        // for a Contact object
        public ContactSettingDictionaryOpenscape _contactSettings = new ContactSettingDictionaryOpenscape();

        #endregion

        /// <summary>
        /// The presence text is kept as the presence note and gives the availability.
        /// </summary>
        public ContactOpenScape(ContactManagerOpenScape contactManager, string name, string uri, string id, string imAddress, string presence, string customLocation)
        {
            _contactManager = contactManager;
            _name = name;
            _uri = uri;
            Identification = id;
            IMaddress = imAddress;
            _address[0] = imAddress;
            _presenceNote = presence ?? String.Empty;
            _presenceStatus = ContactManagerOpenScape.ConvertPresenceStatus(presence);
            _presenceCustomLocation = customLocation;
        }

        #region Timer
        /// <summary>
        /// Runs on each tick of presenceSimulateTimer. It raises a change for the availability,
        /// activity id and department entries, with the contact found under the URI "sampleuser" as
        /// the event source, which is not necessarily this instance.
        /// </summary>
        void presenceSimulateTimer_Elapsed(Object sender, ElapsedEventArgs e)
        {
            try
            {
                // Every exception in this handler is logged at debug level and not rethrown, so a
                // failing tick does not escape the timer callback.
                log.Debug("presenceSimulateTimer_Elapsed");
                Contact contact = _contactManager.GetContactByUri("sampleuser");
                ContactInformationChangedEventDataOpenScape cied = new ContactInformationChangedEventDataOpenScape();
                cied.Add(ContactInformationType.ucPresenceAvailability);
                cied.Add(ContactInformationType.ucPresenceActivityId);
                cied.Add(ContactInformationType.ucPresenceDepartment);

                // A null Name throws here and ends up in the catch below, so no event is raised on
                // that tick.
                if (this.Name.Contains("sampleuser"))
                    _presenceStatus = ContactAvailability.ucAvailabilityBusy;

                // If the manager has no contact for "sampleuser", nothing is sent to the client.
                if (null != contact)
                {
                    ChangePresence(contact, cied);
                }
            }
            catch (Exception ex)
            {
                log.Debug("Error within presence timer elapsed method", ex);
            }
        }
        #endregion

        #region programmer events
        public void OnContactInformationChangedOpen(Contact _eventSource, ContactInformationChangedEventData _eventData)
        {
            log.Debug("OnContactInformationChangedOpen");
        }
        public static void OnSettingChangedOpen(Contact _eventSource, ContactSettingChangedEventData _eventData)
        {
            log.Debug("OnSettingChangedOpen");
        }
        public static void OnUriChangedOpenOpen(Contact _eventSource, UriChangedEventData _eventData)
        {
            log.Debug("OnUriChangedOpenOpen");
        }
        #endregion

        #region changePresence
        /// <summary>
        /// Operation for changing the presence status information for <e>ContactEvents</e> from OpenScape Personal Edition
        /// </summary>
        public void ChangePresence(Contact _eventSource, ContactInformationChangedEventData _eventData)
        {
            log.Debug("Starting - change Presence");
            // With no sink registered through Advise, nothing is fired and only the entry and exit
            // are logged.
            if (myCallback != null)
            {
                log.Debug("Fire the event to OLK - change Presence");

                try
                {
                    // The sink is called late-bound through IDispatch. The member is chosen by
                    // dispatch id 400, not by name, and gets the source contact and the change
                    // data as its two arguments.
                    Type t = typeof(_IContactEvents);
                    t.InvokeMember(
                       "[DispID=400]",
                        BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.IgnoreCase | BindingFlags.Instance,
                        null,
                        myCallback,
                        new object[] { _eventSource, (ContactInformationChangedEventData)_eventData });
                }
                catch (TargetInvocationException ex)
                {
                    // Only TargetInvocationException is caught, and the checks compare exact
                    // types. An ArgumentNullException logs only its own line, not the
                    // ArgumentException line, and an inner type not listed here logs nothing.
                    if (ex.InnerException.GetType() == typeof(ArgumentOutOfRangeException))
                        log.Debug("ArgumentOutOfRangeException");
                    if (ex.InnerException.GetType() == typeof(ArgumentNullException))
                        log.Debug("ArgumentNullException");
                    if (ex.InnerException.GetType() == typeof(ArgumentException))
                        log.Debug("ArgumentException");
                    if (ex.InnerException.GetType() == typeof(MethodAccessException))
                        log.Debug("MethodAccessException");
                    if (ex.InnerException.GetType() == typeof(MissingFieldException))
                        log.Debug("MissingFieldException");
                    if (ex.InnerException.GetType() == typeof(MissingMethodException))
                        log.Debug("MissingMethodException");
                    if (ex.InnerException.GetType() == typeof(TargetException))
                        log.Debug("TargetException");
                    if (ex.InnerException.GetType() == typeof(AmbiguousMatchException))
                        log.Debug("AmbiguousMatchException");
                    if (ex.InnerException.GetType() == typeof(NotSupportedException))
                        log.Debug("NotSupportedException");
                    if (ex.InnerException.GetType() == typeof(InvalidOperationException))
                        log.Debug("InvalidOperationException");
                }
            }
            log.Debug("Exit - change the Presence");
        }
        #endregion

        #region ContactOpenScape methods

        /// <summary>
        /// This operation allows to retrieve a set of <e>ContactInformationDictionary</e> from the interface for a list of <e>ContactInformationType</e> set..
        /// </summary>
        public ContactInformationDictionary BatchGetContactInformation(ContactInformationType[] _contactInformationTypes)
        {
            log.Debug("BatchGetContactInformation");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Operation to determine whether a user has the permission to change a given contact setting.
        /// </summary>
        public bool CanChangeSetting(ContactSetting _contactSetting)
        {
            log.Debug("CanChangeSetting");
            throw new NotImplementedException();
        }

        /// <summary>
        /// This operation verifies whether a contact can be moved from a custom group to another custom group.
        /// </summary>
        public bool CanMoveToGroup(Group _targetGroup, Group _sourceGroup)
        {
            log.Debug("CanMoveToGroup");
            throw new NotImplementedException();
        }

        /// <summary>
        /// This operation provides information about whether it is possible to start a conversation with 
        /// this contact using a given modality type. Communications modalities currently supported are 
        /// Chat (Multimedia and PC to Phone), Video, and Application Sharing.
        /// </summary>
        public bool CanStart(ModalityTypes _modalityTypes)
        {
            // Only these three single modality values return true. A value that combines several
            // modalities equals none of them and returns false.
            log.Debug("Can Start Chat, Video or AppSharing? - " + _name + " (" + _uri + ") - " + _modalityTypes.ToString());

            // check if a chat session can be build
            if (   _modalityTypes == ModalityTypes.ucModalityInstantMessage 
                || _modalityTypes == ModalityTypes.ucModalityAudioVideo
                || _modalityTypes == ModalityTypes.ucModalityAppSharing)
            {
                return true;
            }
            log.Debug("Can Start Chat, Video or AppSharing? - " + _name + " (" + _uri + ") - " + _modalityTypes.ToString() + " - Blocked");
            return false;
        }

        /// <summary>
        /// Operation for changing user specific settings for a user, from the list of <e>ContactSetting</e>.
        /// </summary>
        public AsynchronousOperation ChangeSetting(ContactSetting _contactSettingType, object _contactSettingValue, [Optional, MarshalAs(UnmanagedType.IUnknown), IUnknownConstant] object _contactCallback, [Optional]object _state)
        {
            log.Debug("ChangeSetting");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the <e>ContactManager</e> instance which owns the contact. 
        /// The <e>ContactManager</e> can be used to search for other contacts, 
        /// or to create a new contact.
        /// </summary>
        public ContactManager ContactManager
        {
            get
            {
                log.Debug("Get Contact Manager property");
                // The backing field is the ContactManagerOpenScape set on this contact. It is null
                // until that field is assigned.
                return _contactManager;
            }
        }

        /// <summary>
        /// Creates a contact, which can be called as a temporary contact.
        /// </summary>
        public ContactEndpoint CreateContactEndpoint(string _telephoneUri)
        {
            log.Debug("CreateContactEndpoint");
            throw new NotImplementedException();

        }

        /// <summary>
        /// Gets a collection of custom group names the user has created.
        /// </summary>
        public GroupCollection CustomGroups
        {
            get
            {
                log.Debug("CustomGroups");
                // This depends on _contactManager being set, and throws if it is null.
                return _contactManager.Groups;
            }
        }

        /// <summary>
        /// Returns the specified property of the contact from the list of <e>ContactInformationType</e>.
        /// This method is blocking.
        /// </summary>
        public object GetContactInformation(ContactInformationType _contactInformationType)
        {
            log.Debug("GetContactInformation " + _contactInformationType.ToString() + " of the contact: " + Name);
            switch (_contactInformationType)
            {
                // The availability reported here is the stored PresenceStatus.
                case ContactInformationType.ucPresenceAvailability:
                    return _presenceStatus;

                case ContactInformationType.ucPresenceEmailAddresses:
                    // The name is lowercased before "sip:" is removed, so an upper-case "SIP:"
                    // prefix is stripped as well. For example, "SIP:Alias" becomes "alias".
                    string email = this.Name.ToLower().Replace("sip:", String.Empty);
                    return email;

                case ContactInformationType.ucPresenceDisplayName:
                    string gettest = "internal value";
                    return gettest;

                case ContactInformationType.ucPresenceLegacyInstantMessageAddresses:
                // Both the legacy and the current address types return the same value. It is a new
                // one-element array copied from _address[0], so callers cannot change _address
                // through it, and the element is null until an address is set.
                case ContactInformationType.ucPresenceInstantMessageAddresses:
                    string[] contactLocation = {_address[0] };	
                    return contactLocation;

                case ContactInformationType.ucPresencePhoto:
                    // May be null when no photo has been assigned.
                    return _photo;

                // Any information type not handled above throws NotImplementedException to the
                // caller.
                default:
                    log.Debug("default contact property");
                    throw new NotImplementedException();
            }
        }
        /// <summary>
        /// This operation allows to retrieve a set of <e>ContactInformationDictionary</e> from the interface for a list of <e>ContactInformationType</e> set.. 
        /// </summary>
        public ContactInformationDictionary GetMultipleContactInformation(ContactInformationType[] _contactInformationTypes)
        {
            log.Debug("GetMultipleContactInformation");
            throw new NotImplementedException();
        }

        /// <summary>
        /// This operation allows to request the information organization about a contact from the list of code snippets <e>OrganizationStructureTypes</e>.
        /// </summary>
        public AsynchronousOperation GetOrganizationInformation(OrganizationStructureTypes _orgInfoTypes, [Optional, MarshalAs(UnmanagedType.IUnknown), IUnknownConstant] object _contactCallback, [Optional] object _state)
        {
            log.Debug("GetOrganizationInformation");
            throw new NotImplementedException();
        }

        /// <summary>
        /// This operation allows to move a contact from a source customgroup to a target custom group.
        /// </summary>
        public AsynchronousOperation MoveToGroup(Group _targetGroup, Group _sourceGroup, [Optional, MarshalAs(UnmanagedType.IUnknown), IUnknownConstant] object _contactCallback, [Optional] object _state)
        {
            log.Debug("MoveToGroup");
            throw new NotImplementedException();
        }

        /// <summary>
        /// This property gets the <e>ContactSettingDictionary</e> for a user from the UC Collaboration Interface.
        /// </summary>
        public ContactSettingDictionary Settings
        {
            get
            {
                log.Debug("Settings");
                return _contactSettings;
            }
        }

        /// <summary>
        /// This property represents the contact specific capabilities from the unified communication provider
        /// instance.
        /// </summary>
        public UnifiedCommunicationType UnifiedCommunicationType
        {
            get
            {
                // Always reports the contact as enabled, whatever its state.
                return UnifiedCommunicationType.ucUnifiedCommunicationEnabled;
            }
        }

        /// <summary>
        /// This property returns the URI identifying a Contact.
        /// </summary>
        public string Uri
        {
            get
            {
                return _uri;
            }
        }

        /// <summary>
        /// This property returns the name identifying a Contact.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// This property holds the presence status of a Contact.
        /// </summary>
        public ContactAvailability PresenceStatus
        {
            get
            {
                return _presenceStatus;
            }
            set
            {
                _presenceStatus = value;
            }
        }

        /// <summary>
        /// This property holds the presence location of a Contact.
        /// </summary>
        public string PresenceCustomLocation
        {
            get
            {
                return _presenceCustomLocation;
            }
            set
            {
                _presenceCustomLocation = value;
            }
        }

        /// <summary>
        /// This property holds the presence note of a Contact.
        /// </summary>
        public string PresenceNote
        {
            get
            {
                return _presenceNote;
            }
            set
            {
                _presenceNote = value;
            }
        }

        /// <summary>
        /// This operation allows to retrieve a set of <e>ContactInformationDictionary</e> from the UC Collaboration Interface for a list of <e>ContactInformationType</e> set.
        /// </summary>
        public ContactInformationDictionary BatchGetContactInformation(Array _contactInformationTypes)
        {
            bool isFixedSize = _contactInformationTypes.IsFixedSize;
            bool isReadOnly = _contactInformationTypes.IsReadOnly;
            int lenght = _contactInformationTypes.Length;
            log.Debug("BatchGetContactInformation - <" + lenght + ">");

            // names and values have the same length as the requested types and start with every
            // slot null. An empty request gives two zero-length arrays.
            Array names = Array.CreateInstance(typeof(object), _contactInformationTypes.Length);
            Array values = Array.CreateInstance(typeof(object), _contactInformationTypes.Length);
            // Each call replaces the dictionary kept in _dictionary.
            _dictionary = new ContactInformationDictionaryPridaLor(_contactInformationTypes, this, names, values);

            return _dictionary;
        }


        /// <summary>
        /// This operation allows to retrieve a set of <e>IContactInformationDictionary</e> from the UC Collaboration Interface for a list of <e>ContactInformationType</e> set.
        /// </summary>
        public ContactInformationDictionary GetMultipleContactInformation(Array _contactInformationTypes)
        {
            log.Debug("GetMultipleContactInformation");
            throw new NotImplementedException();
        }
        #endregion

        public event _IContactEvents_OnContactInformationChangedEventHandler OnContactInformationChanged;

        public event _IContactEvents_OnSettingChangedEventHandler OnSettingChanged;

        public event _IContactEvents_OnUriChangedEventHandler OnUriChanged;

        #region IConnectionPoint
        /// <summary>
        /// Enumerates all connection points for the event source.
        /// </summary>
        public void EnumConnectionPoints(out System.Runtime.InteropServices.ComTypes.IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Provides access to a connection point that it controls.
        /// </summary>
        public void FindConnectionPoint(ref Guid riid, out System.Runtime.InteropServices.ComTypes.IConnectionPoint ppCP)
        {
            // This object is its own, and only, connection point, serving the _IContactEvents
            // interface.
            GuidAttribute contactEventsGuid = (GuidAttribute)
                Attribute.GetCustomAttribute(typeof(UCCollaborationLib._IContactEvents),
                typeof(GuidAttribute));

            string askedGUID = riid.ToString();
            string availableGUID = contactEventsGuid.Value;
            ppCP = null;
            // Guid.ToString gives lowercase hex while the attribute value may be upper case, so
            // both sides are lowercased to compare. Any other IID leaves ppCP null and does not
            // throw.
            if (askedGUID.ToLower().Equals(availableGUID.ToLower()))
            {
                ppCP = this;
            }
        }

        /// <summary>
        /// Can be used by an object that wants to start receiving event notifications for 
        /// the given connection point.
        /// </summary>
        public void Advise(object pUnkSink, out int pdwCookie)
        {
            // Cookies come from a static counter shared by every contact in the process. The first
            // Advise returns 300, the next 301, and so on.
            pdwCookie = myCookie;
            myCookie++;
            log.Debug("Advise contact");
            // Only one sink is kept, so each Advise replaces the previous one and only the most
            // recent sink receives events.
            myCallback = pUnkSink;
            // Once a client sink is attached, the presence simulation timer is stopped.
            if (presenceSimulateTimer != null)
                presenceSimulateTimer.Enabled = false;
        }

        /// <summary>
        /// Enumerates all of the connections for the event source.
        /// </summary>
        public void EnumConnections(out System.Runtime.InteropServices.ComTypes.IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Retrieves the IID of the outgoing interface managed by the connection point.
        /// </summary>
        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Retrieves the IConnectionPointContainer interface pointer of the parent connectable object.
        /// </summary>
        public void GetConnectionPointContainer(out System.Runtime.InteropServices.ComTypes.IConnectionPointContainer ppCPC)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Closes a previously established connection.
        /// </summary>
        public void Unadvise(int dwCookie)
        {
            // The cookie is only logged, and myCallback is left as it is.
            log.Debug("Unadvise: " + dwCookie);
        }
        #endregion

        void _IContactEvents.OnContactInformationChanged(Contact _eventSource, ContactInformationChangedEventData _eventData)
        {
            throw new NotImplementedException();
        }

        void _IContactEvents.OnSettingChanged(Contact _eventSource, ContactSettingChangedEventData _eventData)
        {
            throw new NotImplementedException();
        }

        void _IContactEvents.OnUriChanged(Contact _eventSource, UriChangedEventData _eventData)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Static, so cookie values are unique across all contacts in the process, not per contact.
        /// </summary>
        static int myCookie = 300;


        public string Identification { get; set; }

        public string IMaddress { get; set; }
    }
}
