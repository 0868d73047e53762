using System;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using Siemens.UCSolutions.Sdk.Osc.Common.Feature;
using Siemens.UCSolutions.Sdk.Osc.Common;
using OpenScape.Logger;

namespace Siemens.UCSolutions.Sdk.Osc.Common
{
    /// <summary>
    /// Provides the instance to the Elmerio.UCSolutions SDK configuration.
    /// </summary>
    public class ConfigurationManager
    {
        /// <summary>
        /// Loads the SDK and feature configurations once per process and caches them.
        /// </summary>
        private const String SDK_CONFIG_FILE_NAME = "OpenScapeSdk.Configuration.xml";
        private const String FEATURE_CONFIG_FILE_NAME = "OpenScapeSdk.FeatureConfiguration.xml";
       
        /// <summary>
        /// Used only when writing the configuration; it is a relative name and resolves against the
        /// working directory.
        /// </summary>
        private static String sdkConfigFile = "OpenScapeSdk.Configuration.xml";
        private static SdkConfiguration SDK_CONFIG_INSTANCE = null;
        private static FeatureSet FEATURE_SET_INSTANCE = null;
        private static Object configLock = new Object();
        private static String productId = null;

        private static LogDispatcher log = LogDispatcher.Instance;

        private static XmlSerializer featureSerializer = new XmlSerializer(typeof(SdkFeatureConfiguration));
        private static XmlSerializer sdkSerializer = new XmlSerializer(typeof(SdkConfiguration));

        #region Constructors

        private ConfigurationManager()
        { }

        #endregion


        /// <summary>
        /// Returns the SdkConfiguration object for the used client application.
        /// </summary>
        /// <returns></returns>
        public static SdkConfiguration getInstance()
        {
            return getSDKConfiguration();
        }

        /// <summary>
        /// Set own productId
        /// </summary>
        /// <param name="id"></param>
        public static void setProductId(String id)
        {
            // Must be set before the first configuration read, because the product id only takes
            // part in the path search while nothing is cached yet.
            if (String.IsNullOrEmpty(id))
            {
                ConfigurationManager.productId = null;
                // and keep internal default
            }
            else
            {
                log.debug("Setting ProductId: " + id);
                ConfigurationManager.productId = id;
            }
        }

        public static String getFeatureConfigurationFileName()
        {
            return FEATURE_CONFIG_FILE_NAME;
        }

        public static String getSDKConfigurationFileName()
        {
            return SDK_CONFIG_FILE_NAME;
        }

        /// <summary>
        /// Returns the SdkConfiguration object read from the default configuration file.
        /// </summary>
        /// <returns></returns>
        public static SdkConfiguration getSDKConfiguration()
        {
           return getSDKConfigurationInstance(null);
        }


        /// <summary>
        /// Returns the SdkConfiguration object read from the file passed in 
        /// parameter.
        /// </summary>
        /// <param name="fullQualifiedFileName">The file containing configuration 
        /// details.</param>
        /// <returns></returns>
        public static SdkConfiguration getSDKConfiguration(String fullQualifiedFileName)
        {
            // Null and empty names are rejected with different exception types.
            if (String.IsNullOrEmpty(fullQualifiedFileName))
            {
                if (fullQualifiedFileName == null)
                {
                    throw new System.ArgumentNullException("Full Qualified File Name must not be null.");
                }
                else
                {
                    throw new System.ArgumentException("Full Qualified File Name must not be empty.");
                }
            }
            // The file name only matters on the first load; once an instance is cached, any later
            // name is ignored.
            return getSDKConfigurationInstance(fullQualifiedFileName);
        }

        /// <summary>
        /// Return singleton instance of SdkConfiguration
        /// </summary>
        /// <param name="fullQualifiedFileName"></param>
        /// <returns></returns>
        private static SdkConfiguration getSDKConfigurationInstance(String fullQualifiedFileName)
        {
            lock (ConfigurationManager.configLock)
            {
                // setIPCReplyTimeout runs only on the first successful load. A failed read throws
                // and leaves the cache empty, so the next call retries.
                if (SDK_CONFIG_INSTANCE == null)
                {
                    SDK_CONFIG_INSTANCE = readSDKConfiguration(fullQualifiedFileName);
                    setIPCReplyTimeout(SDK_CONFIG_INSTANCE);
                }
            }
            return SDK_CONFIG_INSTANCE;
        }


        /// <summary>
        /// Returns the FeatureSet object corresponding to the feature configuration. 
        /// obtained from its own config file.
        /// </summary>
        /// <returns></returns>
        public static FeatureSet getFeatureConfiguration()
        {
            return getFeatureConfigurationInstance(null);
        }

