/*
 * Connects a named-pipe client to the softphone: incoming XML requests get XML replies, and
 * softphone events go out to connected channels. The constructor stores the call, line,
 * device-feature, sound and SIP service-provider objects and opens the pipe with this instance as
 * both request handler and connection observer. Start must then build the event bridges, and
 * OnClientConnected adds each new channel to them. HandleRequest deserializes the text into an
 * IpcMsg and queues it; handleIncomingMessage then picks a processor, has it fill the reply, and
 * writes the reply through the locked WriteMessage. A failure at any stage becomes an ErrorReply.
 */
using System;
using Exception = System.Exception;
using System.Collections.Generic;
using System.Xml.Serialization;
using Siemens.Communication;
using Siemens.Diagnostics;
using Siemens.Diagnostics.Logging;
using Siemens.Net.Ipc;
using Siemens.Net.Ipc.NamedPipeServer;
using Siemens.OptiClient.RemoteControlAdapter;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.Platform.VirtualChannel.Communication;
using SDKExceptionFactory = Siemens.OptiClient.RemoteControlAdapter.Utils.Exception.SDKExceptionFactory;

namespace Elmerio.Softphone

{
    public class RemoteControlService : IRequestHandler, IServerConnectionObserver
    {
        /// <summary>
        /// The logger is static because the static helpers, DoXMLSerialize and the createErrorReply
        /// methods, log through it too.
        /// </summary>
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");
        /// <summary>
        /// Stays null until Start runs CreateEventBridges. The connect and disconnect handlers
        /// check it for null under bridgeLock.
        /// </summary>
        private List<IODCEventToRemoteControlEventBridge> eventBridges;
        private object bridgeLock = new object();

        /// <summary>
        /// Clients must connect to a pipe with this exact name. It is passed to
        /// PipeManagerBiDirection in the constructor.
        /// </summary>
        private readonly string PIPE_NAME = "ODCSoftphoneRequestChannel";

        private Siemens.Communication.CallManager _callManager;
        private Siemens.Communication.LineManager _lineManager;
        private Siemens.Communication.DeviceFeatureManager _deviceFeatureManager;
        private Siemens.Communication.SipServiceProvider.ServiceProvider _serviceProvider;
        private Siemens.OptiClient.SoundService.SoundService _soundService;
        private PipeManagerBiDirection PipeManager;

        /// <summary>
        /// Held by WriteMessage so that replies from several thread-pool workers, and the
        /// synchronous error reply in HandleRequest, never interleave on a channel.
        /// </summary>
        private object lockParallelWrites = new object();

        public RemoteControlService(Siemens.Communication.CallManager callManager, Siemens.Communication.LineManager lineManager, Siemens.Communication.DeviceFeatureManager deviceFeatureManager,
                                    Siemens.OptiClient.SoundService.SoundService soundService, Siemens.Communication.SipServiceProvider.ServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            _callManager = callManager;
            _lineManager = lineManager;
            _deviceFeatureManager = deviceFeatureManager;
            _soundService = soundService;

            // The same instance is passed twice, once as the request handler and once as the
            // connection observer. All manager fields are assigned before this point, so requests
            // handled once the pipe is initialized see them set; the event bridges, however, exist
            // only after Start.
            PipeManager = new PipeManagerBiDirection(PIPE_NAME, this, this);
            PipeManager.Initialize();
        }

        /// <summary>
        /// Dumps the added call and its remote URI to two XML files. The call goes through the Call
        /// overload, named by call id, and the URI through the Uri overload, named by its full URI.
        /// </summary>
        private void CallManager_CallAdded(object sender, CallEventArgs e)
        {
            DoXMLSerialize("Call", e.Call.Id, e.Call);
            DoXMLSerialize("RemoteUri", e.Call.RemoteUri.FullUri, e.Call.RemoteUri);
        }



        //for debugging
        internal static void DoXMLSerialize(string sFileNamePreffix, string sFileNameId, Siemens.OptiClient.RemoteControlObjects.CallAddedEvent callAddedEvent)
        {
            // The cast to object selects the general overload. Without it, overload resolution
            // would pick this same method again and recurse without end.
            DoXMLSerialize(sFileNamePreffix, sFileNameId, (object)callAddedEvent);
        }


