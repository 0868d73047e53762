/*
 * Runs the accept loop for request-reply channels, passing requests to the IRequestHandler given
 * to the constructor. Stale pipes are stopped and removed. While capacity remains, a new
 * ServerNamedPipeBiDirection blocks in Connect, is counted and started, and is added to the table
 * keyed by its native handle. This loop makes no observer call itself. Stop clears the listen
 * flag, marks every pipe, sends throwaway client connections and closes the wait event, logging
 * failures instead of swallowing them.
 */
using System;
using System.Threading;

using Siemens.Net.Ipc.NamedPipes;

using Siemens.Diagnostics.Logging;

namespace Siemens.Net.Ipc.NamedPipeServer
{
	public sealed class PipeManagerBiDirection : AbstractPipeManager, IChannelManagerBiDirection, IRequestHandler
	{
		#region Logging

		private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCIPC");

		#endregion

		private IRequestHandler	requestHandler;

		public PipeManagerBiDirection(String pipeName, IRequestHandler handlerToCall, IServerConnectionObserver conObserver)
			: base(pipeName, conObserver)
		{
			this.requestHandler = handlerToCall;
		}

		internal override void Start()
		{
			try
			{
				while(listen)
				{
					// Snapshot of the keys, since RemoveServerChannel can remove entries while the
					// pass runs.
					Int32[] tmpPipes = new Int32[Pipes.Keys.Count];
					Pipes.Keys.CopyTo(tmpPipes, 0);
										
					// cleanup pipes that have been unserved for too long
					if (this.Pipes.Keys.Count > 2)
					{
						log.Info("Try to cleanup outdated instances... " + 
							"Current count: " + this.Pipes.Keys.Count.ToString());
					}

					foreach(Int32 key in tmpPipes)
					{
						ServerNamedPipeBiDirection tmpPipe = (ServerNamedPipeBiDirection)Pipes[key];

						// Over 5000 ms since LastAction, e.g. 5001 ms, marks the pipe stale; a
						// pipe still waiting for a client is kept.
						bool moreThan5Seconds = tmpPipe != null && (DateTime.Now.Subtract(tmpPipe.LastAction).TotalMilliseconds
							> PIPE_MAX_STUFFED_TIME);

						if(tmpPipe != null && moreThan5Seconds && tmpPipe.PipeConnection.GetState() != InterProcessConnectionState.WaitingForClient)
						{
							tmpPipe.Listen = false;
							tmpPipe.Stop();
							RemoveServerChannel(tmpPipe.PipeConnection.NativeHandle);
						}
					}

					// The test passes at up to 25 channels, so up to 26 can be connected before
					// the loop falls through to the wait.
					if(this.numChannels <= NumberPipes)
					{
						log.Info("Yes, there is enough capacity for an additional client connection.");
						// The manager is passed as both the channel manager and the connection
						// observer of the new pipe.
						ServerNamedPipeBiDirection newPipe = new ServerNamedPipeBiDirection(PipeName, this, this);
						try
						{
							log.Info("######################################################################");
							log.Info("Thread " + Thread.CurrentThread.Name + " is calling blocking PIPE connect method.");
							log.Info("######################################################################");
							newPipe.Connect();
							log.Info("######################################################################");
							log.Info("Thread " + Thread.CurrentThread.Name + " opened a new client connection.");
							log.Info("######################################################################");
							newPipe.LastAction = DateTime.Now;
							Interlocked.Increment(ref numChannels);
							log.Info("Increment number of channels: " + numChannels.ToString());
							log.Info("Invoke client connection listener.");
							newPipe.Start();
							this.Pipes.Add(newPipe.PipeConnection.NativeHandle, newPipe);
						}
						catch(InterProcessIOException ex)
						{
							log.Error("Caught InterProcessIOException", ex);
							this.RemoveServerChannel(newPipe.PipeConnection.NativeHandle);
							
							newPipe.Dispose();
						}
						
					}
					else
					{
						log.Warn("No, there is not enough capacity for an additional client connection.");
						// Reset first, so only a later WakeUp or Stop cuts short the wait of up to
						// 1000 ms.
						this.Mre.Reset();
						this.Mre.WaitOne(1000, false);
					}
				}
			}
			catch(Exception ex)
			{
				log.Fatal("Caught an unexpected exception. Unable to await new client connections.", ex);
			}
		}

		public override void Stop()
		{
			listen = false;
			
			try
			{

				// Mre is null if Initialize never ran or Stop already ran, hence the checks here
				// and before Close.
				if (this.Mre != null)
					this.Mre.Set();

				Int32[] tmpPipes = new Int32[Pipes.Keys.Count];
				Pipes.Keys.CopyTo(tmpPipes, 0);

				foreach(Int32 key in tmpPipes)
				{
					// An entry that is not a ServerNamedPipeBiDirection is logged and skipped, so
					// the remaining pipes are still marked.
					ServerNamedPipeBiDirection tmpNamedPipe = Pipes[key] as ServerNamedPipeBiDirection;
					if (tmpNamedPipe != null)
					tmpNamedPipe.Listen = false;
					else
					{
						log.Error("Unable to stop server named pipe");
					}
				}

				// E.g. 2 channels give 6 throwaway client connects, each freeing one server thread
				// blocked in Connect on this name.
				Int32 tmp = numChannels * 3;
				for(Int32 i = 0; i < tmp; i++)
				{
					StopServerPipe();
				}

				Pipes.Clear();

				if (this.Mre != null)
					this.Mre.Close();
				
				this.Mre = null;
			}
			catch(Exception ex)
			{
				log.Error("Caught an unexpec ted exception while trying to stop IPC communication.", ex);
			}
		}

		#region IRequestHandler Members

		/// <summary>
		/// Both overloads forward unchanged to the handler; the third argument of the second one
		/// carries the client identifier.
		/// </summary>
		public void HandleRequest(IChannelWriter channel, String request)
		{
			this.requestHandler.HandleRequest(channel, request);
		}

		public void HandleRequest(IChannelWriter channel, String request, String clientIdentifier)
		{
			this.requestHandler.HandleRequest(channel, request, clientIdentifier);
		}
		#endregion

	}
}
