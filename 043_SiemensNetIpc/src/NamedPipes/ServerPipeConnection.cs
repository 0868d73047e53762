/*
 * Owns the server end of a named pipe. The constructor creates the native pipe through
 * NamedPipeWrapper and keeps its handle. Connect, Disconnect, Close and CancelIo each check for
 * disposal and then pass that handle to the matching wrapper call.
 */
using System;

using Siemens.Diagnostics.Logging;

namespace Siemens.Net.Ipc.NamedPipes
{
  public sealed class ServerPipeConnection : AbstractPipeConnection
	{ 
		private const UInt32	DEFAULT_OUTBUFFER_SIZE	= 1024;
		private const UInt32	DEFAULT_INBUFFER_SIZE		= 1024;
		private const Int32		MAX_READ_BYTES					= Int32.MaxValue;

		public void Disconnect()
		{
			this.CheckIfDisposed();
			NamedPipeWrapper.Disconnect(this.Handle);
		}

		public override void Close()
		{
			this.CheckIfDisposed();
			NamedPipeWrapper.Close(this.Handle);
		}

		public void CancelIo()
		{
			this.CheckIfDisposed();
			NamedPipeWrapper.CancelIo(this.Handle);
		}

		public override void Connect()
		{
			this.CheckIfDisposed();
			NamedPipeWrapper.Connect(this.Handle);
		}

		/// <summary>
		/// Uses 1024-byte out and in buffers and Int32.MaxValue as the read limit.
		/// </summary>
		public ServerPipeConnection(
			String	name)
			: this(name, DEFAULT_OUTBUFFER_SIZE, DEFAULT_INBUFFER_SIZE, MAX_READ_BYTES)
		{
		}

		public ServerPipeConnection(
			String	name,
			UInt32	outBuffer, 
			UInt32	inBuffer, 
			Int32		maxReadBytes)
		{
			Name = name;
			Handle = NamedPipeWrapper.Create(name, outBuffer, inBuffer);
			this.maxReadBytes = maxReadBytes;
		}

		~ServerPipeConnection()
		{
			Dispose(false);
		}
	}
}
