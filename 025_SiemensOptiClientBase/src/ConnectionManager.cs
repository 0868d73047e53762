using System.Collections.Generic;

namespace Siemens.OptiClient.Base
{
    /// <summary>
    /// The connections of the client. Connection services add a connection when it starts and
    /// remove it when it ends.
    /// </summary>
    public static class ConnectionManager
    {
        public static event ConnectionEventHandler ConnectionAdded;
        public static event ConnectionEventHandler ConnectionRemoved;
        public static event ConnectionEventHandler ConnectionStateChanged;

        private static readonly List<Connection> s_listConnections = new List<Connection>();

        /// <summary>
        /// The connections in the order they were added.
        /// </summary>
        public static Connection[] Connections
        {
            get
            {
                lock (s_listConnections)
                {
                    return s_listConnections.ToArray();
                }
            }
        }

        /// <summary>
        /// Lists the connection and raises ConnectionAdded; one already listed is ignored.
        /// </summary>
        public static void Add(Connection connection)
        {
            lock (s_listConnections)
            {
                if (s_listConnections.Contains(connection))
                {
                    return;
                }
                s_listConnections.Add(connection);
            }
            if (ConnectionAdded != null)
            {
                ConnectionAdded(null, new ConnectionEventArgs(connection));
            }
        }

        /// <summary>
        /// Removes the connection and raises ConnectionRemoved; one not listed is ignored.
        /// </summary>
        public static void Remove(Connection connection)
        {
            lock (s_listConnections)
            {
                if (!s_listConnections.Remove(connection))
                {
                    return;
                }
            }
            if (ConnectionRemoved != null)
            {
                ConnectionRemoved(null, new ConnectionEventArgs(connection));
            }
        }

        internal static void OnConnectionStateChanged(Connection connection)
        {
            if (ConnectionStateChanged != null)
            {
                ConnectionStateChanged(null, new ConnectionEventArgs(connection));
            }
        }
    }
}
