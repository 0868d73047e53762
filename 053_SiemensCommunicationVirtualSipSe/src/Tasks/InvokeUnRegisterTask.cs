using Siemens.Diagnostics.Logging;
using Siemens.UCSolutions.Sdk.Osc.Common.Scheduling;
using Siemens.Communication.VirtualSipServiceProvider.SipService;

namespace Siemens.Communication.VirtualSipServiceProvider.Tasks
{
    /// <summary>
    /// <c>Task</c> for unregister the SIP user agent with this <c>SipServiceProvider</c>.
    /// </summary>
    public class InvokeUnRegisterTask : Siemens.UCSolutions.Sdk.Osc.Common.Scheduling.Task
    {
        /// <summary>
        /// Default max attempts to unregister
        /// </summary>
        private const int MAX_ATTEMPTS = 1;

        /// <summary>
        /// <c>Logger</c> for InvokeUnRegisterTask.
        /// </summary>
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// SIP Service Delegate
        /// </summary>
        private SipServiceDelegate sipService;

        /// <summary>
        /// Shutdown the application if true
        /// </summary>
        private readonly bool m_bShutdown;

        /// <summary>
        /// Asks the SIP service to unregister. The shutdown flag is passed through to the service
        /// unchanged.
        /// </summary>
        public InvokeUnRegisterTask(bool shutdown, TaskExecutionListener resultListener) : base(60, resultListener)
        {
            try
            {
                // The flag is assigned before the factory call, so it keeps its value even if the
                // factory throws.
                m_bShutdown = shutdown;
                sipService = SipServiceDelegateFactory.getInstance();
            }
            catch (System.Exception e)
            {
                // When the factory fails, sipService stays null and the later call in execute
                // fails through handleFailure.
                log.Error("Call Control Delegate Factory Error!", e);
            }
        }

        protected override void execute()
        {
            try
            {
                // Success is never reported here, because this task has no callback listener.
                sipService.UnRegister(m_bShutdown);
            }
            catch (System.Exception e)
            {
                handleFailure(e);
            }
        }


        /// <summary>
        /// Handles and reports any failure occurred during execution of this task.
        /// </summary>
        /// <param name="e"><c>Exception</c> that caused this execution to fail.</param>
        private void handleFailure(System.Exception e)
        {
            onExecutionFailed(e);
        }
    }
}
