// Stand-in for the UC server's SOAP proxies (Siemens.Symphonia.Services.*WebService*), which cannot
// be had and have no WSDL: the data they exchange, with the fields the adapter's mappers and
// lookups use, and the contact service's proxy with the calls the adapter makes.
using System;
using System.Net;

namespace Siemens.Symphonia.Services.ContactWebService
{
    /// <summary>
    /// The proxy of the server's contact service. A call needs the service's address (Url), which
    /// the contact management sets from the server it logged on to.
    /// </summary>
    public class Contactservice_Service
    {
        public string Url;
        /// <summary>
        /// This stub keeps Proxy and the authentication header but never reads them. The server's
        /// SOAP proxy would send each request through Proxy with that header attached.
        /// </summary>
        public IWebProxy Proxy;
        public SoapHeaderAuthentication SoapHeaderAuthenticationValue;

        /// <summary>
        /// After the address check the request is ignored and an empty reply is returned. The
        /// server's SOAP proxy would post the request to Url and return the server's answer. The
        /// other three lookups behave the same way.
        /// </summary>
        public FindContactByEMailAddressReply findContactByEMailAddress(FindContactByEMailAddressRequest request)
        {
            CheckEndpoint();
            return new FindContactByEMailAddressReply();
        }

        public FindContactBySymUserReply findContactBySymUser(FindContactBySymUserRequest request)
        {
            CheckEndpoint();
            return new FindContactBySymUserReply();
        }

        public FindContactByNumberReply findContactByNumber(FindContactByNumberRequest request)
        {
            CheckEndpoint();
            return new FindContactByNumberReply();
        }

        public FindContactByNameReply findContactByName(FindContactByNameRequest request)
        {
            CheckEndpoint();
            return new FindContactByNameReply();
        }

        private void CheckEndpoint()
        {
            if (string.IsNullOrEmpty(Url))
            {
                throw new WebException("The contact service has no address.", WebExceptionStatus.NameResolutionFailure);
            }
        }
    }

    /// <summary>
    /// The header that authenticates a request to the server.
    /// </summary>
    public class SoapHeaderAuthentication
    {
        public string Key;
        public string Value;
    }

    public class ConnectionDTO
    {
        public string decoratorClassOfContact;
        public string[] directoryConnectorList;
    }

    public class FindContactByEMailAddressRequest
    {
        public ConnectionDTO connectionParameter;
        public string EMailAddress;
        public int maxResults;
    }

    public class FindContactBySymUserRequest
    {
        public ConnectionDTO connectionParameter;
        public string symUser;
        public int maxResults;
    }

    public class FindContactByNumberRequest
    {
        public ConnectionDTO connectionParameter;
        public PhoneDTO phoneNumber;
        public int maxResults;
    }

    public class FindContactByNameRequest
    {
        public ConnectionDTO connectionParameter;
        public string givenName;
        public string middleName;
        public string lastName;
        public int maxResults;
    }

    public class FindContactByEMailAddressReply
    {
    }

    public class FindContactBySymUserReply
    {
    }

    public class FindContactByNumberReply
    {
    }

    public class FindContactByNameReply
    {
    }

    public class ContactId
    {
        public string contactId;
        public string directoryConnector;
    }

    public class Property
    {
        public string key;
        public object value;
    }

    public class PostalAddressDTO
    {
        public string building;
        public string city;
        public string companyName;
        public string countryCode;
        public string department;
        public string homeURL;
        public string postalCode;
        public string room;
        public string stateOrProvince;
        public string street;
    }

    public class EmailDTO
    {
        public string name;
        public string normalizedValue;
        public string value;
    }

    public class PhoneDTO
    {
        public string name;
        public string normalizedValue;
        public string value;
    }

    public class FaxDTO
    {
        public string name;
        public string normalizedValue;
        public string value;
    }

    public class SipDTO
    {
        public string name;
        public string normalizedValue;
        public string value;
    }

    public class BasicContactDTO
    {
        public ContactId id;
        public string symIdentityOfContact;
        public string symIdentityOfOwner;
        public string description;
        public string givenName;
        public string middleName;
        public string lastName;
        public string salutation;
        public string title;
        public string alias;
        public string displayName;
        public int gender;
        public PostalAddressDTO postalAddress;
        public string decorator;
        public Property[] decoratorSpecificProperties;
        public EmailDTO[] emailList;
        public PhoneDTO[] phoneList;
        public FaxDTO[] faxList;
        public SipDTO[] sipList;
    }

    public class ContactGroupDTO
    {
        public ContactId id;
        public string name;
        public string description;
        public ContactId[] contactIds;
    }

    /// <summary>
    /// A change of the contact list since the last read.
    /// </summary>
    public class DeltaElement
    {
        public ContactId id;
        public bool deleted;
    }

    public class DirectoryConnectorDTO
    {
        public string id;
        public string name;
        public bool registered;
        public bool writable;
    }
}

namespace Siemens.Symphonia.Services.PresenceWebService31
{
    public class PresenceMediaStatus
    {
        public int status;
        public int type;
    }

    public class PresenceStatus
    {
        public string location;
        public string freeFormNote;
        public string timeZone;
        public int userStatus;
        public PresenceMediaStatus[] mediaStatus;
    }

    public class PresenceSubscriberPresentityStatus
    {
        public string presentity;
        public string subscriber;
        public int status;
    }
}

namespace Siemens.Symphonia.Services.EventBrokerWebService
{
    public class PresenceMediaStatus
    {
        public int status;
        public int type;
    }

    /// <summary>
    /// The server's event that a user's presence changed.
    /// </summary>
    public class V2PresenceStatusUpdateEvent
    {
        public string userId;
        public int userStatus;
        public PresenceMediaStatus[] mediaStatus;
    }

    public class DeviceDTO
    {
        public string id;
        public string name;
        public string address;
        public int type;
        public int subType;
        public bool assigned;
        public bool associated;
        public bool ons;
        public int ringNoAnswerTimeout;
    }
}

namespace Siemens.Symphonia.Services.UserWebService
{
    public class UserIdentityDTO
    {
        public string fullyQualifiedUserId;
    }

    /// <summary>
    /// A device or a named device list as a target of calls.
    /// </summary>
    public class TargetDTO
    {
        public string id;
        public int type;
    }

    public class DeviceDTO
    {
        public string id;
        public string name;
        public string address;
        public int type;
        public int subType;
        public bool assigned;
        public bool associated;
        public bool ons;
        public bool preferred;
        public bool preferable;
        public int ringNoAnswerTimeout;
    }

    public class NamedDeviceListDTO
    {
        public string id;
        public string name;
        public DeviceDTO[] devices;
    }

    /// <summary>
    /// The user's devices, named device lists and preferred targets.
    /// </summary>
    public class DeviceListDTO
    {
        public DeviceDTO[] devList;
        public NamedDeviceListDTO[] namedDeviceLists;
        public TargetDTO preferredTarget;
        public string preferredNamedDeviceListId;
    }
}
