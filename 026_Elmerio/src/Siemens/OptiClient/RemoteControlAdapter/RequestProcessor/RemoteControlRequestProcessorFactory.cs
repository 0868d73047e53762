/*
 * Fills the shared processor registry once, in the static constructor. Configured processors are
 * tried first, and the built-in processor families are registered only when no adapter
 * configuration is available. Any exception is logged and swallowed, so the type still finishes
 * initialising.
 */
using System;
using Siemens.Diagnostics.Logging;
using Elmerio.Softphone.CallManager;
using Elmerio.Softphone.SipServiceProvider;
using Elmerio.Softphone.LineManager;
using Elmerio.Softphone.DeviceFeatureManager;
using Elmerio.Softphone.RecoveryManager;
using Elmerio.Softphone.SoundService;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor
{
    public class RemoteControlRequestProcessorFactory: RequestProcessorFactory
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        /// <summary>
        /// Does nothing itself, but calling it makes the runtime run the static constructor first,
        /// and that constructor does the registration.
        /// </summary>
        internal static void Register()
        {
        }

        static RemoteControlRequestProcessorFactory() 
        {
            try
            {
                log.Debug("RemoteControlRequestProcessorFactory");
                // True comes back whenever a configuration object exists, even if none of its
                // entries registered anything, and in that case the defaults are skipped.
                if (!createRequestProcessorsFromConfiguration())
                {
                    log.Info("Registering default RequestProcessors.");
                    CallManagerRequestProcessor.registerDerivedProcessors();
                    DeviceFeatureManagerRequestProcessor.registerDerivedProcessors();
                    LineManagerRequestProcessor.registerDerivedProcessors();
                    SoundServiceRequestProcessor.registerDerivedProcessors();
                    RecoveryManagerRequestProcessor.registerDerivedProcessors();
                    SipServiceRequestProcessor.registerDerivedProcessors();
                }
            }
            catch (System.Exception e)
            {
                log.Error("Caught an exception while registering processors. This should never happen. Exception is: ", e);
            }
        }
    }
}
