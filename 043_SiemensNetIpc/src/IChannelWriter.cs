namespace Siemens.Net.Ipc
{
    /// <summary>
    /// Managers implementing this interface will be given an object
    /// implementing this interface whenever a connection was established.
    /// This allows sending events and replies to the client.
    /// </summary>
    public interface IChannelWriter
    {
        /// <summary>
        /// Sends one message to the connected peer.
        /// </summary>
        void Write(string xmlMsg);
    }
}
