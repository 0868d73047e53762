using System;
using System.Diagnostics;

namespace Siemens.Diagnostics.Logging
{
    /// <summary>
    /// This class is used for the Creation of Logger-Instances.
    /// </summary>
    public class LoggerFactory
    {
        /// <summary>
        /// This is a one-shot guard so that InitLogger runs before the first Logger is built.
        /// InitLogger has its own guard, so a repeat call does no harm.
        /// </summary>
        private static Boolean s_bFirstCall = true;

        /// <summary>
        /// Returns a Logger for the current class.
        /// </summary>
        /// <returns></returns>
        public static ILogger GetCurrentClassLogger()
        {
            // Frame 1 is the caller of this method, so its declaring type names the logger.
            // Inlining or calling it through a helper would change which type is reported.
            StackFrame sfMethod = new StackFrame(1);
            return GetLogger(sfMethod.GetMethod().DeclaringType);
        }

        /// <summary>
        /// Returns a Logger instance for the current class.
        /// </summary>
        /// <param name="sCategory">Category for the Logger.</param>
        /// <returns></returns>
        public static ILogger GetCurrentClassLogger(String sCategory)
        {
            // This is the same frame-1 lookup as the overload without a category. It must be
            // called directly from the class that should own the logger.
            StackFrame sfMethod = new StackFrame(1);
            return GetLogger(sfMethod.GetMethod().DeclaringType, sCategory);
        }

        /// <summary>
        /// Returns a Logger instance for the class given by its name.
        /// </summary>
        /// <param name="sName"></param>
        /// <returns></returns>
        public static ILogger GetLogger(String sName)
        {
            // log4net is configured here, before the Logger is constructed, so the new logger
            // picks up the file configuration.
            if (s_bFirstCall)
            {
                s_bFirstCall = false;
                LoggerConfiguration.InitLogger();
            }

            ILogger aLogger = new Logger(sName);
            return aLogger;
        }

        /// <summary>
        /// Returns a Logger instance for the class given by its name.
        /// </summary>
        /// <param name="sName"></param>
        /// <param name="sCategory"></param>
        /// <returns></returns>
        public static ILogger GetLogger(String sName, String sCategory)
        {
            // This uses the same first-call initialization as the other overloads. Every factory
            // path must run it before creating a Logger.
            if (s_bFirstCall)
            {
                s_bFirstCall = false;
                LoggerConfiguration.InitLogger();
            }

            ILogger aLogger = new Logger(sName, sCategory);
            return aLogger;
        }

        /// <summary>
        /// Returns a Logger instance for the class given by its .NET Type.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static ILogger GetLogger(Type type)
        {
            // Type-based loggers also trigger the one-time log4net setup.
            if (s_bFirstCall)
            {
                s_bFirstCall = false;
                LoggerConfiguration.InitLogger();
            }

            ILogger aLogger = new Logger(type);
            return aLogger;
        }

        /// <summary>
        /// Returns a Logger instance for the class given by its .NET Type.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="sCategory"></param>
        /// <returns></returns>
        public static ILogger GetLogger(Type type, String sCategory)
        {
            // This is the same one-time setup, placed before the categorized Logger is built.
            if (s_bFirstCall)
            {
                s_bFirstCall = false;
                LoggerConfiguration.InitLogger();
            }

            ILogger aLogger = new Logger(type, sCategory);
            return aLogger;
        }
    }
}
