/*
 * Writes leveled messages to log4net or, when console output is switched on, to the console. Each
 * message is first checked against the global minimum level in LoggerConfiguration. It then gets
 * this logger's category prefix and the calling thread's context prefix. DEBUG messages can also
 * get a caller name. The context is one thread-static string shared by every Logger instance.
 */
using System;
using System.Diagnostics;
using log4net;

namespace Siemens.Diagnostics.Logging
{
    /// <summary>
    /// Logger over log4net. Messages below the level of LoggerConfiguration are dropped; with the
    /// console output active they are written to the console instead of log4net.
    /// </summary>
    public class Logger : ILogger
    {
        /// <summary>
        /// The levels in rising order.
        /// </summary>
        public enum LogLevel
        {
            /// <summary>
            /// The declaration order matters: IsEnabled compares levels with &gt;=, so DEBUG is the
            /// lowest and FATAL the highest.
            /// </summary>
            DEBUG,
            INFO,
            WARN,
            ERROR,
            FATAL
        }

        /// <summary>
        /// The context of the current thread, shared by all loggers.
        /// </summary>
        [ThreadStatic]
        private static String s_sContext;

        private readonly ILog m_log;
        private readonly String m_sCategory;

        public Logger(String sName) : this(sName, null)
        {
        }

        public Logger(String sName, String sCategory)
        {
            // Named loggers are looked up in the log4net repository of this assembly.
            m_log = LogManager.GetLogger(typeof(Logger).Assembly, sName);
            m_sCategory = sCategory;
        }

        public Logger(Type type) : this(type, null)
        {
        }

        public Logger(Type type, String sCategory)
        {
            m_log = LogManager.GetLogger(type);
            m_sCategory = sCategory;
        }

        public Boolean DebugEnabled
        {
            // Both gates apply: the global level of LoggerConfiguration and, unless output goes to
            // the console, log4net's own level for this logger.
            get { return IsEnabled(LogLevel.DEBUG) && (LoggerConfiguration.iSConsoleOutputActive() || m_log.IsDebugEnabled); }
        }

        public Boolean InfoEnabled
        {
            get { return IsEnabled(LogLevel.INFO) && (LoggerConfiguration.iSConsoleOutputActive() || m_log.IsInfoEnabled); }
        }

        public void Debug(String sMessage) { Write(LogLevel.DEBUG, sMessage, null); }
        public void Debug(String sMessage, Exception ex) { Write(LogLevel.DEBUG, sMessage, ex); }
        public void Info(String sMessage) { Write(LogLevel.INFO, sMessage, null); }
        public void Info(String sMessage, Exception ex) { Write(LogLevel.INFO, sMessage, ex); }
        public void Warn(String sMessage) { Write(LogLevel.WARN, sMessage, null); }
        public void Warn(String sMessage, Exception ex) { Write(LogLevel.WARN, sMessage, ex); }
        public void Error(String sMessage) { Write(LogLevel.ERROR, sMessage, null); }
        public void Error(String sMessage, Exception ex) { Write(LogLevel.ERROR, sMessage, ex); }
        public void Fatal(String sMessage) { Write(LogLevel.FATAL, sMessage, null); }
        public void Fatal(String sMessage, Exception ex) { Write(LogLevel.FATAL, sMessage, ex); }

        public void DebugEnterMethod()
        {
            Write(LogLevel.DEBUG, "Enter " + CallerName(), null);
        }

        public void DebugLeaveMethod()
        {
            Write(LogLevel.DEBUG, "Leave " + CallerName(), null);
        }

        public void setAdditionalContext(String sContext)
        {
            // This sets the context for the current thread on every logger, not only this one.
            s_sContext = sContext;
        }

        public void clearAdditionalContext()
        {
            s_sContext = null;
        }

        private static Boolean IsEnabled(LogLevel level)
        {
            // With useLevel WARN, INFO (1) >= WARN (2) is false, so Info messages are dropped and
            // Error messages are kept.
            return level >= LoggerConfiguration.useLevel;
        }

        /// <summary>
        /// Frame 2 is the method that called DebugEnterMethod or DebugLeaveMethod.
        /// </summary>
        private static String CallerName()
        {
            System.Reflection.MethodBase method = new StackFrame(2).GetMethod();
            // With no method for frame 2, "?" is used. Otherwise the result looks like
            // "MyClass:DoWork()".
            return method == null ? "?" : method.DeclaringType.Name + ":" + method.Name + "()";
        }

        private void Write(LogLevel level, String sMessage, Exception ex)
        {
            if (!IsEnabled(level))
                return;
            if (m_sCategory != null)
                sMessage = "[" + m_sCategory + "] " + sMessage;
            // The context goes in front of the category. With context "c1" and category "db", "x"
            // becomes "{c1} [db] x".
            if (!String.IsNullOrEmpty(s_sContext))
                sMessage = "{" + s_sContext + "} " + sMessage;
            if (LoggerConfiguration.UseContext && level == LogLevel.DEBUG)
                sMessage = sMessage + " (in " + CallerName() + ")";

            if (LoggerConfiguration.iSConsoleOutputActive())
            {
                // The level is padded to six characters so messages line up, e.g. "INFO  x". The
                // exception is added through its ToString. The return keeps the message out of
                // log4net.
                Console.WriteLine(level.ToString().PadRight(6) + sMessage + (ex == null ? "" : " " + ex));
                return;
            }
            switch (level)
            {
                case LogLevel.DEBUG: m_log.Debug(sMessage, ex); break;
                case LogLevel.INFO: m_log.Info(sMessage, ex); break;
                case LogLevel.WARN: m_log.Warn(sMessage, ex); break;
                case LogLevel.ERROR: m_log.Error(sMessage, ex); break;
                // Only FATAL can reach the default case, because every other level has its own
                // case.
                default: m_log.Fatal(sMessage, ex); break;
            }
        }
    }
}
