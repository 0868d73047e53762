/*
 * Turns the sound service's answer to a delete-recording request into a result for the
 * DeleteVoiceRecordingTask that created it. A successful result is reported to the task's
 * execution listener, with the task's filename as the value. A failed result passes its cause, and
 * a fault passes its exception, to the task's handleFailure.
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
    /// Callback Listener for <c>DeleteVoiceRecordingTask</c>.
    /// </summary>
    internal class DeleteVoiceRecordingTaskCallBackListener : SoundServiceCallbackListenerImpl
    {
        /// <summary>
        /// Parent <c>DeleteVoiceRecordingTask</c>.
        /// </summary>
        private DeleteVoiceRecordingTask parentTask;

        /// <summary>
        ///  Constructor for this <c>DeleteVoiceRecordingTaskCallBackListener</c>.
        /// </summary>
        /// <param name="task">Parent <c>DeleteVoiceRecordingTask</c>.</param>
        public DeleteVoiceRecordingTaskCallBackListener(DeleteVoiceRecordingTask task)
        {
            // The task must not be null, because every callback uses it without a check.
            this.parentTask = task;
        }

        public override void onDeleteVoiceRecording(ExecutionResult result, object context)
        {
            if (result.isSuccessful())
            {
                try
                {
                    // The filename, not the reply, is the success value. If the result listener
                    // throws, or ExecutionListener is null, the exception is caught and reported
                    // as a failure. A listener that throws therefore receives a success call
                    // followed by a failure call for the same request.
                    parentTask.ExecutionListener.onExecutionSucceeded(parentTask.Filename);
                }
                catch (System.Exception e)
                {
                    parentTask.handleFailure(e);
                }
            }
            else
            {
                // The cause carried by the result becomes the exception passed to the task's
                // failure path.
                parentTask.handleFailure(result.getCause());
            }
        }


        /// <summary>
        /// <c>Logger</c> for DeleteVoiceRecordingTaskCallBackListener.
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();
        /// <summary>
        /// Faults are logged and reported to the parent task as a failure.
        /// </summary>
        public override void onFault(System.Exception exception, object context)
        {
            // A null context adds nothing after "context=". The exception is logged before the
            // task reports it.
            log.Error("onFault, context=" + context, exception);
            parentTask.handleFailure(exception);
        }


    }
}
