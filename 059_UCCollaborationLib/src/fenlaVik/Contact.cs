/*
 * Classes that implement UCCollaborationLib contact, subscription, locale, endpoint and
 * client-state interfaces, each marked ComVisible(true) so COM callers can reach them.
 * ContactSettingDictionaryOpenscape answers setting lookups from two parallel five-entry arrays
 * filled with defaults in its constructor. ContactSubscriptionOpenScape collects contacts passed
 * to AddContact in a private list. ContactSubscriptionLocaleOpenScape holds a locale id and string
 * fixed at construction. Every class also declares the ComTypes IConnectionPointContainer and
 * IConnectionPoint interfaces.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UCCollaborationLib;
using ComTypes = System.Runtime.InteropServices.ComTypes;

namespace fenlaVik
{
    #region ContactSettingDictionaryOpenscape
    /// <summary>
    /// Read-only dictionary of five contact settings. The key at index i in dicKeys pairs with the
    /// value at index i in dicArray, so both arrays must keep the same length and order.
    /// </summary>
    [
        ComVisible(true)
    ]
    public class ContactSettingDictionaryOpenscape : ContactSettingDictionary, IContactSettingDictionary, ComTypes.IConnectionPointContainer, ComTypes.IConnectionPoint
    {
        /// <summary>
        /// A named logger, so this class's debug output can be filtered by the name "SettingDict".
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("SettingDict");
        /// <summary>
        /// Setting values matched to dicKeys by position. Its length of 5 also sets Count and
        /// bounds the TryGetValue loop.
        /// </summary>
        object[] dicArray = new object[5];
        /// <summary>
        /// Key order defines the pairing. For example, ucContactAccessLevel sits at index 1 and so
        /// reads dicArray[1].
        /// </summary>
        ContactSetting[] dicKeys = { ContactSetting.ucContactExchangeServiceEntryId, ContactSetting.ucContactAccessLevel, ContactSetting.ucContactDefaultContactEndpoint, ContactSetting.ucContactSource, ContactSetting.ucContactTagged };

        /// <summary>
        /// Default values for each position: access level 0 (index 1) and tagged false (index 4).
        /// The service entry id, default endpoint and source stay null.
        /// </summary>
        public ContactSettingDictionaryOpenscape()
        {
            log.Debug("SettingDictionary");
            dicArray[0] = null;
            dicArray[1] = 0;
            dicArray[2] = null;
            dicArray[3] = null;
            dicArray[4] = false;
        }

        public bool ContainsKey(ContactSetting _key)
        {
            log.Debug("ContainsKey");
            return true;
        }


        /// <summary>
        /// Always 5, because dicArray is created with a fixed size and never replaced.
        /// </summary>
        public int Count
        {
            get
            {
                return dicArray.Length;
            }
        }

        /// <summary>
        /// An index outside 0..4 throws IndexOutOfRangeException from the array access.
        /// </summary>
        public ContactSetting GetKeyAt(int _index)
        {
            return (ContactSetting)dicKeys[_index];
        }

        /// <summary>
        /// Uses the same positions as GetKeyAt, so GetKeyAt(i) and GetValueAt(i) form one entry.
        /// </summary>
        public object GetValueAt(int _index)
        {
            return dicArray[_index];
        }

        /// <summary>
        /// Returns the internal dicKeys array itself, not a copy. A caller that writes into it
        /// changes which key later lookups match.
        /// </summary>
        public Array Keys
        {
            get
            {
                log.Debug("Keys");
                return dicKeys;
            }
        }

        /// <summary>
        /// Linear scan over the positions. The loop is bounded by dicArray.Length but indexes
        /// dicKeys, which relies on both arrays being the same length. Example: ucContactSource
        /// matches at i = 3, so the method returns true with the null set by the constructor. A key
        /// not in dicKeys returns false with null.
        /// </summary>
        public bool TryGetValue(ContactSetting _key, out object _value)
        {
            for (int i = 0; i < dicArray.Length; i++)
            {
                if (dicKeys[i] == _key)
                {
                    _value = dicArray[i];
                    return true;
                }
            }
            _value = null;
            return false;
        }

        /// <summary>
        /// Like Keys, this hands out the internal value array, so writes through it change what
        /// lookups return.
        /// </summary>
        public Array Values
        {
            get { return dicArray; }

        }

        /// <summary>
        /// Returns null both for a key that is absent and for a key whose stored value is null. Use
        /// TryGetValue when the two cases must be told apart.
        /// </summary>
        public object this[ContactSetting _key]
        {
            get
            {
                object val;
                if (TryGetValue(_key, out val))
                    return val;
                else
                    return null;
            }
        }

        #region COM Methods
        /// <summary>
        /// Members required by the ComTypes connection-point interfaces the class declares.
        /// </summary>
        public void EnumConnectionPoints(out ComTypes.IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        public void FindConnectionPoint(ref Guid riid, out ComTypes.IConnectionPoint ppCP)
        {
            throw new NotImplementedException();
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            throw new NotImplementedException();
        }

        public void EnumConnections(out ComTypes.IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionPointContainer(out ComTypes.IConnectionPointContainer ppCPC)
        {
            throw new NotImplementedException();
        }

        public void Unadvise(int dwCookie)
        {
            throw new NotImplementedException();
        }
        #endregion

    }
    #endregion


     #region ContactSubscriptionOpenScape
   /// <summary>
   /// Contact subscription that keeps contacts added one at a time in _subscribedContacts.
   /// </summary>
   [
    ComVisible(true)
    ]
    public class ContactSubscriptionOpenScape : ContactSubscription, IContactSubscription, ComTypes.IConnectionPointContainer, ComTypes.IConnectionPoint
    {
        /// <summary>
        /// A separate named logger, "ContSubscription", for this class.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("ContSubscription");

        /// <summary>
        /// The contacts added through AddContact, in call order.
        /// </summary>
        private List<ContactOpenScape> _subscribedContacts = new List<ContactOpenScape>();

        /// <summary>
        /// _contact.Uri is read for the log before anything is added, so a null contact throws
        /// NullReferenceException there. The `as` cast stores null for a contact that is not a
        /// ContactOpenScape. No duplicate check is made, so adding the same contact twice stores it
        /// twice.
        /// </summary>
        public void AddContact(Contact _contact)
        {
            log.Debug("AddContact: "+_contact.Uri);
            _subscribedContacts.Add(_contact as ContactOpenScape);
        }

        public void AddContactByUri(string _contactUri)
        {
            log.Debug("AddContactByUri: " + _contactUri);
            throw new NotImplementedException();
        }

        public void AddContacts(Contact[] _contacts)
        {
           
            log.Debug("AddContacts");
            throw new NotImplementedException();
        }

        public Contact[] Contacts
        {
            get { throw new NotImplementedException(); }
        }

    

        public ContactInformationType[] LastSubscribedContactInformation
        {
            get { throw new NotImplementedException(); }
        }

        public ContactSubscriptionRefreshRate LastSubscribedRefreshRate
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Only writes a log entry; _subscribedContacts is not changed by this call.
        /// </summary>
        public void RemoveContact(Contact _contact)
        {
            log.Debug("RemoveContact: " + _contact.Uri);
           
        }

        public void Subscribe(ContactSubscriptionRefreshRate _subscriptionFreshness, ContactInformationType[] _contactInformationTypes)
        {
           
            log.Debug("Subscribe" );
            throw new NotImplementedException();
        }

        public void Unsubscribe()
        {
           
           log.Debug("Unsubscribe" );
           throw new NotImplementedException();
        }

        /// <summary>
        /// Overload taking an untyped System.Array alongside the typed Contact[] version.
        /// </summary>
        public void AddContacts(System.Array _contacts)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Explicit IContactSubscription members return untyped Array. The public members of the
        /// same name return typed arrays.
        /// </summary>
        Array IContactSubscription.Contacts
        {
            get { throw new NotImplementedException(); }
        }

        Array IContactSubscription.LastSubscribedContactInformation
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Overload taking an untyped array of information types. It only logs, and Array.ToString
        /// yields the array's type name rather than its elements. A null array throws
        /// NullReferenceException when the message is built.
        /// </summary>
        public void Subscribe(ContactSubscriptionRefreshRate _subscriptionFreshness,System.Array _contactInformationTypes)
        {
           log.Debug("Subscribe "+_subscriptionFreshness.ToString()+" types: "+_contactInformationTypes.ToString());  
        }

        #region COM Methods
        /// <summary>
        /// Connection-point members required by the ComTypes interfaces this class declares.
        /// </summary>
        public void EnumConnectionPoints(out ComTypes.IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        public void FindConnectionPoint(ref Guid riid, out ComTypes.IConnectionPoint ppCP)
        {
            throw new NotImplementedException();
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            throw new NotImplementedException();
        }

        public void EnumConnections(out ComTypes.IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionPointContainer(out ComTypes.IConnectionPointContainer ppCPC)
        {
            throw new NotImplementedException();
        }

        public void Unadvise(int dwCookie)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
    #endregion

     #region ContactSubscriptionLocaleOpenScape
   /// <summary>
   /// ILocaleString implementation whose values are set once in the constructor and have no
   /// setters.
   /// </summary>
   [
    ComVisible(true)
    ]
    public class ContactSubscriptionLocaleOpenScape : ILocaleString, ComTypes.IConnectionPointContainer, ComTypes.IConnectionPoint
    {
        int _localeId;
        string _localeSite;

        /// <summary>
        /// No validation is done: any id and any string, including null, are returned unchanged by
        /// LocaleId and Value.
        /// </summary>
        public ContactSubscriptionLocaleOpenScape(int locId, string locSite)
        {
            _localeId = locId;
            _localeSite = locSite;
        }



        public int LocaleId
        {
            get { return _localeId; }
        }

        public string Value
        {
            get { return _localeSite; }
        }
        #region COM Methods
        /// <summary>
        /// Connection-point members required by the declared ComTypes interfaces.
        /// </summary>
        public void EnumConnectionPoints( out ComTypes.IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        public void FindConnectionPoint(  ref Guid riid,  out ComTypes.IConnectionPoint ppCP)
        {
            throw new NotImplementedException();
        }

        public void Advise( object pUnkSink, out int pdwCookie){
            throw new NotImplementedException();
        }

        public void EnumConnections(out ComTypes.IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionPointContainer( out ComTypes.IConnectionPointContainer ppCPC)
        {
            throw new NotImplementedException();
        }

        public void Unadvise( int dwCookie)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
    #endregion

   #region ContactSubscriptionEndPointeOpenScape
   /// <summary>
   /// IContactEndpoint implementation, exposed to COM like the other types here.
   /// </summary>
   [
    ComVisible(true)   
    ]
    public class ContactSubscriptionEndPointeOpenScape : IContactEndpoint, ComTypes.IConnectionPointContainer, ComTypes.IConnectionPoint
    {
        #region IContactEndpoint Members

        public bool CanStart(ModalityTypes _modalityTypes)
        {
            throw new NotImplementedException();
        }

        public string DisplayName
        {
            get { throw new NotImplementedException(); }
        }

        public ContactEndpointType Type
        {
            get { throw new NotImplementedException(); }
        }

        public string Uri
        {
            get { throw new NotImplementedException(); }
        }

        #endregion

        #region COM Methods
        /// <summary>
        /// Connection-point members for the declared ComTypes interfaces.
        /// </summary>
        public void EnumConnectionPoints(out ComTypes.IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        public void FindConnectionPoint(ref Guid riid, out ComTypes.IConnectionPoint ppCP)
        {
            throw new NotImplementedException();
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            throw new NotImplementedException();
        }

        public void EnumConnections(out ComTypes.IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionPointContainer(out ComTypes.IConnectionPointContainer ppCPC)
        {
            throw new NotImplementedException();
        }

        public void Unadvise(int dwCookie)
        {
            throw new NotImplementedException();
        }
        #endregion

    }
    #endregion

        #region ClientStateChangedEventDataOpenscape
   /// <summary>
   /// Event data for a client state transition, implementing IClientStateChangedEventData and
   /// exposed to COM.
   /// </summary>
   [
    ComVisible(true)
    ]
    public class ClientStateChangedEventDataOpenscape : ClientStateChangedEventData, IClientStateChangedEventData, ComTypes.IConnectionPointContainer, ComTypes.IConnectionPoint
    {
        

        /// <summary>
        /// Takes the previous and the new ClientState. The constructor body does not store either
        /// argument.
        /// </summary>
        public ClientStateChangedEventDataOpenscape(ClientState _previous, ClientState _new)
        {
          
        }

        public ClientState NewState
        {
            get { throw new NotImplementedException(); }
        }

        public ClientState OldState
        {
            get { throw new NotImplementedException(); }
        }

        public int StatusCode
        {
            get { throw new NotImplementedException(); }
        }
         #region COM Methods
        /// <summary>
        /// Connection-point members for the declared ComTypes interfaces.
        /// </summary>
        public void EnumConnectionPoints(out ComTypes.IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        public void FindConnectionPoint(ref Guid riid, out ComTypes.IConnectionPoint ppCP)
        {
            throw new NotImplementedException();
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            throw new NotImplementedException();
        }

        public void EnumConnections(out ComTypes.IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionPointContainer(out ComTypes.IConnectionPointContainer ppCPC)
        {
            throw new NotImplementedException();
        }

         public void Unadvise(int dwCookie)
        {
            throw new NotImplementedException();
        }
        #endregion

    }
    #endregion
   
}
