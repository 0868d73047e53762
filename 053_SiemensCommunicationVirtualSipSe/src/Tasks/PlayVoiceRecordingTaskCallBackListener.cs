/*
 * Converts the sound service's answer to a play-recording request into a result for its
 * PlayVoiceRecordingTask. Success reports the task's filename to the task's execution listener. A
 * failed result passes its cause, and a fault passes its exception, to the task's handleFailure.
 */
using Siemens.Communication.VirtualSipServiceProvider;
using Siemens.Communication.VirtualSipServiceProvider.Tasks;
using Siemens.Communication.VirtualSipServiceProvider.SoundService;
using Siemens.Diagnostics.Logging;
using Siemens.UCSolutions.Sdk.Osc.Common.Exception;

namespace Siemens.Communication.VirtualSipServiceProvider.Tasks
{
    /// <summary>
    /// Callback Listener for <c>PlayVoiceRecordingTask</c>.
    /// </summary>
    internal class PlayVoiceRecordingTaskCallBackListener : SoundServiceCallbackListenerImpl
    {
        /// <summary>
        /// Parent <c>PlayVoiceRecordingTask</c>.
        /// </summary>
        private PlayVoiceRecordingTask parentTask;

        /// <summary>
        ///  Constructor for this <c>PlayVoiceRecordingTaskCallBackListener</c>.
        /// </summary>
        /// <param name="task">Parent <c>PlayVoiceRecordingTask</c>.</param>
        public PlayVoiceRecordingTaskCallBackListener(PlayVoiceRecordingTask task)
        {
            // Every callback dereferences this task without a check, so it must not be null.
            this.parentTask = task;
        }

        public override void onPlayVoiceRecording(ExecutionResult result, object context)
        {
            if (result.isSuccessful())
            {
                try
                {
                    // The filename, not the reply, is the success value. If the listener throws,
                    // or ExecutionListener is null, the exception is caught and reported as a
                    // failure, so one request can yield a success call followed by a failure call.
                    parentTask.ExecutionListener.onExecutionSucceeded(parentTask.Filename);
                }
                catch (System.Exception e)
                {
                    parentTask.handleFailure(e);
                }
            }
            else
            {
                // The result's cause becomes the failure exception.
                parentTask.handleFailure(result.getCause());
            }
        }


        /// <summary>
        /// <c>Logger</c> for PlayVoiceRecordingTaskCallBackListener.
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
