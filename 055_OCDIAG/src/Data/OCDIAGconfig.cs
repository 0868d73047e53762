/*
 * Defines the XML-serializable configuration tree and the static factory that loads, upgrades,
 * caches and saves it. ConfigurationFactory keeps one cached IConfiguration, which
 * getConfiguration loads on first use. It reads %APPDATA%\Siemens\config.xml, or config.xml in the
 * current working directory when no user copy exists. A user copy whose ConfigVersion is lower
 * than the working-directory copy's takes that copy's providers and version and is written back.
 * createDefaultConfig instead builds a configuration in code, saves it and replaces the cached
 * one.
 */
using System;
using System.Xml.Serialization;
using Siemens.Diagnostics.Logging;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using OCDIAG.Data;
using OCDIAG.Provider;
using System.Windows.Forms;

namespace OCDIAG.Data
{
	
	/// <summary>
	/// XmlSerializer calls the parameterless constructor before setting properties, so the defaults
	/// here stay in effect for any element missing from a loaded file.
	/// </summary>
	public class CommonConfigImpl : ICommonConfig{
		
		private string _configVersion;
		private string _title = "OpenScape Client Diagnosis";
		private string _notesConfigurationRoot = "";
		private WinFile _currentTrcRoot;
		private WinFile _defaultTrcRoot;
		private string _zipFileName = Defaults.ZIP_FILE_NAME;

		public CommonConfigImpl() : base () {
			// If TEMP is unset, GetEnvironmentVariable returns null and the path becomes just
			// "\Elmerio".
			_currentTrcRoot = new WinFile(Root.Folder.IGNORE, System.Environment.GetEnvironmentVariable("TEMP") + "\\Elmerio");
			_defaultTrcRoot = new WinFile(Root.Folder.IGNORE, System.Environment.GetEnvironmentVariable("TEMP") + "\\Elmerio");
		}
		
		public string Title {
			get { return _title; }
	        set { _title = value; }
		}
		
		public string NotesTraceConfigurationRoot {
			get { return _notesConfigurationRoot; }
			set { _notesConfigurationRoot = value; }
		}
		
		public string ConfigVersion {
            get { return _configVersion; }
            set { _configVersion = value; }
        }
		
		public string ZipFileName{
			get {return _zipFileName;}
			set {_zipFileName = value;}
		}
		
		public WinFile CurrentTraceRoot{
			get  { return _currentTrcRoot; }
	        set { _currentTrcRoot = value; }
		}
		
		public WinFile DefaultTraceRoot{
			get  {return _defaultTrcRoot; }
	        set { _defaultTrcRoot = value; }
		}
	}
	
	
	/// <summary>
    /// Implementation of OCDIAG configuration
    /// </summary> 
    public class ConfigurationImpl : IConfiguration
    {
    	
    	/// <summary>
    	/// XmlSerializer reads and writes ConfigurationImpl as the root type, which depends on its
    	/// public parameterless constructor and its public get/set properties.
    	/// </summary>
    	private List<Provider> _Providers;
		private UIConfigImpl _UI;
        private CommonConfigImpl _Common;
        
        public ConfigurationImpl()
        {
        }
        
        public CommonConfigImpl Common
        {
            get { return _Common; }
            set { _Common = value; }
        }

        public List<Provider> Providers
        {
            get { return _Providers; }
            set { _Providers = value; }
        }
        
        public UIConfigImpl UI
        {
            get { return _UI; }
            set { _UI = value; }
        }
    }
    
    
	/// <summary>
	/// class ConfigurationFactory 
	/// </summary>
	public class ConfigurationFactory
	{
		private static ILogger log = LoggerFactory.GetCurrentClassLogger();
		/// <summary>
		/// The executing assembly supplies both the version and the title used by
		/// createDefaultConfig.
		/// </summary>
		private static Assembly asm = Assembly.GetExecutingAssembly();
		
