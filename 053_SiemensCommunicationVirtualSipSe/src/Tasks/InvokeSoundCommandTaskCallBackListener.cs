/*
 * Converts the sound service's answer to an invoke-sound-command request into a result for its
 * InvokeSoundCommandTask. Success reports the task's command id to the task's execution listener.
 * A failed result passes its cause, and a fault passes its exception, to the task's handleFailure,
 * so every error ends in the task's failure path.
 */
using Siemens.Communication.VirtualSipServiceProvider;
using Siemens.UCSolutions.Sdk.Osc.Common.Exception;
using Siemens.UCSolutions.Sdk.Osc.Communication.Request;
using Siemens.Communication.VirtualSipServiceProvider.Tasks;
using Siemens.Diagnostics.Logging;
using Siemens.Communication.VirtualSipServiceProvider.SoundService;

namespace Siemens.Communication.VirtualSipServiceProvider.Tasks
{
    /// <summary>
    /// Callback Listener for <c>InvokeSoundCommandTask</c>.
    /// </summary>
    internal class InvokeSoundCommandTaskCallBackListener : SoundServiceCallbackListenerImpl
    {
        /// <summary>
        /// Parent <c>InvokeSoundCommandTask</c>.
        /// </summary>
        private InvokeSoundCommandTask parentTask;

        /// <summary>
        ///  Constructor for this <c>InvokeSoundCommandTaskCallBackListener</c>.
        /// </summary>
        /// <param name="task">Parent <c>InvokeSoundCommandTask</c>.</param>
        public InvokeSoundCommandTaskCallBackListener(InvokeSoundCommandTask task)
        {
            // Every callback uses this task without a null check, so a null task makes each one
            // throw.
            this.parentTask = task;
        }

        /// <summary>
        /// SoundServiceCallbackHandler.onResult delivers the InvokeSoundCommandReply as context,
        /// but this method does not use it.
        /// </summary>
        public override void onInvokeSoundCommand(ExecutionResult result, object context)
        {
            if (result.isSuccessful())
            {
                try
                {
                    // If the result listener throws, or ExecutionListener is null, the exception
                    // is turned into a failure. A throwing listener thus sees success and then
                    // failure for one request.
                    parentTask.ExecutionListener.onExecutionSucceeded(parentTask.CommandId);
                }
                catch (System.Exception e)
                {
                    parentTask.handleFailure(e);
                }
            }
            else
            {
                // The result's cause becomes the exception passed to the failure path.
                parentTask.handleFailure(result.getCause());
            }
        }


        /// <summary>
        /// <c>Logger</c> for InvokeSoundCommandTaskCallBackListener.
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();
        /// <summary>
        /// Faults are logged and reported to the parent task as a failure.
        /// </summary>
        public override void onFault(System.Exception exception, object context)
        {
            // A null context adds nothing after "context=". Logging happens before the failure is
            // reported.
            log.Error("onFault, context=" + context, exception);
            parentTask.handleFailure(exception);
        }


    }
}
