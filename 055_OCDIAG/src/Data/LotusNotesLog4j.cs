/*
 * Reads and rewrites a log4j-style XML file named log4j.xml in one configuration folder, to report
 * and change the level of one package logger and the folder used by the FILE appender. getInstance
 * hands out one shared instance, and its constructor picks the folder. setConfigurationPath
 * rescans the file whenever the folder changes. init reads the file line by line using plain
 * substring tests rather than an XML parser, and caches the level and log folder as strings that
 * start as "?". Both setters copy the file into log4j.xml.new with one kind of line replaced, copy
 * that over log4j.xml, delete the temporary file and rescan.
 */
using System;
using System.Linq;
using System.IO;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using Siemens.Diagnostics.Logging;
using log4net;
using log4net.Config;

namespace OCDIAG.Data
{
    public class LotusNotesLog4j
    {
        /// <summary>
        /// Joined directly to _path for every read and write, which works because _path always
        /// carries a trailing backslash.
        /// </summary>
        public const string LOG4J = "log4j.xml";
        /// <summary>
        /// Only INFO and DEBUG are recognised in this class: a logger level line naming any other
        /// level is ignored by init and left untouched by setLoggingLevel.
        /// </summary>
        public const string INFO = "INFO";
        public const string DEBUG = "DEBUG";
        /// <summary>
        /// Expected at the end of the appender's File value. init keeps only the text before it,
        /// and setLoggingPath appends it after the new folder.
        /// </summary>
        public const string LOGFILE = "ucs-sdk.log";

        /// <summary>
        /// Configuration folder with a trailing backslash. It is set in the constructor, because
        /// the first candidate path there is never empty.
        /// </summary>
        private string _path;
        private static LotusNotesLog4j INSTANCE;
        /// <summary>
        /// Creates the instance on first use under a lock on the type. It rescans log4j.xml on
        /// every call, so the cached level and folder reflect the file as read during this call.
        /// </summary>
        public static LotusNotesLog4j getInstance()
        {
            lock (typeof(LotusNotesLog4j))
            {
                if (INSTANCE == null)
                {
                    INSTANCE = new LotusNotesLog4j();
                }
                INSTANCE.init();
                return INSTANCE;
            }
        }

        /// <summary>
        /// Folder part of the FILE appender's File value, lower-cased, keeping whatever slashes the
        /// file uses. It stays "?" until init finds that value.
        /// </summary>
        private string _loggingPath = "?";

        private string _loggingLevel = "?";

        /// <summary>
        /// Starts from the resources folder under the configuration singleton's data path. It then
        /// switches to the trace configuration root when a configuration object exists and that
        /// root is non-empty. Each switch runs init, so the first folder is scanned even if it is
        /// replaced immediately.
        /// </summary>
        private LotusNotesLog4j()
        {
            string path = LotusNotesConfiguration.getInstance().getNotesDataPath() + "SEN\\resources\\";
            setConfigurationPath(path);
            IConfiguration configuration = ConfigurationFactory.getConfiguration();
            if (configuration != null)// use an configuration way
            {
                path = configuration.Common.NotesTraceConfigurationRoot;
                if (path != null && path.Length > 0)
                {
                    setConfigurationPath(path);
                }
            }
        }