        //for debugging
        private void DoXMLSerialize(string sFileNamePreffix, string sFileNameId, Siemens.Communication.Uri uri)
        {
            // Converts the SDK Uri into the remote-control Uri first, so the object overload
            // serializes a type from RemoteControlObjects.
            Siemens.OptiClient.RemoteControlObjects.Uri remoteUri = UriHelper.ToRemoteUri(uri);
            DoXMLSerialize(sFileNamePreffix, sFileNameId, remoteUri);
        }


        //exception handling and poss. correct ids for file names
        internal static void DoXMLSerialize(string sFileNamePreffix, string sFileNameId, object remoteObject)
        {
            try
            {
                // Colons are not allowed in Windows file names, so they become underscores. For
                // example, prefix RemoteUri and id "a:b" produce Serialize\RemoteUri_a_b.xml.
                sFileNameId = sFileNameId.Replace(":", "_");

                // The path is relative, so it resolves against the process's current directory.
                // FileMode.Create overwrites an existing dump with the same name. A missing
                // Serialize folder makes File.Open throw, which the catch below logs.
                var stream = System.IO.File.Open(String.Format(@"Serialize\{0}_{1}.xml", sFileNamePreffix, sFileNameId), System.IO.FileMode.Create);

                // Building the serializer from the runtime type means a derived object is written
                // with all of its own members, not only those of the declared type.
                var serializer = new XmlSerializer(remoteObject.GetType());
                serializer.Serialize(stream, remoteObject);

                stream.Close();
            }
            catch (Exception ex)
            {
                // Errors are only logged, so a failed dump never disturbs the caller.
                log.Error("DoXMLSerialize exception:", ex);
            }
        }


        //for debugging
        private void DoXMLSerialize(string sFileNamePreffix, string sFileNameId, Siemens.Communication.Call call)
        {
            try
            {
                sFileNameId = sFileNameId.Replace(":", "_");

                var stream = System.IO.File.Open(String.Format(@"Serialize\{0}_{1}.xml", sFileNamePreffix, sFileNameId), System.IO.FileMode.Create);

                // Converts the SDK call with CallHelper, so the file holds the remote-control Call
                // shape that clients receive.
                Siemens.OptiClient.RemoteControlObjects.Call remoteCall = CallHelper.ToRemoteCall(call);

                var serializer = new XmlSerializer(typeof(Siemens.OptiClient.RemoteControlObjects.Call));
                serializer.Serialize(stream, remoteCall);

                stream.Close();
            }
            catch (Exception ex)
            {
                log.Error("DoXMLSerialize exception:", ex);
            }
        }

        /// <summary>
        /// Wraps an event in an IpcMsg, the same envelope used for replies, and returns the XML as
        /// a string. This method does not write anything to a channel.
        /// </summary>
        internal string CreateEventIpcMsg(Siemens.OptiClient.RemoteControlObjects.Event eventToSend)
        {
            System.IO.TextWriter writer = new System.IO.StringWriter();

            //Send Event to IPC Channel
            IpcMsg reply = new IpcMsg();
            reply.Item = eventToSend;
            XmlSerializer msgSer = new XmlSerializer(typeof(IpcMsg));
            msgSer.Serialize(writer, reply);

            return writer.ToString();
        }

        /// <summary>
        /// Writes the event twice: as Serialize\Call_{id}_CallAddedEvent.bin, and through the
        /// CallAddedEvent overload as Serialize\CallAddedEvent_{id}.xml.
        /// </summary>
        internal void DoSerialize(Siemens.OptiClient.RemoteControlObjects.CallAddedEvent callAddedEvent)
        {
            DoBinarySerialize("CallAddedEvent", callAddedEvent.callId, callAddedEvent);

            DoXMLSerialize("CallAddedEvent", callAddedEvent.callId, callAddedEvent);
        }

