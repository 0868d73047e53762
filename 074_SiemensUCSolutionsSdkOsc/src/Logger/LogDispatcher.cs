/*
 * A single process-wide logger that forwards debug, info and error lines to one ILogger. The
 * instance is built when the class is first used and is reached through Instance. The private
 * constructor stops any other instance from being made.
 */
using System;
using Siemens.Diagnostics.Logging;

namespace OpenScape.Logger
{
    /// <summary>
    /// The SDK's one log: hands its lines to the client's logging under the category "UCSDK".
    /// </summary>
    public sealed class LogDispatcher
    {
        private static readonly LogDispatcher instance = new LogDispatcher();

        /// <summary>
        /// Fetched once, when the single instance is built, so every call writes through this same
        /// logger.
        /// </summary>
        private ILogger log = LoggerFactory.GetLogger("OpenScape.Sdk", "UCSDK");

        private LogDispatcher()
        {
        }

        public static LogDispatcher Instance
        {
            get { return instance; }
        }

        public void debug(String message)
        {
            log.Debug(message);
        }

        public void info(String message)
        {
            log.Info(message);
        }

        public void error(String message)
        {
            log.Error(message);
        }

        public void error(String message, Exception e)
        {
            log.Error(message, e);
        }
    }
}
