/*
 * Runs a sound command named by a remote request. register() hands a processor instance to the
 * factory, and ProcessRequest(Request) calls the parameterless overload without taking any lock.
 * That overload casts the inherited requestToProcess, builds a reply with the request's
 * correlationId, and has ExecuteRequest look the command up by CommandId on the sound service and
 * invoke it. Errors come back as false plus a message and are attached to the reply, which is
 * published in the finally block.
 */
using System;
using Exception = System.Exception;

using Siemens.OptiClient.Common;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.SoundService;
using Siemens.OptiClient.SoundService.Audio;

using Siemens.Platform.VirtualChannel.Communication;
using Siemens.Diagnostics;

namespace Elmerio.Softphone.SoundService
{
    /// <summary>
    /// This class is used to process request - InvokeSoundCommandRequest.
    /// </summary>
    [CLSCompliant(false)]
    public class InvokeSoundCommandRequestProcessor : SoundServiceRequestProcessor
    {

        /// <summary>
        /// The registration.
        /// </summary>
        internal new static void register()
        {
            // Registers a new instance as the handler for InvokeSoundCommandRequest.
            RequestProcessorFactory.registerProcessor(typeof(Siemens.OptiClient.RemoteControlObjects.InvokeSoundCommandRequest), new InvokeSoundCommandRequestProcessor());
        }

        /// <summary>
        /// Used for processing the InvokeSoundCommandRequest 
        /// </summary>
        /// <param name="requestToProcess">
        /// The request to process.
        /// </param>
        public override void ProcessRequest(Siemens.OptiClient.RemoteControlObjects.Request requestToProcess)
        {
            // The argument is not read here; the parameterless overload uses the inherited
            // requestToProcess member instead.
            ProcessRequest();
        }

        /// <summary>
        /// A base class method that is overridden here to process the request 
        /// InvokeSoundCommandRequest
        /// </summary>
        public override void ProcessRequest()
        {
            Siemens.OptiClient.RemoteControlObjects.InvokeSoundCommandRequest request = requestToProcess as Siemens.OptiClient.RemoteControlObjects.InvokeSoundCommandRequest;
            if (request != null)
            {

                String logmessage = "";

                Siemens.OptiClient.RemoteControlObjects.InvokeSoundCommandReply response = new Siemens.OptiClient.RemoteControlObjects.InvokeSoundCommandReply();

                // The correlationId links this reply to the request it answers.
                response.correlationId = request.correlationId;

                try
                {
                    bool executeOk = ExecuteRequest(request, ref logmessage);
                    if (!executeOk)
                    {
                        // Any false result, whether from a null sound service or an exception
                        // thrown by the command, is reported as a service-not-found exception.
                        response.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(logmessage);
                    }
                    return;

                }
                catch (Exception ex)
                {
                    logmessage = "unexpected exception during handle InvokeSoundCommandRequest";
                    log.Error(logmessage, ex);
                    response.exceptionOccured = SDKExceptionFactory.getDelegateException("SoundService.SoundServiceDelegateException", logmessage);
                    return;

                }
                finally
                {
                    // Executed on both return paths, so the reply is published whenever the
                    // request was valid.
                    responseMessage.Item = response;
                }
            }

            // Only reached when the cast failed.
            throw new Exception("There is no vaild request to process");
        }

        /// <summary>
        /// Execute request
        /// </summary>
        /// <param name="aRequest">
        /// received request
        /// </param>
        /// <param name="errorMsg">
        /// error message if any errors occur
        /// </param>
        /// <returns>
        /// true/false
        /// </returns>
        private bool ExecuteRequest(Siemens.OptiClient.RemoteControlObjects.InvokeSoundCommandRequest aRequest, ref String errorMsg)
        {
            try
            {
                if (aRequest == null)
                {
                    errorMsg = "received a null aRequest object during handle InvokeSoundCommandRequest";
                    return false;

                }

                if (this.SoundService == null)
                {
                    errorMsg = "SoundService object is null during handle InvokeSoundCommandRequest";
                    return false;
                }

                SoundCommand soundCommand = this.SoundService.GetSoundCommand(aRequest.CommandId);

                // When no command is found, nothing runs and the method still returns true, so the
                // reply carries no exception.
                if (soundCommand != null)
                {
                    soundCommand.Invoke();
                }

            }
            catch (Exception ex)
            {
                // An exception thrown by the command's Invoke is caught here and turned into a
                // false result with its text appended.
                errorMsg = "unexpected exception during handle InvokeSoundCommandRequest:" + ex.ToString();
                return false;
            }

            return true;
        }

    }
}
