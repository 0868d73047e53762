/*
 * Static helpers that let the remote-control adapter find plug-in services through PluginManager,
 * read the user's UC identity and device settings from those services and the client
 * configuration, and query the Windows registry for edition, Lync or Communicator installation and
 * policy values. Two lookups are cached in static fields: the UC user ID in UCUserID and the
 * limited-mode service in services. Because of that cache, getLimitedModeServiceStatus only
 * reports a connection after queryOpenLimitedModeWebService has found the service. The Lync checks
 * build on one another: isLyncType2010 picks between the 2010 and 2013 registry locations, and
 * areMSLyncCallsAllowed and getLyncInstallPath read the matching keys through readRegistry
 * (default view) and readRegistry64 (64-bit view). Most methods log failures and return null, an
 * empty string or false rather than throwing.
 */
using Elmerio.Symphonia.Services.PluginIntegration;
using Microsoft.Win32;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.Config;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Services;
using Siemens.OptiClient.ProfessionalService;
using Siemens.OptiClient.RemoteControlAdapter.Utils;
using Siemens.OptiClient.UserDeviceService;
using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.PresenceService.PresenceManagement31;
using System;
using System.Collections.Generic;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils
{
    public static class OdcHelper
    {
        /// <summary>
        /// Asks PluginManager for the service registered under serviceType and returns it uncast;
        /// the callers in this class cast it with as and check the result for null.
        /// </summary>
        public static Siemens.OptiClient.Plugins.Services.Service queryOpenScapeService(System.Type serviceType)
        {

            OptiClient.Plugins.Services.Service plugin = null;
            plugin = OptiClient.Plugins.PluginManager.GetService(serviceType);

            return plugin;
        }

        /// <summary>
        /// Looks up the ProfessionalService plug-in, whose SymphoniaServicesLogonParameter is read
        /// by getUCUserID and UCLogonParams. The as cast yields null when the lookup returns
        /// nothing or a different type.
        /// </summary>
        public static Siemens.OptiClient.ProfessionalService.ProfessionalService getOSCServiceWhiteboard()
        {
            ProfessionalService.ProfessionalService plugin = null;
            var tmp = queryOpenScapeService(typeof(ProfessionalService.ProfessionalService));
            plugin = tmp as Siemens.OptiClient.ProfessionalService.ProfessionalService;

            return plugin;
        }

        /// <summary>
        /// The configuration of the mail client plug-ins that the server keeps, or null when no
        /// service offers it.
        /// </summary>
        public static IOutlookConfiguration queryOutlookConfiguration()
        {
            // Because of the as cast, a registered service of another type also yields null.
            return queryOpenScapeService(typeof(IOutlookConfiguration)) as IOutlookConfiguration;
        }

        /// <summary>
        /// Strips one leading plus sign, so "+123" becomes "123" and "++1" becomes "+1". A null
        /// number, or one without a leading plus, is returned unchanged.
        /// </summary>
        public static string removeLeadingPlus(String number)
        {
            string strippedNumber = number;

            if (number != null && number.StartsWith("+"))
            {
                strippedNumber = number.Substring(1, number.Length - 1);
            }
            return strippedNumber;
        }

        /// <summary>
        /// Returns the same value as getUCUserID, but logs it and swallows any exception, so
        /// callers get null instead of an exception. UCLogonParams uses it when reading from the
        /// configuration.
        /// </summary>
        public static string getMyOwnSymphoniaId()
        {
            string myOwnSymphoniaId = null; try
            {
                myOwnSymphoniaId = getUCUserID();
                log.Info("myOwnSymphoniaId: " + myOwnSymphoniaId);

            }
            catch (System.Exception exc)
            {
                log.Error("unexpected exception during execute getMyOwnSymphoniaId", exc);
            }

            return myOwnSymphoniaId;
        }
        /// <summary>
        /// Subkey under HKEY_LOCAL_MACHINE from which isPersonalEdition reads the value named by
        /// VERSION_KEY.
        /// </summary>
        private const String DEFAULT_REG_KEY_ODC = "Software\\Siemens\\OpenScape";
        /// <summary>
        /// Logger shared by every helper in this class, filed under LogCategory.CATEGORY.
        /// </summary>
        private static ILogger log = LoggerFactory.GetCurrentClassLogger(LogCategory.CATEGORY);

        /// <summary>
        /// Flag written by setPreferedDeviceIsODC and returned by isPreferedDeviceODC; it stays
        /// false until set.
        /// </summary>
        private static bool preferedDeviceIsODC = false;
        /// <summary>
        /// Cache for getUCUserID, null until the first lookup stores a value.
        /// </summary>
        private static String UCUserID = null;
        /// <summary>
        /// Resolves the user ID once and caches it. The first source is SymUserId from the
        /// ProfessionalService logon parameters; if that is null or empty, the configuration value
        /// under UC_USER_ID_FROM_ODC_CONFIG is used, with an empty default. Once a non-null value
        /// is stored, including an empty string from the fallback, later calls return it without
        /// looking again.
        /// </summary>
        public static String getUCUserID()
        {
            if (OdcHelper.UCUserID == null)
            {
                ProfessionalService.ProfessionalService osc = OdcHelper.getOSCServiceWhiteboard();
                if (null != osc && osc.SymphoniaServicesLogonParameter != null)
                {
                    OdcHelper.UCUserID = osc.SymphoniaServicesLogonParameter.SymUserId;
                }
                // Covers both a missing service or parameter set, where UCUserID is still null,
                // and a SymUserId that is present but empty.
                if (string.IsNullOrEmpty(OdcHelper.UCUserID))
                {
                    log.Info("failed getting the symUserId from the logon parameters, searching in the config info");
                    OdcHelper.UCUserID = Config.Config.GetString(UC_USER_ID_FROM_ODC_CONFIG, "");
                    log.Info("got the UC user ID from ODC config : >" + OdcHelper.UCUserID + "<");
                }
                log.Info("got the UC user ID: >" + OdcHelper.UCUserID + "<");
            }
            return OdcHelper.UCUserID;
        }

        /// <summary>
        /// Configuration key for the user ID fallback in getUCUserID; UCLogonParams reads sibling
        /// keys under the same connection path.
        /// </summary>
        private const string UC_USER_ID_FROM_ODC_CONFIG =
          "siemens.opticlient.sharedservices.sharedservicesprovider/connection/userid";

        /// <summary>
        /// Formats a ServiceResultArgs for logging, and returns an empty string for null. For
        /// example, Done true, Successful false and ProblemText "x" give "Done : True Successful :
        /// False : ProblemText : x" plus a newline. Each optional part ends with its own newline.
        /// </summary>
        public static String getResultText(ServiceResultArgs result)
        {
            string resultText = "";
            if (result != null)
            {
                resultText += "Done : " + result.Done;
                resultText += " Successful : " + result.Successful;
                resultText += " : ";
                if (result.ProblemText != null)
                {
                    resultText += "ProblemText : " + result.ProblemText + "\n";
                }
                if (result.SolutionText != null)
                {
                    resultText += "SolutionText : " + result.SolutionText + "\n";
                }
                if (result.Exception != null)
                {
                    resultText += "Exception : " + result.Exception.GetType().Name + " : " + result.Exception.Message + "\n";
                }
            }

            return resultText;
        }

        /// <summary>
        /// Returns true only when the InfoEdition value exactly equals "Personal Edition". A
        /// missing value yields the "dummy" default and therefore false.
        /// </summary>
        public static bool isPersonalEdition()
        {
            bool isPE = false;

            String version = Siemens.Runtime.Registry.Read(Siemens.Runtime.Registry.RegistryRoots.HKEY_LOCAL_MACHINE,
              DEFAULT_REG_KEY_ODC, VERSION_KEY, "dummy");

            if (!string.IsNullOrEmpty(version) && version.Equals("Personal Edition"))
            {
                isPE = true;
            }
            return isPE;
        }


        /// <summary>
        /// Returns the UserDeviceService only if its Id is exactly "UserDeviceService", otherwise
        /// null; getONS depends on this lookup.
        /// </summary>
        public static UserDeviceService.UserDeviceService queryOpenScapeUserDeviceService()
        {
            UserDeviceService.UserDeviceService solutionsService = null;
            var solutionsSrvc = (UserDeviceService.UserDeviceService)PluginManager.GetService(typeof(UserDeviceService.UserDeviceService));
            if (solutionsSrvc != null && solutionsSrvc.Id == "UserDeviceService")
            {
                solutionsService = solutionsSrvc;
            }

            return solutionsService;

        }

        /// <summary>
        /// Returns the Address of the first device whose OneNumberService flag is true. The result
        /// is an empty string when no device has the flag, when the device list is null, or when
        /// the service is missing; the last two cases are also logged.
        /// </summary>
        public static string getONS()
        {
            string ODSAdress = "";
            UserDeviceService.UserDeviceService uds = queryOpenScapeUserDeviceService();
            if (uds != null)
            {
                DeviceInfo[] odcDeviceLists = uds.GetAllDevices();

                if (odcDeviceLists != null)
                {
                    for (int i = 0; i < odcDeviceLists.Length; i++)
                    {
                        if (odcDeviceLists[i].OneNumberService == true)
                        {
                            ODSAdress = odcDeviceLists[i].Address;
                            break;
                        }
                    }
                }
                else
                {
                    log.Warn("odcDeviceLists = null");
                }
            }
            else
            { log.Error("UserDeviceService = null"); }
            return ODSAdress;
        }
        /// <summary>
        /// Reads the configured primary SIP line id, which is empty when unset; isPreferedDeviceODC
        /// treats any non-empty value as an available line.
        /// </summary>
        public static string getOwnOdcSipPrimaryline()
        {
            string primaryline = Config.Config.GetString("siemens.opticlient.sipfunctional.sipfunctionalprovider/primaryline/id", "");

            return primaryline;
        }

        /// <summary>
        /// Web views are on by default because the registry value defaults to 1. Only an explicit
        /// value other than 1, such as 0, returns false.
        /// </summary>
        internal static bool shouldUseWebView()
        {
            bool supportODSLine = false;

            int result = Siemens.OptiClient.Runtime.Registry.ReadInt32("RemoteControlAdapter.UseWebViews", 1);
            if (result == 1)
            {
                supportODSLine = true;
            }

            return supportODSLine;
        }
        /// <summary>
        /// Stores the flag that isPreferedDeviceODC returns when the Personal Edition override does
        /// not apply.
        /// </summary>
        internal static void setPreferedDeviceIsODC(bool isOdc)
        {
            preferedDeviceIsODC = isOdc;
        }

        /// <summary>
        /// On a Personal Edition with a non-empty primary line, this returns true whatever the
        /// stored flag says. In every other case it returns the value last passed to
        /// setPreferedDeviceIsODC, or false if none was. Both the edition and the line are read
        /// again on every call.
        /// </summary>
        public static bool isPreferedDeviceODC()
        {
            string primaryline = getOwnOdcSipPrimaryline();

            if (isPersonalEdition())
            {

                log.Info("Personal Edition found");
                if (!string.IsNullOrEmpty(primaryline))
                {
                    log.Info("the personal edition supports no OpenScape, but primary line is available");
                    return true;
                }

            }


            return preferedDeviceIsODC;
        }



        /// <summary>
        /// Reduce a given number to its dialable characters
        /// </summary>
        /// <param name="adress"></param>
        /// <returns></returns>
        public static string Reduce(string adress)
        {
            log.Debug("to reduce:" + adress);
            String reduced = "";


            // Keeps only digits, * and # in their original order, so "+1 (234) 5*#" becomes
            // "12345*#". The address must not be null, and one with no dialable characters gives
            // an empty string.
            for (int i = 0; i < adress.Length; i++)
            {
                switch (adress.Substring(i, 1))
                {
                    case "0":
                    case "1":
                    case "2":
                    case "3":
                    case "4":
                    case "5":
                    case "6":
                    case "7":
                    case "8":
                    case "9":
                    case "*":
                    case "#":
                        reduced += adress.Substring(i, 1);
                        break;
                    default:
                        break;
                }
            }
            log.Debug("Reduced:" + reduced);
            return reduced;
        }



        /// <summary>
        /// Cache filled by queryOpenLimitedModeWebService and read by getLimitedModeServiceStatus;
        /// it stays null until the service has been found.
        /// </summary>
        private static Siemens.OptiClient.Plugins.Services.Service services;
        private static String limitedMode_service_name = "WebClientLimitedModeService";
        /// <summary>
        /// Returns the cached limited-mode service when one was found earlier. Otherwise it scans
        /// every registered Service for an Id equal to limitedMode_service_name, ignoring case, and
        /// caches the match. A failed search stores null, so the scan runs again on the next call.
        /// </summary>
        public static Siemens.OptiClient.Plugins.Services.Service queryOpenLimitedModeWebService()
        {
            log.Debug("queryOpenLimitedModeWebService");
            if (null != services)
            {
                return services;
            }
            Siemens.OptiClient.Plugins.Services.Service ret = null;
            List<Siemens.OptiClient.Plugins.Services.Service> founservices = new List<Siemens.OptiClient.Plugins.Services.Service>(PluginManager.GetServices<Siemens.OptiClient.Plugins.Services.Service>());
            foreach (Siemens.OptiClient.Plugins.Services.Service next in founservices)
            {
                if (next == null)
                {
                    continue;
                }
                if (next.Id.ToLower() == limitedMode_service_name.ToLower())
                {
                    log.Debug("Limited mode service found");
                    ret = next;
                    break;
                }
            }
            services = ret;
            return ret;
        }

        /// <summary>
        /// Reads only the cache. The result is false until queryOpenLimitedModeWebService has found
        /// the service, and after that it follows the service's IsConnected.
        /// </summary>
        public static bool getLimitedModeServiceStatus()
        {
            if (services != null && services.IsConnected)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Value name that IsLyncProduct reads through Siemens.OptiClient.Runtime.Registry.
        /// </summary>
        private static readonly String REGISTRY_ENTRY = "LyncIntegration";

        /// <summary>
        /// checking weather MS Lync Intergration was found or not
        /// </summary>
        /// <returns></returns>
        public static bool IsLyncProduct()
        {
            bool isLyncProduct = false;

            // Integration counts as present only when the value reads exactly 1; when the value is
            // absent, the default 0 applies.
            if (Siemens.OptiClient.Runtime.Registry.ReadInt32(REGISTRY_ENTRY, 0) == 1)
            {
                log.Info("Lync integration detected");
                isLyncProduct = true;
            }

            return isLyncProduct;
        }

        /// <summary>
        /// Service Id that queryOpenScapePresenceService compares against exactly.
        /// </summary>
        private static String presence_service_name = "OpenScapeUserStatus";
        /// <summary>
        /// Delegates to the StatusService returned by queryOpenScapePresenceService, so that
        /// service must be registered for this call to return a status.
        /// </summary>
        public static PresenceService.Status GetStatusByString(String sUserStatus)
        {
            PresenceService.Status statusM = null;
            PresenceService.StatusService presService = queryOpenScapePresenceService();
            statusM = presService.GetStatusByString(sUserStatus);
            return statusM;
        }

        /// <summary>
        /// Scans the registered StatusService instances for the one whose Id matches
        /// presence_service_name. The match is case-sensitive, unlike the limited-mode lookup, and
        /// the result is null when nothing matches.
        /// </summary>
        public static PresenceService.StatusService queryOpenScapePresenceService()
        {
            // Get the presence service
            OptiClient.Plugins.Services.Service presService = null;
            var services = PluginManager.GetServices<PresenceService.StatusService>();
            foreach (OptiClient.Plugins.Services.Service next in services)
            {
                if (next == null)
                {
                    continue;
                }
                if (next.Id == presence_service_name)
                {
                    presService = next as PresenceService.StatusService;
                    break;
                }
            }
            return presService as PresenceService.StatusService;
        }


        /// <summary>
        /// Value name that isPersonalEdition reads under DEFAULT_REG_KEY_ODC.
        /// </summary>
        private const String VERSION_KEY = "InfoEdition";

        #region Lync Integration
        // Lync Integration
        private static readonly String REGKEY_MSLYNCKEYS_ENTRY = "SendKeysToLync";
        /// <summary>
        /// Policy value that areMSLyncCallsAllowed reads from the Communicator or Office 15.0 Lync
        /// policy keys.
        /// </summary>
        private static readonly String REGKEY_MSLYNC_MODE_ENTRY = "TelephonyMode";
        private static readonly String REGKEY_MSLYNC_MODE2_ENTRY = "OCTelephonyMode";
        private static readonly int REGKEY_MSLYNC_MODE_UC = 1;
        /// <summary>
        /// areMSLyncCallsAllowed compares the policy value with this number as text, so only the
        /// string "5" blocks calls.
        /// </summary>
        private static readonly int REGKEY_MSLYNC_MODE_IM_ONLY = 5;

        //msLync installed
        private static readonly String REGKEY_MSLYNC2013_64_PATH = "SOFTWARE\\Wow6432Node\\Microsoft\\Office\\15.0\\Registration\\{0EA305CE-B708-4D79-8087-D636AB0F1A4D}";
        private static readonly String REGKEY_MSLYNC2013_PATH = "SOFTWARE\\Microsoft\\Office\\15.0\\Registration\\{0EA305CE-B708-4D79-8087-D636AB0F1A4D}";
        private static readonly String REGKEY_MSLYNC2013_ENTRY = "ProductName";

        private static readonly String REGKEY_MSLYNC2013_BASIC_64_PATH = "Software\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\Office15.LYNCENTRY";
        private static readonly String REGKEY_MSLYNC2013_BASIC_PATH = "Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\Office15.LYNCENTRY";
        private static readonly String REGKEY_MSLYNC2013_BASIC_ENTRY = "DisplayName";

        private static readonly String REGKEY_MSLYNC2013_FULL_64_PATH = "Software\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\Office15.LYNC";
        private static readonly String REGKEY_MSLYNC2013_FULL_PATH = "Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\Office15.LYNC";
        private static readonly String REGKEY_MSLYNC2013_FULL_ENTRY = "DisplayName";

        private static readonly String REGKEY_MSLYNC2010_64_PATH = "SOFTWARE\\Wow6432Node\\Microsoft\\Office\\15.0\\Registration\\{0EA305CE-B708-4D79-8087-D636AB0F1A4D}";
        private static readonly String REGKEY_MSLYNC2010_PATH = "SOFTWARE\\Microsoft\\Office\\15.0\\Registration\\{0EA305CE-B708-4D79-8087-D636AB0F1A4D}";
        private static readonly String REGKEY_MSLYNC2010_ENTRY = "ProductName";

        #endregion

        /// <summary>
        /// Returns true whenever UseLyncForChat exists in the 32-bit view of the Outlook
        /// integration config key, whatever its value. A DWORD 0 converts to "0", which is not
        /// empty, so it still counts. Only a missing value or key falls back to string.Empty and
        /// returns false.
        /// </summary>
        public static bool useMSLyncChatProvider()
        {
            var regentry = GetRegistryValue(Microsoft.Win32.RegistryHive.LocalMachine, "Software\\Siemens\\UCSolutions\\AppIntegration\\Outlook\\Config", "UseLyncForChat", string.Empty, Microsoft.Win32.RegistryView.Registry32);
            var value = regentry.ToString();
            if (value.Equals(""))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Uses the same presence test as useMSLyncChatProvider, applied to the
        /// AllowLyncCallFromFusion value.
        /// </summary>
        public static bool useMSLyncCallProvider()
        {
            var regentry = GetRegistryValue(Microsoft.Win32.RegistryHive.LocalMachine, "Software\\Siemens\\UCSolutions\\AppIntegration\\Outlook\\Config", "AllowLyncCallFromFusion", string.Empty, Microsoft.Win32.RegistryView.Registry32);
            var value = regentry.ToString();
            if (value.Equals(""))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Uses the same presence test as useMSLyncChatProvider, applied to the
        /// AllowLyncAsPreferredDevice value.
        /// </summary>
        public static bool allowLyncPreferredDevice()
        {
            var regentry = GetRegistryValue(Microsoft.Win32.RegistryHive.LocalMachine, "Software\\Siemens\\UCSolutions\\AppIntegration\\Outlook\\Config", "AllowLyncAsPreferredDevice", string.Empty, Microsoft.Win32.RegistryView.Registry32);
            var value = regentry.ToString();
            if (value.Equals(""))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Reports Lync or Communicator as installed when any of three values exists in the 32-bit
        /// view: the Communicator InstallationDirectory, the Office 15.0 Lync ApplicationName, or
        /// the Office 15.0 Lync InstallRoot Path. The first hit returns true.
        /// </summary>
        public static bool isMSLyncInstalled()
        {
            var regentry = GetRegistryValue(Microsoft.Win32.RegistryHive.LocalMachine, "Software\\Microsoft\\Communicator", "InstallationDirectory", null, Microsoft.Win32.RegistryView.Registry32);
            if (regentry != null)
            {
                return true;
            }
            regentry = GetRegistryValue(Microsoft.Win32.RegistryHive.LocalMachine, "Software\\Microsoft\\Office\\15.0\\Lync\\Capabilities", "ApplicationName", null, Microsoft.Win32.RegistryView.Registry32);
            if (regentry != null)
            {
                return true;
            }
            regentry = GetRegistryValue(Microsoft.Win32.RegistryHive.LocalMachine, "Software\\Microsoft\\Office\\15.0\\Lync\\InstallRoot", "Path", null, Microsoft.Win32.RegistryView.Registry32);
            if (regentry != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Opens hive in the requested registry view and returns the named value, or defaultValue
        /// when the value is absent. Any exception while opening or reading, including one caused
        /// by a subkey that does not exist, is swallowed and also yields defaultValue.
        /// </summary>
        public static object GetRegistryValue(Microsoft.Win32.RegistryHive hive, string key, string value, object defaultValue = null, Microsoft.Win32.RegistryView view = Microsoft.Win32.RegistryView.Default)
        {
            try
            {
                using (var localKey = Microsoft.Win32.RegistryKey.OpenBaseKey(hive, view))
                {
                    using (var skey = localKey.OpenSubKey(key))
                    {
                        return skey.GetValue(value, defaultValue);
                    }
                }
            }
            catch { }

            return defaultValue;
        }

        /// <summary>
        /// Reads SendKeysToLync from the Fusion key, then from its Wow6432Node copy if the first
        /// read is null or empty. A missing value or "0" gives false; any other value, such as "1",
        /// gives true.
        /// </summary>
        public static bool sendKeysToLync()
        {
            string val = readRegistry(Registry.LocalMachine, REGKEY_PATH, REGKEY_MSLYNCKEYS_ENTRY);
            if (string.IsNullOrEmpty(val))
            {
                val = readRegistry(Registry.LocalMachine, REGKEY_PATH_WOW, REGKEY_MSLYNCKEYS_ENTRY);
            }
            if (string.IsNullOrEmpty(val))
            {
                return false;
            }
            else
            {
                if (val.Equals("0"))
                {
                    return false;
                }
                return true;
            }

        }

        /// <summary>
        /// Returns the Lync install directory, or null. For 2010, only the Communicator
        /// InstallationDirectory is read, in the default view. For 2013, the Office 15.0 Lync
        /// InstallationDirectory is tried first, then the InstallRoot Path. On a 64-bit OS both
        /// 2013 reads are repeated in the 64-bit view, because readRegistry uses the process's
        /// default view.
        /// </summary>
        public static string getLyncInstallPath(bool lyncType2010 = true)
        {
            string lyncInstallPath = null;
            var is64odc = IsOS64();
            if (lyncType2010)
            {
                lyncInstallPath = readRegistry(Registry.LocalMachine, REGKEY_LYNCPATH, REGVAL_LYNCPATH);
            }
            else
            {
                lyncInstallPath = readRegistry(Registry.LocalMachine, REGKEY_LYNCPATH_2013, REGVAL_LYNCPATH);
                if (lyncInstallPath == null)
                {
                    //Lync 2013 in C2R is installed under a different key
                    lyncInstallPath = readRegistry(Registry.LocalMachine, REGKEY_LYNCPATH_2013_365, REGVAL_LYNCPATH_2013_365);
                }

            }
            if (lyncInstallPath == null)
            {
                if (is64odc && !lyncType2010)
                {
                    lyncInstallPath = readRegistry64(Registry.LocalMachine, REGKEY_LYNCPATH_2013, REGVAL_LYNCPATH);
                    if (lyncInstallPath == null)
                    {
                        //Lync 2013 in C2R is installed under a different key
                        lyncInstallPath = readRegistry64(Registry.LocalMachine, REGKEY_LYNCPATH_2013_365, REGVAL_LYNCPATH_2013_365);
                    }
                }
            }

            return lyncInstallPath;

        }

        /// <summary>
        /// Reads one value from regKey\subKey in the process's default registry view and returns it
        /// as a string. The result is null when the subkey is missing or the value kind is not
        /// handled.
        /// </summary>
        public static string readRegistry(Microsoft.Win32.RegistryKey regKey, string subKey, string keyName)
        {
            string strRegValue = null;
            try
            {
                Microsoft.Win32.RegistryKey key = regKey.OpenSubKey(subKey);

                if (key == null)
                {
                    return null;
                }

                // Converts by value kind. A DWORD goes through ToString, so 5 becomes "5". Binary
                // data yields only its first byte in decimal, so bytes {7, 3} give "7". A
                // multi-string yields its first entry, and any other kind leaves the result null.
                switch (key.GetValueKind(keyName))
                {
                    case Microsoft.Win32.RegistryValueKind.Binary:
                        byte[] btvals = (byte[])(key.GetValue(keyName));
                        if (btvals.Length > 0)
                        {
                            strRegValue = Convert.ToString(btvals[0]);
                        }
                        break;
                    case Microsoft.Win32.RegistryValueKind.DWord:
                        strRegValue = key.GetValue(keyName).ToString();
                        break;
                    case Microsoft.Win32.RegistryValueKind.String:
                    case Microsoft.Win32.RegistryValueKind.ExpandString:
                        strRegValue = (string)key.GetValue(keyName);
                        break;
                    case Microsoft.Win32.RegistryValueKind.MultiString:
                        string[] svals = (string[])(key.GetValue(keyName));
                        if (svals.Length > 0)
                        {
                            strRegValue = svals[0];
                        }
                        break;
                    case Microsoft.Win32.RegistryValueKind.QWord:
                        ulong lval = (ulong)(key.GetValue(keyName));
                        strRegValue = lval.ToString();
                        break;
                }
            }
            catch (System.Exception ex)
            {
                // Any exception while reading, for example a value name that does not exist, lands
                // here and returns what was read so far, normally null. The message is not logged.
                var message = ex.Message;
                return strRegValue;
            }
            return strRegValue;
        }

        /// <summary>
        /// Applies the same conversions as readRegistry, but always through the 64-bit view, so on
        /// 64-bit Windows it reaches keys that a 32-bit process would otherwise see redirected.
        /// Only LocalMachine and CurrentUser are mapped; any other root is read as LocalMachine.
        /// Exceptions are logged and normally give null.
        /// </summary>
        public static string readRegistry64(Microsoft.Win32.RegistryKey regKey, string subKey, string keyName)
        {
            string strRegValue = null;
            Microsoft.Win32.RegistryHive style = Microsoft.Win32.RegistryHive.LocalMachine;
            try
            {
                if (regKey == Microsoft.Win32.Registry.LocalMachine)
                {
                    style = Microsoft.Win32.RegistryHive.LocalMachine;
                }
                else if (regKey == Microsoft.Win32.Registry.CurrentUser)
                {
                    style = Microsoft.Win32.RegistryHive.CurrentUser;
                }
                Microsoft.Win32.RegistryKey localKey = Microsoft.Win32.RegistryKey.OpenBaseKey(style, Microsoft.Win32.RegistryView.Registry64);
                using (Microsoft.Win32.RegistryKey key = localKey.OpenSubKey(subKey, false))
                {
                    if (key == null)
                    {
                        return null;
                    }
                    switch (key.GetValueKind(keyName))
                    {
                        case Microsoft.Win32.RegistryValueKind.Binary:
                            byte[] btvals = (byte[])(key.GetValue(keyName));
                            if (btvals.Length > 0)
                            {
                                strRegValue = Convert.ToString(btvals[0]);
                            }

                            break;
                        case Microsoft.Win32.RegistryValueKind.DWord:
                            strRegValue = key.GetValue(keyName).ToString();
                            break;
                        case Microsoft.Win32.RegistryValueKind.String:
                        case Microsoft.Win32.RegistryValueKind.ExpandString:
                            strRegValue = (string)key.GetValue(keyName);
                            break;
                        case Microsoft.Win32.RegistryValueKind.MultiString:
                            string[] svals = (string[])(key.GetValue(keyName));
                            if (svals.Length > 0)
                            {
                                strRegValue = svals[0];
                            }
                            break;
                        case Microsoft.Win32.RegistryValueKind.QWord:
                            ulong lval = (ulong)(key.GetValue(keyName));
                            strRegValue = lval.ToString();
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                log.Error("readRegistry64 exception: " + message);
                return strRegValue;
            }
            return strRegValue;
        }


        /// <summary>
        /// Returns true when Environment.Is64BitOperatingSystem reports 64-bit Windows, whatever
        /// the bitness of this process. The environment variables are only logged, and an exception
        /// gives false.
        /// </summary>
        public static bool IsOS64()
        {
            bool is64;
            try
            {
                if (Environment.Is64BitOperatingSystem)
                {
                    log.Debug("Is64BitOperatingSystem, sysWOW64: " + Environment.GetEnvironmentVariable("SysWOW64"));
                    is64 = true;
                }
                else
                {
                    log.Debug("system32: " + Environment.GetEnvironmentVariable("system32"));
                    is64 = false;
                }
            }
            catch (System.Exception ex)
            {
                log.Fatal("Exception isOS64:", ex);
                return false;
            }
            return is64;

        }

        /// <summary>
        /// Returns false only when the Communicator InstallationDirectory is absent and a Lync 2013
        /// location is found. The 2013 location is the Office 15.0 Lync InstallationDirectory or
        /// InstallRoot Path, checked in the default view and, on a 64-bit OS, in the 64-bit view.
        /// In every other case, including when nothing is installed, it returns true.
        /// </summary>
        public static bool isLyncType2010()
        {
            string lyncInstallPath = null;
            var is64odc = IsOS64();

            lyncInstallPath = readRegistry(Registry.LocalMachine, REGKEY_LYNCPATH, REGVAL_LYNCPATH);
            if (lyncInstallPath == null)
            {
                lyncInstallPath = readRegistry(Registry.LocalMachine, REGKEY_LYNCPATH_2013, REGVAL_LYNCPATH);
                if (lyncInstallPath == null)
                {
                    //Lync 2013 in C2R is installed under a different key
                    lyncInstallPath = readRegistry(Registry.LocalMachine, REGKEY_LYNCPATH_2013_365, REGVAL_LYNCPATH_2013_365);
                }
                if (lyncInstallPath != null)
                {
                    return false;
                }
                if (lyncInstallPath == null)
                {
                    if (is64odc == true)
                    {
                        lyncInstallPath = readRegistry64(Registry.LocalMachine, REGKEY_LYNCPATH_2013, REGVAL_LYNCPATH);
                        if (lyncInstallPath == null)
                        {
                            //Lync 2013 in C2R is installed under a different key
                            lyncInstallPath = readRegistry64(Registry.LocalMachine, REGKEY_LYNCPATH_2013_365, REGVAL_LYNCPATH_2013_365);
                        }
                        if (lyncInstallPath != null)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        private static readonly String REGVAL_LYNCPATH_ENTRY = "InstallationDirectory";
        /// <summary>
        /// Communicator key whose InstallationDirectory value decides the 2010 case in
        /// isLyncType2010 and getLyncInstallPath.
        /// </summary>
        private static readonly String REGKEY_LYNCPATH = "SOFTWARE\\Microsoft\\Communicator";
        private static readonly String REGVAL_LYNCPATH = "InstallationDirectory";
        private static readonly String REGVAL_LYNCALWAYSONTOP = "AlwaysOnTop";
        private static readonly String REGVAL_LYNCAUTORUN = "AutoRunWhenLogonToWindows";
        private static readonly String REGVAL_LYNC2013AUTORUN = "Lync";
        private static readonly String REGKEY_LYNC_VALUE = "Lync";
        /// <summary>
        /// Office 15.0 Lync key from which the 2013 InstallationDirectory is read.
        /// </summary>
        private static readonly String REGKEY_LYNCPATH_2013 = "SOFTWARE\\Microsoft\\Office\\15.0\\Lync";
        /// <summary>
        /// Office 15.0 Lync InstallRoot key, read for its Path value when the 2013
        /// InstallationDirectory is missing.
        /// </summary>
        private static readonly String REGKEY_LYNCPATH_2013_365 = "SOFTWARE\\Microsoft\\Office\\15.0\\Lync\\InstallRoot";
        private static readonly String REGVAL_LYNCPATH_2013_365 = "Path";
        /// <summary>
        /// Fusion key that sendKeysToLync reads first; REGKEY_PATH_WOW is its Wow6432Node fallback.
        /// </summary>
        private static readonly String REGKEY_PATH = "SOFTWARE\\Siemens\\OpenScape\\Fusion";
        private static readonly String REGKEY_PATH_WOW = "SOFTWARE\\Wow6432Node\\Siemens\\OpenScape\\Fusion";
        /// <summary>
        /// Policy keys from which areMSLyncCallsAllowed reads TelephonyMode, each with a
        /// Wow6432Node fallback below it.
        /// </summary>
        private static readonly String REGKEY_MSLYNC2010_MOCE_PATH = "SOFTWARE\\Policies\\Microsoft\\Communicator";
        private static readonly String REGKEY_MSLYNC2013_MOCE_PATH = "SOFTWARE\\Policies\\Microsoft\\Office\\15.0\\Lync";
        private static readonly String REGKEY_MSLYNC2010_MOCE_PATH_WOW = "SOFTWARE\\Wow6432Node\\Policies\\Microsoft\\Communicator";
        private static readonly String REGKEY_MSLYNC2013_MOCE_PATH_WOW = "SOFTWARE\\Wow6432Node\\Policies\\Microsoft\\Office\\15.0\\Lync";
        /// <summary>
        /// Reads TelephonyMode from the Lync 2010 or 2013 policy key, as chosen by isLyncType2010,
        /// and tries the Wow6432Node path when the first read is null or empty. Calls are blocked
        /// only when the value equals "5". A missing value, or any other value such as "1", allows
        /// them.
        /// </summary>
        public static bool areMSLyncCallsAllowed()
        {

            string val = null;
            if (isLyncType2010())
            {
                log.Debug("Check if MS Lync 2010 calls are allowed");
                val = readRegistry(Registry.LocalMachine, REGKEY_MSLYNC2010_MOCE_PATH, REGKEY_MSLYNC_MODE_ENTRY);
                if (string.IsNullOrEmpty(val))
                {
                    val = readRegistry(Registry.LocalMachine, REGKEY_MSLYNC2010_MOCE_PATH_WOW, REGKEY_MSLYNC_MODE_ENTRY);
                }

                if (string.IsNullOrEmpty(val))
                {
                    return true; //IM Only = false
                }
                if (val.Equals(REGKEY_MSLYNC_MODE_IM_ONLY.ToString()))
                {
                    return false;//IM Only = true
                }
            }
            else
            {
                log.Debug("Check if MS Lync 2013 calls are allowed");
                val = readRegistry(Registry.LocalMachine, REGKEY_MSLYNC2013_MOCE_PATH, REGKEY_MSLYNC_MODE_ENTRY);
                if (string.IsNullOrEmpty(val))
                {
                    val = readRegistry(Registry.LocalMachine, REGKEY_MSLYNC2013_MOCE_PATH_WOW, REGKEY_MSLYNC_MODE_ENTRY);
                }

                if (string.IsNullOrEmpty(val))
                {
                    return true; //IM Only = false
                }
                if (val.Equals(REGKEY_MSLYNC_MODE_IM_ONLY.ToString()))
                {
                    return false;//IM Only = true
                }
            }

            return true;
        }


    }

}