        internal void DoSerializeCallStateChanged(Siemens.OptiClient.RemoteControlObjects.CallAddedEvent callEvent)
        {
            // Putting the state's name into the event name gives each state of a call its own
            // file. A later state does not overwrite an earlier one, while the same state seen
            // again does.
            DoBinarySerialize("CallStateChanged_" + callEvent.call.State.ToString(), callEvent.callId, callEvent);

            DoXMLSerialize("CallStateChanged_" + callEvent.call.State.ToString(), callEvent.callId, callEvent);
        }


        /// <summary>
        /// The file name puts the id before the event name, the reverse of the XML helpers.
        /// BinaryFormatter needs every serialized type marked as serializable. Failures here go to
        /// Failure.DoException rather than the logger.
        /// </summary>
        internal void DoBinarySerialize(string sEventname, string sId, object objectToSerialize)
        {
            try
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter serializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                System.IO.Stream binaryStream = System.IO.File.Open(String.Format(@"Serialize\Call_{0}_{1}.bin", sId, sEventname), System.IO.FileMode.Create);
                serializer.Serialize(binaryStream, objectToSerialize);
                binaryStream.Close();
            }
            catch (Exception e)
            {
                Failure.DoException(e);
            }
        }


        //Helper to serialize the corresponding data for analysis
        internal void DoXMLSerialize(string sEventname, string sId, Siemens.OptiClient.RemoteControlObjects.CallEvent callEvent)
        {
            // Unlike the other dump helpers, this one has no catch, so exceptions from File.Open
            // or serialization reach the caller. It wraps the event in an IpcMsg, exactly as it
            // travels on the wire.
            System.IO.Stream xmlStream = System.IO.File.Open(String.Format(@"Serialize\Call_{0}_{1}.xml", sId, sEventname), System.IO.FileMode.Create);

            IpcMsg reply = new IpcMsg();
            reply.Item = callEvent;
            XmlSerializer msgSer = new XmlSerializer(typeof(IpcMsg));
            msgSer.Serialize(xmlStream, reply);

            xmlStream.Close();
        }

        /// <summary>
        /// Runs on the thread that delivers pipe data. It only deserializes the message and queues
        /// it, so a slow processor never holds up reading further requests.
        /// </summary>
        public void HandleRequest(IChannelWriter channel, string rawData, string clientIdentifier)
        {
            log.DebugEnterMethod();
            // Without a channel there is nowhere to send a reply, so the request is only logged
            // and dropped.
            if (channel != null)
            {
                try
                {
                    XmlSerializer msgSer = new XmlSerializer(typeof(IpcMsg));
                    System.IO.TextReader reader = new System.IO.StringReader(rawData);

                    log.Debug("Try to deserialize retrieved data to an IPCMsg...");
                    // Throws on malformed XML. The catch below then logs the failure and sends
                    // an error reply to the client.
                    IpcMsg requestMsg = (IpcMsg)msgSer.Deserialize(reader);

                    // Bundles the message with its channel and client id so the worker thread can
                    // answer the right client.
                    RequestToChannelRelation relationBetweenRequestAndChannel = new RequestToChannelRelation(requestMsg, channel, clientIdentifier);

                    // Bei ODC RemoteControl und ExEcal gleichzeitig -> blockiert den SDK Thread
                    log.Debug("Hand over IPCMsg to ThreadPool for execution...");
                    // Queued requests run in parallel with no ordering between them. Replies can
                    // come back in a different order, and the client matches them by the
                    // correlationId each reply carries.
                    System.Threading.ThreadPool.QueueUserWorkItem(handleIncomingMessage, relationBetweenRequestAndChannel);
                }
                catch (Exception e)
                {
                    // The reply carries correlationId -1 because the request could not be read. It
                    // is written synchronously on this thread.
                    IpcMsg errorResponseMsg = new IpcMsg();
                    errorResponseMsg.Item = createErrorReplyRequestFailed("Unable to deserialize or hand over the incoming request.", e);
                    WriteMessage(errorResponseMsg, channel);
                }
            }
            else
            {
                log.Error("HandleRequest called with an invalid channel reference, no processing possible.");
            }
            log.DebugLeaveMethod();
        }

        /// <summary>
        /// This overload does nothing, so requests delivered through it get no reply.
        /// </summary>
        public void HandleRequest(IChannelWriter channel, string request)
        {

        }

