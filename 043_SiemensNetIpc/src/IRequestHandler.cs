namespace Siemens.Net.Ipc
{
    /// <summary>
    /// Provides method signatures for classes offering functions
    /// allowing their serialized intended methods to be called over a 
    /// Named Pipe connection.
    /// </summary>
    public interface IRequestHandler
    {
        void HandleRequest(IChannelWriter channel, string request);
        /// <summary>
        /// clientIdentifier is the reply pipe name the peer sent in CreateClientConnectionRequest.
        /// </summary>
        void HandleRequest(IChannelWriter channel, string request, string clientIdentifier);
    }
}