        /// <summary>
        /// Static initialisers run before the first instance is built, so setConfigurationPath can
        /// already log from inside the constructor.
        /// </summary>
        private static Siemens.Diagnostics.Logging.ILogger LOG = Siemens.Diagnostics.Logging.LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// Tracks two flags while reading. The logger flag is set from the package logger's opening
        /// line until its closing tag. The appender flag is set from the FILE appender's opening
        /// line until its closing tag. Inside the logger block, the first line containing "level"
        /// plus INFO or DEBUG sets _loggingLevel and clears the flag; INFO is tested first. Each
        /// File param line inside the appender block sets _loggingPath. Any exception, including a
        /// missing file, is printed and stops the scan, leaving values not yet reached unchanged.
        /// </summary>
        public void init()
        {
            try
            {
                string text = "";
                StreamReader sr = new StreamReader(_path + LOG4J);
                Boolean logger = false;
                Boolean appender = false;
                while ((text = sr.ReadLine()) != null)
                {
                    if (text.Contains("<logger name=\"com.siemens.ucsolutions.notes\""))
                    {
                        logger = true;

                    }
                    // The close test runs before the level test, so a level on the same line as
                    // </logger> is not read.
                    if (text.Contains("</logger>"))
                    {
                        if (logger == true)
                        {
                            logger = false;
                        }
                    }
                    if (logger == true)
                    {//logger gefunden
                        if (text.Contains("level"))
                        {
                            if (text.Contains(INFO))
                            {
                                _loggingLevel = INFO;
                                // Clearing the flag keeps later level-like lines in the same
                                // element from overriding the first match.
                                logger = false;
                            }
                            else if (text.Contains(DEBUG))
                            {
                                _loggingLevel = DEBUG;
                                logger = false;
                            }
                        }
                    }

                    if (text.Contains("appender name=\"FILE\""))
                    {
                        Console.WriteLine("appender found");
                        appender = true;

                    }
                    if (text.Contains("</appender>"))
                    {
                        if (appender == true)
                        {
                            appender = false;
                            Console.WriteLine("appender found end");
                        }
                    }
                    if (appender == true)
                    {
                        if (text.Contains("param name=\"File\""))
                        {
                            Console.WriteLine("File found");
                            string valueTag = "value=\"";
                            // Example: for <param name="File" value="c:/logs/ucs-sdk.log" />, the
                            // text after value=" is c:/logs/ucs-sdk.log" />, LOGFILE sits at index
                            // 8, and the folder becomes "c:/logs/". If LOGFILE is absent, IndexOf
                            // gives -1, Substring throws, and the outer catch ends the scan.
                            int start = text.IndexOf(valueTag);
                            int iLength = start + valueTag.Length;
                            int iLeng = text.Length - iLength;
                            string path = text.Substring(iLength, iLeng);
                            int index = path.IndexOf(LOGFILE);
                            int iStart = 0;
                            int iLen = index;
                            _loggingPath = path.Substring(iStart, iLen);
                            // Only lower-casing is applied, so backslashes in the file stay
                            // backslashes here.
                            _loggingPath = _loggingPath.ToLower(); // not normalizePath
                        }
                    }

                }
                sr.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception... " + e.Message);
            }
        }

        /// <summary>
        /// Copies log4j.xml into log4j.xml.new. Within the package logger block, every line
        /// containing "level" has INFO or DEBUG replaced by logLevel, and the flag stays set after
        /// a replacement. It returns true only if some line was replaced and the copy finished;
        /// then the new file replaces log4j.xml and init rescans. Once the file holds a level other
        /// than INFO or DEBUG, no line matches and the method returns false without touching
        /// log4j.xml.
        /// </summary>
        public bool setLoggingLevel(string logLevel)
        {
            bool ret = false;
            try
            {
                FileStream fs = new FileStream(_path + "log4j.xml.new", FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);

                Boolean logger = false;
                string text = "";
                StreamReader sr = new StreamReader(_path + LOG4J);
                while ((text = sr.ReadLine()) != null)
                {
                    if (text.Contains("<logger name=\"com.siemens.ucsolutions.notes\""))
                    {
                        Console.WriteLine("Logger found");
                        logger = true;

                    }
                    if (text.Contains("</logger>"))
                    {
                        if (logger == true)
                        {
                            logger = false;
                            Console.WriteLine("Logger found end");
                        }
                    }
                    if (logger == true)
                    {//logger gefunden
                        if (text.Contains("level"))
                        {
                            Console.WriteLine("Level found");
                            if (text.Contains(INFO))
                            {
                                // Replace swaps every occurrence on the line: value="INFO" with
                                // logLevel "DEBUG" becomes value="DEBUG".
                                text = text.Replace(INFO, logLevel);
                                ret = true;
                            }
                            else if (text.Contains(DEBUG))
                            {
                                text = text.Replace(DEBUG, logLevel);
                                ret = true;
                            }
                        }
                    }
                    Console.WriteLine(text);
                    // Every line is written, so the new file equals the old one apart from
                    // replaced level lines.
                    sw.WriteLine(text);
                }
                sr.Close();
                sw.Close();
                fs.Close();
            }
            catch (Exception e)
            {
                try
                {
                }
                catch (Exception e1)
                {
                    ret = false;
                }
                Console.Write("Exception...");
                // Any read or write failure forces false, and then log4j.xml is not overwritten.
                ret = false;
            }
            if (ret == true)
            {
                bool overwrite = true;
                // Overwrite is needed because log4j.xml exists. The following init refreshes the
                // cached level from the file just written.
                File.Copy(_path + "log4j.xml.new", _path + LOG4J, overwrite);
                File.Delete(_path + "log4j.xml.new");
                init();
            }
            return ret;
        }

        public string getConfigurationPath()
        {
            return _path;
        }

        /// <summary>
        /// Ignores null or empty input and appends a backslash if missing. Only when the result
        /// differs from _path does it store the result, rescan and ask the informer to refresh. The
        /// comparison is ordinal and case-sensitive: "C:\conf" becomes "C:\conf\", a repeat of
        /// "C:\conf\" does nothing, but "c:\conf\" counts as a change.
        /// </summary>
        public void setConfigurationPath(string path)
        {
            if (path == null)
                return;
            if (path.Length < 1)
                return;

            LOG.Info("setConfigurationPath: " + path);

            string tmp = path;
            if (!tmp.EndsWith("\\"))
            {
                tmp += "\\";
            }
            if (!tmp.Equals(_path))
            {
                _path = tmp;
                init();
                TraceConfigurationInformer.getInstance().refreshContent();
            }
        }

