/*
 * Relays the line manager's answer to a make-call request to the MakeCallTask that created it.
 * Success reports the task's destination number to the task's execution listener. A failed result
 * passes its cause, and a fault passes its exception, to the task's handleFailure, which calls the
 * base class onExecutionFailed.
 */
using Siemens.Communication.VirtualSipServiceProvider;
using Siemens.UCSolutions.Sdk.Osc.Common.Exception;
using Siemens.UCSolutions.Sdk.Osc.Communication.Request;
using Siemens.Communication.VirtualSipServiceProvider.Tasks;
using Siemens.Diagnostics.Logging;
using Siemens.Communication.VirtualSipServiceProvider.LineManager;

namespace Siemens.Communication.VirtualSipServiceProvider.Tasks
{
    /// <summary>
    /// Callback Listener for <c>MakeCallTask</c>.
    /// </summary>
    internal class MakeCallTaskCallBackListener : LineManagerCallbackListenerImpl
    {
        /// <summary>
        /// Parent <c>MakeCallTask</c>.
        /// </summary>
        private MakeCallTask parentTask;

        /// <summary>
        ///  Constructor for this <c>MakeCallTaskCallBackListener</c>.
        /// </summary>
        /// <param name="task">Parent <c>MakeCallTask</c>.</param>
        public MakeCallTaskCallBackListener(MakeCallTask task)
        {
            // Must not be null, because every callback dereferences it directly.
            this.parentTask = task;
        }

        /// <summary>
        /// The context argument is ignored, and success is reported with the destination the task
        /// was given.
        /// </summary>
        public override void onMakeCall(Siemens.UCSolutions.Sdk.Osc.Common.Exception.ExecutionResult result, object context)
        {
            if (result.isSuccessful())
            {
                try
                {
                    // Exceptions from the result listener are caught and reported as a failure,
                    // and so is a null ExecutionListener. A throwing listener therefore gets a
                    // success call followed by a failure call.
                    parentTask.ExecutionListener.onExecutionSucceeded(parentTask.Destination);
                }
                catch (System.Exception e)
                {
                    parentTask.handleFailure(e);
                }
            }
            else
            {
                // The cause carried by the result is the exception handed to the task.
                parentTask.handleFailure(result.getCause());
            }
        }

        /// <summary>
        /// <c>Logger</c> for MakeCallTaskCallBackListener.
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();
        /// <summary>
        /// Faults are logged and reported to the parent task as a failure.
        /// </summary>
        public override void onFault(System.Exception exception, object context)
        {
            // A null context adds nothing after "context=". The exception is logged and then
            // reported.
            log.Error("onFault, context=" + context, exception);
            parentTask.handleFailure(exception);
        }


    }
}
