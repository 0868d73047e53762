namespace Siemens.Net.Ipc
{
    /// <summary>
    /// A channel manager whose server pipes pass every request to HandleRequest together with the
    /// channel that carries the replies and events back to the peer.
    /// </summary>
    public interface IChannelManagerBiDirection : IChannelManagerBase, IRequestHandler
    {
    }
}
