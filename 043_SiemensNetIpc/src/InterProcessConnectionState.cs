/*
 * Lifecycle states reported by IInterProcessConnection.GetState; NotSet is the first member and so
 * the default value, the rest run from creating to closed.
 */
namespace Siemens.Net.Ipc
{
    public enum InterProcessConnectionState
    {
        NotSet,
        Error,
        Creating,
        Created,
        WaitingForClient,
        ConnectedToClient,
        ConnectingToServer,
        ConnectedToServer,
        Reading,
        ReadData,
        Writing,
        WroteData,
        Flushing,
        FlushedData,
        Disconnecting,
        Disconnected,
        Closing,
        Closed
    }
}
