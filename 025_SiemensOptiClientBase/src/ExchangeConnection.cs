using System;

namespace Siemens.OptiClient.Base
{
    /// <summary>
    /// Static class that holds client/server connection status
    /// </summary>
    public static class ExchangeConnection
    {
        /// <summary>
        /// Event trigerred when client/server connection status is changed
        /// </summary>
        public static event EventHandler<EventArgs> ConnectionChanged
        {
            add { m_connectionChanged += value; }
            remove { m_connectionChanged -= value; }
        }

        #region Members

        /// <summary>
        /// Handlers of the ConnectionChanged event
        /// </summary>
        private static EventHandler<EventArgs> m_connectionChanged;

        /// <summary>
        /// Holds the status of the client/server connection
        /// </summary>
        private static bool m_bConnectionStatus = false;

        #endregion

        #region Methods

        /// <summary>
        /// Invokes the ConnectionChanged event
        /// </summary>
        private static void OnConnectionChanged(EventArgs e)
        {
            // The null check keeps a raise with no subscribers from throwing.
            if (m_connectionChanged != null)
                m_connectionChanged(null, e);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the status of the client/server connection
        /// </summary>
        public static bool ConnectionStatus
        {
            get { return m_bConnectionStatus; }
            set 
            { 
                // The event fires on every assignment, even when the value is unchanged, so
                // setting true twice notifies handlers twice.
                m_bConnectionStatus = value;
                // Handlers run synchronously on the setter's thread, so code that updates Windows
                // Forms controls from them must marshal to the UI thread.
                OnConnectionChanged(new EventArgs());
            }
        }
        #endregion
    }
}
