using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using UCCollaborationLib;
using fenlaVik;


namespace fenlaVik
{
    /// <summary>
    /// Outlook reaches this object as the client, and also as its own connection point container
    /// and connection point. Only one instance exists per process, through getInstance.
    /// </summary>
    [ComVisible(true)]
    public class ClientPridalor : ILyncClient, IClient, _ILyncClientEvents, System.Runtime.InteropServices.ComTypes.IConnectionPointContainer, System.Runtime.InteropServices.ComTypes.IConnectionPoint
    {
        /// <summary>
        /// Logger helper for this class
        /// </summary>
        static private readonly log4net.ILog log = log4net.LogManager.GetLogger("ClientPridalor");


        //COM Interop helpers and definitions
        private static int myCookie = 100; //for COM interop

        /// <summary>
        /// This holds the single shared instance. Once it is set, getInstance ignores any later
        /// olkversion argument.
        /// </summary>
        private static ClientPridalor _client = null;
        /// <summary>
        /// Uri always returns this fixed value, because nothing in this class assigns it.
        /// </summary>
        private static string _uri = "SIP:";
        private static string _olkversion = string.Empty;

        private ClientState _clientState;
        private ClientState _clientOldState;

        private SelfPridalor _self;
        private AsyncOpenscape _asyncOperation = new AsyncOpenscape(null, null, null);
        /// <summary>
        /// Field initializers run before the constructor body. This call therefore gets _olkversion
        /// before the constructor assigns it: empty on the first construction.
        /// </summary>
        private ContactManagerOpenScape _contactManager = ContactManagerOpenScape.getInstance(_olkversion);
        private ConversationManagerOpenScape _conversationManager = new ConversationManagerOpenScape();
        
        /// <summary>
        /// This stores the Outlook version in a static field, so the latest construction wins for
        /// every instance.
        /// </summary>
        public ClientPridalor(string olkversion)
        {
            log.Debug("Create the IM Client");
            _olkversion = olkversion;
            // _self is always null here because the instance is brand new. The check only guards
            // against a future reassignment order.
            if (null==_self)
            {
                _self = new SelfPridalor(_contactManager,"self@system");
            }
        }



        /// <summary>
        /// This is lazy and not locked. Two threads racing on first use could each construct a
        /// client.
        /// </summary>
        public static ClientPridalor getInstance(string olkversion)
        {
            if (_client == null)
                _client = new ClientPridalor(olkversion);

            return _client;
        }



   
        #region Lyncclient members


        /// <summary>
        /// Indicates if the client supports sending instant messages.
        /// </summary>
        public LyncClientCapabilityTypes Capabilities
        {
            // The capability set is a fixed flag value and does not depend on sign-in state.
            get {
                log.Debug("Capabilities");
                //only support Message & Contacts
                return (LyncClientCapabilityTypes)48;
            }
        }

        /// <summary>
        /// Returns a ConferenceScheduler object, through which the client instance can enumerate and schedule Lync meetings and conferences.
        /// </summary>
        public ConferenceScheduler ConferenceScheduler
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Returns the ContactManager object for the client instance, through which data related to the address book of the client is returned.
        /// </summary>
        public ContactManager ContactManager
        {
            get
            {
                log.Debug("Reading ContactManager property");
                return _contactManager;
            }
        }

        /// <summary>
        /// Returns the ConversationManager object for the client instance, through which a collection of conversations that the client is in can be enumerated, and new conversations can be created.
        /// </summary>
        public ConversationManager ConversationManager
        {
            get
            {
                log.Debug("Reading ConversationManager property");
                return _conversationManager;
            }
        }

