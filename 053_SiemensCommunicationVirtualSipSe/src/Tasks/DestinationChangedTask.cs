/*
 * Sends a new destination for a device feature as a scheduled task. The constructor keeps the
 * feature id and destination string, and execute forwards both to the DeviceFeatureManagerDelegate
 * along with a listener that points back at this task. When the delegate answers through
 * onDestinationChanged, the listener reports success with the feature id or fails the task with
 * the result's cause. Faults and exceptions raised by the delegate call itself go through
 * handleFailure as well.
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
    /// Destination changed task which is executed by <see cref="TaskExecutor"/>.
    /// </summary>
    public class DestinationChangedTask : Task
    {
        #region fields

        /// <summary>
        /// Logger for DestinationChangedTask
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        private const int MAX_ATTEMPTS = 1;

        /// <summary>
        /// Null if the factory threw; execute then throws on the null reference, and its catch
        /// reports that exception as the task failure.
        /// </summary>
        DeviceFeatureManagerDelegate deviceFeatureManager = null;

        /// <summary>
        /// Set after the manager in one try block, so a factory error leaves it null too.
        /// </summary>
        DestinationChangedTaskCallBackListener destinationChangedTaskCallBackListener;

        readonly string featureId;

        /// <summary>
        /// Sent as-is; no check is made here for null or empty values.
        /// </summary>
        readonly string destination;

        #endregion fields


        #region ~constructors

        /// <summary>
        /// Constructs a DestinationChangedTask.
        /// </summary>
        /// <param name="featureId">a string instance of device feature id</param>
        /// <param name="destination">a string instance of destination</param>
        /// <param name="resultListener">TaskExecutionListener instance of destination changed task</param>
        public DestinationChangedTask(string featureId, string destination, TaskExecutionListener resultListener) : base(60, resultListener)
        {
            // The factory error is logged and swallowed, so construction always finishes and
            // failure shows up only when execute runs.
            try
            {
                this.deviceFeatureManager = DeviceFeatureManagerDelegateFactory.getInstance();
                destinationChangedTaskCallBackListener = new DestinationChangedTaskCallBackListener(this);
            }
            catch (Exception e)
            {
                log.Error("DeviceFeatureManager Delegate Factory Error!", e);
            }
            this.featureId = featureId;
            this.destination = destination;
        }

        #endregion ~constructors

        #region ~properties

        internal string FeatureId
        {
            // The success payload is the constructor's id, whatever its value, with no validation.
            get { return featureId; }
        }

        internal TaskExecutionListener ExecutionListener
        {
            // Makes the base task's executionListener reachable from the internal listener class.
            get { return executionListener; }
        }

        #endregion ~properties

        #region ~methods

        /// <summary>
        /// Internal so the listener can end the task with a failure through the base
        /// onExecutionFailed.
        /// </summary>
        internal void handleFailure(Exception e)
        {
            onExecutionFailed(e);
        }

        /// <summary>
        /// Execute destination changed task, the method called by TaskExecutor after finding the task and running.
        /// Requests destination changed device feature.
        /// </summary>
        protected override void execute()
        {
            try
            {
                // Both stored strings are sent on every execute; the task keeps no record of
                // earlier runs.
                this.deviceFeatureManager.DestinationChanged(featureId, destination, destinationChangedTaskCallBackListener, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
            }
        }

        #endregion ~methods
    }

    /// <summary>
    /// Connects the delegate's destination-changed result and faults to one DestinationChangedTask.
    /// </summary>
    internal class DestinationChangedTaskCallBackListener : DeviceFeatureManagerCallbackListenerImpl
    {
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        private DestinationChangedTask parentTask;

        public DestinationChangedTaskCallBackListener(DestinationChangedTask task)
        {
            this.parentTask = task;
        }

        public override void onDestinationChanged(ExecutionResult result, object context)
        {
            if (result.isSuccessful())
            {
                try
                {
                    // If reporting success throws, that exception becomes a failure of the same
                    // task, so the execution listener can receive both calls.
                    this.parentTask.ExecutionListener.onExecutionSucceeded(parentTask.FeatureId);
                }
                catch (Exception e)
                {
                    parentTask.handleFailure(e);
                }
            }
            else
            {
                // A failed result ends the task with the cause it carries.
                parentTask.handleFailure(result.getCause());
            }
        }

        /// <summary>
        /// The context argument is only written into the log line.
        /// </summary>
        public override void onFault(Exception exception, object context)
        {
            // A fault is logged and reported as the task failure.
            log.Error("onFault, context=" + context, exception);
            parentTask.handleFailure(exception);
        }

    }
}
