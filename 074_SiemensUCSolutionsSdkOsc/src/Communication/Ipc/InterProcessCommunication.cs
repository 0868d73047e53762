using Siemens.OptiClient.RemoteControlObjects;
using Siemens.UCSolutions.Sdk.Osc.Communication.Request;

namespace Siemens.UCSolutions.Sdk.Osc.Communication.Ipc
{
    /// <summary>  An IPC mechanism that allows to send client requests to and receive asynchronous responses (replies) from the application server asynchrously.  With this low-level API the client needs to take care of correlating and delivering responses to the respective requests.  The client requests shall be sent with one of the sendRequest API methods that allow to optionally register a reply listener at the request handle that will be called when the actual response has been received.  The sendRequest() methods notify the client about the sending success/failure by throwing an appropriate exception in case of an error.</summary>
    public sealed class InterProcessCommunicationFactory
    {
        /// <summary>
        /// A single shared instance is created lazily, on first use.
        /// </summary>
        private static InterProcessCommunicationImpl instance = null;
        private static object instanceLock = new object();

        /// <summary>
        /// Get the InterProcessCommunication instance
        /// </summary>
        /// <returns>the InterProcessCommunication singleton instance</returns>
        public static InterProcessCommunication getInstance()
        {
            // The check and the creation happen under one lock, so concurrent first calls cannot
            // create two instances.
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new InterProcessCommunicationImpl();
                }
            }
            return instance;
        }

        private InterProcessCommunicationFactory()
        {
        }
    }

    /// <summary>  An IPC mechanism that allows to send client requests to and receive asynchronous responses (replies) from the application server asynchronously.  With this low-level API the client needs to take care of correlating and delivering responses to the respective requests.  The client requests shall be sent with one of the sendRequest API methods that allow to optionally register a reply listener at the request handle that will be called when the actual response has been received.  The sendRequest() methods notify the client about the sending success/failure by throwing an appropriate exception in case of an error.</summary>
    public class InterProcessCommunicationImpl : InterProcessCommunication
    {
        /// <summary>  An IPC mechanism that allows to send client requests to and receive asynchronous responses (replies) from the application server asynchronously.  With this low-level API the client needs to take care of correlating and delivering responses to the respective requests.  The client requests shall be sent with one of the sendRequest API methods that allow to optionally register a reply listener at the request handle that will be called when the actual response has been received.  The sendRequest() methods notify the client about the sending success/failure by throwing an appropriate exception in case of an error.</summary>
        public InterProcessCommunicationImpl()
        {
        }

        /// <summary>
        /// Sends the given request to the application server and handles the RequestHandle and RequestParams.
        /// </summary>
        /// <param name="request">request to be sent to the application</param>
        /// <param name="listener">callback for reply</param>
        /// <param name="reqParams">request parameters</param>
        /// <returns>request handle to store correlated request information</returns>
        public RequestHandle sendRequest(Siemens.OptiClient.RemoteControlObjects.Request request, CallbackListener listener, RequestParams reqParams)
        {                             
            // All correlation, timeout and callback handling is delegated to the shared
            // RequestReplyManager.
            return RequestReplyManagerFactory.getInstance().sendRequest(request, listener, reqParams);
        }
    }
}