        public string getLoggingLevel()
        {
            return _loggingLevel;
        }

        /// <summary>
        /// Ensures the target folder exists, returning false if it cannot be checked or created. It
        /// then copies log4j.xml into log4j.xml.new, replacing each File param line inside the FILE
        /// appender block with a freshly built line. Any other attributes or indentation on the
        /// replaced line are lost.
        /// </summary>
        public bool setLoggingPath(string logPath)
        {
            try
            {
                if (!Directory.Exists(logPath))
                {
                    Directory.CreateDirectory(logPath);
                }
            }
            catch (Exception direx)
            {
                Console.WriteLine(direx);
                return false;
            }

            bool ret = false;
            try
            {
                FileStream fs = new FileStream(_path + "log4j.xml.new", FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);

                Boolean appender = false;
                string text = "";
                StreamReader sr = new StreamReader(_path + LOG4J);
                while ((text = sr.ReadLine()) != null)
                {
                    if (text.Contains("appender name=\"FILE\""))
                    {
                        Console.WriteLine("Appender found");
                        appender = true;

                    }
                    if (text.Contains("</appender>"))
                    {
                        if (appender == true)
                        {
                            appender = false;
                            Console.WriteLine("Appender found end");
                        }
                    }
                    if (appender == true)
                    {
                        if (text.Contains("param name=\"File\""))
                        {
                            // Example: logPath "C:\Logs\App\" becomes "c:/logs/app/", giving two
                            // tabs then <param name="File" value="c:/logs/app/ucs-sdk.log" />. No
                            // separator is inserted, so "C:\Logs" yields "c:/logsucs-sdk.log".
                            string head = "\t\t<param name=\"File\" value=\"";
                            string tail = "\" />";
                            var normalizedPath = normalizePath(logPath);
                            text = head + normalizedPath + LOGFILE + tail;
                            ret = true;
                        }

                    }
                    Console.WriteLine(text);
                    sw.WriteLine(text);
                }
                sr.Close();
                sw.Close();
                fs.Close();
            }
            catch (Exception e)
            {
                try
                {
                }
                catch (Exception e1)
                {
                    ret = false;
                }
                Console.Write("Exception...");
                ret = false;
            }
            if (ret == true)
            {
                // Copy and delete errors make ret false, and init then reports what is actually
                // on disk.
                try
                {
                    bool overwrite = true;
                    File.Copy(_path + "log4j.xml.new", _path + LOG4J, overwrite);
                    File.Delete(_path + "log4j.xml.new");
                }
                catch (Exception e2)
                {
                    ret = false;
                }
                init();
            }
            return ret;
        }

        public string getLoggingPath()
        {
            return _loggingPath;
        }

        /// <summary>
        /// True only when the current folder exists and holds a file whose name equals "log4j.xml"
        /// exactly, compared ordinally and case-sensitively. Errors are printed and give false.
        /// </summary>
        public bool checkFilePath()
        {
            bool ret = false;
            try
            {
                LOG.Info("checkFilePath: " + _path);                
                DirectoryInfo dir = new DirectoryInfo(_path);
                if (dir.Exists)
                {
                    var files = dir.GetFiles();
                    foreach (FileInfo file in files)
                    {
                        if (file.Name.Equals(LOG4J))
                        {
                            ret = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.Write("Exception..." + e);
            }
            return ret;
        }

        /// <summary>
        /// Same test for any folder, without logging and without changing _path.
        /// </summary>
        public bool checkFilePath(string path)
        {
            bool ret = false;
            try
            {
                DirectoryInfo dir = new DirectoryInfo(path);
                if (dir.Exists)
                {
                    var files = dir.GetFiles();
                    foreach (FileInfo file in files)
                    {
                        if (file.Name.Equals(LOG4J))
                        {
                            ret = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.Write("Exception..." + e);
            }
            return ret;
        }

        /// <summary>
        /// Turns each backslash into a forward slash and lower-cases the result, so "C:\Logs\App\"
        /// becomes "c:/logs/app/". A null path throws NullReferenceException from ToCharArray.
        /// </summary>
        public static string normalizePath(string path)
        {
            string ret = "";
            foreach (char c in path.ToCharArray(0, path.Length))
            {
                if (c.CompareTo('\\') == 0)
                {
                    ret += '/';
                }
                else
                {
                    ret += c;
                }
            }
            ret = ret.ToLower();
            return ret;
        }
    }
}
