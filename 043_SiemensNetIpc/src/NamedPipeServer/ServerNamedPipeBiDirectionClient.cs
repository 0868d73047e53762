/*
 * Receive pipe on the client side of a two-pipe link: its listener loop passes every non-blank
 * message to the channel manager and keeps going if the manager throws. After the loop ends it
 * reports the disconnect, then disconnects and closes the pipe, each step guarded so a failure in
 * one does not skip the next. The running flag lets the manager wait, through IsRunning, until
 * this listener has fully finished.
 */
namespace Siemens.Net.Ipc.NamedPipeServer
{
    using Siemens.Diagnostics.Logging;
    using Siemens.Net.Ipc.NamedPipes;
    using System;

    public class ServerNamedPipeBiDirectionClient : AbstractServerNamedPipe
    {
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger("UCIPC");
        private bool running = false;
        private IChannelManagerBiDirectionClient channelManager;

        /// <summary>
        /// Defaults to 1024-byte buffers in each direction and int.MaxValue as the read limit.
        /// </summary>
        public ServerNamedPipeBiDirectionClient(string name, IChannelManagerBiDirectionClient manager, IServerConnectionObserver conObserver)
          : this(name, 1024, 1024, int.MaxValue, manager, conObserver)
        {
        }

        internal ServerNamedPipeBiDirectionClient(string name, uint outBuffer, uint inBuffer, int maxReadBytes, IChannelManagerBiDirectionClient manager, IServerConnectionObserver conObserver)
          : base(name, outBuffer, inBuffer, maxReadBytes, manager, conObserver)
        {
            channelManager = manager;
        }

        /// <summary>
        /// Class destructor
        /// </summary>
        ~ServerNamedPipeBiDirectionClient()
        {
            log.Info("");
            Dispose(false);
        }

        internal override void PipeListener()
        {
            log.Info("PipeListener Thread started");
            // Set before the loop and cleared only after cleanup, so IsRunning stays true for the
            // whole listener lifetime, including disconnect and close.
            running = true;
            CheckIfDisposed();
            try
            {
                while (Listen)
                {
                    // LastAction is stamped before each blocking Read; the manager's idle sweep
                    // compares its age against 5000 ms.
                    LastAction = DateTime.Now;
                    if (NamedPipeWrapper.LogEnabled) log.Info("Await next reply or event...");
                    string rawData = PipeConnection.Read();
                    // Null or empty reads are ignored and the loop reads again.
                    if (!string.IsNullOrEmpty(rawData))
                    {
                        if (NamedPipeWrapper.LogEnabled) log.Info("Received reply or event. Content is:");
                        if (NamedPipeWrapper.LogEnabled) log.Info(rawData);

                        LastAction = DateTime.Now;
                        if (rawData.Trim() != "")
                        {
                            if (NamedPipeWrapper.LogEnabled) log.Debug("Pipe " + PipeConnection.NativeHandle.ToString() + ": Pass received data to registered request handler...");
                            try
                            {
                                // Manager exceptions are swallowed per message, and the exception
                                // itself is not written to the log.
                                channelManager.handleMessage(rawData); 
                            }
                            catch (Exception)
                            {
                                log.Error("Caught an exception caused by the invoked channel manager. Proceed with next reply or event.");
                            }
                            if (NamedPipeWrapper.LogEnabled) log.Info("Pipe " + PipeConnection.NativeHandle.ToString() + ": request handled");
                        }
                        else
                        {
                            log.Error("ServerNamedPipe.PipeListener received an invalid request.");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error("Caught an unexpected exception, details: ", e);
            }
            try
            {
                if (NamedPipeWrapper.LogEnabled) log.Info("Inform connection observer about a disconnected client.");
                connectionObserver.OnClientDisconnected(replyChannel);
            }
            catch (Exception e)
            {
                log.Error("OnClientDisconnected exception", e);
            }
            try
            {
                PipeThread = null;
                Disconnect();
                Close();
            }
            catch (Exception e)
            {
                log.Error("Close exception", e);
            }
            if (NamedPipeWrapper.LogEnabled) log.Info("PipeListener Thread method left. Thread terminates.");
            running = false;
        }

        internal bool IsRunning()
        {
            return running;
        }

        public override void Stop()
        {
            base.Stop();
        }

        /// <summary>
        /// Only overwrites the running flag and stops nothing; passing false makes IsRunning report
        /// false at once, ahead of the listener's own cleanup.
        /// </summary>
        public void Stop(bool arg)
        {
            this.running = arg;
        }
    }
}
