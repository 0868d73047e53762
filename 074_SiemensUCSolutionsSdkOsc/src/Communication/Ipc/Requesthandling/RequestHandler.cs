using OpenScape.Logger;
using Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Util;
using Siemens.UCSolutions.Sdk.Osc.Communication.Request;
using Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Connectionhandling;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.UCSolutions.Sdk.Osc.Communication.Ipc.Requesthandling
{
    /// <summary>
    /// This class is a context information for a request.
    /// </summary>
    public class RequestContext
    {
        /// <summary>
        /// Create a request context
        /// </summary>
        public RequestContext()
        {
        }
    }


    /// <summary>
    /// This factory creates and instance that implements RequestHandler.
    /// </summary>
    public class RequestHandlerFactory
    {
        private static RequestHandler instance = null;
        private static object instanceLock = new object();

        /// <summary>
        /// get an instance that implements RequestHandler
        /// </summary>
        /// <returns>an instance that implements RequestHandler</returns>
        public static RequestHandler getInstance()
        {
            // The connection is attached while the lock is held, so no caller ever gets a handler
            // without its connection.
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new RequestHandlerImpl();

                    ConnectionHandler connHandler = ConnectionHandlerFactory.getInstance();

                    Connection conn = connHandler.getConnection();
                    instance.setConnection(conn);
                }
            }
            return instance;
        }

        /// <summary>
        /// Create an instance of RequestHandlerFactory
        /// </summary>
        private RequestHandlerFactory()
        {
        }
    }

    /// <summary>
    /// This handler sends a request to the server.
    /// </summary>
    public class RequestHandlerImpl : RequestHandler
    {
        private Connection connection;

        /// <summary>
        /// This function sets the connection to be used.
        /// </summary>
        /// <param name="connection">the connection object.</param>
        public void setConnection(Connection connection)
        {
            this.connection = connection;
        }

        /// <summary>
        /// This function sends a request message to the server.
        /// </summary>
        /// <param name="request">the request to be sent</param>
        /// <param name="reqParams">the request params</param>
        /// <param name="reqContext">the request context</param>
        public void sendRequestMessage(Siemens.OptiClient.RemoteControlObjects.Request request, RequestParams reqParams, RequestContext reqContext)
        {
            // Each request is wrapped in an IpcMsg envelope before being turned into XML.
            IpcMsg ipcMsg = new IpcMsg();
            ipcMsg.Item = request;
            string xmlIpcMsg = ObjXmlConverter.obj2Xml(ipcMsg);
            sendXmlMsg(xmlIpcMsg);
        }

        /// <summary>
        /// Called from the connection handler to send a xml string by writing into the socket
        /// </summary>
        /// <param name="xmlIpcMsg">the xml string representing IpcMsg object</param>
        private void sendXmlMsg(string xmlIpcMsg)
        {
            // Throws if connection is null; RequestReplyManager then removes the pending handle
            // and throws the exception again.
            connection.write(xmlIpcMsg);
        }

        //Logger
        private static LogDispatcher log = LogDispatcher.Instance;
    }
}
