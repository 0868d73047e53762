using Siemens.Communication.VirtualSipServiceProvider;
using Siemens.Communication.VirtualSipServiceProvider.SoundService;
using Siemens.Diagnostics.Logging;
using Siemens.UCSolutions.Sdk.Osc.Common.Scheduling;
using Siemens.Communication.VirtualSipServiceProvider.Tasks;

namespace Siemens.Communication.VirtualSipServiceProvider.Tasks
{
    /// <summary>
    /// <c>Task</c> for Get Audio Controllers.
    /// </summary>
    internal class GetAudioControllersTask : Siemens.UCSolutions.Sdk.Osc.Common.Scheduling.Task, TaskExecutionListener
    {
        /// <summary>
        /// Default number of attempts
        /// </summary>
        private const int MAX_ATTEMPTS = 3;

        /// <summary>
        /// Counts the failures seen so far. Retrying continues while the count is at most
        /// MAX_ATTEMPTS, which allows up to 3 reruns after the first try.
        /// </summary>
        private int _iAttempts = 0;

        /// <summary>
        /// <c>Logger</c> for GetAudioControllersTask.
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// Callback listener for command <c>GetAudioControllersTask</c>.
        /// </summary>
        private GetAudioControllersTaskCallBackListener getAudioControllersTaskCallBackListener;

        /// <summary>
        /// <c>SoundService Delegate</c>
        /// </summary>
        private SoundServiceDelegate soundService;

        /// <summary>
        /// Fetches the audio controllers and retries on failure. The task is also a
        /// TaskExecutionListener, so onExecutionFailed below takes the place of the base failure
        /// path.
        /// </summary>
        public GetAudioControllersTask(TaskExecutionListener resultListener) : base(60, resultListener)
        {

            try
            {
                // If this throws, execute fails on each try and the retries run out after 3
                // reruns.
                soundService = SoundServiceDelegateFactory.getInstance();
                getAudioControllersTaskCallBackListener = new GetAudioControllersTaskCallBackListener(this);
            }
            catch (System.Exception e)
            {
                log.Error("GetAudioControllersTask Delegate Factory Error!", e);
            }
        }

        internal TaskExecutionListener ExecutionListener
        {
            get { return executionListener; }
        }

        internal void handleFailure(System.Exception e)
        {
            onExecutionFailed(e);
        }


        protected override void execute()
        {
            try
            {
                soundService.GetAudioControllers(getAudioControllersTaskCallBackListener, null);
            }
            catch (System.Exception e)
            {
                // handleFailure goes to this class's onExecutionFailed, which retries, rather than
                // reporting straight away.
                handleFailure(e);
            }
        }

        /// <summary>
        /// Example: the first failure sets the count to 1 and reruns; the fourth failure sets it to
        /// 4 and stops. After the last failure the result listener is notified.
        /// </summary>
        public void onExecutionFailed(System.Exception e)
        {
            log.Error("", e);

            ++_iAttempts;

            if (_iAttempts <= MAX_ATTEMPTS)
            {
                log.Info("Run");
                run();
            }
            else
            {
                executionListener.onExecutionFailed(e);
            }
        }

        /// <summary>
        /// Left empty: stop and success events for this task are ignored.
        /// </summary>
        public void onExecutionStopped(int attempts)
        {
        }

        public void onExecutionSucceeded(object result)
        {
        }
    }
}
