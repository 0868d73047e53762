/*
 * Common base for recovery-manager request processors. It supplies a shared logger and the service
 * identifier, and registerDerivedProcessors installs the concrete processor for ping requests in
 * the request factory.
 */
#pragma warning disable 1591
namespace Elmerio.Softphone.RecoveryManager
{
    using System;
    using Exception = System.Exception;
    using Siemens.OptiClient.RemoteControlObjects;
    using Siemens.Diagnostics.Logging;
    using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;

    [System.CLSCompliant(false)]
    public abstract class RecoveryManagerRequestProcessor : AbstractRequestProcessor
    {
        protected static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        #region AbstractResponseProcessor implementation

        protected override string getServiceIdentifier()
        {
            return "RecoveryManagerRequestProcessor";
        }

        #endregion AbstractResponseProcessor implementation

        /// <summary>
        /// A failure while registering is logged and swallowed, so startup code that calls this
        /// carries on, but without the ping processor.
        /// </summary>
        internal static void registerDerivedProcessors()
        {
            try
            {
                SendPingRequestProcessor.register();
            }
            catch (Exception e)
            {
                if (log.InfoEnabled)
                {
                    log.Error("Caught an exception while registering all specific RecoveryManager processors, details: ", e);
                }
            }
        }
    }
}
