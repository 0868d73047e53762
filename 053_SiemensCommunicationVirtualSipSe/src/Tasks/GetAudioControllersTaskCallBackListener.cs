/*
 * Relays the outcome of a get-audio-controllers request to its GetAudioControllersTask. Success
 * forwards the reply object to the task's execution listener. A failed result or a fault ends in
 * the task's public onExecutionFailed, which counts the failure and calls run() again up to three
 * times before telling the result listener.
 */
using Siemens.Communication.VirtualSipServiceProvider;
using Siemens.Communication.VirtualSipServiceProvider.Tasks;
using Siemens.Communication.VirtualSipServiceProvider.SoundService;
using Siemens.Diagnostics.Logging;
using Siemens.UCSolutions.Sdk.Osc.Common.Exception;

namespace Siemens.Communication.VirtualSipServiceProvider.Tasks
{
    /// <summary>
    /// Callback Listener for <c>GetAudioControllersTask</c>.
    /// </summary>
    internal class GetAudioControllersTaskCallBackListener : SoundServiceCallbackListenerImpl
    {
        /// <summary>
        /// Parent <c>GetAudioControllersTask</c>.
        /// </summary>
        private GetAudioControllersTask parentTask;

        /// <summary>
        /// <c>Logger</c> for GetAudioControllersTaskCallBackListener.
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        public GetAudioControllersTaskCallBackListener(GetAudioControllersTask task)
        {
            // Stored for every later callback; the result path dereferences it without a null
            // check.
            this.parentTask = task;
        }


        public override void onGetAudioControllers(ExecutionResult result, object reply)
        {
            if (result.isSuccessful())
            {
                try
                {
                    // If the result listener throws, the exception counts as a failure of the
                    // task, so the whole request is rerun while attempts remain.
                    parentTask.ExecutionListener.onExecutionSucceeded(reply);
                }
                catch (System.Exception e)
                {
                    parentTask.handleFailure(e);
                }
            }
            else
            {
                // Goes through handleFailure and therefore uses up one of the task's attempts.
                parentTask.handleFailure(result.getCause());
            }
        }

        public override void onFault(System.Exception exception, object context)
        {
            // parentTask is null only when the listener was built with a null task, and in that
            // case the fault is dropped.
            if (parentTask != null)
            {
                parentTask.onExecutionFailed(exception);
            }

        }


    }
}
