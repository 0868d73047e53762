using System;
using System.Windows.Forms;

namespace Siemens.OptiClient.Base
{
    /// <summary>
    /// Event arguments class used for a connection
    /// </summary>
    public class ConnectionEventArgs : EventArgs
    {
        #region Members

        /// <summary>
        /// A reference to the new connection object
        /// </summary>
        private Connection m_connection;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ConnectionEventArgs(Connection connection)
        {
            // The reference is stored as given, without a copy or null check, so handlers see the
            // same Connection object the sender holds, and a null passed here reaches them as
            // null.
            m_connection = connection;
        }

        #endregion

        #region Properties

        /// <summary>
        /// A reference to the new connection object
        /// </summary>
        public Connection Connection
        {
            // There is no setter, so handlers cannot swap the connection carried by the event.
            get { return m_connection; }
        }

        #endregion
    }
}
