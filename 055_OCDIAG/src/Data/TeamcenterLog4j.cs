/*
 * Reads and rewrites a log4j XML configuration by plain line matching rather than XML parsing. It
 * pulls out the logging level and the log directory from the configuration file and can change
 * either one. The constructor normalises the folder path, checks that the folder holds the
 * configuration file, and only then parses it. Each setter streams the file into a ".new" copy,
 * swaps a single line, copies that back over the original, deletes the copy, and re-runs the
 * parser so the getters show what is now on disk.
 */
using System;
using System.IO;
using Siemens.Diagnostics.Logging;

namespace OCDIAG.Data {
	internal class TeamcenterLog4j :  ILog4JConfiguration {

		private static ILogger LOG = LoggerFactory.GetCurrentClassLogger();

		public const string LOG4J = "log4j.xml";
		public const string ERROR = "ERROR";
		public const string WARN = "WARN";
		public const string INFO = "INFO";
		public const string DEBUG = "DEBUG";
		public const string FATAL = "FATAL";
		public const string LOGFILE = "ucs-plugin.log";
		
		private string confPath;
		/// <summary>
		/// Both stay "?" until parsing finds a value, and they keep it if the folder has no
		/// configuration file or if parsing throws.
		/// </summary>
		private string loggingPath = "?";
		private string loggingLevel = "?";
		
		
		/// <summary>
		/// The path must be set before the check runs, because the check and the parser both read
		/// confPath.
		/// </summary>
		public TeamcenterLog4j(string configPath)
        {
			 setConfigurationPath(configPath);
			 if (checkConfigurationPath()){
				 init();
			 }
		}

		/// <summary>
		/// Scans line by line. A level is taken only from the first line containing "level" inside
		/// the logger block whose name starts with com.siemens.ucsolutions. The directory is taken
		/// from the "File" param inside the appender named FILE. Any exception is written to the
		/// console, and the fields keep what they already held.
		/// </summary>
		private void init()
        {
			try {
				string line = "";
				StreamReader input = new StreamReader(confPath + LOG4J);
				bool loggerFound = false;
				bool appenderFound = false;
				while((line = input.ReadLine()) != null) {
					System.Console.WriteLine("---: " + line);
					if (line.Contains("<logger name=\"com.siemens.ucsolutions")){
						loggerFound = true;
					}
					if (line.Contains("</logger>")){
						if (loggerFound){
							loggerFound = false;
						}
					}
					// These are separate ifs, not else-ifs, so when one line holds several
					// keywords the last one checked wins. FATAL wins over all the rest. Clearing
					// loggerFound stops any later line in the block from overriding the level.
					if (loggerFound){
						if(line.Contains("level")){
							if(line.Contains(INFO)){
								loggingLevel = INFO;
								loggerFound = false;
							}
							if(line.Contains(DEBUG)){
								loggingLevel = DEBUG;
								loggerFound = false;
							}
							if(line.Contains(ERROR)){
								loggingLevel = ERROR;
								loggerFound = false;
							}
							if(line.Contains(WARN)){
								loggingLevel = WARN;
								loggerFound = false;
							}
							if(line.Contains(FATAL)){
								loggingLevel = FATAL;
								loggerFound = false;
							}
						}
					}
					if (line.Contains("appender name=\"FILE\"")){
						System.Console.WriteLine("appender found");
						appenderFound = true;
					}
					if (line.Contains("</appender>")){
						if (appenderFound){
							appenderFound = false;
							System.Console.WriteLine("appender found end");
						}
					}
					if (appenderFound){
						if (line.Contains("param name=\"File\"")){
							System.Console.WriteLine("File found");
							// Worked example: for value="C:/Logs/ucs-plugin.log" />, the text
							// after value=" is C:/Logs/ucs-plugin.log" />. ucs-plugin.log starts
							// at index 8, so the first 8 characters, lowercased, give "c:/logs/".
							string firstValueIndex = "value=\"";
							int firstValueBeginIndex = line.IndexOf(firstValueIndex);
							int firstValueEndIndex = firstValueBeginIndex + firstValueIndex.Length;
							int firstValueLength = line.Length - firstValueEndIndex;
							string value = line.Substring(firstValueEndIndex, firstValueLength);
							int LOGFILELength = value.IndexOf(LOGFILE);
							firstValueBeginIndex = 0;
							firstValueEndIndex = LOGFILELength;
							loggingPath = value.Substring(firstValueBeginIndex, firstValueEndIndex);
							loggingPath = loggingPath.ToLower();
						}
					}
				}
				input.Close();
			} catch (Exception e){
				System.Console.WriteLine("Exception... " + e);
			}
		}
		
