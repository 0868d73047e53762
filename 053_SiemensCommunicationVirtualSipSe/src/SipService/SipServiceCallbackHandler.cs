/*
 * Adapts an ISipServiceCallbackListener to the SDK's callback-handler base so that
 * SipServiceDelegate.sendSipServiceRequest can send it with a request. The base class stores the
 * listener, and onResult is where the reply arrives with the caller's context.
 */
using ExecutionResult = Siemens.UCSolutions.Sdk.Osc.Common.Exception.ExecutionResult;
using AbstractCallbackHandler = Siemens.UCSolutions.Sdk.Osc.Common.AbstractCallbackHandler;

using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.Communication.VirtualSipServiceProvider.SipService
{
    using Siemens.Diagnostics.Logging;

    internal sealed class SipServiceCallbackHandler : AbstractCallbackHandler
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        internal SipServiceCallbackHandler(ISipServiceCallbackListener listener)
            : base(listener)
        {
        }

        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            ISipServiceCallbackListener sipServiceListener = (ISipServiceCallbackListener)this.listener;
        }
    }
}