        /// <summary>
        /// Creates an ApplicationRegistration object with a specified GUID and application name for use with conversation application sharing.
        /// </summary>
        /// <param name="_appGuid"></param>
        /// <param name="_appName"></param>
        /// <returns></returns>
        public ApplicationRegistration CreateApplicationRegistration(string _appGuid, string _appName)
        {
            log.Debug("CreateApplicationRegistration");
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Returns an array of DelegatorClient objects representing all of the endpoints that are being represented by a particular delegator client instance.
        /// </summary>
        public DelegatorClient[] DelegatorClients
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Returns the DeviceManager object for the client instance, through which a collection of devices that the client is in can be enumerated, and new conversations can be created.
        /// </summary>
        public DeviceManager DeviceManager
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Returns a value indicating whether the Microsoft UC Collaboration System is executing in suppressed mode or not.
        /// </summary>
        public bool InSuppressedMode
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Initializes a client instance.
        /// </summary>
        /// <param name="_clientName"></param>
        /// <param name="_version"></param>
        /// <param name="_clientShortName"></param>
        /// <param name="_clientNameAbbreviation"></param>
        /// <param name="_clientLongName"></param>
        /// <param name="_supportedFeatures"></param>
        /// <param name="_CommunicatorClientCallback"></param>
        /// <param name="_state"></param>
        /// <returns></returns>
        public AsynchronousOperation Initialize(string _clientName, string _version = "0", string _clientShortName = "0", string _clientNameAbbreviation = "0", string _clientLongName = "0", SupportedFeatures _supportedFeatures = SupportedFeatures.ucAllFeatures, object _CommunicatorClientCallback = null, object _state = null)
        {
            log.Debug("Initialize");

            // This only marks the client signed in and returns the same shared operation object
            // each time. No callback is invoked.
            _clientState = ClientState.ucClientStateSignedIn;
            return _asyncOperation;
        }

        /// <summary>
        /// Returns the Self object for the client instance.
        /// </summary>
        public Self Self
        {
            get
            {
                log.Debug("Reading Self property");
                return _self;
            }
        }

        /// <summary>
        /// Shuts down a previously initialized ILyncClient instance.
        /// </summary>
        /// <param name="_CommunicatorClientCallback"></param>
        /// <param name="_state"></param>
        /// <returns></returns>
        public AsynchronousOperation Shutdown([Optional, MarshalAs(UnmanagedType.IUnknown), IUnknownConstant] object _CommunicatorClientCallback, [Optional] object _state)
        {
            log.Debug("Shutdown");

            throw new System.NotImplementedException();
        }

        /// <summary>
        /// The AsynchronousOperation object that is returned encapsulates the state of the sign-in operation, including whether it completed, completed with success, and the HRESULT status of the operation.
        /// </summary>
        /// <param name="_userUri"></param>
        /// <param name="_domainAndUsername"></param>
        /// <param name="_password"></param>
        /// <param name="_CommunicatorClientCallback"></param>
        /// <param name="_state"></param>
        /// <returns></returns>
        public AsynchronousOperation SignIn(string _userUri, string _domainAndUsername, string _password, [MarshalAs(UnmanagedType.IUnknown), IUnknownConstant] object _CommunicatorClientCallback = null, object _state = null)
        {
            log.Debug("AsynchronousOperation");

            // The old state is captured before overwriting, so the state-changed event can carry
            // both values.
            ClientState oldState = _clientState;
            _clientState = ClientState.ucClientStateSignedIn;


            ClientStateChangedEventDataOpenscape eventArgs = new ClientStateChangedEventDataOpenscape(oldState, _clientState);

            // The event is delivered to this object's own handler, which records the old state. No
            // external sink is called.
            OnStateChanged(this as UCCollaborationLib.Client, eventArgs);
            return _asyncOperation;
        }

        /// <summary>
        /// Returns a SignInConfiguration object, through which the sign-in mode of the client instance can be controlled.
        /// </summary>
        public SignInConfiguration SignInConfiguration
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Instructs the Microsoft UC Collaboration System to sign out.
        /// </summary>
        /// <param name="_CommunicatorClientCallback"></param>
        /// <param name="_state"></param>
        /// <returns></returns>
        public AsynchronousOperation SignOut([Optional, MarshalAs(UnmanagedType.IUnknown), IUnknownConstant] object _CommunicatorClientCallback, [Optional] object _state)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Returns a value indicating whether the client is initialized and signed in.
        /// </summary>
        public ClientState State
        {
            get
            {
                log.Debug("Reading State property");
                // This always reports signed in, even before Initialize or SignIn, and overwrites
                // whatever was stored.
                _clientState = ClientState.ucClientStateSignedIn;
                return _clientState;
            }
        }


        /// <summary>
        /// Returns a UC client instance type name.
        /// </summary>
        public ClientType Type
        {
            get
            {
                log.Debug("Reading Type property");
                return ClientType.ucClientTypeUC;
            }
        }

        /// <summary>
        /// Returns the user SIP URI, which acts as a unique identifier in the UC system for a UC user.
        /// </summary>
        public string Uri
        {
            get
            {
                log.Debug("Reading Uri property - value is: " + _uri);
                return _uri;
            }
        }

        /// <summary>
        /// Returns the Utilities object that hosts utility functions that are supported by the Microsoft UC Collaboration System for use by UC applications.
        /// </summary>
        public Utilities Utilities
        {
            get
            {
                log.Debug("Reading Utilities property");
                throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// SC the capabilities of the own olk extension have changed
        /// </summary>
        /// <param name="_eventSource"></param>
        /// <param name="_eventData"></param>
        public void OnCapabilitiesChanged(LyncClient _eventSource, PreferredCapabilitiesChangedEventData _eventData)
        {
            throw new NotImplementedException();
        }
        
        /// <summary>
        /// SC the credentials are requested
        /// </summary>
        /// <param name="_eventSource"></param>
        /// <param name="_eventData"></param>
        public void OnCredentialRequested(LyncClient _eventSource, CredentialRequestedEventData _eventData)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// SC a delegator client was added
        /// </summary>
        /// <param name="_eventSource"></param>
        /// <param name="_eventData"></param>
        public void OnDelegatorClientAdded(LyncClient _eventSource, DelegatorClientCollectionEventData _eventData)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// SC a delegator client was removed
        /// </summary>
        /// <param name="_eventSource"></param>
        /// <param name="_eventData"></param>
        public void OnDelegatorClientRemoved(LyncClient _eventSource, DelegatorClientCollectionEventData _eventData)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// SC a push notification was received
        /// </summary>
        /// <param name="_eventSource"></param>
        /// <param name="_eventData"></param>
        public void OnNotificationReceived(LyncClient _eventSource, UCCollaborationLib.LyncClientNotificationReceivedEventData _eventData)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// SC the login has been delayed
        /// </summary>
        /// <param name="_eventSource"></param>
        /// <param name="_eventData"></param>
        public void OnSignInDelayed(LyncClient _eventSource, SignInDelayedEventData _eventData)
        {
            throw new NotImplementedException();
        }

        #endregion

        /// <summary>
        /// SC keeps the previous state of the client
        /// </summary>
        /// <param name="_eventSource"></param>
        /// <param name="_eventData"></param>
        public void OnStateChanged(Client _eventSource, ClientStateChangedEventData _eventData)
        {
            // This keeps only the previous state. The new state in the event data is not stored
            // here.
            _clientOldState = _eventData.OldState;
        }

        System.Array ILyncClient.DelegatorClients
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Not supported
        /// </summary>
        /// <param name="ppEnum"></param>
        public void EnumConnectionPoints(out System.Runtime.InteropServices.ComTypes.IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns this object as the connection point
        /// </summary>
        /// <param name="riid"></param>
        /// <param name="ppCP"></param>
        public void FindConnectionPoint(ref Guid riid, out System.Runtime.InteropServices.ComTypes.IConnectionPoint ppCP)
        {
            log.Debug("FindConnectionPoint");
            // Any requested interface id gets this same object, so every sink lands on one
            // connection point.
            ppCP = this;
        }

        /// <summary>
        /// Advise - object sink
        /// </summary>
        /// <param name="pUnkSink"></param>
        /// <param name="pdwCookie"></param>
        public void Advise(object pUnkSink, out int pdwCookie)
        {
            // Cookies are static and shared by all instances. They start at 100 and go up by one
            // per Advise call: 100, 101, 102. They are not tied to the sink, which is not kept.
            pdwCookie = myCookie;
            myCookie++;
        }

        public void EnumConnections(out System.Runtime.InteropServices.ComTypes.IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionPointContainer(out System.Runtime.InteropServices.ComTypes.IConnectionPointContainer ppCPC)
        {
            throw new NotImplementedException();
        }

        public void Unadvise(int dwCookie)
        {
            throw new NotImplementedException();
        }
    }
}
