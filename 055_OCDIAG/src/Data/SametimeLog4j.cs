using System;
using Siemens.Diagnostics.Logging;
namespace OCDIAG.Data
{

	/// <summary>
	/// This Class provides methods to read and write the log4j configuration
	/// for the Sametime Plugins. 
	/// </summary>
	internal class  SametimeLog4j : ILog4JConfiguration
	{

		#region variables


	/// <summary>
	/// Name of the configuration file
	/// </summary>
	public const System.String LOG4J = "log4j.xml";
	/// <summary>
	/// log4j log level error
	/// </summary>
	public const System.String ERROR = "ERROR";
	/// <summary>
	/// log4j log level warn
	/// </summary>
	public const System.String WARN = "WARN";
	/// <summary>
	/// log4j log level info
	/// </summary>
	public const System.String INFO = "INFO";
	/// <summary>
	/// log4j log level debug
	/// </summary>
	public const System.String DEBUG = "DEBUG";
	/// <summary>
	/// log4j log level fatal
	/// </summary>
	public const System.String FATAL = "FATAL";
	/// <summary>
	/// log4j trace logfile
	/// </summary>
	public const System.String LOGFILE = "ucs-st-sdk.log";
	
	/// <summary>
	/// The path to the ocdiag configuration
	/// </summary>
	private System.String confPath;
	/// <summary>
	/// holds the actual trace path
	/// </summary>
	private System.String loggingPath = "?";
	/// <summary>
	/// holds the actual log level
	/// </summary>
	private System.String loggingLevel = "?";
	#endregion
		
		#region Constructor
		/// <summary>
		/// init runs only when log4j.xml exists in the folder; otherwise the level and path stay
		/// "?".
		/// </summary>
		public  SametimeLog4j(System.String configPath)
		{
			// set configuration path
			setConfigurationPath(configPath);
			if (checkConfigurationPath())
			{
				init();
			}
			
		}
		#endregion

		/// <summary>
		/// inits the internal vars
		/// </summary>
		private void  init()
		{
			try
			{
				
				System.String s = "";
				// This is a line-based scan, not an XML parse, so it depends on each element
				// sitting on its own line.
				System.IO.StreamReader dis = new System.IO.StreamReader(confPath + LOG4J);
			// flag var to indicate if logger has been found or not
				bool loggerFound = false;
			// flag var to inidcate if appender has been found or not
				bool appender = false;

				// The level is taken from the first line containing "level" inside the sametime
				// logger. Checks run in the order INFO, DEBUG, ERROR, WARN, FATAL, and the last
				// match on that line wins.
				while ((s = dis.ReadLine()) != null)
				{
					System.Console.WriteLine("---: " + s);
				// get to the logger
					if (s.Contains("<logger name=\"com.siemens.ucsolutions.sametime"))
					{
						loggerFound = true;
					}
				// end of logger
				
					if (s.Contains("</logger>"))
					{
						if (loggerFound)
						{
							loggerFound = false;
							// loggerend found;
						}
					}
				// found logger lwt's check for the level
					if (loggerFound)
				{
					// find level
					if (s.Contains("level"))
					{
					
						if (s.Contains(INFO))
						{
							loggingLevel = INFO;
							loggerFound = false;
						}
					
						if (s.Contains(DEBUG))
						{
							loggingLevel = DEBUG;
							loggerFound = false;
						}
						
						if (s.Contains(ERROR))
						{
							loggingLevel = ERROR;
							loggerFound = false;
						}
					
						if (s.Contains(WARN))
						{
							loggingLevel = WARN;
							loggerFound = false;
						}
						if (s.Contains(FATAL))
							{
							loggingLevel = FATAL;
							loggerFound = false;
						}
				
					}
				// end of find level
				}
				// end of log found
					// beginn of appender
				if (s.Contains("appender name=\"FILE\""))
					{
						System.Console.WriteLine("appender found");
						appender = true;
					}
				// end of appender found
				if (s.Contains("</appender>"))
				{
					if (appender)
					{
						appender = false;
						System.Console.WriteLine("appender found end");
					}
				}
				// see if true
				if (appender)
				{
					// find File
					if (s.Contains("param name=\"File\""))
					{
						System.Console.WriteLine("File found");
						System.String key = "value=\"";

						// The path is the text between value=" and the log file name; for example
						// value="c:/logs/ucs-st-sdk.log" gives "c:/logs/". If the file name is
						// missing, the resulting Substring call throws and the read stops with the
						// path still "?".
						int methodStart = s.IndexOf(key);
						int methodNameStart = methodStart + key.Length;


						int length = s.Length - methodNameStart ; 

						System.String value = s.Substring(methodNameStart, length);


						int methodEnd = value.IndexOf(LOGFILE);
						methodNameStart = 0;
						length = methodEnd; 
						loggingPath = value.Substring(methodNameStart, (length) - (methodNameStart));
						loggingPath = loggingPath.ToLower();
					}
					// endif File found
				}
				// end if
			}

			// An exception skips this Close, so the reader is not closed on that path.
			dis.Close();
		
		}
		catch (System.Exception e)
		{
			System.Console.WriteLine("Exception... " + e);
			}
		}

