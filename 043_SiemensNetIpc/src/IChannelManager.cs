namespace Siemens.Net.Ipc
{
    /// <summary>
    /// A channel manager whose server pipes pass every message they read to handleMessage.
    /// </summary>
    public interface IChannelManager : IChannelManagerBase, IMessageListener
    {
    }
}