		private static IConfiguration config = null;
		/// <summary>
		/// Set by UpdateUserConfiguration during a read, and cleared by getConfiguration after it
		/// saves the upgraded file.
		/// </summary>
		private static bool bUpdated = false;
		
		/// <summary>
		/// get stored configuration
		/// </summary>
		/// <returns>configuration</returns>
		public static IConfiguration getConfiguration()
		{
			// A read happens only while the cache is null, so a failed read, which leaves config
			// null, is retried on the next call; a successful read is never repeated.
			if (null == config)
			{
				try
				{
					config = readConfiguration();

                    if (bUpdated)
                    {
						writeConfiguration();
						bUpdated = false;
					}
				}
				catch (Exception e)
				{					
					log.Error("unexpected Exception during readConfiguration", e);
					config = null;
				}
			}
			return config;
		}
		
		/// <summary>
		/// Create a default configuration
		/// </summary>
		public static void createDefaultConfig()
		{
			log.DebugEnterMethod();
			config = new ConfigurationImpl();
			config.Common = new CommonConfigImpl();
			// Overrides the roots set by the CommonConfigImpl constructor with Root.Folder.TEMP
			// variants.
			config.Common.DefaultTraceRoot =  new WinFile(Root.Folder.TEMP, "\\Elmerio"); 
			config.Common.CurrentTraceRoot =  new WinFile(Root.Folder.TEMP, "\\Elmerio");
			ProviderDefaultConfig prodefcon = new ProviderDefaultConfig(config.Common);
				
			List<Provider> providers= prodefcon.createDefaultProviderList4Config();
			config.Providers = providers;
			config.UI = new UIConfigImpl();
			
			config.Common.Title = " " + getTitelName();
			config.Common.ConfigVersion = getVersionNumber();
			
			// Saving here overwrites any existing user config.xml.
			writeConfiguration();
			log.DebugLeaveMethod();
		}
		
		/// <summary>
		/// Write configuration to disk
		/// </summary>
		public static void writeConfiguration()
		{
			log.DebugEnterMethod();
			if (null != config)
			{
				try
				{
					XmlSerializer Ser = new XmlSerializer(typeof(ConfigurationImpl));
					// FileMode.Create truncates an existing file. The Siemens folder must already
					// exist, which readConfiguration ensures; otherwise the exception is only
					// logged.
					FileStream Writer = new FileStream(Path.Combine(Environment.ExpandEnvironmentVariables("%APPDATA%"), "Siemens", "config.xml"), FileMode.Create);
					Ser.Serialize(Writer, config);
					Writer.Close();
				}
				catch (Exception e)
				{
					log.Error("unexpected exception during writeConfiguration ", e);
				}
			}
			else
			{
				log.Warn("no configuration to write");
			}
			
			
			log.DebugLeaveMethod();
		}
		
		/// <summary>
		/// Read configuration from disk
		/// </summary>
		/// <returns>configuration</returns>
		public static IConfiguration readConfiguration()
		{
			log.DebugEnterMethod();
			bool isUserConfig = false;
			IConfiguration dfconfig = null;
			

			try
			{
				string dir = Path.Combine(Environment.ExpandEnvironmentVariables("%APPDATA%"), "Siemens") + Path.DirectorySeparatorChar;
				if(!Directory.Exists(dir))
					Directory.CreateDirectory(dir);
				FileStream Reader;
				XmlSerializer Ser = new XmlSerializer(typeof(ConfigurationImpl));
				// The user copy takes precedence. The fallback path is relative, so it resolves
				// against the process's current working directory.
				if(File.Exists(dir + "config.xml"))
				{
					Reader = new FileStream(dir + "config.xml", FileMode.Open, FileAccess.Read);
					isUserConfig = true;
				}
				else
				{
					Reader = new FileStream("config.xml", FileMode.Open, FileAccess.Read);
				}
				dfconfig = (ConfigurationImpl)Ser.Deserialize(Reader);
				Reader.Close();
				if(isUserConfig) // user config exists, so check config version, update config if necessary.
				{
					// If the upgrade check throws, for example because the default file is missing
					// and dftCfg is null, the catch below logs it and the user config already
					// deserialized is still returned.
					UpdateUserConfiguration(dfconfig);
				}
				
			}
			catch (FileNotFoundException)
			{
				log.Info("config file does not exists ");
			}
			catch (Exception e)
			{
				log.Error("unexpected exception during readConfiguration ", e);
				
			}

			
			log.DebugLeaveMethod();
			return dfconfig;
		}
		
