using System;

namespace Siemens.Net.Ipc.NamedPipes
{
  /// <summary>
  /// One end of a named pipe. The handle stands for the open pipe; a connection starts with the
  /// invalid handle until its pipe is created or connected.
  /// </summary>
  public abstract class AbstractPipeConnection : IInterProcessConnection
  {
    #region Variables

    protected PipeHandle Handle = new PipeHandle();
    protected String Name;
    protected Boolean disposed = false;
    protected Int32 maxReadBytes;

    #endregion Variables

    /// <summary>
    /// The number of the pipe's handle; the pipe managers use it as the key of the pipe.
    /// </summary>
    public Int32 NativeHandle
    {
      get { return this.Handle.Handle.ToInt32(); }
    }

    public abstract void Connect();
    public abstract void Close();

    public String Read()
    {
      this.CheckIfDisposed();
      return NamedPipeWrapper.Read(this.Handle, this.maxReadBytes);
    }

    public Byte[] ReadBytes()
    {
      this.CheckIfDisposed();
      return NamedPipeWrapper.ReadBytes(this.Handle, this.maxReadBytes);
    }

    public virtual void Write(String text)
    {
      this.CheckIfDisposed();
      NamedPipeWrapper.Write(this.Handle, text);
    }

    public virtual void WriteBytes(Byte[] bytes)
    {
      this.CheckIfDisposed();
      NamedPipeWrapper.WriteBytes(this.Handle, bytes);
    }

    /// <summary>
    /// Also answers after Dispose (Closed), so the idle sweeps can still look at the pipe.
    /// </summary>
    public InterProcessConnectionState GetState()
    {
      return this.Handle.State;
    }

    public void CheckIfDisposed()
    {
      if (this.disposed)
        throw new ObjectDisposedException("PipeConnection");
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected void Dispose(Boolean disposing)
    {
      if (!this.disposed)
      {
        NamedPipeWrapper.Close(this.Handle);
        this.disposed = true;
      }
    }
  }
}
