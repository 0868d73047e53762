/*
 * Reads and rewrites log4j.xml in a folder given to the constructor, to report and change the
 * package loggers' level and the FILE appender's folder. Each instance is bound to one folder, and
 * scans the file at construction only if checkConfigurationPath finds it there. Scanning uses
 * line-based substring matching. The setters write log4j.xml.new with one kind of line replaced,
 * copy it over the original, delete it and rescan. The cached level and folder start as "?".
 */
using log4net;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using Siemens.Diagnostics.Logging;
using System;
using System.IO;
using System.Linq;

namespace OCDIAG.Data
{
    class LyncLog4j : ILog4JConfiguration
    {
        public const string LOG4J = "log4j.xml";
        /// <summary>
        /// Five level names are recognised. init tests them in the order INFO, DEBUG, ERROR, WARN,
        /// FATAL as separate ifs, so the last one found on a line wins.
        /// </summary>
        public const string ERROR = "ERROR";
        public const string WARN = "WARN";
        public const string INFO = "INFO";
        public const string DEBUG = "DEBUG";
        public const string FATAL = "FATAL";
        public const string LOGFILE = "ucs-plugin.log";

        /// <summary>
        /// Set only by the constructor. It ends in a backslash, or in "//" if the caller's path
        /// did.
        /// </summary>
        private string confPath;

        /// <summary>
        /// "?" until a File value is parsed, and "???" when parsing one throws, for example because
        /// LOGFILE is not in it.
        /// </summary>
        private string loggingPath = "?";

        private string loggingLevel = "?";

        /// <summary>
        /// If the folder lacks log4j.xml, the getters keep returning "?". A null configPath throws
        /// NullReferenceException from EndsWith.
        /// </summary>
        public LyncLog4j(string configPath)
        {
            setConfigurationPath(configPath);
            if (checkConfigurationPath())
            {
                init();
            }
        }

