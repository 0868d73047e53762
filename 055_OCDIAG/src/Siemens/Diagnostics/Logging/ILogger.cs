using System;

namespace Siemens.Diagnostics.Logging
{
    /// <summary>
    /// A named logger; the instances come from the LoggerFactory.
    /// </summary>
    public interface ILogger
    {
        Boolean DebugEnabled { get; }
        Boolean InfoEnabled { get; }

        void Debug(String sMessage);
        void Debug(String sMessage, Exception ex);
        void Info(String sMessage);
        void Info(String sMessage, Exception ex);
        void Warn(String sMessage);
        void Warn(String sMessage, Exception ex);
        void Error(String sMessage);
        void Error(String sMessage, Exception ex);
        void Fatal(String sMessage);
        void Fatal(String sMessage, Exception ex);

        /// <summary>
        /// Logs on DEBUG that the calling method is entered.
        /// </summary>
        void DebugEnterMethod();

        /// <summary>
        /// Logs on DEBUG that the calling method is left.
        /// </summary>
        void DebugLeaveMethod();

        /// <summary>
        /// Adds the context (e.g. the client and request being served) to every message the
        /// current thread logs until it is cleared.
        /// </summary>
        void setAdditionalContext(String sContext);

        /// <summary>
        /// Removes the context of the current thread.
        /// </summary>
        void clearAdditionalContext();
    }
}
