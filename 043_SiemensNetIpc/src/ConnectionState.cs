/*
 * Two-valued connection state; CLOSED and OPENED are aliases equal to DISCONNECTED and CONNECTED.
 */
namespace Siemens.Net.Ipc
{
    public enum ConnectionState
    {
        DISCONNECTED,
        CONNECTED,
        CLOSED = DISCONNECTED,
        OPENED = CONNECTED
    }
}
