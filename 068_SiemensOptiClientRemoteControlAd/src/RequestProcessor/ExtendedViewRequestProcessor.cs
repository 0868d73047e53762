using System;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.ExtendedView;
using Siemens.Diagnostics.Logging;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor
{
    /// <summary>
    /// Base for ExtendedView request processors. It only supplies the service identifier and
    /// registers the processors it knows.
    /// </summary>
    internal abstract class ExtendedViewRequestProcessor : AbstractRequestProcessor
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        /// <summary>
        /// Gets the identifier required by AbstractRequestProcessor.
        /// </summary>
        /// <returns>empty string.</returns>
        protected override string getServiceIdentifier()
        {
            // ExtendedView processors are not tied to one service identifier, so an empty string
            // is returned.
            return ("");
        }

        internal static void registerDerivedProcessors()
        {
            // This section should include any specific ExtendedView request processors which need
            // to be connected to the RemoteControl adapter service.
            try
            {
                // A registration failure is logged and not rethrown, so adapter startup continues
                // without this processor.
                ShowExtendedViewWindowRequestProcessor.register();
            }
            catch (Exception e)
            {
                log.Error("Caught an exception while registering specific ExtendedView processors, details: ", e);
            }
        }
    }
}