        /// <summary>
        /// Each bridge gets the channel so that events from its source reach this client. A client
        /// that connects before Start only triggers the fatal log: the bridges created later start
        /// without its channel.
        /// </summary>
        public void OnClientConnected(IChannelWriter channel)
        {
            lock (bridgeLock)
            {
                if (eventBridges != null)
                {
                    foreach (IODCEventToRemoteControlEventBridge eventBridge in eventBridges)
                    {
                        eventBridge.addChannelToInform(channel);
                    }
                }
                else
                {
                    log.Fatal("OnClientConnected : eventBridges = null");
                }
            }

        }

        /// <summary>
        /// A disconnect from any client shuts down the softphone service provider. This happens
        /// only while it is Active, so a repeated disconnect does no harm. The bridges share one
        /// channel list, so the dead channel is removed from it once.
        /// </summary>
        public void OnClientDisconnected(IChannelWriter channel)
        {
            log.Error("OnClientDisconnected uninitialize the softphone ...");
            lock (bridgeLock)
            {
                if (eventBridges != null && eventBridges.Count > 0 && eventBridges[0].hasChannelToInform(channel))
                {
                    eventBridges[0].removeChannelToInform(channel);
                }
            }
            if (_serviceProvider.State == Siemens.Communication.ServiceProviderState.Active)
            {
                _serviceProvider.UnInitialize();
            }
        }

        ///<summary>
        ///This method represents the Thread which is handled by the ProcessPool 
        ///(implicitly as long as the handling method exists). So this will be the upper
        ///part of the current process stack
        ///</summary>
        private void handleIncomingMessage(object info)
        {
            // Created up front so that every path, including the error branches, has a message to
            // put an item into.
            IpcMsg responseMsg = new IpcMsg();
            ErrorReply exceptionReply = null;
            try
            {
                log.DebugEnterMethod();

                // info always comes from HandleRequest. A different type would throw here, the
                // outer catch would handle it, and no reply would be sent because the channel is
                // unknown.
                RequestToChannelRelation requestRelation = (RequestToChannelRelation)info;

                // The client id is added to the log context for this work item. The finally block
                // clears it so the pooled thread does not carry it into the next item.
                log.setAdditionalContext(requestRelation.getClientId());

                IpcMsg requestMsg = requestRelation.getIpcMessage();

                if (requestMsg.Item != null)
                {
                    // The item can be something other than a Request, such as a reply or an event;
                    // the as-cast then yields null and the invalid-item branch answers.
                    Request firstMsgItem = requestMsg.Item as Request;
                    if (firstMsgItem != null)
                    {
                        log.Debug("handleIncomingMessage processes a request");
                        try
                        {
                            responseMsg = new IpcMsg();
                            responseMsg.Item = null;

                            log.Debug("Query processor for request...");
                            IRemoteControlRequestProcessor requestProcessor = RequestProcessorFactory.getProcessor(firstMsgItem, responseMsg,
                                                                                                                    requestRelation.getChannel(),
                                                                                                                    requestRelation.getClientId());
                            if (requestProcessor != null)
                            {
                                log.Debug("Found a matching processor " + requestProcessor.ToString() + " for incoming request. Start processing... ");
                                // The processor puts its reply into responseMsg.Item. If it leaves
                                // the item null, the check further down supplies a generic error.
                                requestProcessor.ProcessRequestWrapped(responseMsg, firstMsgItem, requestRelation.getChannel(), requestRelation.getClientId());
                            }
                            else //this Exceptional case/error handling is already covered or can be covered by the RequestProcessorFrac
                            {
                                string msg = "Found no matching processor for incoming request.";
                                exceptionReply = createErrorReplyServiceNotFound(firstMsgItem, msg, null);
                                responseMsg.Item = exceptionReply;
                            }
                        }
                        catch (Exception e)
                        {
                            string msg = "Unexpected exception while processing a request.";
                            // A processor exception is reported with the same ServiceNotFound
                            // factory as a missing processor, so the client sees one error kind
                            // for both. It keeps the request's correlationId.
                            exceptionReply = createErrorReplyServiceNotFound(firstMsgItem, msg, e);
                            responseMsg.Item = exceptionReply;
                        }
                    }
                    else //this Exceptional case/error handling is already covered or can be covered by the RequestProcessorFrac
                    {
                        exceptionReply = createErrorReplyRequestFailed("Invalid item inside an IpcMessage. Unable to extract the request.", null);
                        responseMsg.Item = exceptionReply;
                    }
                }
                else //this Exceptional case/error handling is already covered or can be covered by the RequestProcessorFrac
                {
                    exceptionReply = createErrorReplyRequestFailed("No item inside IPC Message.", null);
                    responseMsg.Item = exceptionReply;
                }

                try
                {
                    // A processor that produced no reply still yields an answer: a RequestFailed
                    // error with correlationId -1.
                    if (responseMsg.Item == null)
                    {
                        exceptionReply = createErrorReplyRequestFailed("An error occurs during handleIncomingMessage. No item inside reply IPC Message.", null);
                        responseMsg.Item = exceptionReply;
                    }
                    WriteMessage(responseMsg, requestRelation.getChannel());
                }
                catch (Exception e)
                {
                    string msg = "Exception while writing back response: ";
                    log.Error(msg, e);
                    // A failed write is reported but not retried, so the client gets no reply for
                    // this request.
                    Failure.DoException(e, msg);
                }

            }
            catch (Exception e)
            {
                string msg = "Unexpected Exception while processing a request in the context of a thread owned by the Process ThreadPool";
                log.Error(msg, e);
                Failure.DoException(e, msg);
            }
            finally
            {
                log.DebugLeaveMethod();
                log.clearAdditionalContext();
            }
        }

