/*
 * Base for reply callbacks. A fault is logged and passed on to the wrapped listener. A reply is
 * mapped to an ExecutionResult and handed to the subclass's onResult, together with the raw reply
 * and the context. Both paths stop at the null check when no listener was given, so with a null
 * listener onReply never reaches onResult.
 */
using OpenScape.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.UCSolutions.Sdk.Osc.Common.Exception;
using Siemens.UCSolutions.Sdk.Osc.Communication.Ipc;
using Siemens.UCSolutions.Sdk.Osc.Communication.Request;
using System;

namespace Siemens.UCSolutions.Sdk.Osc.Common
{
    /// <summary>
    /// Interface which needs to be implemented if an action is 
    /// to be performed after receiving a response from an enforcement point.
    /// </summary>
    public abstract class AbstractCallbackHandler : CallbackListener
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        protected CommonCallbackListener listener;

        public AbstractCallbackHandler(CommonCallbackListener listener) {
            this.listener = listener;
        }

        public void onFault(System.Exception exception, Object context)
        {
            log.error("A fault occurred! {0}", exception);
            if (listener != null)
            {
                listener.onFault(exception, context);
            }
        }


        public void onReply(Reply reply, Object context)
        {
            if (listener != null)
            {
                // The mapping runs only after the listener check, so when onResult is reached
                // through onReply the listener is known to be non-null.
                ExecutionResult result = ExecutionResultMapper.getInstance().mapToAPIObject(reply);
                onResult(result, reply, context);
            }
        }

        public abstract void onResult(ExecutionResult result, Reply reply, Object context);
    }
}
