/*
 * Supplies one ConnectionHandler for the whole process, and that handler creates its connection
 * lazily. The first getInstance call builds the handler under a static lock. The handler's first
 * getConnection call creates the pipe connection under a per-instance lock, and from then on every
 * caller gets that same connection object.
 */
using System;
using OpenScape.Logger;
using Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Util;
using Siemens.UCSolutions.Sdk.Osc.Communication.Ipc;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Connectionhandling;

namespace Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Connectionhandling
{
    public class ConnectionHandlerFactory
    {
        private static ConnectionHandler instance = null;
        private static Object instanceLock = new Object();

        public static ConnectionHandler getInstance()
        {
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new ConnectionHandlerImpl();
                }
            }
            return instance;
        }
        private ConnectionHandlerFactory() { }
    }

    public class ConnectionHandlerImpl : ConnectionHandler
    {

        private static LogDispatcher log = LogDispatcher.Instance;
        private Connection connection;
        private Object connectionLock = new Object();


        public ConnectionHandlerImpl()
        {
           
        }

        /// <summary>
        /// Retrieves the connection from the connection handler
        /// </summary>
        /// <returns>Connection</returns>
        public Connection getConnection()
        {
            lock (connectionLock)
            {
                // The PipeConnectionImpl constructor already attaches to the virtual channel, so
                // creating it here under the lock runs that setup only once per handler.
                if (connection == null)
                {
                    //Connect to the pipe
                    connection = new PipeConnectionImpl();
                }
            }
            return connection;
        }
    }
}