		#region public methods



		/// <summary>
		/// Sets the level of logging for log4j configuration.
		/// </summary>
		/// <param name="logLevel">The log level ("INFO", "WARN", "ERROR", "FATAL", "DEBUG")</param>
		/// <returns>true on success</returns>
		public bool setLoggingLevel(System.String logLevel)
		{
			// Only the first matching level name on the level line is replaced, checked in the
			// order INFO, DEBUG, ERROR, WARN, FATAL. If no known level is found, the original file
			// is left as it is.
			bool returnedValue = false;
			try
			{
			// read the current log4j.xml
			// create a new log4j.xml.new file
			// check the log level

			
				System.IO.FileStream stream = new System.IO.FileStream(confPath + "log4j.xml.new", System.IO.FileMode.Create, System.IO.FileAccess.Write);
				System.IO.StreamWriter dos = new System.IO.StreamWriter(stream);
			
				// read stream
				bool loggerFound = false;

				System.String s = "";
				System.IO.StreamReader reader = new System.IO.StreamReader(confPath + LOG4J);
			
				while ((s = reader.ReadLine()) != null)
				{
					// get to the logger
					if (s.Contains("<logger name=\"com.siemens.ucsolutions.sametime"))
					{
						System.Console.WriteLine("Logger found");
						loggerFound = true;
					}
					// end of logger
				
					if (s.Contains("</logger>"))
					{
						if (loggerFound)
						{
							loggerFound = false;
							System.Console.WriteLine("Logger found end");
						}
					}
					// found logger lwt's check for the level
					if (loggerFound)
					{
						// find level
						if (s.Contains("level"))
						{
							System.Console.WriteLine("Level found");
						// check loglevel
						
							if (s.Contains(INFO))
							{
								s = s.Replace(INFO, logLevel);
								returnedValue = true;
							}
							else
							{
								if (s.Contains(DEBUG))
								{
									s = s.Replace(DEBUG, logLevel);
									returnedValue = true;
								}
								else
								{
									if (s.Contains(ERROR))
									{
										s = s.Replace(ERROR, logLevel);
										returnedValue = true;
									}
									else
									{
										if (s.Contains(WARN))
										{
											s = s.Replace(WARN, logLevel);
											returnedValue = true;
										}
										else
										{
											if (s.Contains(FATAL))
											{
												s = s.Replace(FATAL, logLevel);
												returnedValue = true;
											}
										}
									}
								}
							}
						}
						// end of find level
					}
					// end of log found
					System.Console.WriteLine(s);
					dos.WriteLine(s);
				}
			
			dos.Close();
				stream.Close();
				reader.Close();
			
		
			}
			catch (System.Exception e)
			{
				System.Console.Write("Exception...");
				returnedValue = false;
			}
			// chk if everything is ok now delete the original file and rename the new file to the origin
			if (returnedValue)
			{
				bool overwrite = true;
				// The new file replaces the original only after the whole file has been copied, so
				// a failed read leaves log4j.xml untouched. init then refreshes the cached level.
				System.IO.File.Copy(confPath + "log4j.xml.new", confPath + LOG4J, overwrite);
				System.IO.File.Delete(confPath + "log4j.xml.new");
				init();
			}
			return returnedValue;
		}

		/// <summary>
		/// Gets the path of the Log4j configuration file.
		/// </summary>
		/// <returns>The path of the Log4j configuration file</returns>
		public System.String getConfigurationPath()
		{
			
		return this.confPath;
		}

		/// <summary>
		/// Sets the path of the Log4j configuration file.
		/// </summary>
		/// <param name="path">The path of the log4j configuration file</param>
		private void setConfigurationPath(System.String path)
		{
			//Check if there is a \ at the end --> if not add one
			if (path.EndsWith("//") || path.EndsWith("\\"))
				this.confPath = path;
			else
				this.confPath = path + "\\";
		}

