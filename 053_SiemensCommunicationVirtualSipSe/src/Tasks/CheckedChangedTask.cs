/*
 * Sends a change of a device feature's checked state as a scheduled task. The constructor stores
 * the feature id and the new bool value, and execute passes both to the
 * DeviceFeatureManagerDelegate with a listener bound to this task. The listener's onCheckedChanged
 * callback completes the task with success, reporting the feature id, or with the failure cause
 * from the result. Faults and exceptions thrown by the delegate call also end in handleFailure.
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
    /// Checked changed task which is executed by <see cref="TaskExecutor"/>.
    /// </summary>
    public class CheckedChangedTask : Task
    {
        #region fields

        /// <summary>
        /// Logger for CheckedChangedTask
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        private const int MAX_ATTEMPTS = 1;

        /// <summary>
        /// Stays null if the factory throws; execute then throws on the null reference and that
        /// exception is reported as a task failure.
        /// </summary>
        DeviceFeatureManagerDelegate deviceFeatureManager = null;

        /// <summary>
        /// Created in the same try block as the manager, after it, so it is null whenever the
        /// manager is.
        /// </summary>
        CheckedChangedTaskCallBackListener checkedChangedTaskCallBackListener;

        readonly string featureId;

        /// <summary>
        /// Passed through unchanged; both true and false are sent without any check.
        /// </summary>
        readonly bool deviceFeatureChecked;

        #endregion fields


        #region ~constructors

        /// <summary>
        /// Constructs a CheckedChangedTask.
        /// </summary>
        /// <param name="featureId">string instance of device feature id</param>
        /// <param name="deviceFeatureChecked">bool instance of device feature checked</param>
        /// <param name="resultListener">TaskExecutionListener instance of checked changed task</param>
        public CheckedChangedTask(string featureId, bool deviceFeatureChecked, TaskExecutionListener resultListener) : base(60, resultListener)
        {
            // Errors here are logged, not thrown, so the task is always built and fails later,
            // when execute runs.
            try
            {
                this.deviceFeatureManager = DeviceFeatureManagerDelegateFactory.getInstance();
                checkedChangedTaskCallBackListener = new CheckedChangedTaskCallBackListener(this);
            }
            catch (Exception e)
            {
                log.Error("DeviceFeatureManager Delegate Factory Error!", e);
            }
            this.featureId = featureId;
            this.deviceFeatureChecked = deviceFeatureChecked;
        }

        #endregion ~constructors


        #region ~properties

        internal string FeatureId
        {
            // Returns the id given to the constructor unchecked, so a null or empty id is still
            // what success reports.
            get { return featureId; }
        }

        internal TaskExecutionListener ExecutionListener
        {
            // Gives the callback listener access to the base task's executionListener for the
            // success report.
            get { return executionListener; }
        }

        #endregion ~properties


        #region ~methods

        /// <summary>
        /// Internal so the listener class can fail the task through the base onExecutionFailed.
        /// </summary>
        internal void handleFailure(Exception e)
        {
            onExecutionFailed(e);
        }

        /// <summary>
        /// Execute checked changed task, the method called by TaskExecutor after finding the task and running.
        /// Requests check changed device feature.
        /// </summary>
        protected override void execute()
        {
            try
            {
                // Sends the stored id and value on each run; the task keeps nothing about earlier
                // runs.
                this.deviceFeatureManager.CheckedChanged(featureId, deviceFeatureChecked, checkedChangedTaskCallBackListener, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        #endregion ~methods

    }

    /// <summary>
    /// Routes the delegate's checked-changed result and faults back to its single parent task.
    /// </summary>
    internal class CheckedChangedTaskCallBackListener : DeviceFeatureManagerCallbackListenerImpl
    {
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        private CheckedChangedTask parentTask;

        public CheckedChangedTaskCallBackListener(CheckedChangedTask task)
        {
            this.parentTask = task;
        }

        public override void onCheckedChanged(ExecutionResult result, object context)
        {
            if (result.isSuccessful())
            {
                try
                {
                    // An exception thrown by the success notification is reported as a failure of
                    // the same task.
                    this.parentTask.ExecutionListener.onExecutionSucceeded(parentTask.FeatureId);
                }
                catch (Exception e)
                {
                    parentTask.handleFailure(e);
                }
            }
            else
            {
                // An unsuccessful result ends the task with the cause carried in the result.
                parentTask.handleFailure(result.getCause());
            }
        }

        /// <summary>
        /// Context appears only in the logged message.
        /// </summary>
        public override void onFault(Exception exception, object context)
        {
            // A fault is logged and reported as the task failure.
            log.Error("onFault, context=" + context, exception);
            parentTask.handleFailure(exception);
        }
    }
}
