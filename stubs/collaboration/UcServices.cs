// Stand-in for the collaboration server (see ServerProvider.cs): the services of the UC server
// that the remote-control adapter reaches through the professional service (067) and the UC
// server's proxies (stubs/symphonia): the logon and contact service, the configuration the server
// keeps for the mail client plug-ins and the addresses of the server's web pages. All come from the store; a plug-in configuration the
// store changes is a change on the server and is announced as such.
using System;
using System.Collections.Generic;
using Elmerio.Symphonia.Services.PluginIntegration;
using Siemens.OptiClient.Plugins.Services;
using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.ContactService;
using Service = Siemens.OptiClient.Plugins.Services.Service;

namespace CollaborationServer
{
    /// <summary>
    /// The professional service: the user's logon to the server and the contact service.
    /// </summary>
    public class ServerProfessionalService : Siemens.OptiClient.ProfessionalService.ProfessionalService
    {
        private LogonParameters m_logon;
        private readonly Siemens.Symphonia.Services.ContactService.ContactManagement m_contactManagement = new Siemens.Symphonia.Services.ContactService.ContactManagement();

        public ServerProfessionalService(ServerProvider provider)
            : base(provider)
        {
        }

        internal void Start(ServerStore store)
        {
            m_logon = new LogonParameters { Server = store.Server, Port = 4709, UserId = store.UserId, SymUserId = store.UserId, Password = "", UseHttps = true, UseStandardProxy = true };
            m_contactManagement.Start(m_logon.Server, m_logon.Port, m_logon.SymUserId, m_logon.Password, m_logon.UseHttps, m_logon.UseStandardProxy, m_logon.SingleSignOn);
            IsConnected = true;
        }

        public override IContactManagement ContactManagement
        {
            get { return m_contactManagement; }
        }

        public override LogonParameters SymphoniaServicesLogonParameter
        {
            get { return m_logon; }
        }
    }

    /// <summary>
    /// The configuration of the mail client plug-ins, as the strings the plug-ins upload.
    /// </summary>
    public class ServerPluginConfiguration : Service, IOutlookConfiguration
    {
        private readonly Dictionary<PluginName, string> m_dictConfigurations = new Dictionary<PluginName, string>();

        public event EventHandler<PutArgs> SettingsChanged;

        public ServerPluginConfiguration(ServerProvider provider)
            : base(provider, "PluginIntegration", "Plug-in configuration", false)
        {
        }

        /// <summary>
        /// Takes over the store's configurations; after the first read a configuration that
        /// differs is announced as changed on the server.
        /// </summary>
        internal void Load(ServerStore store)
        {
            bool bFirst = !IsConnected;
            IsConnected = true;
            bool bChanged = false;
            foreach (KeyValuePair<string, string> entry in store.Plugins)
            {
                PluginName pluginName;
                if (!Enum.TryParse(entry.Key, true, out pluginName))
                {
                    continue;
                }
                lock (m_dictConfigurations)
                {
                    string sKnown;
                    if (m_dictConfigurations.TryGetValue(pluginName, out sKnown) && sKnown == entry.Value)
                    {
                        continue;
                    }
                    m_dictConfigurations[pluginName] = entry.Value;
                }
                bChanged = true;
            }
            if (bChanged && !bFirst && SettingsChanged != null)
            {
                SettingsChanged(this, new PutArgs(PluginName.OutlookCalendarPlugin, false, false));
            }
        }

        public string ToRemoteAdapterString(PluginName pluginName)
        {
            lock (m_dictConfigurations)
            {
                string sConfiguration;
                return m_dictConfigurations.TryGetValue(pluginName, out sConfiguration) ? sConfiguration : "";
            }
        }

        /// <summary>
        /// Keeps the uploaded configuration and answers the upload with the event.
        /// </summary>
        public void FromRemoteAdapterString(PluginName pluginName, string configuration)
        {
            lock (m_dictConfigurations)
            {
                m_dictConfigurations[pluginName] = configuration ?? "";
            }
            if (SettingsChanged != null)
            {
                SettingsChanged(this, new PutArgs(pluginName, true, true));
            }
        }
    }

    /// <summary>
    /// The addresses of the server's web pages by feature.
    /// </summary>
    public class ServerCredentialsService : Siemens.OptiClient.CredentialsService.CredentialsService
    {
        private Dictionary<string, string> m_dictWebAddresses = new Dictionary<string, string>();

        public ServerCredentialsService(ServerProvider provider)
            : base(provider, false)
        {
        }

        internal void Load(ServerStore store)
        {
            m_dictWebAddresses = new Dictionary<string, string>(store.WebAddresses);
            IsConnected = true;
        }

        public override string GetWebAccessAddress(string sFeatureId)
        {
            string sAddress;
            return sFeatureId != null && m_dictWebAddresses.TryGetValue(sFeatureId, out sAddress) ? sAddress : null;
        }
    }
}