        public void handleMessage(string msg)
        {
        }

        ///<summary>
        ///Not needed at the moment
        ///</summary>
        public void onConnectionStateChanged(Siemens.Net.Ipc.ConnectionState state)
        {
        }

        ///<summary>
        ///Init this class by creating the event bridges.
        ///</summary>
        public void Start()
        {
            // Calling Start a second time replaces the list with fresh bridges, and channels
            // registered with the old bridges are not carried over.
            CreateEventBridges();
        }


        private void CreateEventBridges()
        {
            eventBridges = new List<IODCEventToRemoteControlEventBridge>();

            lock (bridgeLock)
            {
                // The call-manager bridge is added first. OnClientDisconnected relies on index 0
                // when it removes a channel from the shared list.
                eventBridges.Add(new Elmerio.Softphone.CallManager.CallManagerEventsBridge(this, _callManager));
                eventBridges.Add(new Elmerio.Softphone.LineManager.LineManagerEventsBridge(this, _lineManager));
                eventBridges.Add(new Elmerio.Softphone.DeviceFeatureManager.DeviceFeatureManagerEventsBridge(this, _deviceFeatureManager));
                eventBridges.Add(new Elmerio.Softphone.SoundService.SoundServiceEventsBridge(this, _soundService));
                eventBridges.Add(new Elmerio.Softphone.SipServiceProvider.SoftphoneEventsBridge(this, _serviceProvider));
            }
        }

        #region private helper methods

        private void WriteMessage(IpcMsg responseMsg, IChannelWriter channel)
        {
            // One lock covers serializing and writing, so each reply leaves as one whole string.
            lock (lockParallelWrites)
            {
                try
                {
                    System.IO.TextWriter writer = new System.IO.StringWriter();
                    try
                    {
                        XmlSerializer msgSer = new XmlSerializer(typeof(IpcMsg));
                        msgSer.Serialize(writer, responseMsg);
                        // Only the log entry is shortened. The channel always receives the full
                        // serialized reply; a 10000-character reply, for example, logs its first
                        // 7999 characters followed by "...".
                        if (writer.ToString().Length < 8000)// Length was limited to prevent following exception in NamedPipe Write daemon.Write: Value must be positive and less than or equal to Int16.MaxValue -- Parameter name count'
                        {
                            log.Debug("send Reply: " + writer.ToString());
                        }
                        else
                        {
                            System.Text.StringBuilder sb = new System.Text.StringBuilder();
                            sb.Append("send Reply: ");
                            sb.Append(writer.ToString(), 0, 7999);
                            sb.Append("...");
                            log.Debug("send Reply: " + sb.ToString());
                        }
                    }
                    catch (Exception e)
                    {
                        //this case covered by the ErrorReply generation before
                        //just as a fallback strategy
                        string errorMsg = handleSerializationOfReplyExcpetion(e, responseMsg);
                        // The fallback error XML is appended to the writer and sent in place of
                        // the reply.
                        writer.Write(errorMsg);
                    }
                    if (channel != null)
                    {
                        // With a null channel the reply is serialized and logged but sent nowhere.
                        channel.Write(writer.ToString());
                    }
                }
                catch (Exception e)
                {
                    // Write failures are only logged here, so handleIncomingMessage never sees
                    // them.
                    log.Error("Unexpected Exception during send reply back", e);
                }
            }
        }

