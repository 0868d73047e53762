/*
 * Passes the outcome of a get-audio-device-collection request to GetAudioDeviceCollectionTask. A
 * successful result forwards the callback's second argument to the task's execution listener.
 * Failed results, listener exceptions and faults go to the task's onExecutionFailed, where they
 * are counted and retried.
 */
using Siemens.Communication.VirtualSipServiceProvider;
using Siemens.Communication.VirtualSipServiceProvider.Tasks;
using Siemens.Communication.VirtualSipServiceProvider.SoundService;
using Siemens.Diagnostics.Logging;
using Siemens.UCSolutions.Sdk.Osc.Common.Exception;
using Siemens.UCSolutions.Sdk.Osc.Communication.Request;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.Communication.VirtualSipServiceProvider.Tasks
{
    /// <summary>
    /// Callback Listener for <c>GetAudioDeviceCollectionTask</c>.
    /// </summary>
    internal class GetAudioDeviceCollectionTaskCallBackListener : SoundServiceCallbackListenerImpl
    {
        /// <summary>
        /// Parent <c>GetAudioDeviceCollectionTask</c>.
        /// </summary>
        private GetAudioDeviceCollectionTask parentTask;

        /// <summary>
        /// <c>Logger</c> for GetAudioDeviceCollectionTaskCallBackListener.
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        public GetAudioDeviceCollectionTaskCallBackListener(GetAudioDeviceCollectionTask task)
        {
            // Required for the result path, which dereferences the task without a null check.
            this.parentTask = task;
        }


        /// <summary>
        /// SoundServiceCallbackHandler.onResult passes the GetAudioDeviceCollectionReply in the
        /// position named context here, so the success value is that reply object.
        /// </summary>
        public override void onGetAudioDeviceCollection(ExecutionResult result, object context)
        {
            if (result.isSuccessful())
            {
                try
                {
                    // An exception from the result listener is treated as a task failure, which
                    // reruns the request while attempts remain.
                    parentTask.ExecutionListener.onExecutionSucceeded(context);
                }
                catch (System.Exception e)
                {
                    parentTask.handleFailure(e);
                }
            }
            else
            {
                // Through handleFailure, so a failed result uses up one attempt.
                parentTask.handleFailure(result.getCause());
            }
        }

        public override void onFault(System.Exception exception, object context)
        {
            if (parentTask != null)
            {
                // A fault skips handleFailure but reaches the same counting method. When
                // parentTask is null the fault is silently dropped.
                parentTask.onExecutionFailed(exception);
            }

        }


    }
}