        private static Siemens.Diagnostics.Logging.ILogger LOG = Siemens.Diagnostics.Logging.LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// Echoes each line to the console with a "---: " prefix, then applies a two-flag scan.
        /// Inside a logger block, the first line containing "level" and a known level sets
        /// loggingLevel and closes the block. Inside the FILE appender block, each File param line
        /// sets loggingPath. An unreadable file is printed and stops the scan.
        /// </summary>
        private void init()
        {
            try
            {
                string text = "";
                StreamReader sr = new StreamReader(confPath + LOG4J);
                Boolean logger = false;
                Boolean appender = false;
                while ((text = sr.ReadLine()) != null)
                {
                    Console.WriteLine("---: " + text);
                    // Prefix match: every logger whose name starts with this package opens a
                    // block. Each block's first recognised level overwrites the previous one, so
                    // the last such element decides loggingLevel.
                    if (text.Contains("<logger name=\"com.siemens.ucsolutions"))
                    {
                        logger = true;

                    }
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
                                this.loggingLevel = INFO;
                                logger = false;
                            }
                            if (text.Contains(DEBUG))
                            {
                                this.loggingLevel = DEBUG;
                                logger = false;
                            }
                            if (text.Contains(ERROR))
                            {
                                this.loggingLevel = ERROR;
                                logger = false;
                            }
                            if (text.Contains(WARN))
                            {
                                this.loggingLevel = WARN;
                                logger = false;
                            }
                            if (text.Contains(FATAL))
                            {
                                this.loggingLevel = FATAL;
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
                            // Errors are caught per line, so a bad File value sets "???" and the
                            // scan continues. For value="c:/logs/ucs-plugin.log" the folder is
                            // "c:/logs/".
                            try
                            {
                                Console.WriteLine("File found");
                                string valueTag = "value=\"";
                                int start = text.IndexOf(valueTag);
                                int iLength = start + valueTag.Length;
                                int iLeng = text.Length - iLength;
                                string path = text.Substring(iLength, iLeng);
                                int index = path.IndexOf(LOGFILE);
                                int iStart = 0;
                                int iLen = index;
                                this.loggingPath = path.Substring(iStart, iLen);
                                this.loggingPath = this.loggingPath.ToLower(); // not normalizePath
                            }
                            catch (Exception e)
                            {
                                this.loggingPath = "???";
                            }
                        }
                    }

                }
                sr.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception... " + e);
            }
        }

        /// <summary>
        /// Copies log4j.xml into log4j.xml.new. Inside every prefix-matching logger block, each
        /// line containing "level" gets the first known level name replaced by logLevel, checked in
        /// the order INFO, DEBUG, ERROR, WARN, FATAL. For example, value="WARN" with "DEBUG"
        /// becomes value="DEBUG". It returns true only if some line changed and the copy finished.
        /// </summary>
        public bool setLoggingLevel(string logLevel)
        {
            bool ret = false;
            try
            {
                FileStream fs = new FileStream(confPath + "log4j.xml.new", FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);

                Boolean logger = false;
                string text = "";
                StreamReader sr = new StreamReader(confPath + LOG4J);
                while ((text = sr.ReadLine()) != null)
                {
                    if (text.Contains("<logger name=\"com.siemens.ucsolutions"))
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
                                text = text.Replace(INFO, logLevel);
                                ret = true;
                            }
                            else if (text.Contains(DEBUG))
                            {
                                text = text.Replace(DEBUG, logLevel);
                                ret = true;
                            }
                            else if (text.Contains(ERROR))
                            {
                                text = text.Replace(ERROR, logLevel);
                                ret = true;
                            }
                            else if (text.Contains(WARN))
                            {
                                text = text.Replace(WARN, logLevel);
                                ret = true;
                            }
                            else if (text.Contains(FATAL))
                            {
                                text = text.Replace(FATAL, logLevel);
                                ret = true;
                            }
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
            // Only after a replacement and a complete copy is log4j.xml overwritten. The temporary
            // file is then deleted and init rescans so getLoggingLevel shows the new level.
            if (ret == true)
            {
                bool overwrite = true;
                File.Copy(confPath + "log4j.xml.new", confPath + LOG4J, overwrite);
                File.Delete(confPath + "log4j.xml.new");
                init();
            }
            return ret;
        }

        public string getConfigurationPath()
        {
            return confPath;
        }

        /// <summary>
        /// A backslash is appended unless the path already ends in a backslash or "//". A path
        /// ending in a single forward slash therefore gets a backslash after it.
        /// </summary>
        private void setConfigurationPath(string path)
        {
            if (path.EndsWith("//") || path.EndsWith("\\"))
            {
                confPath = path;
            }
            else
            {
                confPath = path + "\\";
            }
        }

        public string getLoggingLevel()
        {
            return loggingLevel;
        }

        /// <summary>
        /// Ensures the folder exists, returning false if it cannot be created. Each File param line
        /// in the FILE appender block is rebuilt from a fixed prefix, the normalized folder and
        /// LOGFILE. For example, "D:\Logs\" gives value="d:/logs/ucs-plugin.log". No separator is
        /// added between folder and file name.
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
                FileStream fs = new FileStream(confPath + "log4j.xml.new", FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);

                Boolean appender = false;
                string text = "";
                StreamReader sr = new StreamReader(confPath + LOG4J);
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
                // Copy and delete errors make the method return false. init then shows what is
                // actually on disk.
                try
                {
                    bool overwrite = true;
                    File.Copy(confPath + "log4j.xml.new", confPath + LOG4J, overwrite);
                    File.Delete(confPath + "log4j.xml.new");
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
            return loggingPath;
        }

        /// <summary>
        /// The constructor uses this to decide whether to scan. It returns true only if confPath
        /// exists and contains a file named exactly "log4j.xml", compared case-sensitively. Errors
        /// are printed and give false.
        /// </summary>
        public bool checkConfigurationPath()
        {
            bool ret = false;
            try
            {
                LOG.Info("checkFilePath: " + confPath);
                DirectoryInfo dir = new DirectoryInfo(confPath);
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
        /// Replaces each backslash with a forward slash and lower-cases the result, so "D:\Logs\"
        /// becomes "d:/logs/". A null path throws NullReferenceException.
        /// </summary>
        private static string normalizePath(string path)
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