        /// <summary>
        /// Builds a plain ErrorReply that keeps the original reply's correlationId when the item is
        /// a Reply, and -1 otherwise, with the exception text as errorMsg. If even that cannot be
        /// serialized, the literal string ERROR is returned.
        /// </summary>
        private string handleSerializationOfReplyExcpetion(Exception e, IpcMsg responseMsg)
        {
            string serializedErrorMsg = null;
            //Try to create generic error Answer
            ErrorReply exceptionReply = new ErrorReply();
            Siemens.OptiClient.RemoteControlObjects.Reply responseReplyMsg = responseMsg.Item as Siemens.OptiClient.RemoteControlObjects.Reply;
            if (responseReplyMsg != null)
            {
                exceptionReply.correlationId = responseReplyMsg.correlationId;
            }
            else
            {
                exceptionReply.correlationId = -1;
            }
            exceptionReply.errorMsg = e.ToString();

            IpcMsg errorMsg = new IpcMsg();
            errorMsg.Item = exceptionReply;

            System.IO.TextWriter writer = new System.IO.StringWriter();
            try
            {
                XmlSerializer msgSer = new XmlSerializer(typeof(IpcMsg));
                msgSer.Serialize(writer, errorMsg);
                serializedErrorMsg = writer.ToString();
            }
            catch (Exception e2)
            {
                log.Error("Caught an Exception while trying to convert a serialization Exception cause into a generic ErrorReply, cause: ", e2);
                serializedErrorMsg = "ERROR";
            }

            return serializedErrorMsg;
        }

        /// <summary>
        /// request must not be null because its correlationId is read. In handleIncomingMessage
        /// this is called only after the as-cast produced a non-null Request.
        /// </summary>
        private static ErrorReply createErrorReplyServiceNotFound(Request request, string errorMsg, Exception e)
        {
            ErrorReply exceptionReply = new ErrorReply();

            exceptionReply.correlationId = request.correlationId;
            if (e != null)
            {
                log.Error(errorMsg, e);
            }
            else
            {
                log.Error(errorMsg);
            }

            exceptionReply.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(errorMsg);
            return exceptionReply;
        }


        /// <summary>
        /// Like the ServiceNotFound variant, this needs a non-null request, but it wraps the
        /// message in an NotAuthorized exception.
        /// </summary>
        private static ErrorReply createErrorReplyNotAuthorized(Request request, string errorMsg)
        {
            ErrorReply exceptionReply = new ErrorReply();

            exceptionReply.correlationId = request.correlationId;
            //log always
            log.Error(errorMsg);
            exceptionReply.exceptionOccured = SDKExceptionFactory.getSDKNotAuthorizedException(errorMsg);
            return exceptionReply;
        }

        /// <summary>
        /// Used wherever no Request could be extracted. The exception is logged with the message
        /// when one is given.
        /// </summary>
        private static ErrorReply createErrorReplyRequestFailed(string errorMsg, Exception e)
        {
            ErrorReply exceptionReply = new ErrorReply();

            //negative correlationId indicates that the error occurs even before the requst could be extracted/evaluated (because of informations missing in it).
            exceptionReply.correlationId = -1;
            if (e != null)
            {
                log.Error(errorMsg, e);
            }
            else
            {
                log.Error(errorMsg);
            }
            exceptionReply.exceptionOccured = SDKExceptionFactory.getSDKRequestFailedException(errorMsg);
            return exceptionReply;
        }

        #endregion

    }

}
