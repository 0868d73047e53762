/*
 * Answers a remote request for the audio controllers known to the sound service's AudioManager.
 * The request-taking ProcessRequest holds a lock on Softphone.Instance.SoundService while the
 * parameterless ProcessRequest runs. That overload casts the inherited requestToProcess, builds a
 * reply with the request's correlationId, and has ExecuteRequest fill the reply's controllers
 * array. ExecuteRequest returns failures as false plus a message; these become an exception on the
 * reply, which is always published in the finally block.
 */
using System;
using Exception = System.Exception;
using System.Collections;

using Siemens.Audio;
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
    /// This class is used to process request - GetAudioControllersRequest.
    /// </summary>
    internal class GetAudioControllersRequestProcessor : SoundServiceRequestProcessor
    {

        /// <summary>
        /// The registration.
        /// </summary>
        internal new static void register()
        {
            // Registers a new instance of this processor as the handler for
            // GetAudioControllersRequest.
            RequestProcessorFactory.registerProcessor(typeof(Siemens.OptiClient.RemoteControlObjects.GetAudioControllersRequest), new GetAudioControllersRequestProcessor());
        }

        /// <summary>
        /// Used for processing the GetAudioControllersRequest 
        /// </summary>
        /// <param name="requestToProcess">
        /// The request to process.
        /// </param>
        public override void ProcessRequest(Siemens.OptiClient.RemoteControlObjects.Request requestToProcess)
        {
            // Locks the object returned by Softphone.Instance.SoundService, which the
            // device-collection and device-count processors also lock, so their reads of the sound
            // service do not run at the same time; if that object is null, the lock statement
            // throws ArgumentNullException.
            lock (Softphone.Instance.SoundService)
            {
                ProcessRequest();
            }
        }

        /// <summary>
		/// A base class method that is overridden here to process the request 
        /// GetAudioControllersRequest
		/// </summary>
		public override void ProcessRequest()
		{
            // The request is taken from the inherited requestToProcess member; a null or
            // differently typed value skips to the throw at the end.
            Siemens.OptiClient.RemoteControlObjects.GetAudioControllersRequest request = requestToProcess as Siemens.OptiClient.RemoteControlObjects.GetAudioControllersRequest;
			if (request != null)
			{

                String logmessage = "";

                Siemens.OptiClient.RemoteControlObjects.GetAudioControllersReply response = new Siemens.OptiClient.RemoteControlObjects.GetAudioControllersReply();

                response.correlationId = request.correlationId;
				try
				{
                    bool executeOk = ExecuteRequest(request, ref response, ref logmessage);
					if(!executeOk)
					{
                        // A false return, including one caused by an exception inside
                        // ExecuteRequest, is reported as a service-not-found exception with the
                        // collected message.
                        response.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(logmessage);
					}
                    return;

				}
				catch(Exception ex)
				{
                    logmessage = "unexpected exception during handle GetAudioDeviceCollectionRequest";
                    log.Error(logmessage, ex);
                    response.exceptionOccured = SDKExceptionFactory.getDelegateException("SoundService.SoundServiceDelegateException", logmessage);
                    return;

				}
				finally
				{
					// Runs on both return paths, so every valid request gets a reply.
					responseMessage.Item = response;
				}
			}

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
        private bool ExecuteRequest(Siemens.OptiClient.RemoteControlObjects.GetAudioControllersRequest aRequest, ref Siemens.OptiClient.RemoteControlObjects.GetAudioControllersReply aReply, ref String errorMsg)
        {
            try
            {
                if (aRequest == null)
                {
                    errorMsg = "received a null aRequest object during handle GetAudioControllersRequest";
                    return false;
                }

                if (this.SoundService == null)
                {
                    errorMsg = "SoundService object is null during handle GetAudioControllersRequest";
                    return false;
                }

                // Each missing dependency yields its own message and false, and leaves the reply's
                // controllers unset.
                if (this.SoundService.AudioManager == null)
                {
                    errorMsg = "SoundService.AudioManager object is null during handle GetAudioControllersRequest";
                    return false;
                }

                ArrayList controllers = new ArrayList();

                // A null entry in Controllers passes into the loop variable as null and is handled
                // by the check below.
                foreach (Siemens.OptiClient.SoundService.Audio.IController controller in this.SoundService.AudioManager.Controllers)
                {
                    Siemens.OptiClient.SoundService.Audio.IController sc = controller as Siemens.OptiClient.SoundService.Audio.IController;
                    // Null entries are skipped, so three controllers of which one is null give a
                    // reply holding two.
                    if (sc != null)
                    {
                        controllers.Add(SoundServiceHelper.ToRemoteAudioController(sc));
                    }
                }

                // ToArray with the element type produces a typed array that can be cast to
                // Audio_Controller[]; an empty controller list gives an empty array rather than
                // null.
                aReply.controllers = (Siemens.OptiClient.RemoteControlObjects.Audio_Controller[])controllers.ToArray(typeof(Siemens.OptiClient.RemoteControlObjects.Audio_Controller));

 
            }
            catch (Exception ex)
            {
                errorMsg = "unexpected exception during handle GetAudioControllersRequest:" + ex.ToString();
                return false;
            }

            // Reached only when the try block finishes without throwing.
            return true;
        }

    }
}
