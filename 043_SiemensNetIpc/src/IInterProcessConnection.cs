/*
 * Disposable connection contract: native handle, connect and close, string or byte reads and
 * writes, and a state query.
 */
namespace Siemens.Net.Ipc
{
    using System;

    public interface IInterProcessConnection : IDisposable
    {
        int NativeHandle { get; }
        void Connect();
        void Close();
        string Read();
        byte[] ReadBytes();
        void Write(string text);
        void WriteBytes(byte[] bytes);
        InterProcessConnectionState GetState();
    }
}
