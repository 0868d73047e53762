/*
 * Routes the reply to a line-manager request to the listener this handler was created with. A
 * MakeCallReply goes to onMakeCall and an InvokeLineReply goes to onInvokeLine, while any other
 * reply is only logged as a warning. The listener is cleared after one result, so each handler
 * instance serves a single reply.
 */
using ExecutionResult = Siemens.UCSolutions.Sdk.Osc.Common.Exception.ExecutionResult;
using AbstractCallbackHandler = Siemens.UCSolutions.Sdk.Osc.Common.AbstractCallbackHandler;

using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.Communication.VirtualSipServiceProvider.LineManager
{
    using Siemens.Diagnostics.Logging;

    internal sealed class LineManagerCallbackHandler : AbstractCallbackHandler
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        internal LineManagerCallbackHandler(ILineManagerCallbackListener listener)
            : base(listener)
        {
        }

        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            ILineManagerCallbackListener lineManagerListener = (ILineManagerCallbackListener)this.listener;

            if (reply is MakeCallReply) {
                // The context given to onResult is passed on to the listener.
                lineManagerListener.onMakeCall(result, context);     
            }
            else if (reply is InvokeLineReply) {
                lineManagerListener.onInvokeLine(result, context);
            }
            else {
                log.Warn("Received unknown Reply: " + reply.ToString());
            }
            
            // After this the handler holds no listener, so an instance serves only one reply.
            listener = null;
        }
    }
}
