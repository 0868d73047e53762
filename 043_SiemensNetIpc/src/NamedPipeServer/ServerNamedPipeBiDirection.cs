/*
 * Server end of a two-pipe link. The first non-blank message from a client has to be an XML
 * MetaDataMsg carrying a CreateClientConnectionRequest; the pipe named there is connected to as a
 * ReplyEventChannel, and that name becomes clientIdentifier. Later messages go to the channel
 * manager together with the reply channel and identifier, except a ReleaseClientConnectionRequest,
 * which is answered with a fixed text instead. When the loop ends, the observer is told of the
 * disconnect, the reply channel and the pipe are closed, and the flag read through isRunning falls
 * back to false.
 */
namespace Siemens.Net.Ipc.NamedPipeServer
{
    using Siemens.Diagnostics.Logging;
    using Siemens.Net.Ipc.MetaDataObjects;
    using Siemens.Net.Ipc.NamedPipes;
    using System;
    using System.IO;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;

    public sealed class ServerNamedPipeBiDirection : AbstractServerNamedPipe
    {
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger("UCIPC");
        private IChannelManagerBiDirection channelManager;

        /// <summary>
        /// True from entry into PipeListener until its cleanup has finished; read through
        /// isRunning.
        /// </summary>
        private bool running = false;

        /// <summary>
        /// Defaults to 1024-byte buffers in each direction and int.MaxValue as the read limit.
        /// </summary>
        public ServerNamedPipeBiDirection(string name, IChannelManagerBiDirection manager, IServerConnectionObserver conObserver)
          : this(name, 1024, 1024, int.MaxValue, manager, conObserver)
        {
        }

        internal ServerNamedPipeBiDirection(string name, uint outBuffer, uint inBuffer, int maxReadBytes, IChannelManagerBiDirection manager, IServerConnectionObserver conObserver)
          : base(name, outBuffer, inBuffer, maxReadBytes, manager, conObserver)
        {
            channelManager = manager;
        }

        /// <summary>
        /// Class destructor
        /// </summary>
        ~ServerNamedPipeBiDirection()
        {
            Dispose(false);
        }

