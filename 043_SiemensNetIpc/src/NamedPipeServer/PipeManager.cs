/*
 * Runs the accept loop for one-way channels, whose messages reach the IMessageListener given to
 * the constructor. Each pass drops pipes that have been idle too long. While capacity remains, it
 * blocks in Connect on a fresh ServerNamedPipe, then counts it, starts its thread, notifies the
 * connection observer and records it in the table. Stop ends the loop and releases blocked pipes
 * through repeated throwaway client connections.
 */
using System;
using System.Threading;

using Siemens.Net.Ipc.NamedPipes;

using Siemens.Diagnostics.Logging;
namespace Siemens.Net.Ipc.NamedPipeServer
{
	public sealed class PipeManager : AbstractPipeManager, IChannelManager, IMessageListener
	{
		#region Logging

		private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCIPC");

		#endregion

		private IMessageListener	messageListener;

		public PipeManager(String pipeName, IMessageListener listenerToCall, IServerConnectionObserver conObserver)
			: base(pipeName, conObserver)
		{
			this.messageListener = listenerToCall;
		}

		internal override void Start()
		{
			try
			{
				while(listen)
				{
					// The keys are copied first because RemoveServerChannel can change the table
					// during the pass, and the synchronized wrapper does not make enumeration
					// safe.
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
						ServerNamedPipe tmpPipe = (ServerNamedPipe)Pipes[key];

						// E.g. with LastAction 6 s ago, 6000 > 5000 sets más5Segundos; the pipe is
						// then stopped only if its connection is not still waiting for a client.
						bool más5Segundos = tmpPipe != null && (DateTime.Now.Subtract(tmpPipe.LastAction).TotalMilliseconds
							> PIPE_MAX_STUFFED_TIME);

						if(tmpPipe != null && más5Segundos && tmpPipe.PipeConnection.GetState() != InterProcessConnectionState.WaitingForClient)
						{
							tmpPipe.Listen = false;
							tmpPipe.Stop();
							RemoveServerChannel(tmpPipe.PipeConnection.NativeHandle);
						}
					}

					if(this.numChannels <= NumberPipes)
					{
						// The manager is passed as both the channel manager and the connection
						// observer of the new pipe.
						ServerNamedPipe neuePipe = new ServerNamedPipe(PipeName, this, this);
						try
						{
							log.Info("######################################################################");
							log.Info("Thread " + Thread.CurrentThread.Name + " is calling blocking PIPE connect method.");
							log.Info("######################################################################");
							// Blocks this manager thread until a client opens the pipe; Stop
							// relies on StopServerPipe's throwaway clients to release it.
							neuePipe.Connect();
							log.Info("######################################################################");
							log.Info("Thread " + Thread.CurrentThread.Name + " received a new client connection.");
							log.Info("######################################################################");
							neuePipe.LastAction = DateTime.Now;
							Interlocked.Increment(ref numChannels);
							log.Info("Increment number of channels: " + numChannels.ToString());
							neuePipe.Start();
							serverConnectionObserver.OnClientConnected(neuePipe);
							this.Pipes.Add(neuePipe.PipeConnection.NativeHandle, neuePipe);
						}
						catch(InterProcessIOException ex)
						{
							log.Error("Caught InterProcessIOException", ex);
							this.RemoveServerChannel(neuePipe.PipeConnection.NativeHandle);
							neuePipe.Dispose();
						}
					}
					else
					{
						// Reset first, so only a WakeUp or Stop after this point ends the wait
						// early; otherwise the loop checks again after 1000 ms.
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
			this.Mre.Set();

			try
			{
				Int32[] tmpPipes = new Int32[Pipes.Keys.Count];
				Pipes.Keys.CopyTo(tmpPipes, 0);

				foreach(Int32 key in tmpPipes)
				{
					((ServerNamedPipe)Pipes[key]).Listen = false;
				}

				// Three throwaway connects per counted channel, e.g. 4 channels give 12, each
				// ending one blocked Connect on this pipe name. Any exception in this block is
				// swallowed.
				Int32 tmp = numChannels * 3;
				for(Int32 i = 0; i < tmp; i++)
				{
					StopServerPipe();
				}

				Pipes.Clear();
				this.Mre.Close();
				this.Mre = null;
			}
			catch
			{
			}
		}

		#region IMessageListener Members

		/// <summary>
		/// Messages are dropped when no listener was given.
		/// </summary>
		public void handleMessage(String msg)
		{
			if(messageListener != null)
				messageListener.handleMessage(msg);
		}

		#endregion
	}
}
