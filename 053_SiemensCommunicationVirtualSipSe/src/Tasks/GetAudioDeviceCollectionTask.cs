/*
 * Fetches the audio device collection from the sound service and retries on failure. The
 * constructor obtains the delegate and creates a callback listener bound to this task. execute
 * sends the request. Send errors and failure callbacks both reach onExecutionFailed, which counts
 * them in _iAttempts and calls run() again until more than MAX_ATTEMPTS failures have been seen.
 * The task also implements TaskExecutionListener itself, and its stop and success methods only
 * write a log entry.
 */
using Siemens.Communication.VirtualSipServiceProvider;
using Siemens.Communication.VirtualSipServiceProvider.SoundService;
using Siemens.Diagnostics.Logging;
using Siemens.UCSolutions.Sdk.Osc.Common.Scheduling;
using Siemens.UCSolutions.Sdk.Osc.Communication.Request;
using Siemens.Communication.VirtualSipServiceProvider.Tasks;

namespace Siemens.Communication.VirtualSipServiceProvider.Tasks
{
    /// <summary>
    /// <c>Task</c> for Get Audio Device Collection.
    /// </summary>
    public class GetAudioDeviceCollectionTask : Siemens.UCSolutions.Sdk.Osc.Common.Scheduling.Task, TaskExecutionListener
    {
        /// <summary>
        /// Default number of attempts
        /// </summary>
        private const int MAX_ATTEMPTS = 3;

        /// <summary>
        /// Never reset, so it counts every failure this task object sees, not only consecutive
        /// ones.
        /// </summary>
        private int _iAttempts = 0;

        /// <summary>
        /// <c>Logger</c> for GetAudioDeviceCollectionTask.
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// Callback listener for command <c>GetAudioDeviceCollectionTask</c>.
        /// </summary>
        private GetAudioDeviceCollectionTaskCallBackListener getAudioDeviceCollectionTaskCallBackListener;

        /// <summary>
        /// <c>SoundService Delegate</c>
        /// </summary>
        private SoundServiceDelegate soundService;

        public GetAudioDeviceCollectionTask(TaskExecutionListener resultListener) : base(60, resultListener)
        {

            // If the factory throws, both fields stay null. Each execute then throws on the null
            // delegate, and those failures are counted like any other, giving three reruns before
            // the result listener is told.
            try
            {
                soundService = SoundServiceDelegateFactory.getInstance();
                getAudioDeviceCollectionTaskCallBackListener = new GetAudioDeviceCollectionTaskCallBackListener(this);
            }
            catch (System.Exception e)
            {
                log.Error("GetAudioDeviceCollectionTask Delegate Factory Error!", e);
            }
        }

        /// <summary>
        /// Read by the callback listener, which reports success straight to the result listener
        /// rather than through this task.
        /// </summary>
        internal TaskExecutionListener ExecutionListener
        {
            get { return executionListener; }
        }

        internal void handleFailure(System.Exception e)
        {
            // Resolves to this class's public onExecutionFailed, so every failure path goes
            // through the retry counter.
            onExecutionFailed(e);
        }


        protected override void execute()
        {
            try
            {
                // The reply arrives at GetAudioDeviceCollectionTaskCallBackListener, which routes
                // failures back into this task.
                soundService.GetAudioDeviceCollection(getAudioDeviceCollectionTaskCallBackListener, null);
            }
            catch (System.Exception e)
            {
                handleFailure(e);
            }
        }

        /// <summary>
        /// Example: failures 1 to 3 each rerun the task; failure 4 logs. The final failure is
        /// forwarded to the result listener.
        /// </summary>
        public void onExecutionFailed(System.Exception e)
        {
            log.Error("", e);

            // Incremented before the test. With MAX_ATTEMPTS at 3, counts 1, 2 and 3 each call
            // run(), so the request gets its first run plus three reruns.
            ++_iAttempts;

            if (_iAttempts <= MAX_ATTEMPTS)
            {
                log.Info("Run");
                run();
            }
            else if (executionListener != null)
            {
                // The exception passed on is the latest failure, not the first. If there is no
                // result listener, the final failure is only logged.
                executionListener.onExecutionFailed(e);
            }
        }

        public void onExecutionStopped(int attempts)
        {
            log.Error("GetAudioDeviceCollectionTask onExecutionStopped");
        }

        public void onExecutionSucceeded(object result)
        {
            log.Error("GetAudioDeviceCollectionTask onExecutionSucceeded");
        }
    }
}
