/*
 * Turns a setting name into a directory to collect. wFile.File holds an appSettings key such as
 * "DataPath". readCurrentVersionAppPath gives the client's install folder, and the .config file
 * there supplies the key's value, which becomes the new winFile. The base DirectoryProvider
 * constructor runs first, with the original wFile. If any step finds nothing or throws, winFile
 * stays null, and the inherited provideInfoToZip then returns an empty list.
 */
using Siemens.Diagnostics.Logging;
using OCDIAG.Data;
using OCDIAG.Utils;
using System;
using System.IO;

namespace OCDIAG.Provider
{
    class OpenScapeDeskopClientConfigProvider : DirectoryProvider
    {
        // OpenScape Deskop Client Config
		public OpenScapeDeskopClientConfigProvider(WinFile wFile, string innerDir, String label, Boolean deleteAfter, String targetCollection, ProviderPara[] para): base(wFile, innerDir, label, deleteAfter, targetCollection, para)
        {
			// ConfigPath,DataPath,ScriptPath,LocalPath
			try {
                String commonAppPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

				String key =  wFile.File;
				// winFile is cleared before the lookup so that every early exit and failure path
				// leaves it null.
				winFile = null;
				
				bool configFound = false;
				
				if (!(String.IsNullOrEmpty(key)))
				{
					RegistryUtils regUtils = new RegistryUtils("LocalMachine");
					
				  // read location of odc config file
				  String iconPath = regUtils.readCurrentVersionAppPath("Siemens.OptiClient.exe");
				  if (!(String.IsNullOrEmpty(iconPath)))
				  {
					FileInfo f = new FileInfo(iconPath + "//Siemens.OpenScape.exe.config");
					if (f.Exists)
					{
						configFound = true;
					}
				  }
				  if (configFound)
				  {
                    ApplicationConfigFileReader odcCfgReader = new ApplicationConfigFileReader();
					odcCfgReader.setConfigFile(iconPath + "//Siemens.OpenScape.exe.config");
					// This XPath selects the appSettings add element whose key attribute equals
					// the setting name.
					String configKey = "//appSettings//add[@key='"+ key +"']";
					String iPath = odcCfgReader.getValue(configKey);
					if (null != iPath)
					{
						if (!String.IsNullOrEmpty(iPath))
						{
							WinFile fi=new WinFile();
							fi.File=iPath;
							winFile = fi;
						}
						else
						{
							winFile = null;
						}
					}
				  }
				}
			}
			catch (Exception e) {
			    Console.WriteLine("Exception :::" + e);
				winFile = null;
			}
		}

        
    }
}
