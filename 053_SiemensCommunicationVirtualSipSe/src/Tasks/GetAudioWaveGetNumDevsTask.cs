/*
 * Asks the sound-service delegate for the wave device counts and handles failures with its own
 * retry logic. execute passes the callback listener built for this task. An exception thrown there
 * goes through handleFailure into onExecutionFailed, including the one raised when the constructor
 * could not get the delegate and soundService is null. That method reruns the task until the
 * attempts are spent and then reports to the listener given at construction.
 */
using Siemens.Communication.VirtualSipServiceProvider.SoundService;
using Siemens.Diagnostics.Logging;
using Siemens.UCSolutions.Sdk.Osc.Common.Scheduling;

namespace Siemens.Communication.VirtualSipServiceProvider.Tasks
{
    /// <summary>
    /// <c>Task</c> for Get Audio WaveGetNumDevs: the numbers of wave devices of the softphone's
    /// machine; a failure is retried up to three times.
    /// </summary>
    internal class GetAudioWaveGetNumDevsTask : Siemens.UCSolutions.Sdk.Osc.Common.Scheduling.Task
    {
        private const int MAX_ATTEMPTS = 3;

        private int _iAttempts = 0;

        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        private GetAudioWaveGetNumDevsTaskCallBackListener getAudioWaveGetNumDevsTaskCallBackListener;

        private SoundServiceDelegate soundService;

        public GetAudioWaveGetNumDevsTask(TaskExecutionListener resultListener) : base(60, resultListener)
        {
            try
            {
                soundService = SoundServiceDelegateFactory.getInstance();
                getAudioWaveGetNumDevsTaskCallBackListener = new GetAudioWaveGetNumDevsTaskCallBackListener(this);
            }
            catch (System.Exception e)
            {
                log.Error("GetAudioWaveGetNumDevsTask Delegate Factory Error!", e);
            }
        }

        /// <summary>
        /// Exposes the listener the base holds to other types in this assembly.
        /// </summary>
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
                soundService.GetAudioWaveGetNumDevs(getAudioWaveGetNumDevsTaskCallBackListener, null);
            }
            catch (System.Exception e)
            {
                handleFailure(e);
            }
        }

        /// <summary>
        /// Declared with new, so it hides the base's method: handleFailure reaches this version,
        /// but a call through a reference of the base Task type reaches the base's own.
        /// </summary>
        public new void onExecutionFailed(System.Exception e)
        {
            log.Error("", e);

            // The count is kept across runs: failures 1 to 3 call run again, and the fourth passes
            // the error on, so the request is tried at most four times.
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
    }
}
