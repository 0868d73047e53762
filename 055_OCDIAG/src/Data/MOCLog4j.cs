/*
 * Reads and edits a log4j.xml file in a configuration directory by scanning it line by line as
 * text, not as parsed XML. The constructor stores the directory. Only when checkConfigurationPath
 * finds a file named exactly log4j.xml there does it run init, which pulls the current level and
 * log directory into the cached fields that getLoggingLevel and getLoggingPath return.
 * setLoggingLevel and setLoggingPath each write an edited copy to log4j.xml.new. When a line
 * changed, they copy it over log4j.xml, delete the copy and call init again, so the cached values
 * follow the file.
 */
using System;
using System.IO;
using Siemens.Diagnostics.Logging;

namespace OCDIAG.Data
{
	internal class MOCLog4j : ILog4JConfiguration
	{
		private static ILogger LOG =
			LoggerFactory.GetCurrentClassLogger();

		public const String LOG4J = "log4j.xml";
		public const String ERROR = "ERROR";
		public const String WARN  = "WARN";
		public const String FATAL = "FATAL";
		public const String INFO  = "INFO";
		public const String DEBUG = "DEBUG";
		/// <summary>
		/// Log file name that marks the end of the directory part in the File parameter; init cuts
		/// the path just before it and setLoggingPath appends it.
		/// </summary>
		public const String LOGFILE = "ucs-sdk.log";
	
		/// <summary>
		/// Used verbatim as a prefix, since file names are appended with no separator. The caller
		/// must pass a path ending in a directory separator: "C:\conf\" gives "C:\conf\log4j.xml".
		/// </summary>
		private String _confPath;
		/// <summary>
		/// Both stay "?" until init finds the matching lines in the file.
		/// </summary>
		private String _loggingPath = "?";
		private String _loggingLevel = "?";
		public MOCLog4j( String configPath)
		{
			setConfigurationPath(configPath);
			if (checkConfigurationPath()) {
				init();
			}
		}
	
