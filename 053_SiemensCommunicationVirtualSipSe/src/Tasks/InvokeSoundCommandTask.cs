/*
 * Sends one sound command, identified by a string id, through the shared sound service delegate
 * and reports the outcome to a TaskExecutionListener. The constructor obtains the delegate and
 * creates an InvokeSoundCommandTaskCallBackListener bound to this task. execute passes the id and
 * that listener to the delegate. The listener then reads CommandId and ExecutionListener on
 * success, or calls handleFailure on error, so send errors and reply errors end in the same base
 * class onExecutionFailed.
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
    /// <c>Task</c> for InvokeSoundCommand.
    /// </summary>
    public class InvokeSoundCommandTask : Siemens.UCSolutions.Sdk.Osc.Common.Scheduling.Task
    {
        /// <summary>
        /// Default max attempts to invoke a sound command
        /// </summary>
        private const int MAX_ATTEMPTS = 1;

        /// <summary>
        /// <c>Logger</c> for InvokeSoundCommandTask.
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// <c>SoundService Delegate</c>
        /// </summary>
        private SoundServiceDelegate soundService;

        /// <summary>
        /// Callback listener for command <c>InvokeSoundCommand</c> defined in the class <c>InvokeSoundCommandTaskCallBackListener</c>.
        /// </summary>
        private InvokeSoundCommandTaskCallBackListener invokeSoundCommandTaskCallBackListener;

        /// <summary>
        /// Command for InvokeSoundCommandTask
        /// </summary>
        private readonly string commandId;

        public InvokeSoundCommandTask(string commandId, TaskExecutionListener resultListener) : base(60, resultListener)
        {

            try
            {
                // If the factory throws, only a log entry is written and both fields stay null.
                // execute then throws on the null delegate and reports that through handleFailure.
                soundService = SoundServiceDelegateFactory.getInstance();
                invokeSoundCommandTaskCallBackListener = new InvokeSoundCommandTaskCallBackListener(this);
            }
            catch (System.Exception e)
            {
                log.Error("SoundService Delegate Factory Error!", e);
            }

            // Set outside the try, so the id survives a failed delegate lookup.
            this.commandId = commandId;
        }

        /// <summary>
        /// Read by the callback listener, which uses this id as the success value instead of the
        /// reply.
        /// </summary>
        internal string CommandId
        {
            get { return commandId; }
        }

        internal TaskExecutionListener ExecutionListener
        {
            get { return executionListener; }
        }

        /// <summary>
        /// Internal so the callback listener can report reply errors and faults along the same path
        /// as send errors.
        /// </summary>
        internal void handleFailure(System.Exception e)
        {
            onExecutionFailed(e);
        }

        protected override void execute()
        {
            try
            {
                // Only exceptions thrown while sending are caught here. The outcome arrives later
                // through the callback listener.
                soundService.InvokeSoundCommand(commandId, invokeSoundCommandTaskCallBackListener, null);
            }
            catch (System.Exception e)
            {
                handleFailure(e);
            }
        }
    }
}
