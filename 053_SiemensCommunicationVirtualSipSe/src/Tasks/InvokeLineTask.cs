/*
 * Runs an invoke-line request for one line id as a scheduled Task and routes its outcome back to
 * the task's listener. The constructor takes the line-manager delegate from its factory and
 * creates a callback listener bound to this task. execute passes the line id and that listener to
 * the delegate with a null context; an exception thrown by the call fails the task at once. Later,
 * the listener's onInvokeLine reports the line id on success or fails the task with the result's
 * cause, and onFault logs the exception and fails the task.
 */
using Siemens.UCSolutions.Sdk.Osc.Common.Scheduling;
using Siemens.Communication.VirtualSipServiceProvider.LineManager;
using Siemens.UCSolutions.Sdk.Osc.Communication.Request;
using Siemens.Diagnostics.Logging;

namespace Siemens.Communication.VirtualSipServiceProvider.Tasks
{   

    public class InvokeLineTask : Task
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();

        private const int MAX_ATTEMPTS = 1;

        LineManagerDelegate lineManager;

        InvokeLineTaskCallBackListener invokeLineTaskCallBackListener;

        private readonly string lineId;

        public InvokeLineTask(string lineId, TaskExecutionListener resultListener)
            : base(60, resultListener)
        {
            try
            {
                lineManager = LineManagerDelegateFactory.getInstance();
                // Sits in the same try as the factory call, so if the factory throws neither field
                // is set; execute then throws inside its try and the task fails through
                // handleFailure.
                invokeLineTaskCallBackListener = new InvokeLineTaskCallBackListener(this);
            }
            catch (System.Exception exception)
            {
                log.Error("LineManager Delegate Factory Error!", exception);
            }
            this.lineId = lineId;
        }

        internal string LineId
        {
            get { return lineId; }
        }

        /// <summary>
        /// Lets the callback listener report success to the listener given to the base Task.
        /// </summary>
        internal TaskExecutionListener ExecutionListener
        {
            get { return executionListener; }
        }


        /// <summary>
        /// Internal so the callback listener can fail its parent task from either callback.
        /// </summary>
        internal void handleFailure(System.Exception e)
        {
            base.onExecutionFailed(e);
        }
        /// <summary>
        /// Executing invokeLine request
        /// </summary>
        protected override void execute()
        {
            try
            { 
                // The listener built in the constructor receives the asynchronous result; only
                // exceptions thrown synchronously by this call are caught here.
                lineManager.InvokeLine(LineId, invokeLineTaskCallBackListener, null);
            }
            catch (System.Exception e)
            {
                handleFailure(e);
            }
        }
        
    }

    /// <summary>
    /// Holds its parent task to read the line id and to report either outcome through it.
    /// </summary>
    class InvokeLineTaskCallBackListener : LineManagerCallbackListenerImpl
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();
        private InvokeLineTask parentTask;

        public InvokeLineTaskCallBackListener(InvokeLineTask task)
        {
            this.parentTask = task;
        }

        override
        public void onInvokeLine(Siemens.UCSolutions.Sdk.Osc.Common.Exception.ExecutionResult result, object context)
        {
            if (result.isSuccessful())
            {
                try
                {
                    // Success reports the line id as the result; an exception from the execution
                    // listener is turned into a task failure.
                    parentTask.ExecutionListener.onExecutionSucceeded(parentTask.LineId);
                }
                catch (System.Exception e)
                {
                    parentTask.handleFailure(e);
                }
            }
            else
            {
                // An unsuccessful result fails the task with the cause the result carries.
                parentTask.handleFailure(result.getCause());
            }
            
        }

        override
        public void onFault(System.Exception exception, object context)
        {
            // Faults are logged here and then reported as the task failure.
            log.Error("onFault, context=" + (context != null ? context.ToString() : null), exception);
            parentTask.handleFailure(exception);
        }

    }
}