		/// <summary>
		/// The new level is inserted by string replacement into the first level line of the ucs
		/// logger block. The keywords are tried in the order INFO, DEBUG, ERROR, WARN, FATAL.
		/// Replace swaps every copy of the matched keyword on that line. The method returns true
		/// only if such a line was rewritten and no exception occurred. Only then is the original
		/// overwritten and the cached values reloaded.
		/// </summary>
		public bool setLoggingLevel(string logLevel){
			bool result = false;
			try {
				FileStream output = new FileStream(confPath + "log4j.xml.new", FileMode.Create, FileAccess.Write);
				StreamWriter writer = new StreamWriter(output);
				bool loggerFound = false;
				string line = "";
				StreamReader input = new StreamReader(confPath + LOG4J);
				while((line = input.ReadLine()) != null) {
					if (line.Contains("<logger name=\"com.siemens.ucsolutions")){
						System.Console.WriteLine("Logger found");
						loggerFound = true;
					}
					if (line.Contains("</logger>")){
						if (loggerFound){
							loggerFound = false;
							System.Console.WriteLine("Logger found end");
						}
					}
					if (loggerFound){
						// Unlike the parser, this check does not clear loggerFound. Every line
						// inside the block that contains "level" and a keyword is rewritten.
						if(line.Contains("level")){
							System.Console.WriteLine("Level found");
							if(line.Contains(INFO)){
								line = line.Replace(INFO, logLevel);
								result = true;
							} else if(line.Contains(DEBUG)){
								line = line.Replace(DEBUG, logLevel);
								result = true;
							} else if(line.Contains(ERROR)){
								line = line.Replace(ERROR, logLevel);
								result = true;
							} else if(line.Contains(WARN)){
								line = line.Replace(WARN, logLevel);
								result = true;
							} else if(line.Contains(FATAL)){
								line = line.Replace(FATAL, logLevel);
								result = true;
							}
						}
					}
					System.Console.WriteLine(line);
					writer.WriteLine(line);
				}
				// Every reader and writer must be closed before the copy below. Otherwise the
				// ".new" file may be unflushed or still locked.
				input.Close();				writer.Close();
				output.Close();
			} catch (Exception){
				System.Console.Write("Exception...");
				result = false;
			}
			if (result){
				bool overwriteAllowed = true;
				File.Copy(confPath + "log4j.xml.new", confPath + LOG4J, overwriteAllowed);
				File.Delete(confPath + "log4j.xml.new");
				init();
			}
			return result;
		}
		
		public string getConfigurationPath(){
			return confPath;
		}

        private void setConfigurationPath(string path)
        {
            // Worked example: "C:\conf" becomes "C:\conf\", and "C:\conf\" is left as it is. A
            // path ending in a single "/" still gets a backslash appended.
            if (path.EndsWith("//") || path.EndsWith("\\")){
				confPath = path;
			} else {
				confPath =  path + "\\";
			}
		}
		
		public string getLoggingLevel(){
			return loggingLevel;
		}
		
		/// <summary>
		/// The target directory is created first. If that fails, the method returns false and the
		/// configuration file is not opened.
		/// </summary>
		public bool setLoggingPath(string logPath)
        {
			//check log path
			try {
				if (!Directory.Exists(logPath)){
					Directory.CreateDirectory(logPath);
				}
			} catch (Exception e){
			    System.Console.WriteLine(e);
				return false;
			}
			//write to file
			bool result = false;
			try {
				FileStream output = new FileStream(confPath + "log4j.xml.new", FileMode.Create, FileAccess.Write);
				StreamWriter writer = new StreamWriter(output);
				bool appenderFound = false;
				string line = "";
				StreamReader input = new StreamReader(confPath + LOG4J);
				while((line = input.ReadLine()) != null) {
					if (line.Contains("appender name=\"FILE\"")){
						System.Console.WriteLine("Appender found");
						appenderFound = true;
					}
					if (line.Contains("</appender>")){
						if (appenderFound){
							appenderFound = false;
							System.Console.WriteLine("Appender found end");
						}
					}
					if (appenderFound){
						// The whole matching line is replaced with a fixed, tab-indented param
						// element. For example, C:\Logs becomes <param name="File"
						// value="c:/logs/ucs-plugin.log" />. Any other attributes that were on the
						// old line are lost.
						if (line.Contains("param name=\"File\"")){
							string firstValue = "\t\t<param name=\"File\" value=\"";
							string secondValue = "\" />";
							string path = normalizePath(logPath);
							if (!path.EndsWith("/")){
								path = path + "/";
							}
							line = firstValue + path + LOGFILE + secondValue;
							result = true;
						}
					}
					System.Console.WriteLine(line);
					writer.WriteLine(line);
				}
				input.Close();				writer.Close();
				output.Close();
			} catch (Exception){
				System.Console.Write("Exception...");
				result = false;
			}
			if (result){
				try {
					bool overwriteAllowed = true;
					File.Copy(confPath + "log4j.xml.new", confPath + LOG4J, overwriteAllowed);
					File.Delete(confPath + "log4j.xml.new");
				} catch (Exception e){
					System.Console.WriteLine(e);
					result = false;
				}
				init();
			}
			return result;
		}
		
		public string getLoggingPath(){
			return loggingPath;
		}
		
		/// <summary>
		/// The match is an exact, case-sensitive comparison of file names against log4j.xml. A
		/// missing folder or any exception gives false.
		/// </summary>
		public bool checkConfigurationPath(){
			bool result = false;
			try {
				LOG.Info("checkFilePath: " + confPath);
				DirectoryInfo confDir = new DirectoryInfo(confPath);
				if (confDir.Exists){
					FileInfo[] files = confDir.GetFiles();
					foreach(FileInfo file in files){
						if (file.Name.Equals(LOG4J)){
							result = true;
							break;
						}
					}
				}
			} catch (Exception e){
				System.Console.Write("Exception..." + e);
			}
			return result;
		}
		
		/// <summary>
		/// Turns every backslash into a forward slash and lowercases the result. For example,
		/// "C:\Logs\Sub" becomes "c:/logs/sub".
		/// </summary>
		private static string normalizePath(string path)
        {
			string returnPath = "";
			char[] data = path.ToCharArray(0, path.Length);
			foreach (char c in data) {
				if (c.CompareTo('\\')==0){
					returnPath = returnPath + '/';
				} else {
					returnPath = returnPath + c; 
				}
			}
			returnPath = returnPath.ToLower();
			return returnPath;
		}
		
	}
}
