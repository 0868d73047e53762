/*
 * Base class for the SIP service request processors, giving them a shared logger and a live lookup
 * of the softphone's SIP service provider. registerDerivedProcessors registers all six concrete
 * processors with RequestProcessorFactory.
 */
using System;
using Exception = System.Exception;

using Siemens.Diagnostics.Logging;
using Siemens.Communication.SipServiceProvider;
using Siemens.OptiClient.RemoteControlAdapter.RequestProcessor;
using Siemens.OptiClient.RemoteControlObjects;

namespace Elmerio.Softphone.SipServiceProvider
{
    [CLSCompliant(false)]
    public class SipServiceRequestProcessor : AbstractRequestProcessor
    {
        /// <summary>
        /// Read through Softphone.Instance on every access, so it reflects the provider current at
        /// that moment and can be null.
        /// </summary>
        internal ServiceProvider _SipService { get { return Softphone.Instance.SipServiceProvider; } }

        protected static ILogger log = LoggerFactory.GetCurrentClassLogger( "UCSDK" );

        /// <summary>
        /// Each derived processor overrides this.
        /// </summary>
        public override void ProcessRequest(Request requestToProcess)
        {
            throw new NotImplementedException();
        }

        protected override string getServiceIdentifier()
        {
            return "SipServiceRequestProcessor";
        }

        /// <summary>
        /// register all request processors with RequestProcessorFactory
        /// </summary>
        internal static void registerDerivedProcessors()
        {
            try
            {
                InvokeInitializeSipServiceRequestProcessor.register();
                InvokeUnInitializeSipServiceRequestProcessor.register();
                InvokeUnRegisterSipServiceRequestProcessor.register();
                InvokeRegisterSipServiceRequestProcessor.register();
                InvokeSendMessageSipServiceRequestProcessor.register();
                // These run in order inside one try, so an exception from any register call skips
                // the ones after it.
                InvokeAutoAcceptNextCallSipServiceRequestProcessor.register();
            }
            catch (Exception e)
            {
                // The error is written only when info-level logging is enabled.
                if (log.InfoEnabled)
                {
                    log.Error("Caught an exception while registering all specific CallControl processors, details: ", e);
                }
            }
        }

    }
}
