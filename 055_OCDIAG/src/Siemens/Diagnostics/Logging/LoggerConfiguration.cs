using System;
using System.IO;
using log4net;

namespace Siemens.Diagnostics.Logging
{
    /// <summary>
    /// Class for setting the Configuration-Information of the internal
    /// Logging-Framework.
    /// </summary>
    public class LoggerConfiguration
    {
        /// <summary>
        /// Inits the Log4Net component.
        /// This method has to be called before you can use any kind of logging in
        /// your application.
        /// </summary>
        private static void initLog4Net(String fileName)
        {
            // Any failure to read the file falls back to the basic console configuration, so
            // logging setup never throws to the caller.
            try
            {
                // The relative name resolves against the process's current working directory, not
                // the executable's folder.
                FileInfo fInfo = new FileInfo(fileName);
                if (fInfo.Exists)
                {
                    log4net.Config.XmlConfigurator.Configure(fInfo);
                }
                else
                {
                    log4net.Config.BasicConfigurator.Configure();
                }
            }
            catch (Exception)
            {
                log4net.Config.BasicConfigurator.Configure();
            }
        }
        /// <summary>
        /// The init flag is neither locked nor volatile, so concurrent first calls may configure
        /// log4net more than once.
        /// </summary>
        private static Boolean init = false;

        private static Boolean consoleOutput = false;

        /// <summary>
        /// The registry key of the running program, set by the Trace at its start.
        /// </summary>
        public static String RegistryPath { get; set; }

        private static Boolean m_useContext = true;
        /// <summary>
        /// The default level is DEBUG until a caller changes it.
        /// </summary>
        internal static Logger.LogLevel useLevel
        {
            get { return LoggerConfiguration.m_useLevel; }
            set { LoggerConfiguration.m_useLevel = value; }
        }
        private static Logger.LogLevel m_useLevel = Logger.LogLevel.DEBUG;

        /// <summary>
        /// Gets or sets if the logger should output a context like "in method MyTestclass:MyMethod()" for every log command.
        /// </summary>
        public static Boolean UseContext
        {
            get { return LoggerConfiguration.m_useContext; }
            set { LoggerConfiguration.m_useContext = value; }
        }

        /// <summary>
        /// Initializes the Logger.
        /// </summary>
        public static void InitLogger()
        {
            // Only the first call configures log4net. Later calls are no-ops even if the
            // configuration file appears afterwards.
            if (init == false)
            {
                init = true;
                initLog4Net("log4net.xml");
            }
        }

        /// <summary>
        /// Has to be called before your application exits.
        /// </summary>
        public static void Shutdown()
        {
        }

        /// <summary>
        /// Sets whether the output should go to console or into a File.
        /// </summary>
        /// <param name="active"></param>
        public static void setConsoleOutputActive(Boolean active)
        {
            consoleOutput = active;
        }

        /// <summary>
        /// Method not for public use!
        /// </summary>
        /// <returns></returns>
        internal static Boolean iSConsoleOutputActive()
        {
            return consoleOutput;
        }
    }
}
