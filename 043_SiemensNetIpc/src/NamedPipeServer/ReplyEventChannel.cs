/*
 * Wraps a client pipe connection as the IChannelWriter through which a server pipe sends replies
 * and events back to a client.
 */
namespace Siemens.Net.Ipc.NamedPipeServer
{
    using Siemens.Diagnostics.Logging;
    using System;

    internal sealed class ReplyEventChannel : IChannelWriter
    {
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger("UCIPC");

        private NamedPipes.ClientPipeConnection clientConnection;

        /// <summary>
        /// Connects right away, so a failure to reach the named pipe throws from the constructor
        /// and no channel is returned.
        /// </summary>
        internal ReplyEventChannel(NamedPipes.ClientPipeConnection connectionToWrap)
        {
            if (log.DebugEnabled) log.Debug("");
            clientConnection = connectionToWrap;
            log.Info("Connect to the given ClientPipeConnection.");
            clientConnection.Connect();
        }

        /// <summary>
        /// Write errors never propagate to the caller: a closing pipe is logged as information,
        /// anything else as an error.
        /// </summary>
        public void Write(string xmlMsg)
        {
            if (clientConnection != null)
            {
                try
                {
                    clientConnection.Write(xmlMsg);
                }
                catch(Exception e)
                {
                    InterProcessIOException ipe = e as InterProcessIOException;
                    if (ipe != null && ipe.ErrorCode == 232)  // 232 = PIPE_IS_BEING_CLOSED
                    {
                        log.Info("The pipe is being closed. (" + ipe.ErrorCode.ToString() + ")");
                    }
                    else
                        log.Error("Caught an unexpected exception while sending out a reply or an event.", e);
                }
            }
            else
            {
                log.Error("ReplyEventChannel lost its ClientPipeConnection instance. Unable to proceed.");
            }
        }

        /// <summary>
        /// Close and Dispose run only if CheckIfDisposed does not throw; any failure is swallowed
        /// and logged.
        /// </summary>
        internal void Close()
        {
            try
            {
                clientConnection.CheckIfDisposed();
                clientConnection.Close();
                clientConnection.Dispose();
            }
            catch
            {
                log.Error("Unable to close reply connection.");
            }
        }
    }
}
