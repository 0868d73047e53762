/*
 * Sets the volume of one audio channel through the shared sound service delegate and reports the
 * outcome to a TaskExecutionListener. The constructor obtains the delegate and creates a
 * SetChannelVolumeTaskCallBackListener bound to this task. execute passes the stored channel and
 * that listener to the delegate. Send errors caught here and errors reported by the listener both
 * go through handleFailure into the base class onExecutionFailed.
 */
using Siemens.Communication.VirtualSipServiceProvider;
using Siemens.Communication.VirtualSipServiceProvider.Tasks;
using Siemens.Communication.VirtualSipServiceProvider.SoundService;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.SoundService.Audio;
using Siemens.UCSolutions.Sdk.Osc.Common.Scheduling;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.UCSolutions.Sdk.Osc.Communication.Request;

namespace Siemens.Communication.VirtualSipServiceProvider.Tasks
{
    /// <summary>
    /// <c>Task</c> for SetChannelVolume.
    /// </summary>
    public class SetChannelVolumeTask : Siemens.UCSolutions.Sdk.Osc.Common.Scheduling.Task
    {
        /// <summary>
        /// Default max attempts to set the channel volume
        /// </summary>
        private const int MAX_ATTEMPTS = 1;

        /// <summary>
        /// <c>Logger</c> for SetChannelVolumeTask.
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// <c>SoundService Delegate</c>
        /// </summary>
        private SoundServiceDelegate soundService;

        /// <summary>
        /// Callback listener for command <c>SetChannelVolume</c> defined in the class <c>SetChannelVolumeTaskCallBackListener</c>.
        /// </summary>
        private SetChannelVolumeTaskCallBackListener setChannelVolumeTaskCallBackListener;

        /// <summary>
        /// audioChannel for SetChannelVolumeTask
        /// </summary>
        private readonly Channel audioChannel;

        public SetChannelVolumeTask(Channel audioChannel, TaskExecutionListener resultListener) : base(60, resultListener)
        {

            try
            {
                // If the factory throws, only a log entry is written and both fields stay null.
                // execute then throws on the null delegate and reports that exception through
                // handleFailure.
                soundService = SoundServiceDelegateFactory.getInstance();
                setChannelVolumeTaskCallBackListener = new SetChannelVolumeTaskCallBackListener(this);
            }
            catch (System.Exception e)
            {
                log.Error("SoundService Delegate Factory Error!", e);
            }

            // Stored outside the try, so the channel is kept even when the delegate lookup fails.
            this.audioChannel = audioChannel;
        }

        /// <summary>
        /// Lets the callback listener report success to the result listener directly.
        /// </summary>
        internal TaskExecutionListener ExecutionListener
        {
            get { return executionListener; }
        }

        internal void handleFailure(System.Exception e)
        {
            // Internal so the callback listener can use the same failure path as execute.
            onExecutionFailed(e);
        }

        protected override void execute()
        {
            try
            {
                // Only exceptions raised while sending are caught here. The result comes back
                // through the callback listener.
                soundService.SetChannelVolume(audioChannel, setChannelVolumeTaskCallBackListener, null);
            }
            catch (System.Exception e)
            {
                handleFailure(e);
            }
        }

    }
}
