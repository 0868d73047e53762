/*
 * Relays the outcome of a set-audio-schema-list request to its
 * SetAudioSchemaListConfigurationChangedTask. Success forwards the callback's second argument to
 * the task's execution listener. Failed results, listener exceptions and faults all reach the
 * task's public onExecutionFailed, which counts them and reruns the request up to three times.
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
    /// Callback Listener for <c>SetAudioSchemaListConfigurationChangedTask</c>.
    /// </summary>
    internal class SetAudioSchemaListConfigurationChangedTaskCallBackListener : SoundServiceCallbackListenerImpl
    {
        /// <summary>
        /// Parent <c>SetAudioSchemaListConfigurationChangedTask</c>.
        /// </summary>
        private SetAudioSchemaListConfigurationChangedTask parentTask;

        /// <summary>
        /// <c>Logger</c> for SetAudioSchemaListConfigurationChangedTaskCallBackListener.
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        public SetAudioSchemaListConfigurationChangedTaskCallBackListener(SetAudioSchemaListConfigurationChangedTask task)
        {
            // The result path uses the task without a null check.
            this.parentTask = task;
        }


        public override void onSetAudioSchemaListConfigurationChanged(ExecutionResult result, object reply)
        {
            if (result.isSuccessful())
            {
                try
                {
                    // If the result listener throws, the exception counts as a failure, and the
                    // whole schema list is sent again while attempts remain.
                    parentTask.ExecutionListener.onExecutionSucceeded(reply);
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
                // Faults go straight to the counting method. With a null parentTask they are
                // dropped.
                parentTask.onExecutionFailed(exception);
            }

        }


    }
}
