/*
 * Answers questions about a local Lotus Notes installation from registry values read through
 * LotusNotesRegistry and RegistryUtils. A single lazily created instance decides once, at
 * construction, whether Notes is installed, based on whether the program-directory value is
 * present. getVersion returns "?" and getPluginVersion returns "-" when it is not. The path
 * getters choose between a per-user notes.ini location and machine-wide directories according to
 * isMultiUserInstallation. Failures are caught and turned into fallback values such as "?" or ""
 * instead of being thrown.
 */
using System;
using Microsoft.Win32;
using Siemens.Diagnostics.Logging;
using OCDIAG.Utils;
using System.IO;

namespace OCDIAG.Data
{
	internal class LotusNotesConfiguration
	{
		
		private static ILogger LOG = LoggerFactory.GetCurrentClassLogger();
		
		private static LotusNotesConfiguration INSTANCE;

		public static LotusNotesConfiguration getInstance()
		{
			if (INSTANCE == null)
			{
				INSTANCE = new LotusNotesConfiguration();
			}
			return INSTANCE;
		}
		
		private bool _isInstalled = false;
		
		private LotusNotesConfiguration()
		{
			// Checked only once, so this instance does not see Notes being installed or removed
			// later.
			_isInstalled = isLNInstalled();
		}
		
		public bool isInstalled()
		{
			return _isInstalled;
		}
		
		private bool isLNInstalled()
		{
			bool result = false;
			try
			{
				string path = LotusNotesRegistry.getInstance().get(LotusNotesRegistry.PARAM_PROGDIR);
				if (path != null)
				{
					result = true;
				}
				
			} 
			catch (Exception e)
			{
				System.Console.WriteLine(e);
				 result = false;
			}
			return result;
		}
		
		public string getVersion()
		{
			string result = "?";
			
			if( !isInstalled())
			{
				return result;
			}
			
			try
			{
				string version = LotusNotesRegistry.getInstance().get(LotusNotesRegistry.PARAM_NOTESVERSION);
				if (version != null)
				{
					result = version;
				
				}
				
			} 
			catch (Exception e)
			{
				result = "?";
				System.Console.WriteLine(e);
			}
			
			System.Console.WriteLine("getVersion = " + result);
			
			return result;
		}
		
		public string getPluginVersion()
		{
			string result = "?";
			

			
			if( !isInstalled())
			{
				return "-";
			}
			try
			{
				
				
				string logConfigPath = LotusNotesLog4j.getInstance().getConfigurationPath();
				if(logConfigPath != null)
				{
					DirectoryInfo dirInfo = new DirectoryInfo(logConfigPath);
					if(dirInfo.Exists)
					{
						// Sorting by creation time puts the oldest file first, so the last element
						// is the newest; 8.5.txt created before 9.0.txt gives "9.0". With no .txt
						// files, the index -1 throws and the catch returns "?".
						FileInfo[] finfo = dirInfo.GetFiles("*.txt");
						string[] list = Directory.GetFiles(logConfigPath, "*.txt*");
						DateTime[] samples = new DateTime[finfo.Length];
						for( int index=0; index < finfo.Length; ++index)
						{
							samples[index] = finfo[index].CreationTime;
						}
						Array.Sort(samples, finfo);

					    FileInfo temp = finfo[finfo.Length-1];
					    string filename = temp.Name;
					    // Replace removes every ".txt" in the name, not only a trailing one.
					    result = filename.Replace(".txt", "");

					}
					
				}
			} 
			catch (Exception e)
			{
				System.Console.WriteLine(e);
				result = "?";
			}
			
			

			
			return result;
		}
		
		public bool isMultiUserInstallation()
		{
			bool result = false;
			try
			{
				String multi = LotusNotesRegistry.getInstance().get(LotusNotesRegistry.PARAM_MULTIUSER);
				
				if(multi != null)
				{
					// Only the exact string "1" counts as multi-user; null, "0" or any other value
					// means single-user.
					if(multi.Equals("1"))
					{
						result =  true;
					}
				}
				
				
			} 
			catch (Exception)
			{
				 result = false;
			}
			
			
			LOG.Info("isMultiUserInstallation = " + result);
			
			
			return result;
		}
		
		public string getNotesIniPath()
		{
			string result = "";
			
			try
			{

				if(isMultiUserInstallation())
				{
					RegistryUtils regUtil = new RegistryUtils("CurrentUser");
					string keyName = "Software\\Lotus\\Notes\\8.0";
					// The stored value names the notes.ini file, and removing "notes.ini" (a
					// case-sensitive match) leaves its folder; D:\Notes\Data\notes.ini becomes
					// D:\Notes\Data\. A null read is returned as null.
					result = regUtil.Read(keyName, "NotesIniPath");
					if(result != null)
					{
						result = result.Replace("notes.ini", "");
					}
				}
				else
				{
					result = LotusNotesRegistry.getInstance().get(LotusNotesRegistry.PARAM_PROGDIR);
					// A missing registry value leaves result null, so EndsWith throws and the
					// catch returns an empty string.
					if(!result.EndsWith("\\"))
					{
						result += "\\";
					}
				}
			} 
			catch (Exception)
			{
				result = "";
			}
			
			LOG.Info("getNotesIniPath = " + result);

			return result;
		}
		
		public string getNotesDataPath()
		{
			string result = "";
			try
			{

				// In the multi-user case this gives the same folder as getNotesIniPath.
				if(isMultiUserInstallation())
				{
					RegistryUtils regUtil = new RegistryUtils("CurrentUser");
					string keyName = "Software\\Lotus\\Notes\\8.0";
					result = regUtil.Read(keyName, "NotesIniPath");
					if(result != null)
					{
						result = result.Replace("notes.ini", "");
					}
				}
				else
				{
					result = LotusNotesRegistry.getInstance().get(LotusNotesRegistry.PARAM_DATADIR);
					if(!result.EndsWith("\\"))
					{
						result += "\\";
					}
				}
			} 
			catch (Exception)
			{
				result = "";
			}
			LOG.Info("getNotesIniPath = " + result);

			return result;
		}
		

		private string getPluginVersion(string path)
		{
			string result = "?";
			
			try
			{
				if(path != null)
				{
				    DirectoryInfo direc = new DirectoryInfo(path);
					
					if(direc.Exists)
					{
						DirectoryInfo[] dirs = direc.GetDirectories("com.siemens.ucsolutions.notes.feature*", SearchOption.TopDirectoryOnly);
						if( dirs.Length > 0)
						{
							// Takes the first matching directory returned and keeps the text after
							// its first underscore: com.siemens.ucsolutions.notes.feature_1.2.3
							// gives 1.2.3. If there is no underscore, IndexOf gives -1 and the
							// whole name is returned.
							string fname = dirs[0].Name;
							int pos = fname.IndexOf("_");
							result = fname.Substring(pos + 1, fname.Length - pos -1);
						}
					}
				}
			} 
			catch (Exception e)
			{
				LOG.Info("" + e);
				result = "?";
			}
			
			LOG.Info("getPluginVersion from " + path + " = " + result);
			

			
			
			return result;
		}

	}//class LotusNotesConfiguration
}//namespace OCDIAG.Data
