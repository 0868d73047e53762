/*
 * Handles remote requests that invoke a command on a call. CallManagerRequestProcessor gives its
 * subclasses the current call manager and a shared logger, and it registers them with
 * RequestProcessorFactory. InvokeCallCommandRequestProcessor is the processor registered, keyed by
 * the InvokeCallCommandRequest type. For a valid request, ProcessRequest looks up the call and the
 * command by id, copies matching parameter values into the command and invokes it. It then places
 * a reply carrying the request's correlation id into the response message, with an exception
 * object set when a step failed.
 */
using Siemens.Communication;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.RemoteControlAdapter;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.RemoteControlObjects;
using System;
using Call = Siemens.Communication.Call;
using CallCommand = Siemens.Communication.CallCommand;

namespace Elmerio.Softphone.CallManager
{
    [CLSCompliant(false)]
    public abstract class CallManagerRequestProcessor : AbstractRequestProcessor
    {
        /// <summary>
        /// Read through Softphone.Instance on every access, so it reflects the current call manager
        /// rather than one captured at construction. ExecuteRequest checks it for null before using
        /// it.
        /// </summary>
        internal Siemens.Communication.CallManager CallManager => Softphone.Instance.CallManager;

        // Request-Processors are instanciated during runtime. They need their own Logger!
        protected static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        private Siemens.Communication.CallManager _callManager;

        protected override string getServiceIdentifier()
        {
            return "CallManagerRequestProcessor";
        }

        /// <summary>
        /// Registers each concrete processor. A failed registration is caught so it does not escape
        /// to the caller, and it is logged as an error only when the logger has info level enabled.
        /// </summary>
        internal static void registerDerivedProcessors()
        {
            try
            {
                InvokeCallCommandRequestProcessor.register();
            }
            catch (System.Exception e)
            {
                if (log.InfoEnabled)
                {
                    log.Error("Caught an exception while registering all specific CallControl processors, details: ", e);
                }
            }
        }
    }

    [CLSCompliant(false)]
    public class InvokeCallCommandRequestProcessor : CallManagerRequestProcessor
    {
        private InvokeCallCommandRequest commandRequest;

        /// <summary>
        /// Registers a new instance of this processor with the factory under the
        /// InvokeCallCommandRequest type.
        /// </summary>
        internal static void register()
        {
            RequestProcessorFactory.registerProcessor(typeof(InvokeCallCommandRequest), new InvokeCallCommandRequestProcessor());
        }

        public override void ProcessRequest(Request requestToProcess)
        {
            ProcessRequest();
        }

        /// <summary>
        /// The pending request must be an InvokeCallCommandRequest; any other type, or null, throws
        /// and no reply is set. A false result from ExecuteRequest becomes a service-not-found
        /// exception carrying its message, and an exception escaping it becomes a delegate
        /// exception. The finally block attaches the reply in both cases.
        /// </summary>
        public override void ProcessRequest()
        {
            InvokeCallCommandRequest command = requestToProcess as InvokeCallCommandRequest;
            if (command != null)
            {
                string errorMsg = "";
                InvokeCallCommandReply reply = new InvokeCallCommandReply();
                reply.correlationId = command.correlationId;
                try
                {
                    if (!ExecuteRequest(command, ref errorMsg))
                    {
                        reply.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(errorMsg);
                    }
                }
                catch (System.Exception e)
                {
                    errorMsg = "unexpected exception during handle InvokeCallCommandRequest";
                    CallManagerRequestProcessor.log.Error(errorMsg, e);
                    reply.exceptionOccured = SDKExceptionFactory.getDelegateException("CallManager.CallManagerDelegateException",
                        errorMsg);
                }
                finally
                {
                    responseMessage.Item = reply;
                }
            }
            else
            {
                throw new System.Exception("There is no vaild request to process");
            }
        }

        /// <summary>
        /// Returns false with errorMsg set for a null request, a missing call manager, an unknown
        /// call id, an unknown command id or any exception. It returns true only when the command
        /// was found and invoked without throwing.
        /// </summary>
        private bool ExecuteRequest(InvokeCallCommandRequest aRequest, ref string errorMsg)
        {
            Call call = null;
            CallCommand command = null;
            try
            {
                if (aRequest == null)
                {
                    errorMsg = "received a null aRequest object during handle InvokeCallCommandRequest";
                    return false;
                }
                if (CallManager == null)
                {
                    errorMsg = "callManager object is null during handle InvokeCallCommandRequest";
                    return false;
                }

                call = CallManager[aRequest.callId];


                if (call != null)
                {
                    command = call.CommandCollection[aRequest.commandId];

                    if (command != null)
                    {
                        // For each parameter the command defines, every request parameter with the
                        // same Id is copied in, so the last duplicate wins: request values A=1
                        // then A=2 leave A at 2. Command parameters with no match keep their
                        // current values, and request parameters with no match are ignored.
                        foreach (CallCommandParameter cmdParam in command.Parameters)
                        {
                            foreach (Siemens.OptiClient.RemoteControlObjects.CommandParameter cmdParamValue in aRequest.commandParams)
                            {
                                if (cmdParam.Id.Equals(cmdParamValue.Id))
                                {
                                    cmdParam.Value = cmdParamValue.Value;
                                }
                            }
                        }

                        command.Invoke();
                    }
                    else
                    {
                        errorMsg = String.Format("Command[{0}] doesn't exist for the Call[{1}] when handling InvokeCallCommandRequest", aRequest.commandId, aRequest.callId);
                        return false;
                    }
                }
                else
                {
                    errorMsg = String.Format("Cal[{0}] doesn't exist when handling InvokeCallCommandRequest", aRequest.callId);
                    return false;
                }

            }
            catch (System.Exception)
            {
                // The caught exception itself is not kept. The caller only sees this fixed text
                // inside a service-not-found exception.
                errorMsg = "unexpected exception during handle InvokeCallCommandRequest";
                return false;
            }
            return true;
        }


    }
}
