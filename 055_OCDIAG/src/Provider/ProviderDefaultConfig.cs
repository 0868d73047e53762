/*
 * Builds the built-in list of provider entries. Each entry names a provider class by its simple
 * name, together with a WinFile location, two strings, a flag and optional ProviderPara settings.
 * ProviderListFactory later matches such names against the class names found in the assembly and
 * instantiates those classes. Entries that collect existing folders or files pass false for the
 * flag. Entries whose output file is produced under TEMP pass true.
 */
using System;
using System.Collections.Generic;
using OCDIAG.Data;
using OCDIAG.Utils;

namespace OCDIAG.Provider
{
    public class ProviderDefaultConfig
    {
        /// <summary>
        /// This is held only so it can be handed to SetFilePaths when the list is built.
        /// </summary>
        private ICommonConfig _commonConfig;

        public ProviderDefaultConfig(ICommonConfig commonConfig) { 
            this._commonConfig = commonConfig;
        }

        /// <summary>
        /// Returns a new list on each call, in the order the entries are added here. Nothing is
        /// cached between calls.
        /// </summary>
        public List<Data.Provider> createDefaultProviderList4Config()
        {
            List<Data.Provider> defaultProviderList= new List<Data.Provider>();

            SetFilePaths setFilePaths=new SetFilePaths(_commonConfig);
            WinFile wFile;

            wFile=new WinFile(Root.Folder.APPDATA, "\\Siemens\\UCSolutions");
            // typeof(...).Name yields the simple class name, for example "DirectoryProvider".
            // getProviderType in ProviderListFactory compares exactly this against Type.Name.
            defaultProviderList.Add(new Data.Provider(typeof(DirectoryProvider).Name, wFile, "", "APPDATA.siemens.ucsolutions", false, null));

            wFile=new WinFile(Root.Folder.APPDATA, "\\Siemens\\Fusion");
            defaultProviderList.Add(new  Data.Provider(typeof(DirectoryProvider).Name,wFile, "", "APPDATA.siemens.fusion", false, null));

            wFile=new WinFile(Root.Folder.APPDATA, "\\Siemens\\OpenScape");
            defaultProviderList.Add(new  Data.Provider(typeof(DirectoryProvider).Name,wFile, "", "APPDATA.Siemens.OpenScape", false, null));

            wFile=new WinFile(Root.Folder.TEMP, "\\Elmerio");
            defaultProviderList.Add(new  Data.Provider(typeof(DirectoryProvider).Name,wFile, "traces", "All trace data", false, null));

            wFile=new WinFile(Root.Folder.ALLUSERSPROFILE, "\\siemens");
            defaultProviderList.Add(new  Data.Provider(typeof(DirectoryProvider).Name,wFile, "", "All trace data ALLUSERSPROFILE", false, null));

            wFile=new WinFile(Root.Folder.COMMONAPPDATA, "\\Siemens\\OpenScape");
            defaultProviderList.Add(new  Data.Provider(typeof(DirectoryProvider).Name,wFile, "", "COMMONAPPDATA.Siemens.OpenScape", false, null));

             //  OpenScapeDeskopClientConfigProvider 
            wFile=new WinFile(Root.Folder.IGNORE, "ConfigPath");
            // For OpenScapeDeskopClientConfigProvider, the WinFile's file is not a path but an
            // appSettings key. The four entries use ConfigPath, DataPath, ScriptPath and
            // LocalPath, and that provider's constructor resolves each key to a directory.
            defaultProviderList.Add(new  Data.Provider(typeof(OpenScapeDeskopClientConfigProvider).Name,wFile, "Siemens.OpenScape.exe.config_ConfigPath", "OpenScapeDeskopClient: ConfigPath", false, null));

            wFile=new WinFile(Root.Folder.IGNORE, "DataPath");
            defaultProviderList.Add(new  Data.Provider(typeof(OpenScapeDeskopClientConfigProvider).Name,wFile, "Siemens.OpenScape.exe.config_DataPath", "OpenScapeDeskopClient: DataPath", false, null));

            wFile=new WinFile(Root.Folder.IGNORE, "ScriptPath");
            defaultProviderList.Add(new  Data.Provider(typeof(OpenScapeDeskopClientConfigProvider).Name,wFile, "Siemens.OpenScape.exe.config_ScriptPath", "OpenScapeDeskopClient: ScriptPath", false, null));
    
			wFile=new WinFile(Root.Folder.IGNORE, "LocalPath");
            defaultProviderList.Add(new  Data.Provider(typeof(OpenScapeDeskopClientConfigProvider).Name,wFile, "Siemens.OpenScape.exe.config_LocalPath", "OpenScapeDeskopClient: LocalPath", false, null));
    

			// LotusNotesFilesProvider
            defaultProviderList.Add(new  Data.Provider(typeof(LotusNotesFilesProvider).Name, null, "LotusNotesData", "Lotus Notes data", false, null));

			// Sametime
            defaultProviderList.Add(new  Data.Provider(typeof(SametimeFilesProvider).Name, null, "SametimeData", "Sametime data", false, null));

			// Teamcenter
            defaultProviderList.Add(new  Data.Provider(typeof(TeamcenterFilesProvider).Name, null, "TeamcenterData", "Teamcenter data", false, null));
			
			// File
			wFile=new WinFile(Root.Folder.TEMP, "OpenScape*.*");
            // FileProvider entries carry name patterns with wildcards, such as "OpenScape*.*",
            // rather than a single file or directory.
            defaultProviderList.Add(new  Data.Provider(typeof(FileProvider).Name,wFile, "install", "Outlook install log", false, null));

			wFile=new WinFile(Root.Folder.TEMP, "Siemens OpenScape Desktop Client_*.*");
            defaultProviderList.Add(new  Data.Provider(typeof(FileProvider).Name,wFile, "install", "ODC install log", false, null));
			
			wFile=new WinFile(Root.Folder.LOCALAPPDATA, "\\Elmerio\\ODC\\Elmerio.OpenScape.exe*.*");	
            // The extra "dump" argument selects a seven-argument Data.Provider constructor, unlike
            // the six-argument form used by every other entry.
            defaultProviderList.Add(new  Data.Provider(typeof(FileProvider).Name,wFile, "dump", "ODC Memory dump", false, "dump", null));

			wFile=new WinFile(Root.Folder.APPDATA, "Siemens\\UCSolutions\\*.xml");
            defaultProviderList.Add(new  Data.Provider(typeof(FileProvider).Name,wFile, "OpenScapeFusion", "Outlook Addin Config Data", false, null));


			wFile=new WinFile(Root.Folder.TEMP, "Network.txt");
            // Each of these entries names a fixed text file under TEMP that its provider produces,
            // as JavaVersionProvider does with JavaVersion.txt. All of them pass true for the
            // flag.
            defaultProviderList.Add(new  Data.Provider(typeof(NetworkDataProvider).Name,wFile, "system", "System network data", true, null));
			wFile=new WinFile(Root.Folder.TEMP, "Tasklist.txt");
            defaultProviderList.Add(new  Data.Provider(typeof(TaskDataProvider).Name,wFile, "system", "System tasklist data", true, null));
			wFile=new WinFile(Root.Folder.TEMP, "JavaVersion.txt");
            defaultProviderList.Add(new  Data.Provider(typeof(JavaVersionProvider).Name,wFile, "system", "default java version", true, null));
			
			
			wFile=new WinFile(Root.Folder.TEMP, "Environment.txt");
            defaultProviderList.Add(new  Data.Provider(typeof(EnviromentDataProvider).Name,wFile, "system", "System enviroment data", true, null));
			
			
			// MSInfoProvider
            ProviderPara[] pp = { new ProviderPara("categories", "+resources")};			
			wFile=new WinFile(Root.Folder.TEMP, "SystemInfo.nfo");
            // MSInfoProvider reads every parameter keyed "categories". With this single entry, its
            // command ends in "/categories +resources" (the category text carries a trailing
            // space).
            defaultProviderList.Add(new  Data.Provider(typeof(MSInfoProvider).Name,wFile, "system", "msinfo32", true, pp));
			
			
			// RegistryDataProvider 
			//HKEY_CURRENT_USER
            ProviderPara[] appParam = { new ProviderPara("BaseRegistryKey", "CurrentUser"), new ProviderPara("SubKey", @"SOFTWARE\Siemens\OpenScape")};		
			wFile=new WinFile(Root.Folder.TEMP, "ODCRegistry.txt");
            // Registry entries pair a BaseRegistryKey hive name with a SubKey path, and each entry
            // writes its result to its own text file under TEMP.
            defaultProviderList.Add(new  Data.Provider(typeof(RegistryDataProvider).Name,wFile, "system", "ODC Registry data", true, appParam));
			
			//HKEY_LOCAL_MACHINE
            ProviderPara[] appMocParam = { new ProviderPara("BaseRegistryKey", "LocalMachine"), new ProviderPara("SubKey", @"SOFTWARE\\Siemens\\UCSolutions\\AppIntegration\\Moc")};			
			wFile=new WinFile(Root.Folder.TEMP, "MOCRegistry.txt");
            defaultProviderList.Add(new  Data.Provider(typeof(RegistryDataProvider).Name,wFile, "system", "MOC Registry data", true, appMocParam));
			
			//HKEY_CURRENT_USER
            ProviderPara[] regOUT32 = { new ProviderPara("BaseRegistryKey", "CurrentUser"), new ProviderPara("SubKey", @"Software\Microsoft\Office\Outlook\Addins")};			
			wFile=new WinFile(Root.Folder.TEMP, "OLK_registry_installed_addins.txt");
            defaultProviderList.Add(new  Data.Provider(typeof(RegistryDataProvider).Name,wFile, "system", "Outlook Installed Addins", true, regOUT32));
			
			//HKEY_CURRENT_USER
            ProviderPara[] regOUT_11 = { new ProviderPara("BaseRegistryKey", "CurrentUser"), new ProviderPara("SubKey", @"Software\Microsoft\Office\11.0\Outlook\Resiliency\DisabledItems")};			
			wFile=new WinFile(Root.Folder.TEMP, "OLK11_registry_disabled_items.txt");
            defaultProviderList.Add(new  Data.Provider(typeof(RegistryDataProvider).Name,wFile, "system", "Outlook 11 disabled items", true, regOUT_11));
			
			// HKEY_CURRENT_USER
            ProviderPara[] regOUT_12 = { new ProviderPara("BaseRegistryKey", "CurrentUser"), new ProviderPara("SubKey", @"Software\Microsoft\Office\12.0\Outlook\Resiliency\DisabledItems")};
			wFile=new WinFile(Root.Folder.TEMP, "OLK12_registry_disabled_items.txt");
            defaultProviderList.Add(new  Data.Provider(typeof(RegistryDataProvider).Name,wFile, "system", "Outlook 12 disabled items", true, regOUT_12));
			
			//HKEY_CURRENT_USER
            ProviderPara[] regNotes = { new ProviderPara("BaseRegistryKey", "CurrentUser"), new ProviderPara("SubKey", @"Software\Lotus\Notes")};
			wFile=new WinFile(Root.Folder.TEMP, "LotusNotesRegistry.txt");
            defaultProviderList.Add(new  Data.Provider(typeof(RegistryDataProvider).Name,wFile, "system", "Notes registry items", true, regNotes));
			
			//EventLogDataProvider
            ProviderPara[] eventLogODC = { new ProviderPara("EventCategory", "Application"), new ProviderPara("Source", "Siemens.OpenScape")};			
			wFile=new WinFile(Root.Folder.TEMP, "EventLog_Siemens_OpenScape.txt");
            // Event log entries pass an EventCategory of "Application" and a Source name, each
            // with its own output file under TEMP.
            defaultProviderList.Add(new  Data.Provider(typeof(EventLogDataProvider).Name,wFile, "system", "EventLog Data: Siemens_OpenScape", true, eventLogODC));
			
            ProviderPara[] eventLogUOS = { new ProviderPara("EventCategory", "Application"), new ProviderPara("Source", "Communicator")};			
			wFile=new WinFile(Root.Folder.TEMP, "EventLog_Communicator.txt");
            defaultProviderList.Add(new  Data.Provider(typeof(EventLogDataProvider).Name,wFile, "system", "EventLog Data: Communicator", true, eventLogUOS));
      
            return defaultProviderList;
        }
    }
}
