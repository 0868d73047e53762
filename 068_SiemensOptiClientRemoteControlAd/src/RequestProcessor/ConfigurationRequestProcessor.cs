using System;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.Configuration;
using Siemens.Diagnostics.Logging;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor
{
    /// <summary>
    /// Base for Configuration request processors. It only supplies the service identifier and
    /// registers the processors it knows.
    /// </summary>
    internal abstract class ConfigurationRequestProcessor : AbstractRequestProcessor
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        protected override string getServiceIdentifier()
        {
            return "";
        }

        /// <summary>
        /// Each processor registers in its own try block, so one failure leaves the others
        /// registered.
        /// </summary>
        internal static void registerDerivedProcessors()
        {
            try
            {
                GetODCConfigurationRequestProcessor.register();
            }
            catch (Exception e)
            {
                log.Error("Caught an exception while registering GetODCConfigurationRequestProcessor, details: ", e);
            }
            try
            {
                PutODCConfigurationRequestProcessor.register();
            }
            catch (Exception e)
            {
                log.Error("Caught an exception while registering PutODCConfigurationRequestProcessor, details: ", e);
            }
        }
    }
}
