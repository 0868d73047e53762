/*
 * Holds two shared flags, the Graph connection status and the MS365 integration switch, and raises
 * a change event each time either is assigned. It also exposes public raisers that other code
 * calls to signal sign-on, sign-on-to-get-status and sign-out. The class is static, so every event
 * is raised with a null sender and plain EventArgs, and subscribers must read the properties to
 * learn the new state.
 */
using Siemens.OptiClient.Plugins;
using System;
namespace Siemens.OptiClient.Base.MSGraphConnector
{
    public static class MSGraphConnector
    {
        private static bool m_bConnectionStatus = false;
        private static bool m_MS365Integration = false;

        /// <summary>
        /// Static events keep their subscribers for the process lifetime unless they unsubscribe.
        /// </summary>
        public static event EventHandler<EventArgs> ConnectionChanged;
        public static event EventHandler<EventArgs> SignOnChanged;
        public static event EventHandler<EventArgs> SignOnToGetStatus;
        public static event EventHandler<EventArgs> SignOutChanged;
        public static event EventHandler<EventArgs> MS365IntegrationChanged;
        public static bool ConnectionStatus
        {
            get { return m_bConnectionStatus; }
            // The event fires on every assignment, even when the new value equals the old one.
            set
            {
                m_bConnectionStatus = value;
                // Raise ConnectionChanged event for status
                OnConnectionChanged(new EventArgs());
            }
        }

        private static void OnConnectionChanged(EventArgs e)
        {
            if (ConnectionChanged != null)
            {
                // The sender is null because there is no instance; with no subscribers nothing
                // happens.
                ConnectionChanged.Invoke(null, e);
            }
        }

        /// <summary>
        /// Public so that code outside this class, which has no flag here to set, can raise the
        /// event itself.
        /// </summary>
        public static void OnSignOnChanged(EventArgs e)
        {
            if (SignOnChanged != null)
            {
                SignOnChanged.Invoke(null, e);
            }
        }
        public static void OnSignOnToGetStatus(EventArgs e)
        {
            if (SignOnToGetStatus != null)
            {
                SignOnToGetStatus.Invoke(null, e);
            }
        }

        public static void OnSignOutChanged(EventArgs e)
        {
            if (SignOutChanged != null)
            {
                SignOutChanged.Invoke(null, e);
            }
        }
        /// <summary>
        /// Same pattern as ConnectionStatus: store the value first, then notify, so handlers read
        /// the new value.
        /// </summary>
        public static bool MS365Integration
        {
            get { return m_MS365Integration; }
            set
            {
                m_MS365Integration = value;
                On_MS365IntegrationChanged(new EventArgs());
            }
        }

        public static void On_MS365IntegrationChanged(EventArgs e)
        {
            if (MS365IntegrationChanged != null)
            {
                MS365IntegrationChanged.Invoke(null, e);
            }
        }
    }
}
