/*
 * Reads and rewrites a log4j.xml file as plain text lines. It tracks the level of the logger whose
 * name begins with the configured prefix and the directory of the FILE appender's log file. The
 * constructor makes the directory end in a separator, and init fills the cached level and path
 * only when checkConfigurationPath finds log4j.xml there. Both setters stream the file into
 * log4j.xml.new with one kind of line replaced. When something changed, they copy that over the
 * original, remove the copy and rerun init, so getLoggingLevel and getLoggingPath reflect the file
 * just written.
 */
using System;
using System.IO;
using Siemens.Diagnostics.Logging;


namespace OCDIAG.Data
{
	internal class OLKLog4j : ILog4JConfiguration
	{
		private static ILogger LOG =
			LoggerFactory.GetCurrentClassLogger();
		
		public const String LOG4J = "log4j.xml";
		public const String ERROR = "ERROR";
		public const String WARN  = "WARN";
		public const String INFO  = "INFO";
		public const String DEBUG = "DEBUG";
		public const String FATAL = "FATAL";
		/// <summary>
		/// Name that ends the directory part of the File parameter; init cuts just before it and
		/// setLoggingPath appends it.
		/// </summary>
		public const String LOGFILE = "ucs-plugin.log";
	
		private String confPath;
		/// <summary>
		/// Both stay "?" until init reads them. loggingPath becomes "???" if the File line cannot
		/// be cut apart.
		/// </summary>
		private String loggingPath = "?";
		private String loggingLevel = "?";
		public OLKLog4j( String configPath)
		{
			setConfigurationPath(configPath);
			if (checkConfigurationPath()) {
				init();
			}
		}
	
		/// <summary>
		/// Echoes every line to the console, then tracks the logger block and the FILE appender
		/// block with two flags. An exception outside the File parsing, such as a missing file, is
		/// printed and ends the scan.
		/// </summary>
		private void init() {
			try {
				String _source = "";
			    StreamReader _sr = new StreamReader(confPath + LOG4J);
			    bool _tagFound = false ; 
			    bool _appenderFound = false ; 
			    while ((_source = _sr.ReadLine()) != null) {
					Console.WriteLine("---: " + _source);
			    	// The name is matched only as a prefix, without the closing quote, so any
			    	// logger whose name starts with it opens the block.
			    	if ( _source.Contains("<logger name=\"com.siemens.ucsolutions")) {
			    		_tagFound = true ; 
					}
			    	if (  _source.Contains("</logger>") ) {
						if (_tagFound ) {
							_tagFound = false;
			    		}
					}
			    	// Only the first level line in the block counts, since a match clears the
			    	// flag. With several names on one line, the last checked of INFO, DEBUG,
			    	// ERROR, WARN, FATAL wins.
			    	if ((true == _tagFound) && (_source.Contains("level") ) )
			    	{
						if (_source.Contains(INFO) ) {
							loggingLevel = INFO;
							_tagFound = false;
						}
						if (_source.Contains(DEBUG) ) {
							loggingLevel = DEBUG;
							_tagFound = false;
						}
						if (_source.Contains(ERROR) ) {
							loggingLevel = ERROR;
							_tagFound = false;
						}
						if (_source.Contains(WARN) ) {
							loggingLevel = WARN;
							_tagFound = false;
						}
						if (_source.Contains(FATAL) ) {
							loggingLevel = FATAL;
							_tagFound = false;
						}
					}
			    	if ( _source.Contains("appender name=\"FILE\"")) {
						Console.WriteLine("appender found");
			    		_appenderFound = true ; 
					}
			    	if (  _source.Contains("</appender>") ) {
						if (_appenderFound ) {
							_appenderFound = false;
							Console.WriteLine("appender found end");
			    		}
					}
			    	if (_appenderFound) {
						if (_source.Contains("param name=\"File\"")) {
							try {
								Console.WriteLine("File found");
								String _str = "value=\"";
								int _pos = _source.IndexOf(_str);
								int _start;
								int _len;
								String _tmp;
								int _off;
								_start = _pos + _str.Length ;
								_len = _source.Length - _start;
								_tmp = _source.Substring(_start, _len);
								_off = _tmp.IndexOf(LOGFILE);
								_start = 0 ; 
								_len = _off;
								loggingPath = _tmp.Substring(_start, _len);
								loggingPath = loggingPath.ToLower();
							}
							catch ( Exception exx) {
                                loggingPath = "???";
							}
						}
					}
					
			    }
				_sr.Close();
			}
			catch (Exception ex) {
				Console.WriteLine("Exception... " + ex);
			}
		}
	
