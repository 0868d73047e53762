using System;

namespace Siemens.UCSolutions.Sdk.Osc.Common.Exception
{
    /// <summary>
    /// A request the application server could not execute; Type names the server's exception.
    /// </summary>
    public class ExecutionException : System.Exception
    {
        private String type;

        public ExecutionException(String message, String type)
            : base(message)
        {
            this.type = type;
        }

        public String Type
        {
            get { return type; }
        }
    }

    /// <summary>
    /// The transport failed.
    /// </summary>
    public class SDKRuntimeException : System.Exception
    {
        public SDKRuntimeException(String message)
            : base(message)
        {
        }

        public SDKRuntimeException(String message, System.Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// No reply came before the request's timeout.
    /// </summary>
    public class SDKRequestTimedoutException : SDKRuntimeException
    {
        public SDKRequestTimedoutException(String message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The outcome of a request: successful, or failed with its cause.
    /// </summary>
    public class ExecutionResult
    {
        private System.Exception cause;

        public ExecutionResult(System.Exception cause)
        {
            this.cause = cause;
        }

        public bool isSuccessful()
        {
            return cause == null;
        }

        public System.Exception getCause()
        {
            return cause;
        }
    }

    /// <summary>
    /// Turns replies into execution results: an error reply or an exception in the reply is a
    /// failure.
    /// </summary>
    public class ExecutionResultMapper
    {
        private static ExecutionResultMapper instance = new ExecutionResultMapper();

        private ExecutionResultMapper()
        {
        }

        public static ExecutionResultMapper getInstance()
        {
            return instance;
        }

        public ExecutionResult mapToAPIObject(Siemens.OptiClient.RemoteControlObjects.Reply reply)
        {
            if (reply.exceptionOccured != null)
            {
                return new ExecutionResult(createExceptionFromReply(reply.exceptionOccured.type, reply.exceptionOccured.message));
            }
            if (reply is Siemens.OptiClient.RemoteControlObjects.ErrorReply)
            {
                return new ExecutionResult(new ExecutionException(((Siemens.OptiClient.RemoteControlObjects.ErrorReply)reply).errorMsg, null));
            }
            return new ExecutionResult(null);
        }

        public System.Exception createExceptionFromReply(String type, String message)
        {
            return new ExecutionException(message, type);
        }
    }
}