		/// <summary>
		/// Scans with two independent flags, one for the logger block and one for the FILE appender
		/// block. Any exception, including a missing file, is printed and leaves the fields at
		/// their previous values.
		/// </summary>
		private void init() {
			try {
				String _source = "";
				StreamReader _sr = new StreamReader(_confPath + MOCLog4j.LOG4J);
				bool _tagFound = false ; 
				bool _appenderFound = false ; 
				while ((_source = _sr.ReadLine()) != null) {
					if ( _source.Contains("<logger name=\"com.siemens.ucsolutions\"")) {
						_tagFound = true ; 
					}
					if (  _source.Contains("</logger>") ) {
						if (_tagFound ) {
							_tagFound = false;
						}
					}
					// Only the first line containing "level" inside the logger block is read,
					// because a matching level name clears the flag. The checks run in sequence,
					// so if a line holds several names the last in the order INFO, DEBUG, ERROR,
					// WARN, FATAL wins.
					if ((true == _tagFound) && (_source.Contains("level") ) )
					{
						if (_source.Contains(MOCLog4j.INFO) ) {
							_loggingLevel = MOCLog4j.INFO;
							_tagFound = false;
						}
						if (_source.Contains(MOCLog4j.DEBUG) ) {
							_loggingLevel = MOCLog4j.DEBUG;
							_tagFound = false;
						}
						if (_source.Contains(MOCLog4j.ERROR) ) {
							_loggingLevel = MOCLog4j.ERROR;
							_tagFound = false;
						}
						if (_source.Contains(MOCLog4j.WARN) ) {
							_loggingLevel = MOCLog4j.WARN;
							_tagFound = false;
						}
						if (_source.Contains(MOCLog4j.FATAL) ) {
							_loggingLevel = MOCLog4j.FATAL;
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
							_loggingPath = _tmp.Substring(_start, _len);
							_loggingPath = _loggingPath.ToLower();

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
		/// Returns true only if a level name was found and replaced inside the logger block.
		/// Otherwise log4j.xml stays untouched and the .new file remains on disk.
		/// </summary>
		public bool setLoggingLevel( String logLevel) {
			bool result = false;
			try {
				FileStream _fs = new FileStream(_confPath + MOCLog4j.LOG4J+".new", FileMode.Create, FileAccess.Write);
				StreamWriter _sw = new StreamWriter(_fs);
				bool _loggerFound = false ; 
				String _source = "";
			    StreamReader _sr = new StreamReader(_confPath + MOCLog4j.LOG4J);
				while ((_source = _sr.ReadLine()) != null) {
					if ( _source.Contains("<logger name=\"com.siemens.ucsolutions\"")) {
						Console.WriteLine("Logger found");
						_loggerFound = true ; 
					}
			    	if (  _source.Contains("</logger>") ) {
						if (_loggerFound ) {
							_loggerFound = false;
					    	Console.WriteLine("Logger found end");
						}
					}
					// Unlike init, the flag is not cleared after a match, so every line containing
					// "level" up to </logger> is rewritten.
					if (_loggerFound) {
						if (_source.Contains("level")) {
							Console.WriteLine("Level found");
							// Replace changes every occurrence on the line. A later check may
							// match the name just inserted and replace it with itself, e.g. INFO
							// to WARN, then WARN to WARN, which leaves the line the same.
							if (_source.Contains(MOCLog4j.INFO) ) {
								_source = _source.Replace(MOCLog4j.INFO, logLevel);
								result = true;
							}
							if (_source.Contains(MOCLog4j.DEBUG) ) {
								_source = _source.Replace(MOCLog4j.DEBUG, logLevel);
								result = true;
							}
							if (_source.Contains(MOCLog4j.ERROR) ) {
								_source = _source.Replace(MOCLog4j.ERROR, logLevel);
								result = true;
							}
							if (_source.Contains(MOCLog4j.WARN) ) {
								_source = _source.Replace(MOCLog4j.WARN, logLevel);
								result = true;
							}
							if (_source.Contains(MOCLog4j.FATAL) ) {
								_source = _source.Replace(MOCLog4j.FATAL, logLevel);
								result = true;
							}
						}
					}
					// Every line, changed or not, is echoed and written, so the copy keeps the
					// rest of the file as it was.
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
			// Copy and delete here run outside a try, so their exceptions reach the caller.
			if ( result) {  // copy log4j.xml.new to log4j.xml
				Boolean _overwrite = true;
				File.Copy(_confPath + MOCLog4j.LOG4J+".new", _confPath + MOCLog4j.LOG4J, _overwrite);
				File.Delete(_confPath + MOCLog4j.LOG4J+".new");
				init();
			}
			return result;
		}
	
		public String getConfigurationPath() {
			return _confPath;
		}
	
		private void setConfigurationPath(String path) {
			_confPath = path;
		}
	
		public String getLoggingLevel() {
			return _loggingLevel;
		}
	
		/// <summary>
		/// The directory is created from logPath exactly as given; only the text written into the
		/// file is normalized.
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
				FileStream _fs = new FileStream(_confPath + MOCLog4j.LOG4J+".new", FileMode.Create, FileAccess.Write);
				StreamWriter _sw = new StreamWriter(_fs);
				bool _found = false ; 
				String _source = "";
				StreamReader _sr = new StreamReader(_confPath + MOCLog4j.LOG4J);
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
							// The whole line is replaced, dropping its original indentation and
							// other attributes. logPath must end with a separator: "D:\Logs\"
							// yields value="d:/logs/ucs-sdk.log", while "D:\Logs" would yield
							// "d:/logsucs-sdk.log".
							String _str = "\t\t<param name=\"File\" value=\"";
							String _end = "\" />";
							String _log = normalizePath(logPath);
							_source = _str + _log + MOCLog4j.LOGFILE + _end;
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
					File.Copy(_confPath + MOCLog4j.LOG4J+".new", _confPath + MOCLog4j.LOG4J, _overwrite);
					File.Delete(_confPath + MOCLog4j.LOG4J+".new");
				}
				catch ( Exception exx) {
					result = false;
				}
				init();
			}
			return result ;
		}
	
		public String getLoggingPath() {
			return _loggingPath;
		}
	
		/// <summary>
		/// True only if the directory exists and holds a file whose name equals log4j.xml exactly,
		/// compared case-sensitively. Any exception, such as from a null or malformed path, is
		/// printed and yields false.
		/// </summary>
		public bool checkConfigurationPath() {
			bool _exists = false;
			try {
				LOG.Info("checkFilePath: " + _confPath);
				DirectoryInfo _dirInfo = new DirectoryInfo(_confPath);
				if (_dirInfo.Exists) {
					FileInfo[] _files = _dirInfo.GetFiles();
					foreach (FileInfo _file in _files)
					{
						if (_file.Name.Equals(MOCLog4j.LOG4J))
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
		/// Turns every backslash into a forward slash and lowercases the result, e.g. "D:\Logs\"
		/// becomes "d:/logs/".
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
