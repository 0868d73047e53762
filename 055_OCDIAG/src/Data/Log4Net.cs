/*
 * Reads and rewrites a log4net-style configuration file as plain text, line by line, without
 * parsing it as XML. The constructor stores the path and calls init only if the file exists. init
 * caches the lines that hold the threshold and the log file; both caches start as "?". The getters
 * interpret those cached lines. Each setter writes a ".new" sibling with the matching lines
 * changed, copies it over the original, deletes it and calls init again, so the caches match the
 * new contents.
 */
using System;
using System.IO;
using Siemens.Diagnostics.Logging;

namespace OCDIAG.Data
{
	internal class Log4Net
	{
		private static ILogger LOG = LoggerFactory.GetCurrentClassLogger();

		public const string ERROR = "ERROR";
		public const string INFO = "INFO";
		public const string DEBUG = "DEBUG";
		public const string WARN = "WARN";
		public const string FATAL = "FATAL";
		public const string LOGFILE = "<file value=";
		public const string LOGDEFAULTFILE = "<file default value=";
		public const string LOGLEVEL = "Threshold";
		
		private string confFilePath;
		private string loggingFileLine = "?";
		private string loggingLevelLine = "?";
		
		public Log4Net(string configFilePath)
		{
			confFilePath = configFilePath;
			if (checkConfigurationPath())
			{
				init();
			}
		}
		
		private void init()
		{
			try {
			string l;
			StreamReader re = new StreamReader(confFilePath);
			// Later matches overwrite earlier ones, so when there are several Threshold lines the
			// last one wins; a single line can fill both caches.
			while ((l=re.ReadLine())!=null) 
			{
				if(  l.Contains(LOGLEVEL))
				{
					loggingLevelLine = l;
				}
				if(  l.Contains(LOGFILE))
				{
					loggingFileLine = l;
				}
				
			}			
			re.Close();
			}
			catch (Exception e)
			{
				System.Console.WriteLine("Exception... "+ e);
			}
		}
		
		public bool setLoggingLevel( string logLevel)
		{
			bool result = true;
   			

   			try
          	{
	  			FileStream aFile = new FileStream(confFilePath + ".new", FileMode.Create, FileAccess.Write);  
		        StreamWriter writer = new StreamWriter(aFile) ;            
		     
		        string replace = "";
				string l;
				StreamReader re = new StreamReader(confFilePath);
				while ((l=re.ReadLine())!=null) 
				{
					replace = l;
					// This match is case-sensitive. Only the first level name found, in the order
					// ERROR, INFO, DEBUG, WARN, FATAL, is replaced, at every place it occurs on
					// that line, so a line such as value="Info" is copied unchanged.
					if(  replace.Contains(LOGLEVEL))
					{
						if(  replace.Contains(ERROR))
						{
							replace = replace.Replace(ERROR, logLevel);
						}
						else if(  replace.Contains(INFO))
						{
							replace = replace.Replace(INFO, logLevel);
						}
						else if(  replace.Contains(DEBUG))
						{
							replace = replace.Replace(DEBUG, logLevel);
						}
						else if(  replace.Contains(WARN))
						{
							replace = replace.Replace(WARN, logLevel);
						}
						else if(  replace.Contains(FATAL))
						{
							replace = replace.Replace(FATAL, logLevel);
						}
					}	
					System.Console.WriteLine(replace);
					writer.WriteLine(replace);
				}			
		        writer.Close();
		        aFile.Close();	
		        re.Close();
          	}
          	catch(Exception)
          	{
  				System.Console.Write("Exception...");
          	}
          	
          	// Returns false only when File.Copy or File.Delete throws; exceptions from the rewrite
          	// above are printed and leave result unchanged.
          	if(result)
          	{
          		try
          		{
	   				bool overw = true;
	          		File.Copy(confFilePath+ ".new", confFilePath, overw);
	          		File.Delete(confFilePath+ ".new");
	          		init();
          		}
          		catch(Exception)
          		{
          			result = false;
          		}
          	}
          	
          	return result;
		}
		
		public string getLoggingLevel()
		{
			// Uppercasing makes this check case-insensitive. For example, <param name="Threshold"
			// value="debug" /> contains neither ERROR nor INFO after uppercasing but does contain
			// DEBUG, so DEBUG is returned. A cache still holding "?" returns "?".
			string loggingLevel = loggingLevelLine.ToUpper();
			
			if(  loggingLevel.Contains(ERROR))
			{
				return ERROR;
			}
			if(  loggingLevel.Contains(INFO))
			{
				return INFO;
			}
			if(  loggingLevel.Contains(DEBUG))
			{
				return DEBUG;
			}
			if(  loggingLevel.Contains(WARN))
			{
				return WARN;
			}
			if(  loggingLevel.Contains(FATAL))
			{
				return FATAL;
			}
			
			return "?";
			
		}
		
		public string getLoggingPath()
		{
			string loggingPath = loggingFileLine.ToUpper();
			
			while(loggingPath.StartsWith(" "))
			{
				loggingPath = loggingPath.Remove(0, 1);
			}

			
			return loggingPath;
			
		}
		
		public bool setLogFilePath( string path)
		{
			bool result = true;
   			

   			try
          	{
	  			FileStream aFile = new FileStream(confFilePath + ".new", FileMode.Create, FileAccess.Write);  
		        StreamWriter writer = new StreamWriter(aFile) ;            
		     
		        string replace = "";
				string l;
				StreamReader re = new StreamReader(confFilePath);
				while ((l=re.ReadLine())!=null) 
				{		
					replace = l;
					if(  replace.Contains(LOGFILE))
					{
						// Each matching line is replaced as a whole, so its indentation and any
						// other attributes on it are lost.
						replace = LOGFILE + "\"" + path + "\" />";
					}
					System.Console.WriteLine(replace);
					writer.WriteLine(replace);
				}			
		        writer.Close();
		        re.Close();
		        aFile.Close();	
          	}
          	catch(Exception)
          	{
  				System.Console.Write("Exception...");
          	}
          	
          	if(result)
          	{
          		try
          		{
	   				bool overw = true;
	          		File.Copy(confFilePath+ ".new", confFilePath, overw);
	          		File.Delete(confFilePath+ ".new");
	          		init();
          		}
          		catch(Exception)
          		{
          			result = false;
          		}
          	}
          	
          	return result;
		}
		
		public bool checkConfigurationPath()
		{
			bool result = false;
			

			
			try
			{
				LOG.Info("checkFilePath: " + confFilePath);
				// File.Exists returns false instead of throwing for a null, invalid or
				// inaccessible path, so false covers those cases too.
				if(File.Exists( confFilePath))
				{
					result = true;
				}
			}
			catch (Exception e)
			{
				System.Console.Write("Exception..." + e);
			}
			

			
			
			return result;
		}
		
		
		
	}
}
