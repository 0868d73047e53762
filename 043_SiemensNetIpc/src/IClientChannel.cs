namespace Siemens.Net.Ipc
{
    using System;

    using System.IO;

    /// <summary>
    /// This interface is intended to be implemented by a class providing 
    /// the methods allowing the IPC layer to handle requests.
    /// </summary>
    public interface IClientChannel : IDisposable
    {
        string HandleRequest(string request);
        string HandleRequest(Stream request);
        object HandleRequest(object request);
        /// <summary>
        /// Returns a new channel instance of the same kind.
        /// </summary>
        IClientChannel Create();
    }
}
