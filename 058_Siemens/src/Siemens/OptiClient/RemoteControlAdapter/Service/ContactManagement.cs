/*
 * Wraps the contact web service of the base class in lookups by e-mail address, user id, phone
 * number and name, each retried until it gets a reply or the base class reports it is done. Start
 * reads the logon parameters and hands them to the base Start. Each lookup builds a ConnectionDTO
 * with the fixed decorator class and the optional directory connectors, then calls
 * PrepareServiceParameter. That method asks the base class for a service when none is known and
 * copies its URI, proxy and authentication statement onto the web service. Failures go to
 * base.GetServiceInfo, whose Done flag decides whether the loop stops or tries again.
 */
using Siemens.Diagnostics.Logging;
using Siemens.Runtime;
using String = System.String;
using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.ContactService;
using Siemens.Symphonia.Services.ContactWebService;
using Siemens.OptiClient.RemoteControlAdapter.Utils;
using Siemens.OptiClient.RemoteControlAdapter;
using System;

/// <summary>
/// !!!! Defines PSS Service Access for Contact Management
/// </summary>

namespace Siemens.OptiClient.RemoteControlAdapter.Service
{
    public class ContactManagement : Siemens.Symphonia.Services.ContactService.ContactManagement
    {
        /// <summary>
        /// Static, so one logger serves every instance; the category string is passed as it stands.
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger("ACCAI");

        /// <summary>
        /// Sent as decoratorClassOfContact in the ConnectionDTO of every lookup below.
        /// </summary>
        private const string DECORATOR = "com.siemens.symphonia.contactservice.generated.interf.ExtendedContact";

        /// <summary>
        /// All four lookups call through this reference, taken from the base WebService property
        /// when the object is built, while SetParameter configures the service by way of
        /// this.WebService.
        /// </summary>
        private Contactservice_Service contactWebService;

        /// <summary>
        /// Milliseconds a lookup waits for the reconnect before it asks for the service again.
        /// </summary>
        private const int RECONNECT_WAIT = 1000;

        /// <summary>
        /// Only keeps the base WebService reference; URL, proxy and authentication are applied
        /// later by SetParameter during each lookup.
        /// </summary>
        public ContactManagement()
        {
            contactWebService = this.WebService;
        }

        /// <summary>
        /// Returns true only when logon parameters exist and the base Start returns without
        /// throwing; missing parameters or any exception give false, the exception being logged at
        /// Error level and not rethrown, so the factory sees no exception from here.
        /// </summary>
        public bool Start()
        {
            bool success = false;
            try
            {
                UCLogonParams param = UCLogonParams.getUCLogonParams();
                // getUCLogonParams may return null; then nothing is started and only a debug line
                // is written.
                if (param != null)
                {
                    this.Start(param.getServer(), param.getPort(), param.getUserId(), param.getPassword(), param.getUseHttps(), param.getUseStandardProxy(), param.getSingleSignOn());
                    log.Debug("Successfully started PSS Contact Management Service.");
                    success = true;
                    return success;
                }
                log.Debug("Unable to start PSS Contact Management Service, logon parameters not avail.");
            }
            catch (Exception ex)
            {
                log.Error("Error starting PSS Contact Management Service, Exception = ", ex);
            }

            return success;
        }


        /// <summary>
        /// Methods for PSS Service Access
        /// </summary>

        public FindContactByEMailAddressReply findContactByEmail(String email, int maxResults, String[] directoryConnectors)
        {
            // The "Null" text and the joined list feed only the debug line; for {"A","B"} it reads
            // "A;B", and an empty array logs as an empty string.
            String directoryConnector = "Null";
            if (directoryConnectors != null)
            {
                directoryConnector = String.Join(";", directoryConnectors);

            }

            log.Debug("Executing findContactByEmail(email = " + email + ", maxResults = " + maxResults + ", directoryConnectors = " + directoryConnector + ")");

            // Stays null unless a call succeeds, so null is returned when the base class reports
            // Done before any successful call.
            FindContactByEMailAddressReply reply = null;
            bool isDone = false;

            // Retry loop: if PrepareServiceParameter returns false without throwing, the loop
            // repeats after its wait for the reconnect until a service becomes available or the
            // base class reports Done.
            do
            {
                try
                {
                    // Reset on each pass, so only a successful call or a Done from the base class
                    // ends the loop.
                    isDone = false;

                    if (PrepareServiceParameter())
                    {
                        FindContactByEMailAddressRequest request = new FindContactByEMailAddressRequest();

                        ConnectionDTO connection = new ConnectionDTO();
                        connection.decoratorClassOfContact = DECORATOR;

                        // Left unset when null, so the request keeps the ConnectionDTO default; an
                        // empty array is passed through as it is.
                        if (directoryConnectors != null)
                        {
                            connection.directoryConnectorList = directoryConnectors;
                        }

                        request.connectionParameter = connection;
                        request.EMailAddress = email;
                        request.maxResults = maxResults;

                        reply = contactWebService.findContactByEMailAddress(request);
                        // The only way the loop ends with a reply; a null reply from the service
                        // also ends it, and null is returned.
                        isDone = true;
                    }
                    else
                    {
                        // No service instance: as after an exception, the base class decides
                        // whether another attempt is made.
                        isDone = base.GetServiceInfo(new ServiceResultArgs(true)).Done;
                    }
                }
                catch (Exception exc)
                {
                    // After a thrown call this code adds no pause of its own, so unless the base
                    // class reports Done or ServiceInfo is null again, which brings the wait in
                    // PrepareServiceParameter, the next pass follows at once.
                    ServiceResultArgs info = base.GetServiceInfo(new ServiceResultArgs(true));
                    isDone = info.Done;
                    // Logged at Info and once per failed attempt, so a long outage writes one line
                    // per pass.
                    log.Info("Received Exception executing findContactByEmail: " + exc);
                }
            }
            while (!isDone);

            return reply;
        }

