/*
 * Routes the asynchronous reply of a call-manager request to the matching method of an
 * ICallManagerCallbackListener. It also supplies a listener base whose methods do nothing, and a
 * factory for the shared CallManagerDelegate. The handler is built around one listener and
 * receives the outcome in onResult. There it picks the callback by the runtime type of the Reply,
 * then drops its listener reference.
 */
using System;
using Exception = System.Exception;
using Siemens.UCSolutions.Sdk.Osc.Common.Exception;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.Diagnostics.Logging;
using Siemens.UCSolutions.Sdk.Osc.Common;

namespace Siemens.Communication.VirtualSipServiceProvider.CallManager
{
    sealed class CallManagerCallbackHandler : AbstractCallbackHandler
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        internal CallManagerCallbackHandler(ICallManagerCallbackListener listener)
            : base(listener)
        {
        }

        /// <summary>
        /// Each of the three known reply types maps to one listener method. Any other reply is only
        /// logged as a warning, and the listener receives no call.
        /// </summary>
        public override sealed void onResult(ExecutionResult result, Reply reply, Object context) {
            Siemens.Communication.VirtualSipServiceProvider.CallManager.ICallManagerCallbackListener listener = (Siemens.Communication.VirtualSipServiceProvider.CallManager.ICallManagerCallbackListener)this.listener;
            if (reply is Siemens.OptiClient.RemoteControlObjects.AcceptCallReply) {
                listener.onAcceptCall(result, context);
            } else if (reply is Siemens.OptiClient.RemoteControlObjects.MakeCallReply) {
                listener.onMakeCall(result, context);
            } else if (reply is Siemens.OptiClient.RemoteControlObjects.InvokeCallCommandReply) {
                listener.onInvokeCallCommand(result, context);
            } else {
                log.Warn("Received unknown Reply: " + reply.ToString());
            }
          // Cleared after dispatch, so the handler no longer holds the listener once a reply has
          // been handled.
          this.listener = null;
        }
    }

    /// <summary>
    /// Every callback is an empty virtual method, so a subclass overrides only the results it
    /// needs. The rest, including onFault, do nothing.
    /// </summary>
    class CallManagerCallbackListenerImpl : ICallManagerCallbackListener, CommonCallbackListener {
        public virtual void onAcceptCall(ExecutionResult result, Object context) {
        }
        public virtual void onMakeCall(ExecutionResult result, Object context) {
        }
        public virtual void onFault(Exception exception, Object context) {
        }
        public virtual void onInvokeCallCommand(ExecutionResult result, Object context) {
        }
    }

    class CallManagerDelegateFactory
    {
        /// <summary>
        /// Asks the shared AbstractDelegateFactory for the instance registered under the
        /// CallManagerDelegate type and casts it. The private constructor leaves this static method
        /// as the only way in.
        /// </summary>
        public static CallManagerDelegate getInstance() {
            return (CallManagerDelegate)(AbstractDelegateFactory.getInstance(typeof(CallManagerDelegate)));
        }

        private CallManagerDelegateFactory()
        {
        }
    }
}
