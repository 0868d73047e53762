/*
 * Server pipe for one-way requests: its listener loop reads each message and hands non-blank ones
 * to the channel manager, answering whitespace-only input with an error text through the reply
 * channel. When the loop ends, because Listen turned false or any exception occurred, the
 * connection observer is told of the disconnect and the pipe is closed.
 */
namespace Siemens.Net.Ipc.NamedPipeServer
{
    using Siemens.Diagnostics.Logging;
    using Siemens.Net.Ipc.NamedPipes;
    using System;

    public sealed class ServerNamedPipe : AbstractServerNamedPipe
    {
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger("UCIPC");
        private IChannelManager channelManager;

        /// <summary>
        /// Uses 1024-byte output and input buffers and int.MaxValue as the read limit.
        /// </summary>
        public ServerNamedPipe(string name, IChannelManager manager, IServerConnectionObserver conObserver)
          : this(name, 1024, 1024, int.MaxValue, manager, conObserver)
        {
        }

        internal ServerNamedPipe(string name, uint outBuffer, uint inBuffer, int maxReadBytes, IChannelManager manager, IServerConnectionObserver conObserver)
          : base(name, outBuffer, inBuffer, maxReadBytes, manager, conObserver)
        {
            channelManager = manager;
        }

        /// <summary>
        /// Class destructor
        /// </summary>
        ~ServerNamedPipe()
        {
            log.Info("");
            Dispose(false);
        }

        /// <summary>
        /// Runs on the pipe's listener thread; requests are handled one at a time, since
        /// handleMessage runs to completion before the next Read.
        /// </summary>
        internal override void PipeListener()
        {
            if (NamedPipeWrapper.LogEnabled) log.Info("PipeListener Thread is running...");
            CheckIfDisposed();
            try
            {
                while (Listen)
                {
                if (NamedPipeWrapper.LogEnabled) log.Info("Entered while loop");
                // LastAction is stamped before the blocking Read and again after it returns, so
                // its age shows how long the pipe has been waiting or idle.
                LastAction = DateTime.Now;
                    string rawRequest = PipeConnection.Read();
                    LastAction = DateTime.Now;
                    if (rawRequest.Trim() != "")
                    {
                        if (NamedPipeWrapper.LogEnabled) log.Info("Pipe " + PipeConnection.NativeHandle.ToString() + ": Pass received data to registered request handler...");
                        channelManager.handleMessage(rawRequest);
                        if (NamedPipeWrapper.LogEnabled) log.Info("Pipe " + PipeConnection.NativeHandle.ToString() + ": request handled"); 
                    }
                    else
                    {
                        log.Error("ServerNamedPipe.PipeListener received an invalid request.");
                        replyChannel.Write("Error: bad request");
                    }
                }
            }
            catch (Exception ce)
            {
                log.Error("Caught an unexpected exception, details: ", ce);
            }
            finally
            {
                connectionObserver.OnClientDisconnected(replyChannel);
                Close();
                log.Info("PipeListener Thread method left. Thread terminates.");
            }
        }
    }
}
