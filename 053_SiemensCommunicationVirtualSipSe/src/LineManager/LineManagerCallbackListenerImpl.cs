/*
 * Provides a do-nothing ILineManagerCallbackListener whose three callbacks are virtual and empty.
 * A subclass overrides only the results it needs, whether call setup, line invocation or fault,
 * and the rest are ignored.
 */
using System;
using Exception = System.Exception;
using CommonCallbackListener = Siemens.UCSolutions.Sdk.Osc.Common.CommonCallbackListener;
using ExecutionException = Siemens.UCSolutions.Sdk.Osc.Common.Exception.ExecutionException;
using ExecutionResult = Siemens.UCSolutions.Sdk.Osc.Common.Exception.ExecutionResult;

using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.Communication.VirtualSipServiceProvider.LineManager
{
    /**
     * Default LineManagerCallbackListener implementation class. <p>
     * It ignores all call back functions.
     */
    internal class LineManagerCallbackListenerImpl : ILineManagerCallbackListener
    {
        public virtual void onMakeCall(ExecutionResult result, Object context)
        {
        }

        public virtual void onInvokeLine(ExecutionResult result, Object context)
        {
        }

        /// <summary>
        /// Failures arrive as an exception together with the request context, and they are ignored
        /// unless overridden.
        /// </summary>
        public virtual void onFault(Exception exception, Object context)
        {
        }
    }
}
