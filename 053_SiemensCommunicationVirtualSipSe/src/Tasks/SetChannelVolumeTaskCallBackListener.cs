/*
 * Converts the sound service's answer to a set-channel-volume request into a result for its
 * SetChannelVolumeTask. Success forwards the callback's second argument to the task's execution
 * listener. A failed result passes its cause, and a fault passes its exception, to the task's
 * handleFailure.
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
    /// Callback Listener for <c>SetChannelVolumeTask</c>.
    /// </summary>
    internal class SetChannelVolumeTaskCallBackListener : SoundServiceCallbackListenerImpl
    {
        /// <summary>
        /// Parent <c>SetChannelVolumeTask</c>.
        /// </summary>
        private SetChannelVolumeTask parentTask;

        /// <summary>
        ///  Constructor for this <c>SetChannelVolumeTaskCallBackListener</c>.
        /// </summary>
        /// <param name="task">Parent <c>SetChannelVolumeTask</c>.</param>
        public SetChannelVolumeTaskCallBackListener(SetChannelVolumeTask task)
        {
            // Every callback uses this task directly, so it must not be null.
            this.parentTask = task;
        }

        /// <summary>
        /// SoundServiceCallbackHandler.onResult calls this with the SetChannelVolumeReply in the
        /// position named context, so the success value is that reply.
        /// </summary>
        public override void onChangeChannelVolume(ExecutionResult result, object context)
        {
            if (result.isSuccessful())
            {
                try
                {
                    // If the result listener throws, or ExecutionListener is null, the exception
                    // is caught and reported as a failure, so a throwing listener sees success and
                    // then failure.
                    parentTask.ExecutionListener.onExecutionSucceeded(context);
                }
                catch (System.Exception e)
                {
                    parentTask.handleFailure(e);
                }
            }
            else
            {
                // The cause stored in the result becomes the failure exception.
                parentTask.handleFailure(result.getCause());
            }
        }


        /// <summary>
        /// <c>Logger</c> for SetChannelVolumeTaskCallBackListener.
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
