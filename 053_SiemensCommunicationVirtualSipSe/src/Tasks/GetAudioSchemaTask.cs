/*
 * Fetches audio schemas from the sound service asynchronously and reports them to a task execution
 * listener, retrying on failure. The task's execute starts the request and passes a callback
 * listener that holds a reference back to the task. The callback forwards a successful reply to
 * the task's listener. It sends failures and faults back to the task, where a shared attempt
 * counter decides between running again and reporting the failure.
 */
using System;
using Siemens.Diagnostics.Logging;
using Siemens.UCSolutions.Sdk.Osc.Common.Exception;
using Siemens.UCSolutions.Sdk.Osc.Common.Scheduling;
using Siemens.OptiClient.SoundService.Audio;
using Siemens.Communication.VirtualSipServiceProvider.SoundService;

namespace Siemens.Communication.VirtualSipServiceProvider.Tasks
{
    class GetAudioSchemaTask : Task
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();

        const int MAX_ATTEMPTS = 3;
        /// <summary>
        /// Counts failures across reruns of the same task instance and is never reset, so a later
        /// success does not clear earlier counts.
        /// </summary>
        int _iAttempts = 0;


        GetAudioSchemaTaskCallBackListener getAudioSchemaTaskCallBackListener;
        private SoundServiceDelegate soundService;

        public GetAudioSchemaTask(TaskExecutionListener resultListener) : base(60, resultListener)
        {
            try
            {
                soundService = SoundServiceDelegateFactory.getInstance();
                getAudioSchemaTaskCallBackListener = new GetAudioSchemaTaskCallBackListener(this);
            }
            catch (Exception e)
            {
                log.Error("GetAudioSchemaTask Delegate Factory Error!", e);
            }
        }

        internal TaskExecutionListener ExecutionListener
        {
            get { return this.executionListener; }
        }

        protected override void execute()
        {
            try
            {
                // The result arrives later through the callback listener, not from this call; only
                // an exception thrown synchronously is handled here.
                soundService.GetAudioSchemas(getAudioSchemaTaskCallBackListener, null);
            }
            catch(Exception e)
            {
                handleFailure(e);
            }
        }

        internal void handleFailure(Exception e)
        {
            this.onExecutionFailed(e);
        }

        /// <summary>
        /// Declared with new, so it hides rather than overrides the base method: a call made
        /// through a base-typed reference reaches the base version and skips this retry counting.
        /// </summary>
        public new void onExecutionFailed(Exception e)
        {
            log.Error("", e);
            _iAttempts++;
            // Allows up to three reruns after the first try; once four failures are counted,
            // the result listener is told of the failure.
            if (_iAttempts <= MAX_ATTEMPTS)
            {
                log.Info("Run");
                base.run();
            }
            else
            {
                this.executionListener.onExecutionFailed(e);
            }
        }
    }

    class GetAudioSchemaTaskCallBackListener : SoundServiceCallbackListenerImpl
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();
        

        private GetAudioSchemaTask parentTask;

        public GetAudioSchemaTaskCallBackListener(GetAudioSchemaTask task)
        {
            parentTask = task;
        }

        public override void onGetAudioSchemas(ExecutionResult result, object reply)
        {
            if (result.isSuccessful())
            {
                try
                {
                    // If the listener itself throws while handling the reply, that counts as a
                    // task failure and can trigger a rerun.
                    parentTask.ExecutionListener.onExecutionSucceeded(reply);
                }
                catch (Exception e)
                {
                    parentTask.handleFailure(e);
                }
            }
            else
            {                
                parentTask.handleFailure(result.getCause());
            }
        }

        public override void onFault(Exception exception, object context)
        {
            if (parentTask != null)
            {
                parentTask.onExecutionFailed(exception);
            }
        }
    }
}
