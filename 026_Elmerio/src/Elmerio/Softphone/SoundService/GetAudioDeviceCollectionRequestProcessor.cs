/*
 * Answers a remote request for the audio devices that the sound service's AudioManager lists,
 * together with its machine name. Under a lock on Softphone.Instance.SoundService, the
 * parameterless ProcessRequest casts the inherited requestToProcess, creates a reply tagged with
 * the request's correlationId, and lets ExecuteRequest fill it. ExecuteRequest converts each
 * device through CreateRemoteAudioDevice. A false result becomes a service-not-found exception on
 * the reply, and an escaping exception becomes a delegate exception. Whenever the request was
 * valid, the reply is published in the finally block.
 */
using System;
using Exception = System.Exception;
using System.Collections.Generic;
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
    /// This class is used to process request - GetAudioDeviceCollectionRequest.
    /// </summary>
    internal class GetAudioDeviceCollectionRequestProcessor : SoundServiceRequestProcessor
    {

        /// <summary>
        /// The registration.
        /// </summary>
        internal new static void register()
        {
            // Registers a new instance as the handler for GetAudioDeviceCollectionRequest.
            RequestProcessorFactory.registerProcessor(typeof(Siemens.OptiClient.RemoteControlObjects.GetAudioDeviceCollectionRequest), new GetAudioDeviceCollectionRequestProcessor());
        }

        /// <summary>
        /// Used for processing the GetAudioDeviceCollectionRequest 
        /// </summary>
        /// <param name="requestToProcess">
        /// The request to process.
        /// </param>
        public override void ProcessRequest(Siemens.OptiClient.RemoteControlObjects.Request requestToProcess)
        {
            // Holding this lock serialises the call with the other processors that lock the same
            // sound service object; if that object is null, the lock statement throws
            // ArgumentNullException.
            lock (Softphone.Instance.SoundService)
            {
                ProcessRequest();
            }
        }

		/// <summary>
		/// A base class method that is overridden here to process the request 
        /// GetAudioDeviceCollectionRequest
		/// </summary>
		public override void ProcessRequest()
		{
            // Reads the inherited requestToProcess member; a null or mistyped request falls
            // through to the throw below.
            Siemens.OptiClient.RemoteControlObjects.GetAudioDeviceCollectionRequest request = requestToProcess as Siemens.OptiClient.RemoteControlObjects.GetAudioDeviceCollectionRequest;
			if (request != null)
			{

                String logmessage = "";

                Siemens.OptiClient.RemoteControlObjects.GetAudioDeviceCollectionReply response = new Siemens.OptiClient.RemoteControlObjects.GetAudioDeviceCollectionReply();

                response.correlationId = request.correlationId;
				try
				{
                    bool executeOk = ExecuteRequest(request, ref response, ref logmessage);
					if(!executeOk)
					{
                        response.exceptionOccured = SDKExceptionFactory.getSDKServiceNotFoundException(logmessage);
					}
                    return;

				}
				catch(Exception ex)
				{
                    // Only exceptions raised outside ExecuteRequest's own try block, such as from
                    // the exception factory, reach this handler.
                    logmessage = "unexpected exception during handle GetAudioDeviceCollectionRequest";
                    log.Error(logmessage, ex);
                    response.exceptionOccured = SDKExceptionFactory.getDelegateException("SoundService.SoundServiceDelegateException", logmessage);
                    return;

				}
				finally
				{
					// Publishes the reply on both return paths.
					responseMessage.Item = response;
				}
			}

			// Reached only when the cast failed, since every path inside the if returns.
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
        private bool ExecuteRequest(Siemens.OptiClient.RemoteControlObjects.GetAudioDeviceCollectionRequest aRequest, ref Siemens.OptiClient.RemoteControlObjects.GetAudioDeviceCollectionReply aReply, ref String errorMsg)
        {
            try
            {
                if (aRequest == null)
                {
                    errorMsg = "received a null aRequest object during handle GetAudioDeviceCollectionRequest";
                    return false;
                }

                if (this.SoundService == null)
                {
                    errorMsg = "SoundService object is null during handle GetAudioDeviceCollectionRequest";
                    return false;
                }

                if (this.SoundService.AudioManager == null)
                {
                    errorMsg = "SoundService.AudioManager object is null during handle GetAudioDeviceCollectionRequest";
                    return false;
                }

                // Devices are gathered in a local list first, so an exception during the loop
                // leaves aReply.audiodevices unset.
                List<Siemens.OptiClient.RemoteControlObjects.Audio_Device> audioDevices = new List<Siemens.OptiClient.RemoteControlObjects.Audio_Device>();
                foreach (Siemens.Audio.Device d in this.SoundService.AudioManager.ExistingDevices)
                {
                    // Null devices are skipped, so five entries with one null produce four remote
                    // devices.
                    if (d != null)
                    {
                        audioDevices.Add(CreateRemoteAudioDevice(d));
                    }
                }

                aReply.audiodevices = audioDevices.ToArray();
                // Assigned after the device array, so if reading Machine throws, the reply already
                // holds the devices but ExecuteRequest still returns false.
                aReply.machinename = this.SoundService.AudioManager.Machine;


            }
            catch (Exception ex)
            {
                errorMsg = "unexpected exception during handle SetChannelVolumeRequest:" + ex.ToString();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies the API index, driver version, name and wave in/out IDs field by field, and
        /// converts the channel collection with SoundServiceHelper.ToRemoteAudioChannels; the only
        /// caller has already skipped null devices.
        /// </summary>
        private Siemens.OptiClient.RemoteControlObjects.Audio_Device CreateRemoteAudioDevice(Siemens.Audio.Device audioDevice)
        {
            Siemens.OptiClient.RemoteControlObjects.Audio_Device remoteAudioDevice = new Siemens.OptiClient.RemoteControlObjects.Audio_Device();
            remoteAudioDevice.apiindex = audioDevice.ApiIndex;
            remoteAudioDevice.channels = Siemens.Platform.VirtualChannel.Communication.SoundServiceHelper.ToRemoteAudioChannels(audioDevice.Channels);
            remoteAudioDevice.driverversion = audioDevice.DriverVersion;
            remoteAudioDevice.name = audioDevice.Name;
            remoteAudioDevice.waveinid = audioDevice.WaveInID;
            remoteAudioDevice.waveoutid = audioDevice.WaveOutID;

            return remoteAudioDevice;

        }


    }
}
