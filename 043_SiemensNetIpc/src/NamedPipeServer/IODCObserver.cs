/*
 * Single callback for being told that a client application has terminated.
 */
namespace Siemens.Net.Ipc.NamedPipeServer
{

    public interface IODCObserver
    {
        void OnOpenScapeClientTerminated();
    }
}
