/*
 * Gathers the fixed names the diagnosis tool works with: an enum of application kinds, plus string
 * constants for folder names, file-search patterns, output file names and window titles. Every
 * member is a compile-time constant, so a changed value reaches its users only after they are
 * recompiled.
 */
using System;

namespace OCDIAG.Data
{
	public class Defaults
	{
		/// <summary>
		/// Members take their values by position, with UNKNOWN as 0, which is also what an unset
		/// field of this type holds; inserting a member shifts every later value.
		/// </summary>
		public enum APLICATION { UNKNOWN, OLK, ODC, NOTES, TESTAPP, VSTO, MOC,EXECUTOR,PROXY,SAMETIME, TEAMCENTER, LYNC, OLKJ, EXTENSIONS};
		
		public const string EXTENSIONS = "extensions";
		public const string EXTENSIONS_NEW = "outlook.calendar";
		public const string OLK = "outlook.fusion";
		public const string OLKJ = "fusionPlugin";
		public const string MOC = "moc";
		public const string EXECUTOR = "executor";
		public const string PROXY = "proxy";
		public const string ODC = "odc";
		public const string NOTES = "notes";
		public const string LYNC = "Lync";
		
		public const string SYSTEM_LOG_DIR = "system";
		public const string INSTALL_LOG_DIR = "install";
		public const string DUMP = "dump";
		
		public const string DUMP_DIR = "dump";
		
		public const string OLK_CONFIG_IN_ZIP = "OpenScapeFusion";
		public const string ODC_INSTALL = "Siemens OpenScape Desktop Client_*.*";
		public const string ODC_ELMERIO_INSTALL = "Elmerio OpenScape*.*";
		/// <summary>
		/// Begins with a backslash so it can be appended straight onto a base folder string; its
		/// last segment is a wildcard file pattern.
		/// </summary>
		public const string ODC_DUMP = "\\Elmerio\\ODC\\Elmerio.OpenScape.exe*.*";
		public const string OLK_INSTALL = "OpenScape*.*";
		public const string OLK_CONFIG = "Siemens\\UCSolutions\\*.xml";
		public const string ZIP_FILE_NAME = "OpenScapeDiagnosisData.zip";
		/// <summary>
		/// The {0} placeholder is meant for string.Format; for example, the argument "Fusion" gives
		/// "OpenScapeFusionData.zip".
		/// </summary>
		public const string ZIP_FILE_NAME_FORMATTED = "OpenScape{0}Data.zip";
		
		public const string ENVIROMENT_LOG_FILE = "Environment.txt";
		public const string ODC_REGISTRY_LOG_FILE = "ODCRegistry.txt";
		public const string MOC_REGISTRY_LOG_FILE = "MOCRegistry.txt";
		public const string OLK_REGISTRY_INSTALLED_ADDINS = "OLK_registry_installed_addins.txt";
		public const string OLK_11_REGISTRY_DISABLED_ITEMS = "OLK11_registry_disabled_items.txt";
		public const string OLK_12_REGISTRY_DISABLED_ITEMS = "OLK12_registry_disabled_items.txt";
		
		public const string LOTUS_NOTES_REGISTRY = "LotusNotesRegistry.txt";
		public const string NETWORK_LOG_FILE = "Network.txt";
		public const string TASKLIST_LOG_FILE = "Tasklist.txt";
		public const string JAVAVERSION_LOG_FILE = "JavaVersion.txt";
		public const string CONFIG_FILE_NAME = "config.xml";
		public const string FORM_TITLE = "OpenScape Client Diagnosis";
		public const string ODC_TITLE = "OpenScape Desktop Client";
		public const string VDI_TITLE = "OpenScape Desktop Client - Softphone VDI";
		public const string EXTENSIONS_TITLE = "OpenScape Extensions";
		public const string EXECUTOR_TITLE = "Executor";
		public const string OLK_TITLE = "MS Outlook";
		public const string OSC_FUSION = "OpenScape Fusion";
		/// <summary>
		/// A verbatim string, so this is the drive root with a single backslash.
		/// </summary>
		public const string NOTES_CONFIGURATION_ROOT = @"C:\";
		
		public Defaults()
		{
		}
	}//class defaults
}//namespace OCDIAG.Data
