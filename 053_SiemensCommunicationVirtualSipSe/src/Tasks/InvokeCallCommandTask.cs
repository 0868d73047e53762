/*
 * Wraps an invoke-call-command request to the call manager as a scheduled Task. The task fetches
 * the call-manager delegate from its factory when it is built and stores the call id, command id
 * and parameters. When run, execute hands these to the delegate along with its listener field and
 * a null context, and any exception thrown by that call fails the task. A separate listener class,
 * built around a task, turns the asynchronous onInvokeCallCommand result into a success report on
 * the task's execution listener or a failure carrying the result's cause.
 */
using Siemens.UCSolutions.Sdk.Osc.Common.Scheduling;
using Siemens.Communication.VirtualSipServiceProvider.CallManager;
using Siemens.UCSolutions.Sdk.Osc.Communication.Request;
using Siemens.Diagnostics.Logging;

namespace Siemens.Communication.VirtualSipServiceProvider.Tasks
{

    public class InvokeCallCommandTask : Task
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();

        private const int MAX_ATTEMPTS = 1;

        CallManagerDelegate callManager;

        internal CallCommandParameter[] commandParameters;
        internal string callId = string.Empty;
        internal string commandId = string.Empty;

        ICallManagerCallbackListener callManagerCallbackListener;

        public InvokeCallCommandTask(string callId, string commandId, CallCommandParameter[] commandParameters, TaskExecutionListener resultListener)
            : base(60, resultListener)
        {
            try
            {
                // If the factory throws, the error is only logged and callManager stays null, so
                // execute later throws inside its try and the task fails through handleFailure
                // rather than the constructor failing.
                callManager = CallManagerDelegateFactory.getInstance();
                
            }
            catch (System.Exception e)
            {
                log.Error("Call Control Delegate Factory Error!", e);
            }
            this.callId = callId;
            this.commandId = commandId;
            this.commandParameters = commandParameters;
        }


        /// <summary>
        /// Gives the callback listener access to the listener passed to the base Task, so it can
        /// report success.
        /// </summary>
        internal TaskExecutionListener ExecutionListener
        {
            get { return executionListener; }
        }

        /// <summary>
        /// Internal so the callback listener can fail the task it belongs to.
        /// </summary>
        internal void handleFailure(System.Exception e)
        {
            base.onExecutionFailed(e);
        }
        /// <summary>
        /// Executing invokeCallCommand request
        /// </summary>
        protected override void execute()
        {
            try
            {
                callManager.InvokeCallCommand(callId, commandId, commandParameters,
                                                     callManagerCallbackListener, null);
            }
            catch (System.Exception e)
            {
                handleFailure(e);
            }
        }
        
    }

    /// <summary>
    /// Needs its parent task because it reads the task's identifiers and execution listener and
    /// fails the task through it.
    /// </summary>
    class InvokeCallCommandTaskCallBackListener : CallManagerCallbackListenerImpl
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();
        private InvokeCallCommandTask parentTask;

        public InvokeCallCommandTaskCallBackListener(InvokeCallCommandTask task)
        {
            this.parentTask = task;
        }

        override
        public void onInvokeCallCommand(Siemens.UCSolutions.Sdk.Osc.Common.Exception.ExecutionResult result, object context)
        {
            if (result.isSuccessful())
            {
                try
                {
                    // The success value is the call id and command id joined with no separator,
                    // e.g. callId "c7" and commandId "hold" give "c7hold"; if the execution
                    // listener throws, that exception fails the task instead.
                    parentTask.ExecutionListener.onExecutionSucceeded(parentTask.callId + parentTask.commandId);
                }
                catch (System.Exception e)
                {
                    parentTask.handleFailure(e);
                }
            }
            else
            {
                // An unsuccessful result fails the task with the cause carried in the result.
                parentTask.handleFailure(result.getCause());
            }
            
        }
    }
}
