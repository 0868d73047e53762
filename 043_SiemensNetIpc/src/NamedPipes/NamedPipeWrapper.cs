using System;
using System.Collections;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;

using Siemens.Diagnostics.Logging;

namespace Siemens.Net.Ipc.NamedPipes
{
  /// <summary>
  /// Named pipe operations on System.IO.Pipes. The number in a PipeHandle stands for an open pipe
  /// stream of this process. Each message goes over the pipe as its length (4 bytes) followed by
  /// its UTF-8 bytes.
  /// </summary>
  public sealed class NamedPipeWrapper
  {
    private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCIPC");

    private const Int32 CONNECT_TIMEOUT = 2000;
    private const Int32 TRY_CONNECT_TIMEOUT = 200;

    // Win32 error numbers the callers look at.
    private const UInt32 ERROR_INVALID_HANDLE = 6;
    private const UInt32 ERROR_FILE_NOT_FOUND = 2;
    private const UInt32 ERROR_BROKEN_PIPE = 109;
    private const UInt32 ERROR_NO_DATA = 232;
    private const UInt32 ERROR_MORE_DATA = 234;

    private static Hashtable streams = Hashtable.Synchronized(new Hashtable());
    private static Int32 lastHandle;

    /// <summary>
    /// Switches on the detailed logging of the pipe threads.
    /// </summary>
    public static Boolean LogEnabled = false;

    private NamedPipeWrapper()
    {
    }

    /// <summary>
    /// Creates one server instance of the pipe; more instances of the same name may exist.
    /// </summary>
    public static PipeHandle Create(String name, UInt32 outBuffer, UInt32 inBuffer)
    {
      try
      {
        NamedPipeServerStream stream = new NamedPipeServerStream(name, PipeDirection.InOut,
          NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte, PipeOptions.None,
          (Int32)inBuffer, (Int32)outBuffer);
        return Register(stream, InterProcessConnectionState.Created);
      }
      catch (Exception ex)
      {
        throw new InterProcessIOException("Error creating named pipe " + name, ERROR_INVALID_HANDLE, ex);
      }
    }

    /// <summary>
    /// Blocks until a client connects to the server instance.
    /// </summary>
    public static void Connect(PipeHandle handle)
    {
      NamedPipeServerStream stream = GetStream(handle) as NamedPipeServerStream;
      handle.State = InterProcessConnectionState.WaitingForClient;
      try
      {
        stream.WaitForConnection();
        handle.State = InterProcessConnectionState.ConnectedToClient;
      }
      catch (Exception ex)
      {
        handle.State = InterProcessConnectionState.Error;
        throw new InterProcessIOException("Error connecting to pipe", ERROR_BROKEN_PIPE, ex);
      }
    }

    /// <summary>
    /// Connects to a server instance of the pipe; throws when none takes the connection in time.
    /// </summary>
    public static PipeHandle ConnectToPipe(String name)
    {
      NamedPipeClientStream stream = new NamedPipeClientStream(".", name, PipeDirection.InOut);
      try
      {
        stream.Connect(CONNECT_TIMEOUT);
      }
      catch (Exception ex)
      {
        stream.Dispose();
        throw new InterProcessIOException("Error connecting to pipe " + name, ERROR_FILE_NOT_FOUND, ex);
      }
      return Register(stream, InterProcessConnectionState.ConnectedToServer);
    }

    /// <summary>
    /// Like ConnectToPipe, but waits only briefly and returns false instead of throwing.
    /// </summary>
    public static Boolean TryConnectToPipe(String name, out PipeHandle handle)
    {
      handle = null;
      NamedPipeClientStream stream = new NamedPipeClientStream(".", name, PipeDirection.InOut);
      try
      {
        stream.Connect(TRY_CONNECT_TIMEOUT);
      }
      catch (Exception)
      {
        stream.Dispose();
        return false;
      }
      handle = Register(stream, InterProcessConnectionState.ConnectedToServer);
      return true;
    }

    /// <summary>
    /// Ends the connection of a server instance; the instance can then wait for the next client.
    /// </summary>
    public static void Disconnect(PipeHandle handle)
    {
      NamedPipeServerStream stream = GetStream(handle) as NamedPipeServerStream;
      handle.State = InterProcessConnectionState.Disconnecting;
      try
      {
        if (stream != null && stream.IsConnected)
          stream.Disconnect();
        handle.State = InterProcessConnectionState.Disconnected;
      }
      catch (Exception ex)
      {
        handle.State = InterProcessConnectionState.Error;
        throw new InterProcessIOException("Error disconnecting pipe", ERROR_INVALID_HANDLE, ex);
      }
    }

