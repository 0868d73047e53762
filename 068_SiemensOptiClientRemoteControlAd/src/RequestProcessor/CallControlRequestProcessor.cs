using System;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.CallControl;
using Siemens.Diagnostics.Logging;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor
{
    /// <summary>
    /// Base for CallControl request processors. It only supplies the service identifier and
    /// registers the processors it knows.
    /// </summary>
    internal abstract class CallControlRequestProcessor : AbstractRequestProcessor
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
                ShowDirectorySearchWindowRequestProcessor.register();
            }
            catch (Exception e)
            {
                log.Error("Caught an exception while registering ShowDirectorySearchWindowRequestProcessor, details: ", e);
            }
            try
            {
                ShowEMailNotificationConfigWindowRequestProcessor.register();
            }
            catch (Exception e)
            {
                log.Error("Caught an exception while registering ShowEMailNotificationConfigWindowRequestProcessor, details: ", e);
            }
        }
    }
}
