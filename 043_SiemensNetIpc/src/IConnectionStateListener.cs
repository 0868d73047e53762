/*
 * Callback contract that receives the new ConnectionState each time a connection's state changes.
 */
namespace Siemens.Net.Ipc
{
    public interface IConnectionStateListener
    {
        void onConnectionStateChanged(ConnectionState state);
    }
}
