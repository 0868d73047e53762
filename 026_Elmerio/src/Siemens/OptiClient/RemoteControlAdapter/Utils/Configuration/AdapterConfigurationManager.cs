/*
 * Loads the adapter configuration from an XML file once and caches it in a static field behind a
 * lock. getConfiguration triggers the read on first use. readConfiguration opens the file by a
 * relative name, which resolves against the process's current directory, and deserializes it with
 * a shared XmlSerializer.
 */
using Siemens.Diagnostics.Logging;
using System;
using System.IO;
using System.Xml.Serialization;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils.Configuration
{
	public class AdapterConfigurationManager
	{
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");

        private static Object configLock = new Object();
        private static XmlSerializer adapterSerializer = new XmlSerializer(typeof(AdapterConfiguration));

		private static AdapterConfiguration INSTANCE = null;
        private const String ADAPTER_CONFIG_FILE_NAME = "OpenScapeFusionAdapterConfiguration.xml";

		public static AdapterConfiguration getConfiguration()
		{
			lock(configLock)
			{
				if(INSTANCE == null)
				{
					// A failed read returns null, so INSTANCE stays null and the next call reads
					// the file again; callers must handle a null result.
					INSTANCE = readConfiguration();
                }

                // return static adapter configuration
                return INSTANCE;
			}
		}

        private static AdapterConfiguration readConfiguration()
        {
            AdapterConfiguration adapterConfig = null;
            FileStream fs = null;
            try 
            {
                fs = new FileStream(ADAPTER_CONFIG_FILE_NAME, FileMode.Open, FileAccess.Read);
                log.Info("Opened Adapter configuration file: OpenScapeFusionAdapterConfiguration.xml");	
                adapterConfig = (AdapterConfiguration)adapterSerializer.Deserialize(fs);
                log.Info("Opened Adapter Configuration: " + adapterConfig.description);			
			}
			catch (System.Exception e)
			{
                // Any failure, including a missing file or malformed XML, is logged at info level
                // and swallowed, and the method returns null.
                log.Info("Unable to read Adapter Configuration File : " + e);
			}
			finally
			{
				if(fs != null)
				{
					fs.Close();
				}
			}

            return adapterConfig;
		}
	}
}
