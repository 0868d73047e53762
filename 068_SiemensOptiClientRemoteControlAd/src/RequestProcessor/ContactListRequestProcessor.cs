using System;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor.Contact;
using Siemens.Diagnostics.Logging;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor
{
    /// <summary>
    /// Base for contact list request processors. It only supplies the service identifier and
    /// registers the processors it knows.
    /// </summary>
    internal abstract class ContactListRequestProcessor : AbstractRequestProcessor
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
                AddContactRequestProcessor.register();
            }
            catch (Exception e)
            {
                log.Error("Caught an exception while registering AddContactRequestProcessor, details: ", e);
            }
        }
    }
}
