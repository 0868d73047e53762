/*
 * Wraps one server end of a named pipe together with the thread that serves it. The constructor
 * creates the native pipe and prepares, but does not start, a background thread running the
 * subclass's PipeListener. The manager then blocks in Connect until a client attaches, sets
 * LastAction and calls Start. Close ends the channel by clearing Listen, asking the manager to
 * remove the handle, and disposing. Dispose releases the connection and aborts the thread, guarded
 * by the disposed flag.
 */
using System;
using System.Threading;

using Siemens.Net.Ipc.NamedPipes;
using Siemens.Net.Ipc.NamedPipeServer;

using Siemens.Diagnostics.Logging;

namespace Siemens.Net.Ipc.NamedPipeServer
{
	public abstract class AbstractServerNamedPipe : IDisposable, IChannelWriter
	{
		#region Logging

		private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCIPC");

		#endregion

		#region Variables

		protected	Thread							PipeThread;
		internal		ServerPipeConnection		PipeConnection;
		/// <summary>
		/// Time of the last activity. The manager loop stops the pipe once this is more than 5000
		/// ms old and the connection is not waiting for a client.
		/// </summary>
		internal		DateTime						LastAction;
		protected	Boolean							disposed;
		protected		IChannelManagerBase			baseChannelManager;
		internal ReplyEventChannel			replyChannel;
		protected IServerConnectionObserver		connectionObserver;
		protected string clientIdentifier;
		/// <summary>
		/// Set to false by the managers when they stop a pipe, and by Close.
		/// </summary>
		internal bool Listen = true;
		protected const UInt32 DEFAULT_OUTBUFFER_SIZE	= 1024;
		protected const UInt32 DEFAULT_INBUFFER_SIZE		= 1024;
		protected const Int32 MAX_READ_BYTES					= Int32.MaxValue;
		#endregion Variables


		internal abstract void PipeListener();

		public AbstractServerNamedPipe(String name, IChannelManagerBase manager, 
			IServerConnectionObserver conObserver)
			: this(name, DEFAULT_OUTBUFFER_SIZE, DEFAULT_INBUFFER_SIZE, MAX_READ_BYTES, manager, conObserver)
		{
				log.Debug("entered");
			log.Info("Create the ServerPipeConnection using the defaults.");
				log.Debug("leave");
		}

		internal AbstractServerNamedPipe(String name, UInt32 outBuffer, UInt32 inBuffer, Int32 maxReadBytes,
			IChannelManagerBase manager, IServerConnectionObserver conObserver)
		{
			log.Debug("entered");

			log.Info("Create the ServerPipeConnection. Pipe name: " + name);
			this.PipeConnection = new ServerPipeConnection(name, outBuffer, inBuffer, maxReadBytes);

			log.Info("Create a new Thread responsible to wait for client connections...");
			this.PipeThread = new Thread(new ThreadStart(PipeListener));
			this.PipeThread.IsBackground = true;
			// Naming the thread after the native handle links its log lines to the key the manager
			// uses in its table.
			this.PipeThread.Name = "Pipe Thread " + PipeConnection.NativeHandle.ToString();

			this.LastAction = DateTime.Now;
			baseChannelManager = manager;
			connectionObserver = conObserver;
			clientIdentifier = "Unknown Client";
			log.Debug("leave");
		}

		~AbstractServerNamedPipe()
		{
			log.Debug("entered");

			Dispose(false);

			log.Debug("leave");
		}

		public void Connect()
		{
			log.Info("Connect()");
			this.CheckIfDisposed();
			this.PipeConnection.Connect();
		}

		public void Disconnect()
		{
			log.Info("Disconnect()");
			this.CheckIfDisposed();
			this.PipeConnection.Disconnect();
		}

		protected void Close()
		{
			log.Info("Close()");
			this.CheckIfDisposed();
			this.Listen = false;
			// Listen is cleared first, and the manager entry is removed while PipeConnection is
			// still undisposed; only then are the connection and thread released.
			baseChannelManager.RemoveServerChannel(this.PipeConnection.NativeHandle);
			this.Dispose();
		}

		/// <summary>
		/// A disposed pipe makes CheckIfDisposed throw. Start and Stop log that instead of passing
		/// it on, while Connect and Disconnect let it reach the caller.
		/// </summary>
		public void Start()
		{
			log.Info("Start()");
			try
			{
				this.CheckIfDisposed();
				this.PipeThread.Start();
			}
			catch(Exception ex)
			{
				log.Error("Try to start a pipe listener thread on an already disposed pipe.", ex);
			}
		}

		public virtual void Stop()
		{
			log.Info("Stop()");
			try
			{
				this.CheckIfDisposed();
				this.PipeThread.Abort();
			}
			catch(Exception ex)
			{
				log.Error("Try to abort a pipe listener thread on an already disposed pipe.", ex);
			}
		}

		protected void CheckIfDisposed()
		{
			log.Info("CheckIfDisposed()");
			if(this.disposed)
				throw new ObjectDisposedException("ServerNamedPipe");
		}

		public void Dispose()
		{
			log.Info("Dispose()");
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Once disposed is true, later calls, including the finalizer's, do nothing. The disposing
		/// argument is not consulted, and exceptions of the thread state and abort kinds are caught
		/// without logging.
		/// </summary>
		protected void Dispose(bool disposing)
		{
			log.Info("Dispose(bool)");
			try
			{
				if(!this.disposed)
				{
					if(this.PipeConnection != null)
					{
					this.PipeConnection.Dispose();
					}

					if(this.PipeThread != null)
					{
					this.PipeThread.Abort();
					}

					this.disposed = true;
				}

			}
			catch (ThreadAbortException) { } 
			catch (ThreadStateException) { }
			catch(Exception ex)
			{
				log.Error("Exception while disposing: ", ex);
			}

		}

		#region IChannelWriter Members

		public void Write(string xmlMsg)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		#endregion
	}
}
