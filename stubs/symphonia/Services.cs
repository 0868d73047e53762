// Stand-in for the UC server's SOAP service access (Siemens.Symphonia.Services), which cannot be
// had and has no WSDL: the logon parameters, the results of a service call and the service
// managements the professional service (067) hands out, with the members their callers use. The
// server behind them is the collaboration stand-in (stubs/collaboration).
using System;
using System.Net;

namespace Siemens.Symphonia.Services
{
    /// <summary>
    /// What the client logs on to the UC server with.
    /// </summary>
    public class LogonParameters
    {
        public string Server;
        public int Port;
        public string UserId;
        public string SymUserId;
        public string Password;
        public bool UseHttps;
        public bool UseStandardProxy;
        public bool SingleSignOn;
    }

    /// <summary>
    /// The outcome of a call to a service of the server. Done tells a caller that retries that no
    /// further attempt is worth making.
    /// </summary>
    public class ServiceResultArgs : EventArgs
    {
        public bool Done;
        public bool Successful;
        public string ProblemText;
        public string SolutionText;
        public Exception Exception;

        public ServiceResultArgs(bool bSuccessful)
        {
            Successful = bSuccessful;
        }

        public ServiceResultArgs(string sProblemText, string sSolutionText)
        {
            ProblemText = sProblemText;
            SolutionText = sSolutionText;
        }
    }

    /// <summary>
    /// The outcome of choosing the server instance a service is reached at.
    /// </summary>
    public class GetServiceResultArgs : ServiceResultArgs
    {
        public GetServiceResultArgs(bool bSuccessful)
            : base(bSuccessful)
        {
        }
    }

    /// <summary>
    /// Asks for a particular server instance; null takes any.
    /// </summary>
    public class ServiceParameter
    {
    }

    /// <summary>
    /// Where a service is reached.
    /// </summary>
    public class ServiceInfo
    {
        public string URI;
        public IWebProxy Proxy;
    }

    /// <summary>
    /// The logon shared by the service managements.
    /// </summary>
    public class Service
    {
        /// <summary>
        /// The statement that authenticates the user to the server's web pages; empty until a
        /// management has logged on.
        /// </summary>
        public static string AuthenticationToken = "";
    }

    /// <summary>
    /// Access to one service of the server: Start logs on with the user's parameters, the server
    /// instance is then chosen by GetServiceToUse.
    /// </summary>
    public abstract class ServiceManagement
    {
        private LogonParameters m_logon;
        private bool m_bConnected;

        public ServiceInfo ServiceInfo { get; private set; }

        /// <summary>
        /// The statement the server authenticates the user's requests with; null before Start.
        /// </summary>
        public string AuthenticationStatement { get; private set; }

        public bool IsConnected
        {
            get { return m_bConnected; }
        }

        public void Start(string sServer, int iPort, string sUserId, string sPassword, bool bUseHttps, bool bUseStandardProxy, bool bSingleSignOn)
        {
            m_logon = new LogonParameters { Server = sServer, Port = iPort, UserId = sUserId, SymUserId = sUserId, Password = sPassword, UseHttps = bUseHttps, UseStandardProxy = bUseStandardProxy, SingleSignOn = bSingleSignOn };
            bool bConnected = !string.IsNullOrEmpty(sServer) && !string.IsNullOrEmpty(sUserId);
            AuthenticationStatement = bConnected ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(sUserId + ":" + sServer)) : null;
            if (bConnected)
            {
                Service.AuthenticationToken = AuthenticationStatement;
            }
            if (bConnected != m_bConnected)
            {
                m_bConnected = bConnected;
                OnConnectedChanged();
            }
            OnConnectioStateChanged();
        }

        /// <summary>
        /// The server has one instance of each service; it is there once the user is logged on.
        /// </summary>
        protected GetServiceResultArgs GetServiceToUse(ServiceParameter parameter)
        {
            if (!m_bConnected)
            {
                return new GetServiceResultArgs(false);
            }
            ServiceInfo = new ServiceInfo();
            ServiceInfo.URI = (m_logon.UseHttps ? "https" : "http") + "://" + m_logon.Server + ":" + m_logon.Port + "/" + GetType().Name;
            ServiceInfo.Proxy = m_logon.UseStandardProxy ? WebRequest.DefaultWebProxy : null;
            return new GetServiceResultArgs(true);
        }

        /// <summary>
        /// After a failed call: with one instance there is no other to try, so the caller is done.
        /// </summary>
        protected ServiceResultArgs GetServiceInfo(ServiceResultArgs result)
        {
            result.Done = true;
            return result;
        }

        /// <summary>
        /// Limits the connections to the instance at the URI.
        /// </summary>
        protected void SetConnectionPool(string sUri)
        {
            ServicePointManager.FindServicePoint(new Uri(sUri)).ConnectionLimit = 4;
        }

        public virtual void OnConnectedChanged()
        {
        }

        public virtual void OnConnectioStateChanged()
        {
        }
    }
}

namespace Siemens.Symphonia.Services.ContactService
{
    using Siemens.Symphonia.Services.ContactWebService;

    /// <summary>
    /// The server's contact service.
    /// </summary>
    public interface IContactManagement
    {
        bool IsConnected { get; }
    }

    /// <summary>
    /// Access to the server's contact service through its web service proxy.
    /// </summary>
    public class ContactManagement : ServiceManagement, IContactManagement
    {
        private readonly Contactservice_Service m_webService = new Contactservice_Service();

        public Contactservice_Service WebService
        {
            get { return m_webService; }
        }
    }

    public class ContactConfigurationManagement
    {
    }
}

namespace Siemens.Symphonia.Services.UserService
{
    using Siemens.Symphonia.Services.UserWebService;

    /// <summary>
    /// The server's user service: the user's devices and preferred targets.
    /// </summary>
    public interface IUserServiceManagement
    {
        bool Connected { get; }

        DeviceListDtoResultArgs GetDeviceList(UserIdentityDTO userIdentity);
    }

    public class DeviceListDtoResultArgs : ServiceResultArgs
    {
        public DeviceListDTO DeviceListDto;

        public DeviceListDtoResultArgs(DeviceListDTO deviceListDto)
            : base(true)
        {
            DeviceListDto = deviceListDto;
        }
    }
}

namespace Siemens.Symphonia.Services.PresenceService
{
    public interface IPresenceManagement31
    {
    }
}

namespace Siemens.Symphonia.Services.PresenceService.PresenceManagement31
{
    /// <summary>
    /// Whether a watcher may see a user's presence, numbered as the server does.
    /// </summary>
    public enum Permissions
    {
        Always,
        Never,
        AskForPermission,
        UNDEFINED
    }
}

namespace Siemens.Symphonia.Services.AppShareService
{
    public interface IAppShareService
    {
    }
}

namespace Siemens.Symphonia.Services.JournalFacadeService
{
    public class JournalFacadeManagement
    {
    }
}

namespace Siemens.Symphonia.Services.EventBrokerService
{
    public class EventBrokerManagement
    {
    }
}

namespace Siemens.Symphonia.Services.RulesService
{
    public interface IRulesManagement
    {
    }
}

namespace Siemens.Symphonia.Services.LicenseGrantingService
{
    public class LicenseGrantingManagement
    {
    }
}

namespace Siemens.Symphonia.Services.TellMeWhenService
{
    public interface ITellMeWhenManagement
    {
    }
}

namespace Siemens.Symphonia.Services.UserPreferencesService
{
    public class UserPreferencesManagement
    {
    }
}