        public FindContactBySymUserReply findContactByUserId(String userId, int maxResults, String[] directoryConnectors)
        {
            String directoryConnector = "Null";
            if (directoryConnectors != null)
            {
                directoryConnector = String.Join(";", directoryConnectors);

            }

            log.Debug("Executing findContactByUserId(UserId = " + userId + ", maxResults = " + maxResults + ", directoryConnectors = " + directoryConnector + ")");

            FindContactBySymUserReply reply = null;
            bool isDone = false;

            // Same retry loop as findContactByEmail; only the request type and the symUser field
            // differ.
            do
            {
                try
                {
                    isDone = false;

                    if (PrepareServiceParameter())
                    {
                        FindContactBySymUserRequest request = new FindContactBySymUserRequest();

                        ConnectionDTO connection = new ConnectionDTO();
                        connection.decoratorClassOfContact = DECORATOR;

                        if (directoryConnectors != null)
                        {
                            connection.directoryConnectorList = directoryConnectors;
                        }

                        request.connectionParameter = connection;
                        request.symUser = userId;
                        request.maxResults = maxResults;

                        reply = contactWebService.findContactBySymUser(request);
                        isDone = true;
                    }
                    else
                    {
                        isDone = base.GetServiceInfo(new ServiceResultArgs(true)).Done;
                    }
                }
                catch (Exception exc)
                {
                    ServiceResultArgs info = base.GetServiceInfo(new ServiceResultArgs(true));
                    isDone = info.Done;
                    log.Info("Received Exception executing findContactByUserId: " + exc);
                }
            }
            while (!isDone);

            return reply;
        }


        public FindContactByNumberReply findContactByNumber(String number, int maxResults, String[] directoryConnectors)
        {
            String directoryConnector = "Null";
            if (directoryConnectors != null)
            {
                directoryConnector = String.Join(";", directoryConnectors);

            }

            log.Debug("Executing findContactByNumber(Number = " + number + ", maxResults = " + maxResults + ", directoryConnectors = " + directoryConnector + ")");

            FindContactByNumberReply reply = null;
            bool isDone = false;

            // Same retry loop as the other lookups; here the number is wrapped in a PhoneDTO.
            do
            {
                try
                {
                    isDone = false;

                    if (PrepareServiceParameter())
                    {
                        FindContactByNumberRequest request = new FindContactByNumberRequest();

                        ConnectionDTO connection = new ConnectionDTO();
                        connection.decoratorClassOfContact = DECORATOR;

                        if (directoryConnectors != null)
                        {
                            connection.directoryConnectorList = directoryConnectors;
                        }

                        // The number goes unchanged into value, normalizedValue and name; nothing
                        // is normalized here, so a number written with spaces is sent with those
                        // spaces in all three fields.
                        PhoneDTO phoneDTO = new PhoneDTO();
                        phoneDTO.value = number;
                        phoneDTO.normalizedValue = number;
                        phoneDTO.name = number;

                        request.connectionParameter = connection;
                        request.phoneNumber = phoneDTO;
                        request.maxResults = maxResults;

                        reply = contactWebService.findContactByNumber(request);
                        isDone = true;
                    }
                    else
                    {
                        isDone = base.GetServiceInfo(new ServiceResultArgs(true)).Done;
                    }
                }
                catch (Exception exc)
                {
                    ServiceResultArgs info = base.GetServiceInfo(new ServiceResultArgs(true));
                    isDone = info.Done;
                    log.Info("Received Exception executing findContactByNumber: " + exc);
                }
            }
            while (!isDone);

            return reply;
        }

