namespace Siemens.Net.Ipc
{
    /// <summary>
    /// This interface is intended for classes which want to be informed
    /// when a new connection is created or an old one is finished.
    /// 
    /// Usually this interface is implemented by IChannelManager implementations
    /// in order to allow control which connections are established.
    /// </summary>
    interface IConnectionObserver
    {
        /// <summary>
        /// Registers a listener for connection state changes.
        /// </summary>
        void addConnectionStateListener(IConnectionStateListener listener);
        /// <summary>
        /// Unregisters a listener added with addConnectionStateListener.
        /// </summary>
        void removeConnectionStateListener(IConnectionStateListener listener);
    }
}
