/*
 * Adds a device forward as a scheduled task. execute hands the stored DeviceForward to the
 * DeviceFeatureManagerDelegate together with a callback listener that keeps a reference back to
 * this task. That listener later completes the task, reporting success with the forward's Id or
 * failure with a cause. Exceptions thrown directly by the delegate call are caught in execute, so
 * every outcome ends either in the base execution listener's success call or in handleFailure.
 */
using System;
using Siemens.Communication.VirtualSipServiceProvider.DeviceFeatureManager;
using Siemens.Diagnostics.Logging;
using Siemens.UCSolutions.Sdk.Osc.Common.Exception;
using Siemens.UCSolutions.Sdk.Osc.Common.Scheduling;
using Siemens.UCSolutions.Sdk.Osc.Communication.Request;

namespace Siemens.Communication.VirtualSipServiceProvider.Tasks
{
    /// <summary>
    /// Add device forward task which is executed by <see cref="TaskExecutor"/>.
    /// </summary>
    public class AddDeviceForwardTask : Task
    {
        #region fields

        /// <summary>
        /// Logger for AddDeviceForwardTask
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        private const int MAX_ATTEMPTS = 1;

        /// <summary>
        /// Stays null if the factory throws in the constructor; execute then throws on the null
        /// reference, and its catch turns that into a task failure.
        /// </summary>
        DeviceFeatureManagerDelegate deviceFeatureManager = null;

        /// <summary>
        /// Created only after the factory call returns, so it is null whenever deviceFeatureManager
        /// is.
        /// </summary>
        AddDeviceForwardTaskCallBackListener addDeviceForwardTaskCallBackListener;

        readonly DeviceForward deviceForward;

        #endregion fields

        #region ~constructors

        /// <summary>
        /// Constructs an AddDeviceForwardTask.
        /// </summary>
        /// <param name="deviceForward">DeviceForward instance of device forward task</param>
        /// <param name="resultListener">TaskExecutionListener instance of device forward task</param>
        public AddDeviceForwardTask(DeviceForward deviceForward, TaskExecutionListener resultListener) : base(60, resultListener)
        {
            // Factory errors are logged and not rethrown, so construction always completes and any
            // problem surfaces only when execute runs.
            try
            {
                this.deviceFeatureManager = DeviceFeatureManagerDelegateFactory.getInstance();
                addDeviceForwardTaskCallBackListener = new AddDeviceForwardTaskCallBackListener(this);
            }
            catch (Exception e)
            {
                log.Error("DeviceFeatureManager Delegate Factory Error!", e);
            }
            this.deviceForward = deviceForward;
        }

        #endregion ~constructors

        #region ~properties

        internal string FeatureId
        {
            // Read on each call, so a null deviceForward makes this throw; inside the listener's
            // try block that exception becomes a task failure.
            get { return deviceForward.Id; }
        }

        /// <summary>
        /// Exposes the base task's executionListener so the internal callback class can report
        /// success directly.
        /// </summary>
        internal TaskExecutionListener ExecutionListener
        {
            get { return executionListener; }
        }

        #endregion ~properties

        #region ~methods

        /// <summary>
        /// Internal so the callback listener can end the task with a failure; it only forwards to
        /// the base onExecutionFailed.
        /// </summary>
        internal void handleFailure(Exception e)
        {
            onExecutionFailed(e);
        }

        /// <summary>
        /// Execute device forward task, the method called by TaskExecutor after finding the task and running.
        /// Adds the device forward.
        /// </summary>
        protected override void execute()
        {
            try
            {
                this.deviceFeatureManager.AddDeviceForward(deviceForward, addDeviceForwardTaskCallBackListener, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        #endregion ~methods

    }

    /// <summary>
    /// Bridges the delegate's callbacks back to one AddDeviceForwardTask, turning each result or
    /// fault into completion of that task.
    /// </summary>
    internal class AddDeviceForwardTaskCallBackListener : DeviceFeatureManagerCallbackListenerImpl
    {
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        private AddDeviceForwardTask parentTask;

        public AddDeviceForwardTaskCallBackListener(AddDeviceForwardTask task)
        {
            this.parentTask = task;
        }

        public override void onInvokeDeviceFeature(ExecutionResult result, object context)
        {
            if (result.isSuccessful())
            {
                try
                {
                    // If the success notification or the FeatureId read throws, the exception is
                    // reported as a failure of the same task, so the listener may see both calls.
                    this.parentTask.ExecutionListener.onExecutionSucceeded(parentTask.FeatureId);
                }
                catch (Exception e)
                {
                    parentTask.handleFailure(e);
                }
            }
            else
            {
                // A failed result becomes a task failure carrying the cause stored in the result.
                parentTask.handleFailure(result.getCause());
            }
        }

        /// <summary>
        /// The context value is used only in the log text.
        /// </summary>
        public override void onFault(Exception exception, object context)
        {
            // A fault is logged and becomes the task failure.
            log.Error("onFault, context=" + context, exception);
            parentTask.handleFailure(exception);
        }

    }
}
