/*
 * Deletes one voice recording through the shared sound service delegate and reports the outcome to
 * a TaskExecutionListener. The constructor obtains the delegate and builds a
 * DeleteVoiceRecordingTaskCallBackListener bound to this task. execute sends the filename together
 * with that listener, and the listener later calls back into Filename, ExecutionListener and
 * handleFailure. Success is reported with the filename. Exceptions thrown while sending the
 * request, and failures reported by the listener, share one path into the base class's
 * onExecutionFailed.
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
    /// <c>Task</c> for Delete a voice recording.
    /// </summary>
    public class DeleteVoiceRecordingTask : Siemens.UCSolutions.Sdk.Osc.Common.Scheduling.Task
    {
        /// <summary>
        /// Default max attempts to delete a voice recording
        /// </summary>
        private const int MAX_ATTEMPTS = 1;

        /// <summary>
        /// <c>Logger</c> for DeleteVoiceRecordingTask.
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// <c>SoundService Delegate</c>
        /// </summary>
        private SoundServiceDelegate soundService;

        /// <summary>
        /// Callback listener for command <c>DeleteVoiceRecordingTaskCallBackListener</c> defined in the class <c>DeleteVoiceRecordingTaskCallBackListener</c>.
        /// </summary>
        private DeleteVoiceRecordingTaskCallBackListener deleteVoiceRecordingTaskCallBackListener;

        /// <summary>
        /// Filename for DeleteVoiceRecordingTask
        /// </summary>
        private readonly string filename;

        public DeleteVoiceRecordingTask(string filename, TaskExecutionListener resultListener) : base(60, resultListener)
        {

            // If the factory throws, the error is only logged and both fields stay null. execute
            // then throws NullReferenceException on the null delegate, and that exception goes to
            // handleFailure.
            try
            {
                soundService = SoundServiceDelegateFactory.getInstance();
                deleteVoiceRecordingTaskCallBackListener = new DeleteVoiceRecordingTaskCallBackListener(this);
            }
            catch (System.Exception e)
            {
                log.Error("SoundService Delegate Factory Error!", e);
            }

            // Assigned outside the try, so the filename is kept even when the delegate lookup
            // fails.
            this.filename = filename;
        }

        internal string Filename
        {
            get { return filename; }
        }

        /// <summary>
        /// Exposes the base class's listener so the callback listener can report success on the
        /// task's behalf.
        /// </summary>
        internal TaskExecutionListener ExecutionListener
        {
            get { return executionListener; }
        }

        /// <summary>
        /// Internal so the callback listener can use it. Send errors caught in execute and errors
        /// reported in the reply both end in the same onExecutionFailed call.
        /// </summary>
        internal void handleFailure(System.Exception e)
        {
            onExecutionFailed(e);
        }

        protected override void execute()
        {
            try
            {
                // The outcome reaches this task only through the callback listener passed here.
                // Only an exception thrown while sending the request is caught in this method.
                soundService.DeleteVoiceRecording(filename, deleteVoiceRecordingTaskCallBackListener, null);
            }
            catch (System.Exception e)
            {
                handleFailure(e);
            }
        }

    }
}
