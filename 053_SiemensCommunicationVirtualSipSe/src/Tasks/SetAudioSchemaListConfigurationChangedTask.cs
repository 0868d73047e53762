/*
 * Sends an array of audio schemas to the sound service as a changed configuration, and retries on
 * failure. The constructor stores the array, obtains the delegate and creates a callback listener
 * bound to this task. execute sends the schemas with that listener. Send errors and failure
 * callbacks both reach this class's onExecutionFailed, which counts them in _iAttempts and calls
 * run() again until the count exceeds MAX_ATTEMPTS. Success is reported by the callback listener
 * through ExecutionListener, not by this task.
 */
using Siemens.Communication.VirtualSipServiceProvider;
using Siemens.Communication.VirtualSipServiceProvider.SoundService;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.SoundService.Audio;
using Siemens.UCSolutions.Sdk.Osc.Common.Scheduling;
using Siemens.UCSolutions.Sdk.Osc.Communication.Request;
using Siemens.Communication.VirtualSipServiceProvider.Tasks;

namespace Siemens.Communication.VirtualSipServiceProvider.Tasks
{
    /// <summary>
    /// <c>Task</c> for Set Audio Schema List Configuration Changed.
    /// </summary>
    internal class SetAudioSchemaListConfigurationChangedTask : Siemens.UCSolutions.Sdk.Osc.Common.Scheduling.Task, TaskExecutionListener
    {
        /// <summary>
        /// Default number of attempts
        /// </summary>
        private const int MAX_ATTEMPTS = 3;

        /// <summary>
        /// Never reset, so it counts every failure over the task object's life.
        /// </summary>
        private int _iAttempts = 0;
       
        /// <summary>
        /// Audio Schema Array
        /// </summary>
        private readonly Schema[] _schemas;
         
        /// <summary>
        /// Exposes the base class's listener so the callback listener can report success directly.
        /// </summary>
        internal TaskExecutionListener ExecutionListener
        {
            get { return executionListener; }
        }
        /// <summary>
        /// <c>Logger</c> for SetAudioSchemaListConfigurationChangedTask.
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// Callback listener for command <c>SetAudioSchemaListConfigurationChangedTask</c>.
        /// </summary>
        private SetAudioSchemaListConfigurationChangedTaskCallBackListener setAudioSchemaListConfigurationChangedTaskCallBackListener;

        /// <summary>
        /// <c>SoundService Delegate</c>
        /// </summary>
        private SoundServiceDelegate soundService;

        public SetAudioSchemaListConfigurationChangedTask(Schema[] schemas, TaskExecutionListener resultListener) : base(60, resultListener)
        {
            try
            {
                // Assigned first inside the try, so the schemas are kept even if the factory call
                // below throws.
                _schemas = schemas;
                
                // On a factory error both fields stay null. Each execute then throws on the null
                // delegate, and those failures are counted and retried.
                soundService = SoundServiceDelegateFactory.getInstance();
                setAudioSchemaListConfigurationChangedTaskCallBackListener = new SetAudioSchemaListConfigurationChangedTaskCallBackListener(this);
            }
            catch (System.Exception e)
            {
                log.Error("SetAudioSchemaListConfigurationChangedTask Delegate Factory Error!", e);
            }
        }

        internal void handleFailure(System.Exception e)
        {
            // Resolves to this class's public onExecutionFailed, so every failure is counted.
            onExecutionFailed(e);
        }


        protected override void execute()
        {
            try
            {
                // readonly fixes only the array reference: the same array object is passed on
                // every attempt, and changes to its elements before a rerun are sent as they are.
                soundService.SetAudioSchemaListConfigurationChanged(_schemas, setAudioSchemaListConfigurationChangedTaskCallBackListener, null);
            }
            catch (System.Exception e)
            {
                handleFailure(e);
            }
        }

        /// <summary>
        /// Example: failure 4 raises the count above 3 and is forwarded to the result listener.
        /// </summary>
        public void onExecutionFailed(System.Exception e)
        {
            log.Error("", e);

            // Incremented before the test, so counts 1 to 3 rerun and count 4 stops, giving the
            // first run plus three reruns.
            ++_iAttempts;

            if (_iAttempts <= MAX_ATTEMPTS)
            {
                log.Info("Run");
                // The rerun is started from inside the failure handler.
                run();
            }
            else
            {
                // The exception forwarded is the latest failure, not the first one.
                executionListener.onExecutionFailed(e);
            }
        }

        public void onExecutionStopped(int attempts)
        {
            log.Error("SetAudioSchemaListConfigurationChangedTask onExecutionStopped NOT IMPLEMENTED");
        }

        public void onExecutionSucceeded(object result)
        {
            log.Error("SetAudioSchemaListConfigurationChangedTask onExecutionSucceeded NOT IMPLEMENTED");
        }
    }
}
