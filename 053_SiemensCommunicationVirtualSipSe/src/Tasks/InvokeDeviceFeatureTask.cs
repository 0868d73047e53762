/*
 * Invokes a device feature as a scheduled task. execute passes the stored DeviceFeature to the
 * DeviceFeatureManagerDelegate with a listener that holds a reference back to this task. When the
 * delegate answers through onInvokeDeviceFeature, the listener reports success with the feature's
 * Id or fails the task with the result's cause. Faults and exceptions thrown by the delegate call
 * also go through handleFailure, so each outcome reaches the base task's success or failure path.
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
    /// Invoke Device Feature task which is executed by <see cref="TaskExecutor"/>.
    /// </summary>
    public class InvokeDeviceFeatureTask : Task
    {
        #region fields

        /// <summary>
        /// Logger for InvokeDeviceFeatureTask
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();


        private const int MAX_ATTEMPTS = 1;        

        /// <summary>
        /// Stays null if the factory throws; execute then throws on the null reference and reports
        /// that as a task failure.
        /// </summary>
        DeviceFeatureManagerDelegate deviceFeatureManager = null;

        /// <summary>
        /// Built after the manager in the same try block, so it is null whenever the manager is.
        /// </summary>
        InvokeDeviceFeatureTaskCallBackListener invokeDeviceFeatureTaskCallBackListener;

        readonly DeviceFeature deviceFeature;

        #endregion fields


        #region ~constructors

        /// <summary>
        /// Constructs an InvokeDeviceFeatureTask.
        /// </summary>
        /// <param name="deviceFeature">deviceFeature of invoke device feature task</param>
        /// <param name="resultListener">TaskExecutionListener instance of invoke device feature task</param>
        public InvokeDeviceFeatureTask(DeviceFeature deviceFeature, TaskExecutionListener resultListener) : base(60, resultListener)
        {
            // Factory errors are logged only; the task is still created and fails later, when
            // execute runs.
            try
            {
                this.deviceFeatureManager = DeviceFeatureManagerDelegateFactory.getInstance();
                invokeDeviceFeatureTaskCallBackListener = new InvokeDeviceFeatureTaskCallBackListener(this);
            }
            catch (Exception e)
            {
                log.Error("DeviceFeatureManager Delegate Factory Error!", e);
            }
            this.deviceFeature = deviceFeature;
        }

        #endregion ~constructors


        #region ~properties

        internal string FeatureId
        {
            // Read each time it is called, so a null deviceFeature makes this throw; in the
            // listener that exception becomes a task failure.
            get { return deviceFeature.Id; }
        }

        internal TaskExecutionListener ExecutionListener
        {
            // Lets the internal listener class report success on the base task's
            // executionListener.
            get { return executionListener; }
        }

        #endregion



        #region ~methods

        /// <summary>
        /// Internal so the listener can fail the task; it forwards to the base onExecutionFailed.
        /// </summary>
        internal void handleFailure(Exception e)
        {
            onExecutionFailed(e);
        }

        /// <summary>
        /// Execute invoke device feature task, the method called by TaskExecutor after finding the task and running.
        /// Invokes the device feature.
        /// </summary>
        protected override void execute()
        {
            try
            {
                // Sends the same DeviceFeature on every execute; the task tracks nothing from
                // earlier runs.
                this.deviceFeatureManager.InvokeDeviceFeature(deviceFeature, invokeDeviceFeatureTaskCallBackListener, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        #endregion
    }

    /// <summary>
    /// Feeds the delegate's invoke result and faults back into one InvokeDeviceFeatureTask.
    /// </summary>
    internal class InvokeDeviceFeatureTaskCallBackListener : DeviceFeatureManagerCallbackListenerImpl
    {
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        private InvokeDeviceFeatureTask parentTask;

        public InvokeDeviceFeatureTaskCallBackListener(InvokeDeviceFeatureTask task)
        {
            this.parentTask = task;
        }

        public override void onInvokeDeviceFeature(ExecutionResult result, object context)
        {
            if (result.isSuccessful())
            {
                try
                {
                    // An exception from the success notification, or from reading FeatureId, is
                    // reported as a failure of the same task.
                    this.parentTask.ExecutionListener.onExecutionSucceeded(parentTask.FeatureId);
                }
                catch (Exception e)
                {
                    parentTask.handleFailure(e);
                }
            }
            else
            {
                // An unsuccessful result fails the task with the cause it carries.
                parentTask.handleFailure(result.getCause());
            }
        }

        /// <summary>
        /// Context appears only in the logged text.
        /// </summary>
        public override void onFault(Exception exception, object context)
        {
            // A fault is logged and reported as the task failure.
            log.Error("onFault, context=" + context, exception);
            parentTask.handleFailure(exception);
        }
    }
}