		/// <summary>
		/// Returns true only if some level line in the logger block was rewritten. Otherwise
		/// log4j.xml is left as it was and the .new file stays on disk.
		/// </summary>
		public bool setLoggingLevel( String logLevel) {
			bool result = false;
			try {
				FileStream _fs = new FileStream(confPath + LOG4J+".new", FileMode.Create, FileAccess.Write);
				StreamWriter _sw = new StreamWriter(_fs);
				bool _loggerFound = false ; 
				String _source = "";
			    StreamReader _sr = new StreamReader(confPath + LOG4J);
				while ((_source = _sr.ReadLine()) != null) {
			    	if ( _source.Contains("<logger name=\"com.siemens.ucsolutions")) {
						Console.WriteLine("Logger found");
			    		_loggerFound = true ; 
					}
			    	if (  _source.Contains("</logger>") ) {
						if (_loggerFound ) {
							_loggerFound = false;
							Console.WriteLine("Logger found end");
			    		}
					}
			    	if (_loggerFound) {
						if (_source.Contains("level")) {
							Console.WriteLine("Level found");
							// The else chain replaces only the first level name found, in the
							// order INFO, DEBUG, ERROR, WARN, FATAL, but every occurrence of that
							// name on the line.
							if (_source.Contains(INFO) ) {
								_source = _source.Replace(INFO, logLevel);
								result = true;
							} else {
								if (_source.Contains(DEBUG) ) {
									_source = _source.Replace(DEBUG, logLevel);
									result = true;
								} else {
									if (_source.Contains(ERROR) ) {
										_source = _source.Replace(ERROR, logLevel);
										result = true;
									} else {
										if (_source.Contains(WARN) ) {
											_source = _source.Replace(WARN, logLevel);
											result = true;
										} else {
											if (_source.Contains(FATAL) ) {
												_source = _source.Replace(FATAL, logLevel);
												result = true;
											}
										}
									}
								}
							}
						}
					}
					Console.WriteLine(_source);
					_sw.WriteLine(_source);
				}
				_sr.Close();
				
				_sw.Close();
				_fs.Close();
			}
			catch (Exception ex) {
				try { }
				catch (Exception exx) {
					result = false;
				}
				Console.Write("Exception...");
				result = false;
			}
			// Copy and delete are not wrapped in a try here, so their exceptions reach the caller.
			if ( result) {  // copy log4j.xml.new to log4j.xml
				Boolean _overwrite = true;
				File.Copy(confPath + LOG4J+".new", confPath + LOG4J, _overwrite);
				File.Delete(confPath + LOG4J+".new");
				init();
			}
			return result;
		}
	
		public String getConfigurationPath() {
			return confPath;
		}
	
		/// <summary>
		/// Appends a backslash unless the path already ends with a backslash or with two forward
		/// slashes. "C:\conf" becomes "C:\conf\", and "C:/conf/" also gets a backslash appended.
		/// </summary>
		private void setConfigurationPath(String path) {
			if ( path.EndsWith("//") || path.EndsWith("\\")) {
				confPath = path ;
			}
			else
			{
				confPath = path + "\\";
			}
		}
	
		public String getLoggingLevel() {
			return loggingLevel;
		}
	
		/// <summary>
		/// Creates logPath as given if it is missing, and returns false if that fails before any
		/// file is touched.
		/// </summary>
		public bool setLoggingPath(string logPath) {
			try {
				if( !Directory.Exists(logPath)){
					Directory.CreateDirectory(logPath);
				}
			}
			catch ( Exception exx) {
				Console.WriteLine(exx);
				return false ;
			}
			bool result = false;
			try {
				FileStream _fs = new FileStream(confPath + LOG4J+".new", FileMode.Create, FileAccess.Write);
				StreamWriter _sw = new StreamWriter(_fs);
				bool _found = false ; 
				String _source = "";
				StreamReader _sr = new StreamReader(confPath + LOG4J);
				while ((_source = _sr.ReadLine()) != null) {
					if ( _source.Contains("appender name=\"FILE\"")) {
						Console.WriteLine("Appender found");
						_found = true ; 
					}
					if (  _source.Contains("</appender>") ) {
						if (_found ) {
							_found = false;
							Console.WriteLine("Appender found end");
						}
					}
					if (_found) {
						if (_source.Contains("param name=\"File\"")) {
							// Rebuilds the whole File line with two tabs of indentation. logPath
							// needs a trailing separator: "D:\Logs\" gives
							// value="d:/logs/ucs-plugin.log", but "D:\Logs" gives
							// "d:/logsucs-plugin.log".
							String _str = "\t\t<param name=\"File\" value=\"";
							String _end = "\" />";
							String _log = normalizePath(logPath);
							_source = _str + _log + LOGFILE + _end;
							result = true;
						}
					}
					
					Console.WriteLine(_source);
					_sw.WriteLine(_source);
				}
				_sr.Close();
				
				_sw.Close();
				_fs.Close();
			}
			catch (Exception ex) {
				try { }
				catch (Exception exx) {
					result = false;
				}
				Console.Write("Exception...");
				result = false;
			}
			// Copy failures make the method return false, and init still re-reads log4j.xml.
			if ( result) {  // copy log4j.xml.new to log4j.xml
				try {
					Boolean _overwrite = true;
					File.Copy(confPath + LOG4J+".new", confPath + LOG4J, _overwrite);
					File.Delete(confPath + LOG4J+".new");
				}
				catch ( Exception exx) {
					Console.WriteLine(exx);
					result = false;
				}
				init();
			}
			return result ;
		}
	
		public String getLoggingPath() {
			return loggingPath;
		}
	
		/// <summary>
		/// Looks for a file named exactly log4j.xml, compared case-sensitively, in the stored
		/// directory. Any exception is printed and counts as not found.
		/// </summary>
		public bool checkConfigurationPath() {
			bool _exists = false;
			try {
				LOG.Info("checkFilePath: " + confPath);
				DirectoryInfo _dirInfo = new DirectoryInfo(confPath);
				if (_dirInfo.Exists) {
					FileInfo[] _files = _dirInfo.GetFiles();
					foreach (FileInfo _file in _files)
					{
						if (_file.Name.Equals(LOG4J))
						{
							_exists = true;
							break;
						}
					}
				}
			}
			catch (Exception ex) {
				Console.Write("Exception..." + ex);
			}
			return _exists;
		}
		/// <summary>
		/// Swaps each backslash for a forward slash, then lowercases, so "D:\Plugin\Logs\" becomes
		/// "d:/plugin/logs/".
		/// </summary>
		private static String normalizePath(String path)
		{
			String _res = "";
			char[] _chars = path.ToCharArray( 0, path.Length);
			foreach ( char _c in _chars) {
				if ( _c.CompareTo('\\') == 0) {
					_res += '/';
				}
				else
				{
					_res += _c;
				}
			}
			_res = _res.ToLower();
			return _res;
		}
	}
}
