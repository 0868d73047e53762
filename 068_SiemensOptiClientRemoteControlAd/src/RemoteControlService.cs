/*
 * Serves a named pipe for remote-control clients. Start registers the request processors, either
 * from the configuration or the defaults, adds the event bridge and only then opens the pipe. Each
 * raw message is deserialized into an IpcMsg on the calling thread. A message that can't be read
 * is answered at once with an ErrorReply, and the rest are handled on the thread pool, where a
 * processor found for the request fills the reply. Every reply is serialized and written under one
 * shared lock. Connecting and disconnecting channels are added to or removed from every event
 * bridge under a lock on the bridge list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using Siemens.Diagnostics;
using Siemens.Diagnostics.Logging;
using Siemens.Net.Ipc;
using Siemens.Net.Ipc.NamedPipeServer;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.RemoteControlAdapter.EventBridge;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.RemoteControlService;
using Exception = System.Exception;

namespace Siemens.OptiClient.RemoteControlAdapter
{
    /// <summary>
    /// The client's remote-control service: serves the named pipe other applications connect to,
    /// reads each IpcMsg request and answers it through the processor registered for its type, or
    /// with an ErrorReply.
    /// </summary>
    public class RemoteControlService : AbstractRemoteControlService
    {
        /// <summary>
        /// The logger is static because the static ErrorReply factories below log through it as
        /// well.
        /// </summary>
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        /// <summary>
        /// The pipe the client serves.
        /// </summary>
        public const string PIPE_NAME = "ODCRequestChannel";

        private readonly string pipeName;
        /// <summary>
        /// This is null before Start and after Stop, which is why Stop checks it.
        /// </summary>
        private PipeManagerBiDirection pipeManager;

        /// <summary>
        /// The bridges that send the client's events to every connected caller.
        /// </summary>
        private List<IODCEventToRemoteControlEventBridge> eventBridges = new List<IODCEventToRemoteControlEventBridge>();

        /// <summary>
        /// One lock for all replies, so two serialized messages never interleave on a channel.
        /// </summary>
        private object lockParallelWrites = new object();

        public RemoteControlService(Plugin plugin) : this(plugin, PIPE_NAME)
        {
        }

        public RemoteControlService(Plugin plugin, string pipeName) : base(plugin)
        {
            this.pipeName = pipeName;
        }

        /// <summary>
        /// Registers the processors (from the adapter configuration if there is one, else the
        /// default ones), creates the event bridges and opens the pipe.
        /// </summary>
        public override void Start()
        {
            // When the configuration registers no processors and the call returns false, the six
            // default processor families are registered instead.
            if (!RequestProcessorFactory.createRequestProcessorsFromConfiguration())
            {
                log.Info("Registering default RequestProcessors.");
                ExtendedViewRequestProcessor.registerDerivedProcessors();
                ConferenceServletRequestProcessor.registerDerivedProcessors();
                UserRequestProcessor.registerDerivedProcessors();
                ConfigurationRequestProcessor.registerDerivedProcessors();
                CallControlRequestProcessor.registerDerivedProcessors();
                ContactListRequestProcessor.registerDerivedProcessors();
            }
            // The list is locked because OnClientConnected and OnClientDisconnected walk it from
            // pipe threads. The bridge is added before the pipe opens, so the first client to
            // connect is already given to it.
            lock (eventBridges)
            {
                eventBridges.Add(new ODCPluginIntegrationEventsToRemoteControlEvents());
            }
            // The pipe is opened last, so the first request or connection already finds the
            // processors and the bridge in place.
            pipeManager = new PipeManagerBiDirection(pipeName, this, this);
            pipeManager.Initialize();
            log.Info("Serving remote control requests on pipe " + pipeName);
        }

        public override void Stop()
        {
            if (pipeManager != null)
            {
                // Setting the field to null afterwards makes a second Stop, for example from
                // OnOpenScapeClientTerminated, do nothing.
                pipeManager.Stop();
                pipeManager = null;
            }
        }

        public override void HandleRequest(IChannelWriter channel, string rawData)
        {
            // With no client id, the log context for this request is null.
            HandleRequest(channel, rawData, null);
        }

        /// <summary>
        /// Deserializes on the pipe thread and processes on the thread pool, so a slow request does
        /// not block the reader.
        /// </summary>
        public override void HandleRequest(IChannelWriter channel, string rawData, string clientID)
        {
            // Without a channel, no reply can be sent, so the request is only logged.
            if (channel == null)
            {
                log.Error("HandleRequest called with an invalid channel reference, no processing possible.");
                return;
            }
            IpcMsg requestMsg;
            try
            {
                requestMsg = (IpcMsg)new XmlSerializer(typeof(IpcMsg)).Deserialize(new StringReader(rawData));
            }
            catch (Exception e)
            {
                IpcMsg errorMsg = new IpcMsg();
                // The message could not be read, so no correlationId is known and the reply
                // carries -1. It is written synchronously, before any pool work.
                errorMsg.Item = createErrorReplyRequestFailed("Unable to read the IPC message.", e);
                WriteMessage(errorMsg, channel);
                return;
            }
            // Processing runs on the pool so the pipe reader can take the next message. Replies
            // can therefore come back in a different order than the requests, and callers match
            // them by correlationId.
            ThreadPool.QueueUserWorkItem(delegate { handleIncomingMessage(requestMsg, channel, clientID); });
        }

        /// <summary>
        /// From now on the caller also gets the events of every bridge.
        /// </summary>
        public override void OnClientConnected(IChannelWriter channel)
        {
            log.Info("A remote control client connected.");
            lock (eventBridges)
            {
                foreach (IODCEventToRemoteControlEventBridge eventBridge in eventBridges)
                {
                    // From now on, each bridge also writes its events to this channel.
                    eventBridge.addChannelToInform(channel);
                }
            }
        }

        public override void OnClientDisconnected(IChannelWriter channel)
        {
            log.Info("A remote control client disconnected.");
            lock (eventBridges)
            {
                foreach (IODCEventToRemoteControlEventBridge eventBridge in eventBridges)
                {
                    eventBridge.removeChannelToInform(channel);
                }
            }
        }

        public override void OnOpenScapeClientTerminated()
        {
            Stop();
        }

        /// <summary>
        /// Always writes one reply: the processor's, or an ErrorReply carrying the request's
        /// correlationId (-1 when there is no request).
        /// </summary>
        private void handleIncomingMessage(IpcMsg requestMsg, IChannelWriter channel, string clientID)
        {
            IpcMsg responseMsg = new IpcMsg();
            try
            {
                // The client id is attached to this thread's log entries and removed in the
                // finally block, because pool threads are reused for other requests.
                log.setAdditionalContext(clientID);
                Request request = requestMsg.Item as Request;
                if (request == null)
                {
                    // An empty message and an item that isn't a Request are both answered with
                    // correlationId -1.
                    responseMsg.Item = createErrorReplyRequestFailed(requestMsg.Item == null ? "No item inside IPC Message." : "Invalid item inside an IpcMessage. Unable to extract the request.", null);
                }
                else
                {
                    try
                    {
                        // When no processor matches, any item already set on responseMsg is
                        // replaced by a service-not-found reply that carries the request's
                        // correlationId.
                        IRemoteControlRequestProcessor processor = RequestProcessorFactory.getProcessor(request, responseMsg, channel, clientID);
                        if (processor != null)
                        {
                            processor.ProcessRequestWrapped(responseMsg, request, channel, clientID);
                        }
                        else
                        {
                            responseMsg.Item = createErrorReplyServiceNotFound(request, "Found no matching processor for incoming request.", null);
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception from lookup or processing is answered as service-not-found,
                        // keeping the request's correlationId so the caller can match it.
                        responseMsg.Item = createErrorReplyServiceNotFound(request, "Unexpected exception while processing a request.", e);
                    }
                    if (responseMsg.Item == null)
                    {
                        // A processor that finished without setting a reply item still produces an
                        // answer, here with correlationId -1.
                        responseMsg.Item = createErrorReplyRequestFailed("No item inside reply IPC Message.", null);
                    }
                }
                WriteMessage(responseMsg, channel);
            }
            catch (Exception e)
            {
                // This catches what escapes reply building, because an exception left unhandled on
                // a thread-pool thread would end the process. It is logged and handed to
                // Failure.DoException.
                string msg = "Unexpected Exception while processing a request in the context of a thread owned by the Process ThreadPool";
                log.Error(msg, e);
                Failure.DoException(e, msg);
            }
            finally
            {
                log.clearAdditionalContext();
            }
        }

        private void WriteMessage(IpcMsg responseMsg, IChannelWriter channel)
        {
            // One lock covers all channels, so replies from parallel pool threads and from
            // HandleRequest never interleave on the pipe.
            lock (lockParallelWrites)
            {
                try
                {
                    // The whole message is serialized first and then sent with a single Write.
                    StringWriter writer = new StringWriter();
                    new XmlSerializer(typeof(IpcMsg)).Serialize(writer, responseMsg);
                    channel.Write(writer.ToString());
                }
                catch (Exception e)
                {
                    // Send errors are logged and not rethrown, so the calling pool or pipe thread
                    // carries on.
                    log.Error("Unexpected Exception during send reply back", e);
                }
            }
        }

        /// <summary>
        /// This requires a non-null request, because it reads its correlationId. It is called only
        /// after a Request was extracted.
        /// </summary>
        private static ErrorReply createErrorReplyServiceNotFound(Request request, string errorMsg, Exception e)
        {
            log.Error(errorMsg, e);
            ErrorReply reply = new ErrorReply();
            // Copying the correlationId lets the caller tie this error to the request it sent.
            reply.correlationId = request.correlationId;
            reply.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(errorMsg);
            return reply;
        }

        /// <summary>
        /// The correlationId is -1: the error occurred before a request could be extracted.
        /// </summary>
        private static ErrorReply createErrorReplyRequestFailed(string errorMsg, Exception e)
        {
            log.Error(errorMsg, e);
            ErrorReply reply = new ErrorReply();
            reply.correlationId = -1;
            reply.exceptionOccured = SDKExceptionFactory.getSDKRequestFailedException(errorMsg);
            return reply;
        }
    }
}
