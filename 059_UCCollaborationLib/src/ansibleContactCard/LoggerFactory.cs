using System;
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace ansibleContactCard.Logging
{
    /// <summary>
    /// Hands out the add-in's loggers. The first call sends the log to contactcard.log in the
    /// add-in's log folder under the temp path, unless the host has configured log4net itself.
    /// </summary>
    public static class LoggerFactory
    {
        private static readonly object s_lock = new object();

        public static ILog getInstance(string name)
        {
            lock (s_lock)
            {
                if (!LogManager.GetRepository().Configured)
                {
                    string logDir = Path.Combine(Path.GetTempPath(), "Corvanta", "contactcardapplication", "log");
                    Directory.CreateDirectory(logDir);

                    FileAppender appender = new FileAppender();
                    appender.File = Path.Combine(logDir, "contactcard.log");
                    appender.Layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline");
                    appender.ActivateOptions();
                    BasicConfigurator.Configure(appender);
                }
            }
            return LogManager.GetLogger(name);
        }
    }
}
