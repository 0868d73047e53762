using System;
using Siemens.Communication.VirtualSipServiceProvider.DeviceFeatureManager;
using Siemens.Diagnostics.Logging;
using Siemens.UCSolutions.Sdk.Osc.Common.Exception;
using Siemens.UCSolutions.Sdk.Osc.Common.Scheduling;
using Siemens.UCSolutions.Sdk.Osc.Communication.Request;

namespace Siemens.Communication.VirtualSipServiceProvider.Tasks
{
    /// <summary>
    /// Mode changed task which is executed by <see cref="TaskExecutor"/>.
    /// </summary>
    public class ModeChangedTask : Task
    {
        #region fields

        /// <summary>
        /// Logger for ModeChangedTask
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        private const int MAX_ATTEMPTS = 1;

        DeviceFeatureManagerDelegate deviceFeatureManager = null;

        ModeChangedTaskCallBackListener modeChangedTaskCallBackListener;

        readonly string featureId;

        readonly DeviceForward.Modes mode;

        #endregion fields

        #region ~constructors
        
        /// <summary>
        /// Constructs a ModeChangedTask.
        /// </summary>
        /// <param name="featureId">a string instance of device feature id</param>
        /// <param name="mode"><see cref="DeviceForward.Modes"/> instance of device forwarding mode</param>
        /// <param name="resultListener"><see cref="TaskExecutionListener"/> instance of mode changed task</param>
        public ModeChangedTask(string featureId, DeviceForward.Modes mode, TaskExecutionListener resultListener) : base(60, resultListener)
        {
            // On a factory failure the manager and listener stay null, so execute throws and
            // reports the failure.
            try
            {
                this.deviceFeatureManager = DeviceFeatureManagerDelegateFactory.getInstance();
                modeChangedTaskCallBackListener = new ModeChangedTaskCallBackListener(this);
            }
            catch (Exception e)
            {
                log.Error("DeviceFeatureManager Delegate Factory Error!", e);
			}
            // Assigned after the try so both values are kept whatever the factory did.
            this.featureId = featureId;
            this.mode = mode;
		}

        #endregion ~constructors


        #region ~properties

        internal string FeatureId
        {
            get { return featureId; }
		}

        internal TaskExecutionListener ExecutionListener
		{
            get { return executionListener; }
		}

        #endregion ~properties


        #region ~methods


        internal void handleFailure(Exception e)
        {
            onExecutionFailed(e);
        }

        /// <summary>
        /// Execute device feature task, the method called by TaskExecutor after finding the task and running.
        /// Changes the mode of device forwarding device feature.
        /// </summary>
        protected override void execute()
        {
            try
            {
                // The result comes back asynchronously through onModeChanged on the listener.
                this.deviceFeatureManager.ModeChanged(featureId, mode, modeChangedTaskCallBackListener, null);
            }
            catch (Exception e)
            {
                handleFailure(e);
			}
		}

        #endregion ~methods
    }

    /// <summary>
    /// Links the onModeChanged reply back to its ModeChangedTask.
    /// </summary>
    internal class ModeChangedTaskCallBackListener : DeviceFeatureManagerCallbackListenerImpl
    {
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        private ModeChangedTask parentTask;

        public ModeChangedTaskCallBackListener(ModeChangedTask task)
        {
            this.parentTask = task;
        }

        public override void onModeChanged(ExecutionResult result, object context)
        {
            if (result.isSuccessful())
            {
                try
                {
                    // The feature id is the success value; an exception raised by the listener
                    // becomes a task failure.
                    this.parentTask.ExecutionListener.onExecutionSucceeded(parentTask.FeatureId);
                }
                catch (Exception e)
                {
                    parentTask.handleFailure(e);
                }
            }
            else
            {
                // A failed result passes its cause on as the task failure.
                parentTask.handleFailure(result.getCause());
            }
        }

        public override void onFault(Exception exception, object context)
        {
            // A fault is logged and reported as the task failure.
            log.Error("onFault, context=" + context, exception);
            parentTask.handleFailure(exception);
        }

    }
}
