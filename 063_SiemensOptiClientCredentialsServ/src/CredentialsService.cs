using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Services;
using System;
using System.Linq;

namespace Siemens.OptiClient.CredentialsService
{
    public class CredentialsService : Service
    {
        // -------------------------------------
        // --- Fields
        // -------------------------------------
        private string m_sSecurityToken;
        private string m_sCookies;

        // -------------------------------------
        // --- Events
        // -------------------------------------
        /// <summary>
        /// raised when the SecurityToken has been changed
        /// </summary>
        public event System.EventHandler<System.EventArgs> SecurityTokenChanged;

        /// <summary>
        /// raised when the Cookie has been changed
        /// </summary>
        public event System.EventHandler<System.EventArgs> CookiesChanged;

        /// <summary>
        /// Constructor
        /// </summary>
        public CredentialsService(Plugin plugin, bool bIsConnected) : base(plugin, "credentials", "CredentialService", bIsConnected) { }

        /// <summary>
        /// Returns a valid SecurityToken.
        /// </summary>
        public virtual string SecurityToken
        {
            get { return m_sSecurityToken; }
            protected set
            {
                // Strings compare by value, so assigning an equal token raises no event; setting
                // null when the field is already null is also silent.
                if (m_sSecurityToken != value)
                {
                    m_sSecurityToken = value;

                    // The check avoids a null reference when no handler is subscribed. Handlers
                    // run synchronously inside the setter, after the field holds the new value, so
                    // they can read SecurityToken.
                    if (SecurityTokenChanged != null)
                    {
                        SecurityTokenChanged.Invoke(this, System.EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a valid Cookie
        /// </summary>
        public virtual string Cookies
        {
            get { return m_sCookies; }
            protected set
            {
                // Same rule as the token: only an actual change of the cookie string raises
                // CookiesChanged.
                if (m_sCookies != value)
                {
                    m_sCookies = value;

                    if (CookiesChanged != null)
                    {
                        // Runs after the field is updated, so a handler reading Cookies sees the
                        // new value.
                        CookiesChanged.Invoke(this, System.EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the access parameters used for login.
        /// </summary>
        public virtual LoginParameter LoginParameter
        {
            // The base class has no credentials and returns null; callers must handle null unless
            // a subclass overrides this.
            get { return null; }
        }

        /// <summary>
        /// Returns the Webserver Access Address for a given Feature.
        /// This address is sufficient for a feature to reach the correct
        /// Application at that location.
        /// </summary>
        /// <param name="sFeatureId">the Feature that needs to know the Webserver Address</param>
        /// <returns>the Application Address from the webserver</returns>
        public virtual string GetWebAccessAddress(string sFeatureId)
        {
            // The base returns null for any feature id, including null or unknown ids.
            return null;
        }
    }
}