		/// <summary>
		/// Update configuration loading from resource to user profile
		/// </summary>
		private static void UpdateUserConfiguration(IConfiguration cfg)
		{
			IConfiguration dftCfg = GetDefaultConfiguration();
			// Only Providers and ConfigVersion come from the default; Title, ZipFileName, the
			// trace roots and UI keep the user's values.
			if( CompareVersionString(cfg.Common.ConfigVersion, dftCfg.Common.ConfigVersion) < 0)
			{
				cfg.Common.ConfigVersion = dftCfg.Common.ConfigVersion;
				cfg.Providers = dftCfg.Providers;
				bUpdated = true;
			}
		}
		
		private static int CompareVersionString(string strA, string strB)
		{
			// Compares the dot-separated numeric parts up to the length of the shorter list.
			// "1.10" against "1.9" gives 1 because 10 > 9, and "1.2" against "1.2.5" gives 0
			// because extra parts are ignored. A part that is not a number, or is above 32767,
			// makes Convert.ToInt16 throw.
			string[] strList_A = strA.Split(new Char[] { '.' });
			string[] strList_B = strB.Split(new Char[] { '.' });
			int minLen = strList_A.Length > strList_B.Length ? strList_B.Length : strList_A.Length;
			for(int i = 0; i < minLen; i++)
			{
				if( Convert.ToInt16(strList_A[i]) > Convert.ToInt16(strList_B[i]))
				{
					return 1;
				}
				else if( Convert.ToInt16(strList_A[i]) < Convert.ToInt16(strList_B[i]))
				{
					return -1;
				}
			}
			return 0;
		}
		
		/// <summary>
		/// load default configuration from resource
		/// </summary>
		/// <returns>default configuration</returns>
		private static IConfiguration GetDefaultConfiguration()
		{
			log.DebugEnterMethod();
			IConfiguration dfconfig = null;
			try
			{
				FileStream Reader;
				XmlSerializer Ser = new XmlSerializer(typeof(ConfigurationImpl));
				// Read afresh from the working directory's config.xml on every call, with no
				// caching.
				Reader = new FileStream("config.xml", FileMode.Open, FileAccess.Read);
				dfconfig = (ConfigurationImpl)Ser.Deserialize(Reader);
				Reader.Close();
			}
			catch (FileNotFoundException)
			{
				log.Info("config file does not exists ");
			}
			catch (Exception e)
			{
				log.Error("unexpected exception during readConfiguration ", e);
				
			}

			
			log.DebugLeaveMethod();
			return dfconfig;
		}
		
		private static string getVersionNumber()
		{
			string version = "";

			try
			{
				Version result = asm.GetName().Version;
				version = String.Format("{0}.{1}.{2}", result.Major, result.Minor, result.Build);
			}
			catch
			{
				version = "-.-.-";
			}
			
			return version;
		}
		
		private static string getTitelName()
		{
			string titel = "";

			try
			{
				// Returns "" if the assembly has no description attribute, "???" if the lookup
				// yields null, and "---" if reflection throws.
				if (Attribute.IsDefined(asm, typeof(AssemblyDescriptionAttribute)))
				{
					AssemblyDescriptionAttribute verAttr = (AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(asm,typeof(AssemblyDescriptionAttribute));
					if (verAttr != null)
					{
						titel = verAttr.Description;;
					}
					else
					{
						titel = "???";
					}
				}
			}
			catch
			{
				titel = "---";
			}
			
			return titel;
		}
		


    }//class ConfigurationFactory
}//namespace OCDIAG.Data