		/// <summary>
		/// "?" means the level could not be read from log4j.xml.
		/// </summary>
		public System.String getLoggingLevel()
		{
		// if logging level '?' then it is not supported
			return this.loggingLevel;
		}
		/// <summary>
		/// Sets the path where Sametime logs and traces files are written to.
		/// </summary>
		/// <param name="logPath">The path where Sametime logs and traces files are written to</param>
		/// <returns></returns>
		public bool setLoggingPath(System.String logPath)
		{
			// make sure the path exists
			try
			{
				// The log directory is created first; if that fails, log4j.xml is not touched.
				if (!System.IO.Directory.Exists(logPath))
				{
					System.IO.Directory.CreateDirectory(logPath);
				}
			}
			catch (System.Exception e)
			{
				System.Console.WriteLine(e);
				return false;
			}
			bool returnedValue = false;

			try
			{
			// read the current log4j.xml
			// create a new log4j.xml.new file
			// check the log level

	
				System.IO.FileStream stream = new System.IO.FileStream(confPath + "log4j.xml.new", System.IO.FileMode.Create, System.IO.FileAccess.Write);
				System.IO.StreamWriter dos = new System.IO.StreamWriter(stream);
				// read stream
				bool appender = false;

				System.String s = "";
				System.IO.StreamReader reader = new System.IO.StreamReader(confPath + LOG4J);
			
				while ((s = reader.ReadLine()) != null)
				{
					// beginn of appender
					if (s.Contains("appender name=\"FILE\""))
					{
						System.Console.WriteLine("Appender found");
						appender = true;
					}
					// end of appender found
					if (s.Contains("</appender>"))
					{
						if (appender)
						{
							appender = false;
							System.Console.WriteLine("Appender found end");
						}
					}
					// see if true
					if (appender)
					{
						// find File
						if (s.Contains("param name=\"File\""))
						{
							// The whole File line is rebuilt with two tabs of indentation, so its
							// original attributes and layout are lost.
							System.String part1 = "\t\t<param name=\"File\" value=\"";
							System.String part2 = "\" />";

							// The path is written with forward slashes and in lower case, with no
							// separator added, so logPath should end with a separator.
							System.String part3 = normalizePath(logPath);
							s = part1 + part3 + LOGFILE + part2;
							returnedValue = true;
						}
						// endif File found
					}
					// end if
					System.Console.WriteLine(s);
					dos.WriteLine(s);
				}
			
			dos.Close();
				stream.Close();
				reader.Close();
			
			}
			catch (System.Exception e)
			{
				System.Console.Write("Exception...");
				returnedValue = false;
			}
			// chk if everything is ok now delete the original file and rename the new file to the origin
			if (returnedValue)
			{
				try
				{
					bool overwrite = true;
					// Errors during the copy make the method return false.
					System.IO.File.Copy(confPath + "log4j.xml.new", confPath + LOG4J, overwrite);
					System.IO.File.Delete(confPath + "log4j.xml.new");
				}
				catch (System.Exception e)
				{
					returnedValue = false;
				}
				init();
			}
			return returnedValue;
		}

		/// <summary>
		/// Gets the path where Sametime logs and traces files are written to.
		/// </summary>
		/// <returns>The path where Sametime logs and traces files are written to</returns>
		public System.String getLoggingPath()
		{
			
			return loggingPath;

		}
		
		/// <summary>
		/// Checks if the configuration path is correct
		/// </summary>
		/// <returns>true if the path is correct</returns>
		public bool checkConfigurationPath()
		{
			bool returnedValue = false;
			try
			{
			
				LOG.Info("checkFilePath: " + confPath);
			// does the file exist
				System.IO.DirectoryInfo dinfo = new System.IO.DirectoryInfo(confPath);
				// Success needs a file named exactly "log4j.xml"; a missing folder or an exception
				// gives false.
				if (dinfo.Exists)
				{

					System.IO.FileInfo[] files = dinfo.GetFiles();
					for (int i = 0; i < files.Length; i++)
					{

					// file named log4j.xml -> we found it
						if (files[i].Name.Equals(LOG4J))
						{
							returnedValue = true;
							break;
						}
					}
				}
			}
			catch (System.Exception e)
			{
				System.Console.Write("Exception...." + e);
			}

			return returnedValue;
		}
		
		#endregion

		#region private methods

		/// <summary>
		/// Normalizes the path, so that "\\" to is changed into "/"
		/// </summary>
		/// <param name="path">The path</param>
		/// <returns>The normalized path</returns>
		private static System.String normalizePath(System.String path)
		{
			System.String returnPath = "";
			
			char[] tmp = path.ToCharArray(0, path.Length);
			foreach (char c in tmp)
			{
				// For example "C:\Logs\" becomes "c:/logs/". Lower-casing matches how init stores
				// loggingPath.
				if (c.CompareTo('\\') == 0)
					returnPath = returnPath + '/';
				else
					returnPath = returnPath + c;
			}
			returnPath = returnPath.ToLower();
			return returnPath;
		}
		#endregion
		
		#region logging
		private static ILogger LOG = LoggerFactory.GetCurrentClassLogger();
		#endregion
	}
	
}
