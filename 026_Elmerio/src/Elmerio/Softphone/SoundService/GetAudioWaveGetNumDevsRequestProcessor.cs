/*
 * Answers a remote request for the input and output device counts reported by the sound service's
 * AudioManager. The request-taking ProcessRequest locks Softphone.Instance.SoundService and runs
 * the parameterless overload. That overload casts the inherited requestToProcess, builds a reply
 * with the same correlationId, and lets ExecuteRequest fill both counts. ExecuteRequest signals
 * failure by returning false with a message, which becomes an exception on the reply; the reply is
 * published in the finally block either way.
 */
using System;
using Exception = System.Exception;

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
    /// This class is used to process request - GetAudioWaveGetNumDevsRequest.
    /// </summary>
    internal class GetAudioWaveGetNumDevsRequestProcessor : SoundServiceRequestProcessor
    {

        /// <summary>
        /// The registration.
        /// </summary>
        internal new static void register()
        {
            // Registers a new instance as the handler for GetAudioWaveGetNumDevsRequest.
            RequestProcessorFactory.registerProcessor(typeof(Siemens.OptiClient.RemoteControlObjects.GetAudioWaveGetNumDevsRequest), new GetAudioWaveGetNumDevsRequestProcessor());
        }

        /// <summary>
        /// Used for processing the GetAudioWaveGetNumDevsRequest 
        /// </summary>
        /// <param name="requestToProcess">
        /// The request to process.
        /// </param>
        public override void ProcessRequest(Siemens.OptiClient.RemoteControlObjects.Request requestToProcess)
        {
            // Shares its lock object with the other audio-query processors, so their sound-service
            // reads do not overlap; a null lock target makes the lock statement throw.
            lock (Softphone.Instance.SoundService)
            {
                ProcessRequest();
            }
        }

        /// <summary>
        /// A base class method that is overridden here to process the request
        /// GetAudioWaveGetNumDevsRequest
        /// </summary>
        public override void ProcessRequest()
        {
            // Takes the request from the inherited requestToProcess member; a null or differently
            // typed value skips to the throw below.
            Siemens.OptiClient.RemoteControlObjects.GetAudioWaveGetNumDevsRequest request = requestToProcess as Siemens.OptiClient.RemoteControlObjects.GetAudioWaveGetNumDevsRequest;
            if (request != null)
            {

                String logmessage = "";

                Siemens.OptiClient.RemoteControlObjects.GetAudioWaveGetNumDevsReply response = new Siemens.OptiClient.RemoteControlObjects.GetAudioWaveGetNumDevsReply();

                response.correlationId = request.correlationId;

                try
                {
                    bool executeOk = ExecuteRequest(request, ref response, ref logmessage);
                    if (!executeOk)
                    {

                        // Covers every false return, including exceptions already caught inside
                        // ExecuteRequest.
                        response.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(logmessage);

                    }
                    return;

                }
                catch (Exception ex)
                {
                    logmessage = "unexpected exception during handle GetAudioDeviceCollectionRequest";
                    log.Error(logmessage, ex);
                    response.exceptionOccured = SDKExceptionFactory.getDelegateException("SoundService.SoundServiceDelegateException", logmessage);
                    return;

                }
                finally
                {
                    // Runs on both return paths, so the reply is always published for a valid
                    // request.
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
        private bool ExecuteRequest(Siemens.OptiClient.RemoteControlObjects.GetAudioWaveGetNumDevsRequest aRequest, ref Siemens.OptiClient.RemoteControlObjects.GetAudioWaveGetNumDevsReply aReply, ref String errorMsg)
        {
            try
            {
                if (aRequest == null)
                {
                    errorMsg = "received a null aRequest object during handle GetAudioWaveGetNumDevsRequest";
                    return false;

                }

                if (this.SoundService == null)
                {
                    errorMsg = "SoundService object is null during handle GetAudioWaveGetNumDevsRequest";
                    return false;
                }

                // Each missing dependency returns false with its own message before any count is
                // read.
                if (this.SoundService.AudioManager == null)
                {
                    errorMsg = "SoundService.AudioManager object is null during handle GetAudioWaveGetNumDevsRequest";
                    return false;
                }

                // The in count is stored before the out count is queried, so if WaveOutGetNumDevs
                // throws, the reply keeps the in count but the result is still false.
                aReply.waveingetnumdevs = this.SoundService.AudioManager.WaveInGetNumDevs();
                aReply.waveoutgetnumdevs = this.SoundService.AudioManager.WaveOutGetNumDevs();

            }
            catch (Exception ex)
            {
                errorMsg = "unexpected exception during handle SetChannelVolumeRequest:" + ex.ToString();
                return false;
            }

            // Reached only when both counts were read without an exception.
            return true;
        }

    }
}
