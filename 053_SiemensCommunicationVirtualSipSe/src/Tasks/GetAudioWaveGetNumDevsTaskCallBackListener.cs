/*
 * Relays the outcome of a wave-device-count request to its GetAudioWaveGetNumDevsTask. Success
 * forwards the callback's second argument to the task's execution listener. A failed result, a
 * listener exception or a fault is handed back to the task's failure methods.
 */
using Siemens.Communication.VirtualSipServiceProvider;
using Siemens.Communication.VirtualSipServiceProvider.Tasks;
using Siemens.Communication.VirtualSipServiceProvider.SoundService;
using Siemens.Diagnostics.Logging;
using Siemens.UCSolutions.Sdk.Osc.Common.Exception;

namespace Siemens.Communication.VirtualSipServiceProvider.Tasks
{
    /// <summary>
    /// Callback Listener for <c>GetAudioWaveGetNumDevsTask</c>.
    /// </summary>
    internal class GetAudioWaveGetNumDevsTaskCallBackListener : SoundServiceCallbackListenerImpl
    {
        /// <summary>
        /// Parent <c>GetAudioWaveGetNumDevsTask</c>.
        /// </summary>
        private GetAudioWaveGetNumDevsTask parentTask;

        /// <summary>
        /// <c>Logger</c> for GetAudioWaveGetNumDevsTaskCallBackListener.
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        public GetAudioWaveGetNumDevsTaskCallBackListener(GetAudioWaveGetNumDevsTask task)
        {
            // The result path uses the stored task without a check, so it must not be null.
            this.parentTask = task;
        }


        /// <summary>
        /// SoundServiceCallbackHandler.onResult calls this with the GetAudioWaveGetNumDevsReply as
        /// the argument named context, so the success value is that reply object.
        /// </summary>
        public override void onGetAudioWaveGetNumDevs(ExecutionResult result, object context)
        {
            if (result.isSuccessful())
            {
                try
                {
                    // Exceptions from the result listener are caught and reported as a failure
                    // rather than escaping to the caller, and so is a null ExecutionListener.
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

        public override void onFault(System.Exception exception, object context)
        {
            if (parentTask != null)
            {
                // Faults call onExecutionFailed directly instead of handleFailure, and are dropped
                // when parentTask is null.
                parentTask.onExecutionFailed(exception);
            }

        }


    }
}