        /// <summary>
        /// Returns the FeatureSet object corresponding to the feature configuration. 
        /// obtained from the file passed in the parameter.
        /// </summary>
        /// <param name="fullQualifiedFileName">The file containing the feature 
        /// configuration values.</param>
        /// <returns></returns>
        public static FeatureSet getFeatureConfiguration(String fullQualifiedFileName)
        {
            if (String.IsNullOrEmpty(fullQualifiedFileName))
            {
                if (fullQualifiedFileName == null)
                {
                    throw new System.ArgumentNullException("Full Qualified File Name must not be null.");
                }
                else
                {
                    throw new System.ArgumentException("Full Qualified File Name must not be empty.");
                }
            }
            return getFeatureConfigurationInstance(fullQualifiedFileName);
        }

        /// <summary>
        /// Get ProductId for use in applications
        /// </summary> 
        /// <returns>ProductId</returns>
        public static String getProducId()
        {
            return productId;
        }

        /// <summary>
        /// Return singleton instance of FeatureConfiguration
        /// </summary>
        /// <param name="fullQualifiedFileName"></param>
        /// <returns></returns>
        private static FeatureSet getFeatureConfigurationInstance(String fullQualifiedFileName)
        {
            lock (ConfigurationManager.configLock)
            {
                if (FEATURE_SET_INSTANCE == null)
                {
                    // A failed read gives null and is wrapped in a FeatureSet anyway; that result
                    // is cached and never retried.
                    FEATURE_SET_INSTANCE = new FeatureSet(readFeatureConfiguration(fullQualifiedFileName));
                }
            }
            return FEATURE_SET_INSTANCE;
        }


        /// <summary>
        /// Reads the SDK configuration from the configuration xml.
        /// </summary>
        /// <returns></returns>
        private static SdkConfiguration readSDKConfiguration(String sdkConfigFile)
        {
            SdkConfiguration sdkConfig = null;

            // we use FileStreams as usually done with these
            FileStream fileStream = null;

            try
            {
                if (String.IsNullOrEmpty(sdkConfigFile))
                {
                    sdkConfigFile = ConfigPath.getFullConfigFilePath(productId, SDK_CONFIG_FILE_NAME);
                }
                fileStream = new FileStream(sdkConfigFile, FileMode.Open, FileAccess.Read);
                log.info("Opened SDK configuration file: " + sdkConfigFile);

                sdkConfig = (SdkConfiguration)sdkSerializer.Deserialize(fileStream);
            }
            catch (System.Exception e)
            {
                log.error("Error reading SDK Configuration File : " + e);
                throw e;
            }
            finally
            {
                if (fileStream != null)
                {
                   fileStream.Close();
                }
            }
            return sdkConfig;
        }


        /// <summary>
        /// Reads the FeatureConfiguration from the configuration xml.
        /// </summary>
        /// <returns></returns>
        private static SdkFeatureConfiguration readFeatureConfiguration(String featureConfigFile)
        {
            SdkFeatureConfiguration featConfig = null;

            // we use FileStreams as usually done with these
            FileStream fileStream = null;

            try
            {
                if (String.IsNullOrEmpty(featureConfigFile))
                {
                    featureConfigFile = ConfigPath.getFullConfigFilePath(productId, FEATURE_CONFIG_FILE_NAME);
                }

                fileStream = new FileStream(featureConfigFile, FileMode.Open, FileAccess.Read);
                log.info("Reading Feature Configuration File: " + featureConfigFile);

                featConfig = (SdkFeatureConfiguration)featureSerializer.Deserialize(fileStream);
            }
            catch (System.Exception e)
            {
                log.error("Error reading Feature Configuration File : " + e);
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
            return featConfig;
        }

        /// <summary>
        /// Writes the SDK configuration to the configuration xml.
        /// </summary>
        /// <param name="sdkConfig"></param>
        private static void writeSDKConfiguration(SdkConfiguration sdkConfig)
        {
         

            TextWriter textWriter = null;

            try
            {
                textWriter = new StreamWriter(sdkConfigFile);
                sdkSerializer.Serialize(textWriter, sdkConfig);
                // Clearing the cache after writing makes the next getInstance read again from the
                // search path, not necessarily from the file just written.
                SDK_CONFIG_INSTANCE = null;
            }
            catch (System.Exception e)
            {
                log.error("Exception during write SDK configuration to a file : " + sdkConfigFile, e);
                throw e;
            }
            finally
            {
                if (textWriter != null)
                {
                    textWriter.Close();
                }
            }
        }

        /// <summary>
        ///  Sets the IPC Reply Timeout value based on the value set in the sdk configuration
        /// </summary>
        /// <param name="sdkConfig"></param>
        private static void setIPCReplyTimeout(SdkConfiguration sdkConfig)
        {
            if (sdkConfig != null)
            {
                int ipcReplyTimeout = sdkConfig.ipc.replyTimeout;

                // Pushes the configured reply timeout into the shared request/reply manager, so
                // every request made afterwards uses it.
                Communication.Ipc.RequestReplyManagerFactory.getInstance().setReplyTimeout(ipcReplyTimeout);
            }
            else
            {
                log.error("Unable to set IPC Reply Timeout value, due to problems reading configuration");
            }
        }
    }

}
