using System;

namespace Siemens.Net.Ipc.NamedPipes
{
  /// <summary>
  /// Client end of a named pipe. When a write fails the listener, if any, is told that the
  /// connection is down.
  /// </summary>
  public sealed class ClientPipeConnection : AbstractPipeConnection
  {
    private IConnectionStateListener listener;

    public ClientPipeConnection(String name, IConnectionStateListener listener)
    {
      this.Name = name;
      this.listener = listener;
      this.maxReadBytes = Int32.MaxValue;
    }

    /// <summary>
    /// Throws an InterProcessIOException when no server instance takes the connection in time.
    /// </summary>
    public override void Connect()
    {
      this.CheckIfDisposed();
      this.Handle = NamedPipeWrapper.ConnectToPipe(this.Name);
    }

    /// <summary>
    /// Connects if a server instance takes the connection at once; returns false otherwise.
    /// </summary>
    public Boolean TryConnect()
    {
      this.CheckIfDisposed();
      PipeHandle handle;
      Boolean connected = NamedPipeWrapper.TryConnectToPipe(this.Name, out handle);
      if (connected)
        this.Handle = handle;
      return connected;
    }

    public override void Close()
    {
      this.CheckIfDisposed();
      NamedPipeWrapper.Close(this.Handle);
    }

    public override void Write(String text)
    {
      try
      {
        base.Write(text);
      }
      catch (InterProcessIOException)
      {
        if (this.listener != null)
          this.listener.onConnectionStateChanged(ConnectionState.DISCONNECTED);
        throw;
      }
    }

    ~ClientPipeConnection()
    {
      Dispose(false);
    }
  }
}
