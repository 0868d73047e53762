/*
 * Base class for the SoundService request processors. It supplies the SoundService they act on,
 * their service identifier and logger, and registerDerivedProcessors, which hands the nine
 * concrete processors to RequestProcessorFactory through their register methods.
 */
using System;
using Exception = System.Exception;

using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;

using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.SoundService;
using Siemens.Diagnostics.Logging;

namespace Elmerio.Softphone.SoundService
{
    [CLSCompliant(false)]
    public abstract class SoundServiceRequestProcessor : AbstractRequestProcessor
    {
        #region IRequestProcessor Members
        /// <summary>
        /// The service is resolved through Softphone.Instance on every access rather than cached,
        /// so processors see the current service and must handle null.
        /// </summary>
        internal Siemens.OptiClient.SoundService.SoundService SoundService { get { return Softphone.Instance.SoundService; } }

        /// <summary>
        /// Gets the name of the service.
        /// </summary>
        protected override string getServiceIdentifier()
        {
            return "SoundServiceRequestProcessor";
        }

        /// <summary>
        /// Internal used to register global Processor classes.
        /// </summary>
        internal static void registerDerivedProcessors()
        {
            // All registrations share one try, so an exception stops the ones after it. It is
            // logged at error level, but only when info logging is enabled.
            try
            {
                InvokeSoundCommandRequestProcessor.register();
                SetChannelVolumeRequestProcessor.register();
                GetAudioDeviceCollectionRequestProcessor.register();
                GetAudioWaveGetNumDevsRequestProcessor.register();
                GetAudioControllersRequestProcessor.register();
                GetAudioSchemasRequestProcessor.register();
                SetAudioSchemaListConfigurationChangedRequestProcessor.register();
                PlayVoiceRecordingRequestProcessor.register();
                DeleteVoiceRecordingRequestProcessor.register();
            }
            catch (Exception ex)
            {
                if (log.InfoEnabled)
                    log.Error("Caught an exception while registering all specific SoundService processors, details: ", ex);
            }
        }

        #endregion

        #region Protected variables

        /// <summary>
        /// Protected and static, so every derived SoundService processor writes through this one
        /// logger.
        /// </summary>
        protected static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        #endregion
    }
}
