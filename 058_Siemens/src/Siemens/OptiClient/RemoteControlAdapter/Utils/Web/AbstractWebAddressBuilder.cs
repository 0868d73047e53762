/*
 * Base for builders that assemble a web address from values held by the credentials service;
 * subclasses supply the address, the key and the browser caption. The constructor looks the
 * service up once through PluginManager. Subclasses then call setBaseAddress and setPort, which
 * store each lookup in the protected fields that getWebAddress combines into accessAddress.
 */
using System;
using System.Web;
using Siemens.OptiClient.CredentialsService;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.ProfessionalService;
using Siemens.Runtime;
using String = System.String;
using Siemens.Symphonia.Services;
using Siemens.Diagnostics.Logging;


namespace Siemens.OptiClient.RemoteControlAdapter.Utils.Web
{
    internal abstract class AbstractWebAddressBuilder
    {
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger("ACCAI");
        private readonly CredentialsService.CredentialsService m_serviceCredentials;
        protected string baseAddress;
        protected string port;
        protected string accessAddress;

        protected static readonly string WEB_DIALOG_CAPTION_PROXY = "OpenScape Fusion Web Proxy";

        internal abstract string getWebAddress();
        internal abstract string getKey();
        internal abstract string getBrowserControlCaption();


        internal AbstractWebAddressBuilder()
        {
            m_serviceCredentials = PluginManager.GetService(typeof(CredentialsService.CredentialsService)) as CredentialsService.CredentialsService;
        }

        /// <summary>
        /// Stores the lookup result even when it is empty, and returns true only for a non-null,
        /// non-empty value.
        /// </summary>
        protected bool setBaseAddress(String key)
        {
            bool retVal = false;

            baseAddress = m_serviceCredentials.GetWebAccessAddress(key);

            if (!string.IsNullOrEmpty(baseAddress))
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Same lookup and test as setBaseAddress, with the result held in port.
        /// </summary>
        protected bool setPort(String key)
        {
            bool retVal = false;
            
            port = m_serviceCredentials.GetWebAccessAddress(key);

            if (!string.IsNullOrEmpty(port))
            {
                retVal = true;
            }

            return retVal;
        }




    }
}
