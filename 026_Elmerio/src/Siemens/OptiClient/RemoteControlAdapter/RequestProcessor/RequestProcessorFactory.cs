/*
 * Keeps a static map from request type to one shared processor instance. The map is filled either
 * by direct registerProcessor calls or from the adapter configuration. For each configured entry
 * the type name is resolved, loading a DLL from the directory of the executing assembly if needed,
 * and the type's static register method is invoked. getProcessor later finds the processor by the
 * request's runtime type. Registration is first-come: a second processor for the same type is
 * ignored with a warning.
 */
using Siemens.Diagnostics.Logging;
using Siemens.Net.Ipc;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Configuration;
using Siemens.OptiClient.RemoteControlAdapter.Utils.Exception;
using Siemens.OptiClient.RemoteControlObjects;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Policy;
using Exception = System.Exception;
using Uri = System.Uri;

namespace Siemens.OptiClient.RemoteControlAdapter.RequestProcessor
{
    public class RequestProcessorFactory
    {
        private static readonly char DS = Path.DirectorySeparatorChar;
        private const string EXTENSION_DLL = ".dll";
        private const string METHOD_TO_CALL = "register";

        private static ILogger log = LoggerFactory.GetCurrentClassLogger("UCSDK");
        /// <summary>
        /// One instance per request type, shared by every caller that sends that type.
        /// </summary>
        private static Dictionary<Type, IRemoteControlRequestProcessor> processors = new Dictionary<Type, IRemoteControlRequestProcessor>();
        
        /// <summary>
        /// Matching uses the exact runtime type, so a subclass of a registered request type finds
        /// nothing. A null request or an unknown type returns null. Only on a hit is the logger's
        /// additional context set, for example prefix "ch1" and correlation id 42 give
        /// "ch1#Request#42".
        /// </summary>
        internal static IRemoteControlRequestProcessor getProcessor(Request request, IpcMsg response, IChannelWriter channel, String logPrefix) {
            IRemoteControlRequestProcessor processorToUse = null;
            if(request!=null && processors.ContainsKey(request.GetType()))
            {
                processorToUse = processors[request.GetType()];
                string logContext = logPrefix + "#Request#" + request.correlationId.ToString();
                log.setAdditionalContext(logContext);
            }
            return processorToUse;
        }

        /// <summary>
        /// A null processor is rejected and logged. A duplicate key keeps the first registration. A
        /// null responsibility makes ContainsKey throw ArgumentNullException.
        /// </summary>
        public static void registerProcessor(Type responsibility, IRemoteControlRequestProcessor processorToRegister)
        {
            if (processorToRegister != null)
            {
                if (!processors.ContainsKey(responsibility))
                {
                    log.Debug("Register a Processor of the type " + responsibility.ToString());
                    processors.Add(responsibility, processorToRegister);
                }
                else {
                    log.Warn("There already is a Processor registered of the type " + responsibility.ToString());
                }
            }
            else
            {
                log.Error("Unable to register an invalid (null) processor.");
            }
        }

        /// <summary>
        /// Returns false only when getConfiguration returns null or throws. Once a configuration
        /// exists the result is true, even if every group is empty, every entry fails, or the loop
        /// itself throws.
        /// </summary>
        internal static bool createRequestProcessorsFromConfiguration()
        {
            bool res = false;
            try
            {
                AdapterConfiguration conf = AdapterConfigurationManager.getConfiguration();
                if (conf != null) 
                {
                    res = true;

                    Type processorType = null;
                    log.Info("Registering RequestProcessors based on Adapter Configuration.");
                    foreach (ProcessorGroup prcGrp in conf.requestProcessorGroups)
                    {
                        log.Info("Registering RequestProcessorGroup of Type: " + prcGrp.description + ", Assembly: " + prcGrp.assembly);
                        if (prcGrp.processor != null && prcGrp.processor.Length > 0)
                        {
                            foreach (string prcType in prcGrp.processor)
                            {
                                // Each entry has its own catch, so one bad type name or failing
                                // register call does not stop the entries after it.
                                try
                                {
                                    if (!String.IsNullOrEmpty(prcType))
                                    {
                                        // Type.GetType resolves assembly-qualified names, or plain
                                        // names found in this assembly or the core library.
                                        // Otherwise it returns null, and the group's assembly file
                                        // is loaded instead.
                                        processorType = Type.GetType(prcType);

                                        if (null == processorType)
                                        {
                                            log.Debug("Retrieve Type by loading assembly first: " + prcGrp.assembly);
                                            processorType = GetTypeFromExternalAssembly(prcGrp.assembly, prcType);
                                        }


                                        if (null != processorType)
                                        {
                                            // The lookup includes non-public and inherited static
                                            // methods. If no register method exists, GetMethod
                                            // returns null and the Invoke throws, which the
                                            // per-entry catch logs. The target argument is ignored
                                            // for a static method.
                                            processorType.GetMethod(METHOD_TO_CALL, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy).Invoke(processorType, null);
                                            log.Info("Successfully registered RequestProcessor of Type: " + prcType);
                                        }
                                        else
                                        {
                                            log.Error("Unable to register processor " + prcType + ", failed to get type.");
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    log.Error("Caught exception registering " + prcType + ": ", e);
                                }
                            }
                        }
                        else
                        {
                            log.Warn("No RequestProcessor specified for Type: " + prcGrp.description);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error("Caught exception when executing RequestProcessor registration: ", e);
            }

            return res;
        }

        /// <summary>
        /// Builds the path as install dir, separator, name and ".dll": for assembly "Foo" that is
        /// &lt;installDir&gt;\Foo.dll. Returns null if loading fails, if GetEntryAssembly is null,
        /// or if the type is not in that assembly. The new Evidence is built from the entry
        /// assembly's evidence.
        /// </summary>
        internal static Type GetTypeFromExternalAssembly(String assembly, String typeName)
        {
            Type t = null;
            try
            {
                t = Assembly.LoadFrom(getInstallDir() + DS + assembly + EXTENSION_DLL, new Evidence(Assembly.GetEntryAssembly().Evidence)).GetType(typeName);
            }
            catch (Exception e)
            {
                log.Error("Unable to load assembly: " + assembly + ", Exception: " + e);
            }

            return t;
        }

        /// <summary>
        /// This will return the absolute path to the folder where this binary is located
        /// </summary>
        private static String getInstallDir()
        {
            // An empty string is the fallback when the directory cannot be found, which turns the
            // DLL path into one rooted at the separator.
            String installDir = "";
            try 
            {
                // CodeBase is a URI, and Uri.LocalPath turns it into a file-system path before the
                // file name is stripped.
                Uri uri = new Uri(Assembly.GetExecutingAssembly().CodeBase);
                installDir = Path.GetDirectoryName(uri.LocalPath);
                // GetDirectoryName returns null for a root path.
                if(installDir==null){
                    installDir = "";
                }
                log.Debug("Execute getInstallDir() returns: " + installDir);
            }
            catch (Exception e)
            {
                log.Error("Unable to determine install dir: " + e);
            }
            return installDir;
        }
    }
}