    /// <summary>
    /// Closes the pipe. Closing an already closed handle does nothing.
    /// </summary>
    public static void Close(PipeHandle handle)
    {
      PipeStream stream = streams[handle.Handle.ToInt32()] as PipeStream;
      if (stream == null)
        return;
      handle.State = InterProcessConnectionState.Closing;
      streams.Remove(handle.Handle.ToInt32());
      try
      {
        stream.Dispose();
      }
      catch (Exception ex)
      {
        log.Debug("Closing pipe failed", ex);
      }
      handle.State = InterProcessConnectionState.Closed;
    }

    /// <summary>
    /// The streams here do synchronous I/O only, so nothing is queued that could be cancelled;
    /// the call only checks that the handle is open.
    /// </summary>
    public static void CancelIo(PipeHandle handle)
    {
      GetStream(handle);
    }

    public static String Read(PipeHandle handle, Int32 maxBytes)
    {
      return Encoding.UTF8.GetString(ReadBytes(handle, maxBytes));
    }

    /// <summary>
    /// Blocks until a whole message has arrived. Throws with error 109 when the peer has closed
    /// its end. Until the peer starts a message the pipe is WaitingForClient, as while it waits
    /// for a peer to connect, so the idle sweeps leave it alone; a message that stops halfway
    /// leaves it Reading.
    /// </summary>
    public static Byte[] ReadBytes(PipeHandle handle, Int32 maxBytes)
    {
      PipeStream stream = GetStream(handle);
      handle.State = InterProcessConnectionState.WaitingForClient;
      Byte[] length = new Byte[4];
      ReadExactly(stream, length, handle);
      handle.State = InterProcessConnectionState.Reading;
      Int32 count = BitConverter.ToInt32(length, 0);
      if (count < 0 || count > maxBytes)
      {
        handle.State = InterProcessConnectionState.Error;
        throw new InterProcessIOException("Message of " + count + " bytes exceeds the read limit", ERROR_MORE_DATA);
      }
      Byte[] data = new Byte[count];
      ReadExactly(stream, data, handle);
      handle.State = InterProcessConnectionState.ReadData;
      return data;
    }

    public static void Write(PipeHandle handle, String text)
    {
      WriteBytes(handle, Encoding.UTF8.GetBytes(text));
    }

    /// <summary>
    /// Writes one message. Writers on the same pipe take turns, so messages never interleave.
    /// Throws with error 232 when the pipe is being closed.
    /// </summary>
    public static void WriteBytes(PipeHandle handle, Byte[] bytes)
    {
      PipeStream stream = GetStream(handle);
      lock (stream)
      {
        handle.State = InterProcessConnectionState.Writing;
        try
        {
          stream.Write(BitConverter.GetBytes(bytes.Length), 0, 4);
          stream.Write(bytes, 0, bytes.Length);
          handle.State = InterProcessConnectionState.Flushing;
          stream.Flush();
          handle.State = InterProcessConnectionState.FlushedData;
        }
        catch (Exception ex)
        {
          handle.State = InterProcessConnectionState.Error;
          throw new InterProcessIOException("Error writing to pipe", ERROR_NO_DATA, ex);
        }
      }
    }

    private static PipeHandle Register(PipeStream stream, InterProcessConnectionState state)
    {
      Int32 hnd = Interlocked.Increment(ref lastHandle);
      streams[hnd] = stream;
      return new PipeHandle(hnd, state);
    }

    private static PipeStream GetStream(PipeHandle handle)
    {
      PipeStream stream = streams[handle.Handle.ToInt32()] as PipeStream;
      if (stream == null)
        throw new InterProcessIOException("The pipe is not open", ERROR_INVALID_HANDLE);
      return stream;
    }

    private static void ReadExactly(PipeStream stream, Byte[] buffer, PipeHandle handle)
    {
      Int32 done = 0;
      while (done < buffer.Length)
      {
        Int32 read;
        try
        {
          read = stream.Read(buffer, done, buffer.Length - done);
        }
        catch (Exception ex)
        {
          handle.State = InterProcessConnectionState.Error;
          throw new InterProcessIOException("Error reading from pipe", ERROR_BROKEN_PIPE, ex);
        }
        if (read == 0)
        {
          handle.State = InterProcessConnectionState.Disconnected;
          throw new InterProcessIOException("The peer closed the pipe", ERROR_BROKEN_PIPE);
        }
        done += read;
      }
    }
  }
}
