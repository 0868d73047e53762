/*
 * Holds four scheduled tasks that each forward a single request to the SIP service delegate:
 * accept the next call automatically, register, send a message, and uninitialize. Each constructor
 * gets the delegate from SipServiceDelegateFactory and only logs a factory error, leaving the
 * delegate null. Each execute makes one synchronous call on the delegate and turns any thrown
 * exception, including the null reference that follows a failed factory call, into a task failure
 * through onExecutionFailed. None of these tasks passes a callback listener to the service, and
 * none reports success itself; each reports only failures of its call.
 */
using Siemens.UCSolutions.Sdk.Osc.Common.Scheduling;
using Siemens.Communication.VirtualSipServiceProvider.SipService;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.Base;

namespace Siemens.Communication.VirtualSipServiceProvider.Tasks
{
    /// <summary>
    /// Asks the SIP service to accept the next incoming call automatically; the request takes no
    /// arguments.
    /// </summary>
    public class InvokeAutoAcceptNextCallTask : Task
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();

        private const int MAX_ATTEMPTS = 1;

        SipServiceDelegate sipService;

        public InvokeAutoAcceptNextCallTask(TaskExecutionListener resultListener)
            : base(60, resultListener)
        {
            try
            {
                sipService = SipServiceDelegateFactory.getInstance();
            }
            catch (System.Exception e)
            {
                // A failure here only logs, so sipService stays null and execute fails the task
                // instead of the constructor throwing.
                log.Error("Call Control Delegate Factory Error!", e);
            }
        }

        /// <summary>
        /// Executing invokeAutoAcceptNextCall request
        /// </summary>
        protected override void execute()
        {
            try
            {
                sipService.SendAutoAcceptNextCallRequest();
            }
            catch (System.Exception e)
            {
                handleFailure(e);
            }
        }

        /// <summary>
        /// Private here, unlike in the line and call-command tasks, because no separate listener
        /// needs to fail these tasks.
        /// </summary>
        private void handleFailure(System.Exception e)
        {
            base.onExecutionFailed(e);
        }        
    }

    /// <summary>
    /// Triggers SIP registration through the service delegate with no arguments, failing the task
    /// if the call throws.
    /// </summary>
    public class InvokeRegisterTask : Task
        {
            private static ILogger log = LoggerFactory.GetCurrentClassLogger();

            private const int MAX_ATTEMPTS = 1;

            SipServiceDelegate sipService;

            ISipServiceCallbackListener sipServiceCallbackListener;

            public InvokeRegisterTask(TaskExecutionListener resultListener)
                : base(60, resultListener)
            {
                try
                {
                    sipService = SipServiceDelegateFactory.getInstance();
                }
                catch (System.Exception e)
                {
                    log.Error("Call Control Delegate Factory Error!", e);
                }
            }

            /// <summary>
            /// Executing invokeRegister request
            /// </summary>
            protected override void execute()
            {
                try
                {
                    sipService.Register();
                }
                catch (System.Exception e)
                {
                    handleFailure(e);
                }
            }

            private void handleFailure(System.Exception e)
            {
                base.onExecutionFailed(e);
            }
        }

    /// <summary>
    /// Sends a message request that carries a media type, a command string and an id, all fixed
    /// when the task is created.
    /// </summary>
    public class InvokeSendMessageTask : Task
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();

        private const int MAX_ATTEMPTS = 1;

        private readonly MediaTypes m_mediaTypes;
        private readonly string m_sCommand;
        private readonly string m_sId;

        SipServiceDelegate sipService;

        public InvokeSendMessageTask(MediaTypes mediaTypes, string command, string id, TaskExecutionListener resultListener)
            : base(60, resultListener)
        {
            try
            {
                // The arguments are stored before the factory call, so they are kept even if the
                // factory throws.
                m_mediaTypes = mediaTypes;
                m_sCommand = command;
                m_sId = id;
                sipService = SipServiceDelegateFactory.getInstance();
            }
            catch (System.Exception e)
            {
                log.Error("Call Control Delegate Factory Error!", e);
            }
        }

        /// <summary>
        /// Executing invokeSendMessage request
        /// </summary>
        protected override void execute()
        {
            try
            {
                // Passes the three stored values unchanged, in the order the constructor received
                // them.
                sipService.SendMessageRequest(m_mediaTypes, m_sCommand, m_sId);
            }
            catch (System.Exception e)
            {
                handleFailure(e);
            }
        }

        private void handleFailure(System.Exception e)
        {
            base.onExecutionFailed(e);
        }
    }

    /// <summary>
    /// Asks the SIP service to uninitialize; as in the other tasks here, only an exception thrown
    /// by the call changes the task's outcome.
    /// </summary>
    public class InvokeUnInitializeTask : Task
    {
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();

        private const int MAX_ATTEMPTS = 1;

        SipServiceDelegate sipService;

        ISipServiceCallbackListener sipServiceCallbackListener;

        public InvokeUnInitializeTask(TaskExecutionListener resultListener)
            : base(60, resultListener)
        {
            try
            {
                sipService = SipServiceDelegateFactory.getInstance();
            }
            catch (System.Exception e)
            {
                log.Error("Call Control Delegate Factory Error!", e);
            }
        }

        /// <summary>
        /// Executing invokeUnInitialize request
        /// </summary>
        protected override void execute()
        {
            try
            {
                // Takes no arguments; a null delegate left by a failed factory call throws here
                // and is reported through handleFailure.
                sipService.UnInitialize();
            }
            catch (System.Exception e)
            {
                handleFailure(e);
            }
        }

        private void handleFailure(System.Exception e)
        {
            base.onExecutionFailed(e);
        }
    }
}
