namespace Siemens.Net.Ipc
{
    /// <summary>
    /// Provides a simple interface forIPC Clients how to accept 
    /// requests using the IPC Client interface.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Called on the pipe listener thread for each non-blank message received.
        /// </summary>
        void handleMessage(string msg);
    }
}
