/*
 * Removes a device forward, identified by its feature id, as a scheduled task. execute passes the
 * id to the DeviceFeatureManagerDelegate with a listener that refers back to this task. The
 * listener's onRemoveDeviceForward callback reports success with the same id or fails the task
 * with the result's cause. Faults and exceptions thrown directly by the delegate call also go
 * through handleFailure, so every outcome completes the task through its base listener.
 */
using System;
using Siemens.Diagnostics.Logging;
using Siemens.UCSolutions.Sdk.Osc.Common.Scheduling;
using Siemens.UCSolutions.Sdk.Osc.Communication.Request;
using Siemens.Communication.VirtualSipServiceProvider.DeviceFeatureManager;
using Siemens.UCSolutions.Sdk.Osc.Common.Exception;

namespace Siemens.Communication.VirtualSipServiceProvider.Tasks
{
    /// <summary>
    /// Remove device forward task which is executed by <see cref="TaskExecutor"/>
    /// </summary>
    public class RemoveDeviceForwardTask : Task
    {
        #region fields

        /// <summary>
        /// Logger for RemoveDeviceForwardTask
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        private const int MAX_ATTEMPTS = 1;

        /// <summary>
        /// Null if the factory threw; execute then throws on the null reference and reports that
        /// exception as the task failure.
        /// </summary>
        DeviceFeatureManagerDelegate deviceFeatureManager = null;

        /// <summary>
        /// Created after the manager in the same try block, so a factory error leaves it null as
        /// well.
        /// </summary>
        RemoveDeviceForwardTaskCallBackListener removeDeviceForwardTaskCallBackListener;

        readonly string featureId;

        #endregion fields

        #region ~constructors

        /// <summary>
        /// Constructs a RemoveDeviceForwardTask.
        /// </summary>
        /// <param name="featureId">string instance of device forward id</param>
        /// <param name="resultListener">TaskExecutionListener instance of remove device task</param>
        public RemoveDeviceForwardTask(string featureId, TaskExecutionListener resultListener) : base(60, resultListener)
        {
            // The factory error is logged and swallowed, so construction always finishes and the
            // problem shows up only when execute runs.
            try
            {
                this.deviceFeatureManager = DeviceFeatureManagerDelegateFactory.getInstance();
                removeDeviceForwardTaskCallBackListener = new RemoveDeviceForwardTaskCallBackListener(this);
            }
            catch (Exception e)
            {
                log.Error("DeviceFeatureManager Delegate Factory Error!", e);
            }
            this.featureId = featureId;
        }

        #endregion ~constructors

        #region ~properties

        internal string FeatureId
        {
            // Returns the constructor's id unchecked; the same value is both sent for removal and
            // reported on success.
            get { return featureId; }
        }

        internal TaskExecutionListener ExecutionListener
        {
            // Exposes the base task's executionListener to the internal listener class for the
            // success report.
            get { return executionListener; }
        }

        #endregion ~properties

        #region ~methods

        /// <summary>
        /// Internal so the listener can fail the task through the base onExecutionFailed.
        /// </summary>
        internal void handleFailure(Exception e)
        {
            onExecutionFailed(e);
        }

        /// <summary>
        /// Execute remove device forward task, the method called by TaskExecutor after finding the task and running.
        /// Removes device forward with registered feature id
        /// </summary>
        protected override void execute()
        {
            try
            {
                // The stored id is sent on each execute; the task keeps no state about earlier
                // runs.
                this.deviceFeatureManager.RemoveDeviceForward(featureId, removeDeviceForwardTaskCallBackListener, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        #endregion ~methods
    }

    /// <summary>
    /// Links the delegate's remove result and faults to a single RemoveDeviceForwardTask.
    /// </summary>
    internal class RemoveDeviceForwardTaskCallBackListener : DeviceFeatureManagerCallbackListenerImpl
    {
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        private RemoveDeviceForwardTask parentTask;

        public RemoveDeviceForwardTaskCallBackListener(RemoveDeviceForwardTask task)
        {
            this.parentTask = task;
        }

        public override void onRemoveDeviceForward(ExecutionResult result, object context)
        {
            if (result.isSuccessful())
            {
                try
                {
                    // If reporting success throws, the exception is turned into a failure of the
                    // same task, so the execution listener may see both calls.
                    this.parentTask.ExecutionListener.onExecutionSucceeded(parentTask.FeatureId);
                }
                catch (Exception e)
                {
                    parentTask.handleFailure(e);
                }
            }
            else
            {
                // A failed result ends the task with the cause stored in the result.
                parentTask.handleFailure(result.getCause());
            }
        }

        /// <summary>
        /// The context value is only written into the log message.
        /// </summary>
        public override void onFault(Exception exception, object context)
        {
            // A fault is logged and reported as the task failure.
            log.Error("onFault, context=" + context, exception);
            parentTask.handleFailure(exception);
        }
    }
}
