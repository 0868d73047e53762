/*
 * Plays one voice recording through the shared sound service delegate and reports the outcome to a
 * TaskExecutionListener. The constructor obtains the delegate and builds a
 * PlayVoiceRecordingTaskCallBackListener bound to this task. execute sends the filename with that
 * listener, and the listener later reads Filename and ExecutionListener or calls handleFailure.
 * Send errors and reply errors thus share the base class onExecutionFailed.
 */
using Siemens.Communication.VirtualSipServiceProvider;
using Siemens.Communication.VirtualSipServiceProvider.Tasks;
using Siemens.Communication.VirtualSipServiceProvider.SoundService;
using Siemens.Diagnostics.Logging;
using Siemens.UCSolutions.Sdk.Osc.Common.Scheduling;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.UCSolutions.Sdk.Osc.Communication.Request;

namespace Siemens.Communication.VirtualSipServiceProvider.Tasks
{
    /// <summary>
    /// <c>Task</c> for Play a voice recording.
    /// </summary>
    public class PlayVoiceRecordingTask : Siemens.UCSolutions.Sdk.Osc.Common.Scheduling.Task
    {
        /// <summary>
        /// Default max attempts to play a voice recording
        /// </summary>
        private const int MAX_ATTEMPTS = 1;

        /// <summary>
        /// <c>Logger</c> for PlayVoiceRecordingTask.
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// <c>SoundService Delegate</c>
        /// </summary>
        private SoundServiceDelegate soundService;

        /// <summary>
        /// Callback listener for command <c>PlayVoiceRecordingTask</c> defined in the class <c>PlayVoiceRecordingTaskCallBackListener</c>.
        /// </summary>
        private PlayVoiceRecordingTaskCallBackListener playVoiceRecordingTaskCallBackListener;

        /// <summary>
        /// Filename for PlayVoiceRecordingTask
        /// </summary>
        private readonly string filename;

        public PlayVoiceRecordingTask(string filename, TaskExecutionListener resultListener) : base(60, resultListener)
        {

            try
            {
                // If the factory throws, only a log entry is written and both fields stay null.
                // execute then throws on the null delegate, and that exception is reported through
                // handleFailure.
                soundService = SoundServiceDelegateFactory.getInstance();
                playVoiceRecordingTaskCallBackListener = new PlayVoiceRecordingTaskCallBackListener(this);
            }
            catch (System.Exception e)
            {
                log.Error("SoundService Delegate Factory Error!", e);
            }

            // Assigned outside the try, so it is kept even when the delegate lookup fails.
            this.filename = filename;
        }

        /// <summary>
        /// Read by the callback listener, which reports the filename as the success value.
        /// </summary>
        internal string Filename
        {
            get { return filename; }
        }

        internal TaskExecutionListener ExecutionListener
        {
            get { return executionListener; }
        }

        /// <summary>
        /// Internal so the callback listener can report reply errors along the same path as send
        /// errors.
        /// </summary>
        internal void handleFailure(System.Exception e)
        {
            onExecutionFailed(e);
        }

        protected override void execute()
        {
            try
            {
                // Only exceptions raised while sending are caught here. The outcome arrives
                // through the callback listener.
                soundService.PlayVoiceRecording(filename, playVoiceRecordingTaskCallBackListener, null);
            }
            catch (System.Exception e)
            {
                handleFailure(e);
            }
        }

    }
}
