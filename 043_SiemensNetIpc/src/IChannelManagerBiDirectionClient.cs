namespace Siemens.Net.Ipc
{
    /// <summary>
    /// The client end of a two-pipe link: it writes requests to the peer's pipe and gets the
    /// replies and events that arrive on its own pipe through handleMessage.
    /// </summary>
    public interface IChannelManagerBiDirectionClient : IChannelManagerBase, IMessageListener, IChannelWriter
    {
    }
}
