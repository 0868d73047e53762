using System;
using Siemens.Diagnostics.Logging;
using Siemens.UCSolutions.Sdk.Osc.Common.Scheduling;
using Siemens.UCSolutions.Sdk.Osc.Communication.Request;
using Siemens.Communication.VirtualSipServiceProvider.CallManager;

namespace Siemens.Communication.VirtualSipServiceProvider.Tasks
{
    /// <summary>
    /// Accept call task which is executed by <see cref="TaskExecutor"/>.
    /// </summary>
    public class AcceptCallTask : Task
    {
        #region fields

        /// <summary>
        /// Logger for AcceptCallTask
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// Not read by the code shown.
        /// </summary>
        private const int MAX_ATTEMPTS = 1;

        CallManagerDelegate callManager = null;

        private readonly ICallManagerCallbackListener callManagerCallbackListener;

        #endregion fields


        #region ~constructors

        /// <summary>
        /// Constructs an AcceptCallTask.
        /// </summary>
        /// <param name="resultListener">TaskExecutionListener instance for accepting call task</param>
        /// <param name="callbackListener">CallManagerCallbackListener instance for accepting call task</param>
        public AcceptCallTask(TaskExecutionListener resultListener, ICallManagerCallbackListener callbackListener) : base(60, resultListener)
        {
            // A factory failure is only logged, so the task is still built with a null
            // callManager.
            try
            {
                this.callManager = CallManagerDelegateFactory.getInstance();
            }
            catch (Exception e)
            {
                log.Error("Call Control Delegate Factory Error!", e);
            }
            // The listener is stored even when the factory threw, because execute passes it on.
            this.callManagerCallbackListener = callbackListener;
        }

        #endregion ~constructors


        #region ~methods

        /// <summary>
        /// Execute AcceptCallTask, the method called by TaskExecutor after finding the task and running.
        /// Accepts the call.
        /// </summary>
        protected override void execute()
        {
            // If callManager stayed null, the call below throws and the failure path reports it
            // instead of crashing the executor.
            try
            {
                // The listener gets the call-manager outcome; the context argument is always null
                // here.
                this.callManager.AcceptCall(callManagerCallbackListener, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        private void handleFailure(Exception e)
        {
            // Routes any exception from AcceptCall to the base task's failure reporting.
            onExecutionFailed(e);
        }

        #endregion ~methods
    }
}