        /// <summary>
        /// Any of the three name parts may be null; they are copied as given, and nothing checks
        /// that at least one is set.
        /// </summary>
        public FindContactByNameReply findContactByName(String givenName, String middleName, String lastName, int maxResults, String[] directoryConnectors)
        {

            String directoryConnector = "Null";
            if (directoryConnectors != null)
            {
                directoryConnector = String.Join(";", directoryConnectors);

            }

            log.Debug("Executing findContactByName(Given Name = " + givenName + ", Middle Name = " + middleName + ", Last Name = " + lastName + ", maxResults = " + maxResults + ", directoryConnectors = " + directoryConnector + ")");

            FindContactByNameReply reply = null;
            bool isDone = false;

            // Same retry loop as the other lookups, with the three name parts in the request.
            do
            {
                try
                {
                    isDone = false;

                    if (PrepareServiceParameter())
                    {
                        FindContactByNameRequest request = new FindContactByNameRequest();

                        ConnectionDTO connection = new ConnectionDTO();
                        connection.decoratorClassOfContact = DECORATOR;

                        if (directoryConnectors != null)
                        {
                            connection.directoryConnectorList = directoryConnectors;
                        }

                        request.connectionParameter = connection;
                        request.maxResults = maxResults;
                        request.givenName = givenName;
                        request.middleName = middleName;
                        request.lastName = lastName;

                        reply = contactWebService.findContactByName(request);
                        isDone = true;
                    }
                    else
                    {
                        isDone = base.GetServiceInfo(new ServiceResultArgs(true)).Done;
                    }
                }
                catch (Exception exc)
                {
                    ServiceResultArgs info = base.GetServiceInfo(new ServiceResultArgs(true));
                    isDone = info.Done;
                    log.Info("Received Exception executing findContactByName: " + exc);
                }
            }
            while (!isDone);

            return reply;
        }

        /// <summary>
        /// Returns true once the web service is configured: with a known ServiceInfo it
        /// reconfigures on every call; without one it asks the base class for a service, passing no
        /// parameter, configures on success, and otherwise logs, waits RECONNECT_WAIT milliseconds
        /// and returns false so the caller's loop tries again.
        /// </summary>
        private bool PrepareServiceParameter()
        {
            bool result = false;
            if (this.ServiceInfo == null)
            {
                GetServiceResultArgs success = base.GetServiceToUse((ServiceParameter)null);
                if (success.Successful)
                {
                    // Reads this.ServiceInfo, so it relies on the successful GetServiceToUse
                    // having set it; if it is still null, the access throws and the caller's catch
                    // handles it like any failed call.
                    SetParameter();
                    result = true;
                }
                else
                {
                    log.Debug("No Presence service available, reconnect for this service is started");
                    // The callers try again at once; the reconnect is given time first.
                    System.Threading.Thread.Sleep(RECONNECT_WAIT);
                    result = false;
                }
            }
            else
            {
                // Runs before every lookup, so a change to ServiceInfo or to the authentication
                // statement reaches the web service on the next call.
                SetParameter();
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Copies URI and proxy from ServiceInfo onto the web service and sets the connection pool
        /// for that URI; the authentication header is set only when a statement exists, and an
        /// empty statement leaves any header set earlier in place.
        /// </summary>
        private void SetParameter()
        {
            this.WebService.Url = this.ServiceInfo.URI;
            this.WebService.Proxy = this.ServiceInfo.Proxy;
            this.SetConnectionPool(this.ServiceInfo.URI);
            String authenticationStatement = this.AuthenticationStatement;
            if (!String.IsNullOrEmpty(authenticationStatement))
            {
                this.WebService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication(authenticationStatement);
            }
        }

        /// <summary>
        /// Mandantory if Authentication UC Generic is enabled on PSS! Create SoapHeaderAuthentication
        /// </summary>
        private SoapHeaderAuthentication CreateSoapHeaderAuthentication(String AuthenticationStatement)
        {
            // The key is fixed; the statement becomes the header value unaltered.
            SoapHeaderAuthentication ret = new SoapHeaderAuthentication();
            ret.Key = "AUTHN_STATEMENT";
            ret.Value = AuthenticationStatement;

            return ret;
        }


        /// <summary>
        /// Forwards to the base class with no added handling.
        /// </summary>
        public override void OnConnectedChanged()
        {
            base.OnConnectedChanged();
        }

        /// <summary>
        /// Also forwards unchanged to the base class.
        /// </summary>
        public override void OnConnectioStateChanged()
        {
            base.OnConnectioStateChanged();
        }
    }
}