        /// <summary>
        /// replyChannel decides how each message is treated: while it is null, the message is taken
        /// as the connect-back request; once it is set, messages are requests for the manager.
        /// </summary>
        internal override void PipeListener()
        {
            if (NamedPipeWrapper.LogEnabled) log.Info("PipeListener Thread is running...");
            CheckIfDisposed();
            running = true;
            try
            {
                while (Listen)
                {
                    LastAction = DateTime.Now;
                    if (NamedPipeWrapper.LogEnabled) log.Info("Await next request...");
                    string rawData = PipeConnection.Read();
                    
                    // Null or empty reads are skipped without stamping LastAction again, and the
                    // loop reads again.
                    if (!string.IsNullOrEmpty(rawData))
                    {
                        if (NamedPipeWrapper.LogEnabled) log.Info("Received reply or event.");
                        if (log.DebugEnabled && NamedPipeWrapper.LogEnabled) log.Debug(rawData);

                        LastAction = DateTime.Now;
                        if (rawData.Trim() != "")
                        {
                            if ((replyChannel != null))
                            {
                                if (NamedPipeWrapper.LogEnabled) log.Info("Pipe " + PipeConnection.NativeHandle.ToString() + ": Pass received data to registered request handler...");
                                // The check is a plain substring match on the raw text, so any
                                // message containing that name is treated as a release request.
                                if (!rawData.Contains("ReleaseClientConnectionRequest")) // this message releases the connection manager from waiting on the pipe
                                {
                                    //Reply
                                    try
                                    {
                                        // Manager exceptions are contained per message, so one
                                        // failing request does not end the connection.
                                        channelManager.HandleRequest(replyChannel, rawData, clientIdentifier);
                                    }
                                    catch (Exception e)
                                    {
                                        log.Error("Caught an exception caused by the invoked channel manager, proceed with next reply or event. Cause: " + e);
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        replyChannel.Write("This will kill you!"); // use this message to end the listening thread
                                    }
                                    catch(Exception e)
                                    {
                                        log.Error("Caught an exception while sending termination message to client, details: ", e);
                                    }
                                }
                                if (NamedPipeWrapper.LogEnabled) log.Info("Pipe " + PipeConnection.NativeHandle.ToString() + ": request handled");
                            }
                            else
                            {
                                //First connection
                                try
                                {
                                    //Request CreateClientConnectionRequest
                                    if (NamedPipeWrapper.LogEnabled) log.Info("Received initial request. Try to establish reply connection...");

                                    replyChannel = createReplyEventingConnection(rawData);
                                        // Only a successful connect-back is reported; if the
                                        // message held no CreateClientConnectionRequest,
                                        // replyChannel stays null and the next message is again
                                        // taken as the initial request.
                                        if (replyChannel != null)

                                        connectionObserver.OnClientConnected(replyChannel);
                                    
                                }
                                catch (Exception e)
                                {
                                    log.Error("Caught an exception while creating reply connection, details: ", e);
                                    // A failed connect-back or an unparsable first message ends
                                    // the loop after this pass.
                                    Listen = false;
                                }
                            }
                        }
                        else
                        {
                            log.Error("ServerNamedPipe.PipeListener received an invalid request.");
                            replyChannel.Write("Error: bad request");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                InterProcessIOException ipe = e as InterProcessIOException;
                if (ipe != null && ipe.ErrorCode == 109)  // 109 = Client side of the pipe was ended
                {
                    log.Info("Client side of the pipe was ended (" + ipe.ErrorCode.ToString() + ")");
                }
                else
                    log.Error("Caught an unexpected exception, details: ", e);
            }
            finally
            {
                try
                {
                    // The disconnect is reported only if a reply channel was established, matching
                    // the earlier connect report.
                    if (replyChannel != null)
                    {
                        connectionObserver.OnClientDisconnected(replyChannel);
                        replyChannel.Close();

                    }

                    // Cleanup errors are caught and logged, so running is still cleared below.
                    PipeThread = null;
                    Close();
                }
                catch (Exception e)
                {
                    log.Error("Caught an unexpected exception in finalize block, details: ", e);
                }
            }
            if (NamedPipeWrapper.LogEnabled) log.Info("PipeListener Thread method left. Thread terminates.");
            running = false;
        }

        /// <summary>
        /// Parses the first message with DTDs prohibited and no XML resolver. Example: an Item with
        /// pipeName "reply1" yields a ReplyEventChannel connected to "reply1" and sets
        /// clientIdentifier to "reply1"; any other Item or root type yields null, and malformed XML
        /// throws to the caller.
        /// </summary>
        private ReplyEventChannel createReplyEventingConnection(string rawData)
        {
            ReplyEventChannel retVal = null;
            XmlSerializer mySerializer = new XmlSerializer(typeof(MetaDataMsg));
            TextReader reader = new StringReader(rawData);
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.DtdProcessing = DtdProcessing.Prohibit;
            readerSettings.XmlResolver = null;
            MetaDataMsg mdMsg = null;

            log.Info("Try to deserialize retrieved data to an IPCMsg...");
            mdMsg = mySerializer.Deserialize(XmlReader.Create(reader, readerSettings)) as MetaDataMsg;
            if (mdMsg != null)
            {
                Siemens.Net.Ipc.MetaDataObjects.CreateClientConnectionRequest createClientConnectionRequest = 
                    mdMsg.Item as Siemens.Net.Ipc.MetaDataObjects.CreateClientConnectionRequest;
                if (createClientConnectionRequest != null)
                {
                    //Connect back
                    retVal = new ReplyEventChannel(new NamedPipes.ClientPipeConnection(createClientConnectionRequest.pipeName, null));
                    clientIdentifier = createClientConnectionRequest.pipeName;
                }
                else
                {
                    log.Error("Received invalid data(no CreateClientConnectionRequest).");
                }
            }
            else
            {
                log.Error("Received invalid data(no IPCMsg). Expected a meta data request containing the name of the pipe to establish the client side pipe conmnection.");
            }
            return retVal;
        }

        internal bool isRunning()
        {
            return running;
        }
    }
}
