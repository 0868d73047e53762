/*
 * Pairs a native pipe handle with its connection state; the constructors take the handle as a
 * 32-bit integer.
 */
using System;

namespace Siemens.Net.Ipc.NamedPipes
{
  public sealed class PipeHandle
  {
    #region Variables

    public IntPtr	Handle;
    public InterProcessConnectionState State;

    #endregion Variables

    public PipeHandle(Int32 hnd)
    {
      Handle = new IntPtr(hnd);
      State = InterProcessConnectionState.NotSet;
    }

    public PipeHandle(Int32 hnd, InterProcessConnectionState state)
    {
      Handle = new IntPtr(hnd);
      State = state;
    }

    public PipeHandle()
    {
      // -1 is the Win32 invalid handle value, marking a handle not yet opened.
      Handle = new IntPtr(-1);
      State = InterProcessConnectionState.NotSet;
    }
  }
}
