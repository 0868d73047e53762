/*
 * Callbacks fired when a client connects to or disconnects from a server pipe, given its reply
 * writer.
 */
namespace Siemens.Net.Ipc.NamedPipeServer
{

    public interface IServerConnectionObserver
    {
        void OnClientConnected(IChannelWriter channel);
        void OnClientDisconnected(IChannelWriter channel);
    }
}
