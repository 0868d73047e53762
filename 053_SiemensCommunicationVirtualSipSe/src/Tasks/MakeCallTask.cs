using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.Communication.SipServiceProvider;
using Siemens.UCSolutions.Sdk.Osc.Common.Scheduling;
using Siemens.Communication.VirtualSipServiceProvider.LineManager;

namespace Siemens.Communication.VirtualSipServiceProvider.Tasks
{
    /// <summary>
    /// <c>Task</c> for make a call without callcontrol.
    /// </summary>
    public class MakeCallTask : Siemens.UCSolutions.Sdk.Osc.Common.Scheduling.Task
    {
        /// <summary>
        /// Default max attempts to make a call
        /// </summary>
        private const int MAX_ATTEMPTS = 1;

        /// <summary>
        /// <c>Logger</c> for MakeCallTask.
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// <c>Line Manager Delegate</c>
        /// </summary>
        private LineManagerDelegate lineManager;

        /// <summary>
        /// Callback listener for command <c>MakeCallWithoutCallControl</c> defined in the class <c>MakeCallTaskCallBackListener</c>.
        /// </summary>
        private MakeCallTaskCallBackListener makeCallTaskCallBackListener;

        /// <summary>
        /// The LineId
        /// </summary>
        private readonly string lineId;

        /// <summary>
        /// The destination number
        /// </summary>
        private readonly string destination;

        /// <summary>
        /// The type of the media, audio and video or only audio
        /// </summary>
        private readonly MediaTypes mediaTypes;

        /// <summary>
        /// Schedules a single call through the line manager and reports the outcome to the result
        /// listener. The base is constructed with 60 and the result listener.
        /// </summary>
        public MakeCallTask(string lineId, string destination, MediaTypes mediaTypes, TaskExecutionListener resultListener) : base(60, resultListener)
        {
            try
            {
                // If the factory throws, the error is only logged and both fields stay null.
                // execute then throws on its first call, and that exception is reported through
                // handleFailure.
                lineManager = LineManagerDelegateFactory.getInstance();
                makeCallTaskCallBackListener = new MakeCallTaskCallBackListener(this);
            }
            catch (System.Exception e)
            {
                log.Error("LineManager Delegate Factory Error!", e);
            }

            // These fields are assigned after the try block, so they are set even when the
            // delegate lookup fails.
            this.lineId = lineId;
            this.destination = destination;
            this.mediaTypes = mediaTypes;
        }

        internal string Destination
        {
            get { return destination; }
        }

        internal TaskExecutionListener ExecutionListener
        {
            get { return executionListener; }
        }

        internal void handleFailure(System.Exception e)
        {
            onExecutionFailed(e);
        }

        /// <summary>
        /// A synchronous throw from MakeCall becomes an execution failure. The asynchronous result
        /// arrives later through makeCallTaskCallBackListener.
        /// </summary>
        protected override void execute()
        {

            try
            {
                // No context object is passed, so the callback receives null as its context.
                lineManager.MakeCall(lineId, destination, mediaTypes, makeCallTaskCallBackListener, null);
            }
            catch (System.Exception e)
            {
                handleFailure(e);
            }
        }

    }
}
