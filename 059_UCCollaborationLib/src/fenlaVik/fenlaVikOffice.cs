/*
 * Serves as the COM-visible Office integration object. Constructing it creates its data and log
 * folders, registers the class for COM clients once per process, and fills imClient and
 * imAutomation from their singletons. The host passes its version to GetAuthenticationInfo, which
 * records olkversion and the olk2010/olk2013/olk2016 flags in static fields shared by every
 * instance. GetInterface then returns the ClientPridalor or the automation object, depending on
 * the requested OIInterface. The class is also its own connection point container and connection
 * point, handing out increasing cookies without keeping the sinks.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using UCCollaborationLib;
using System.Runtime.InteropServices.ComTypes;
using log4net;
using ansibleContactCard.Logging;
using ansibleContactCard;


namespace fenlaVik
{
    /// <summary>
    /// The GUID is the CLSID that InitializeCOM registers and whose InprocServer32 key it deletes;
    /// ClassInterfaceType.None exposes only the implemented interfaces, and ComSourceInterfaces
    /// names _IUCOfficeIntegrationEvents as the event interface.
    /// </summary>
    [GuidAttribute("CDCE17C2-9A30-4B2F-9D96-30E936448705")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(_IUCOfficeIntegrationEvents))]
    public class fenlaVikOffice : IUCOfficeIntegration, _IUCOfficeIntegrationEvents, System.Runtime.InteropServices.ComTypes.IConnectionPointContainer, System.Runtime.InteropServices.ComTypes.IConnectionPoint
    {
        static private readonly log4net.ILog log = LoggerFactory.getInstance("lib");

        private static string APPLICATION_NAME = "contactcardapplication";
        /// <summary>
        /// Ends up pointing at the temp-based folder, because InstallDirectories first sets it
        /// under AppData and then overwrites it.
        /// </summary>
        private static string dataDir;
        private static string logDir;

        //COM Interop helpers and definitions
        private static bool bInitialized = false;
        /// <summary>
        /// Shared by all instances: each Advise returns the current value and then increments it,
        /// so the first sink gets 500 and the next 501. ClientPridalor keeps its own counter
        /// starting at 100.
        /// </summary>
        private static int myCookie = 500;

        //Office Integration helpers
        public static string olkversion = string.Empty;

        private static readonly string supportedOfficeVersionOLK_2010 = "14.0.0.0";
        private static readonly string supportedOfficeVersionOLK_2013 = "15.0.0.0";
        private static readonly string supportedOfficeVersionOLK_2016 = "16.0.0.0";
        public static bool olk2010 = false;
        public static bool olk2013 = false;
        public static bool olk2016 = false;

        /// <summary>
        /// Filled from the ClientPridalor singleton, so every instance of this class hands out the
        /// same client object.
        /// </summary>
        public ClientPridalor imClient = null;
        public IAutomation imAutomation = null;

        /// <summary>
        /// The steps run in order: Install creates the folders, InitializeCOM registers the class
        /// once per process, and CreateInterfaces fills imClient and imAutomation. An exception
        /// from any step propagates, and construction fails.
        /// </summary>
        public fenlaVikOffice()
        {
            log.Debug("fenlaVikOffice library called (" + ProductInformationalVersion + ")>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
            Install();
            InitializeCOM();
            CreateInterfaces();
        }
        /// <summary>
        /// Static, so it can run before any instance exists; the host name is forwarded only when
        /// AutomationOpenscape.getInstance() returns an object, and otherwise the call does
        /// nothing.
        /// </summary>
        public static void SetApplicationName(String host)
        {
            // sets the application name of the olk plugin with the executable
            if (AutomationOpenscape.getInstance() != null)
                AutomationOpenscape.SetHostApplicationName(host);
        }
        /// <summary>
        /// Runs its body once per process, guarded by the static bInitialized: it removes the
        /// InprocServer32 key under this class's CLSID, then calls RegisterTypeForComClients, which
        /// registers the class factory with the COM runtime so the running process serves this
        /// CLSID.
        /// </summary>
        private static void InitializeCOM()
        {
            try
            {
                if (!bInitialized)
                {
                    //Register COM class
                    RegistrationServices regServices;
                    regServices = new RegistrationServices();

                    log.Debug("Start registering COM");

                    log.Debug("Registering COM");

                    log.Debug("ignore regasm in code");

                    //Erasing previous entries
                    Type type = typeof(fenlaVikOffice);
                    // A failed delete, for example because the key does not exist, is only logged,
                    // so registration still proceeds.
                    try
                    {
                        log.Debug("Deleting keys");
                        // Guid.ToString() gives the hyphenated form without braces, so the braces
                        // are added by hand, giving
                        // CLSID\{cdce17c2-9a30-4b2f-9d96-30e936448705}\InprocServer32 under
                        // HKEY_CLASSES_ROOT.
                        Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(@"CLSID\{" + type.GUID.ToString() + @"}\InprocServer32");
                    }
                    catch (Exception ex)
                    {
                        log.Debug("Deleting keys exception:" + ex.Message);
                    }
                    log.Debug("Registering Type");
                    Guid typeGuid = type.GUID;
                    // type.GUID comes from the GuidAttribute on this class and is passed by
                    // reference as the CLSID to register.
                    regServices.RegisterTypeForComClients(type, ref typeGuid);

                    log.Debug("COM successfully");
                    // Set only after registration succeeds, so a failed attempt leaves it false
                    // and the next construction tries again.
                    bInitialized = true;
                }
                else
                {
                    log.Debug("COM already registered");
                }
            }
            catch (Exception elog)
            {
                log.Debug("Failed to initialise COM Server: " + elog.Message + " type: " + (elog.InnerException != null ? elog.InnerException.ToString() : elog.GetType().ToString()));
                // The original exception travels on as the inner exception, and this throw makes
                // the constructor fail.
                throw new Exception("Failed to initialise COM Server", elog);
            }
        }

        public string GetAuthenticationInfo(string _version)
        {
            log.Debug("Try AuthenticationInfo, version: " + _version);

            if (supportedOfficeVersionOLK_2016 == _version)
            {
                log.Debug("Version: " + supportedOfficeVersionOLK_2016 + " (OLK 2016) is supported");
                olkversion = _version;
                olk2016 = true;
                return "<authenticationinfo>";
            }
            else if (supportedOfficeVersionOLK_2013 == _version)
            {
                log.Debug("Version: " + supportedOfficeVersionOLK_2013 + " (OLK 2013) is supported");
                olkversion = _version;
                olk2013 = true;
                return "<authenticationinfo>";
            }
            else if (supportedOfficeVersionOLK_2010 == _version)
            {
                log.Debug("Version: " + supportedOfficeVersionOLK_2010 + " (OLK 2010) is supported");
                olkversion = _version;
                olk2010 = true;
                return "<authenticationinfo>";
            }
            log.Debug("Version: " + _version + " (OLK unknow) is not supported");
            olk2010 = false;
            olk2013 = false;
            olk2016 = false;
            return null;
        }

        /// <summary>
        /// Retrieve a client instance or the hosted automation
        /// </summary>
        /// <param name="_version">Version (1)</param>
        /// <param name="_interface">oiInterfaceILyncClient / oiInterfaceIAutomation</param>
        /// <returns></returns>
        public object GetInterface(string _version, OIInterface _interface)
        {
            log.Info("GetInterface of COM");

            // The constructor has already filled both fields through CreateInterfaces, so these
            // checks matter only if outside code reset one of the public fields to null.
            if (null == imClient)
                imClient = ClientPridalor.getInstance(olkversion);

            if (null == imAutomation)
                imAutomation = AutomationOpenscape.getInstance();

            // Only the two listed interfaces are served; any other OIInterface value falls through
            // to NotImplementedException.
            switch (_interface)
            {
                case OIInterface.oiInterfaceILyncClient:
                    return imClient;

                case OIInterface.oiInterfaceIAutomation:
                    return imAutomation;
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Create the interfaces needed for the COM object
        /// </summary>
        private void CreateInterfaces()
        {
            log.Debug("Create the interfaces");

            // The client is built with olkversion as it stands at construction.
            // ClientPridalor.getInstance creates the client only on its first call, so a version
            // recorded later by GetAuthenticationInfo does not reach an existing client.
            if (null == imClient)
                imClient = ClientPridalor.getInstance(olkversion);

            if (null == imAutomation)
                imAutomation = AutomationOpenscape.getInstance();
        }

        /// <summary>
        /// Get the Supported features by this integration
        /// </summary>
        public OIFeature GetSupportedFeatures(string _version)
        {
            log.Info("GetSupportedFeatures of COM");
            // Returns the same fixed value for every _version; the argument is not read.
            return (OIFeature)197;
        }

        /// <summary>
        /// SC our abstraction to provide the imClient interface
        /// </summary>
        /// <returns></returns>
        public ClientPridalor GetClientInterface()
        {
            log.Info("GetClientInterface");
            return imClient;
        }

        /// <summary>
        /// OLK informed us about the shutdown
        /// </summary>
        public void OnShuttingDown()
        {
            // Only logs: no folders, registrations or client objects are released here.
            log.Debug("OLK shutdown");
        }

        /// <summary>
        /// Create installation directory
        /// </summary>
        private static void InstallDirectories()
        {
            // The separator is written as / and appended directly to the AppData path; Windows
            // file APIs accept the mixed separators.
            string home = System.Environment.GetFolderPath(System.Environment .SpecialFolder.ApplicationData) + "/Corvanta";

            if (!System.IO.Directory.Exists(home))
                System.IO.Directory.CreateDirectory(home);

            // CreateDirectory also creates missing parents; checking Exists again turns a folder
            // that is still missing into an exception naming the path.
            if (!System.IO.Directory.Exists(home))
                throw new System.Exception("Failed to create " + home);

            // First value of dataDir, under AppData. It is replaced by the temp-based path further
            // down, although the folder stays created.
            dataDir = home + "/" + APPLICATION_NAME;
            if (!System.IO.Directory.Exists(dataDir))
                System.IO.Directory.CreateDirectory(dataDir);

            if (!System.IO.Directory.Exists(dataDir))
                throw new System.Exception("Failed to create " + dataDir);

            //log folder for renvomex application
            string tempDir = System.IO.Path.GetTempPath() + "Corvanta";
            // GetTempPath already ends with a separator, so plain concatenation places this folder
            // directly inside the temp directory.
            if (!System.IO.Directory.Exists(tempDir))
                System.IO.Directory.CreateDirectory(tempDir);

            if (!System.IO.Directory.Exists(tempDir))
                throw new System.Exception("Failed to create " + tempDir);


            // Overwrites dataDir, so from here on dataDir, and logDir below, point into the temp
            // folder.
            dataDir = Path.Combine(tempDir, APPLICATION_NAME);
            if (!System.IO.Directory.Exists(dataDir))
                System.IO.Directory.CreateDirectory(dataDir);

            if (!System.IO.Directory.Exists(dataDir))
                throw new System.Exception("Failed to create " + dataDir);

            // The log folder is the deepest one; any step above that fails throws before this
            // point.
            logDir = Path.Combine(dataDir, "log");
            if (!System.IO.Directory.Exists(logDir))
                System.IO.Directory.CreateDirectory(logDir);
            
            if (!System.IO.Directory.Exists(logDir))
                throw new System.Exception("Failed to create " + logDir);  
        }

        /// <summary>
        /// Function that wraps all installation functions
        /// </summary>
        private static void Install()
        {
            InstallDirectories();
        }

        /// <summary>
        /// Helper to get the productinformational file version
        /// </summary>
        static public string ProductInformationalVersion
        {
            get
            {
                // get product's version field installed in the system
                Assembly thisAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                // Despite the property name, the value is read from the
                // AssemblyFileVersionAttribute of the assembly holding this code.
                AssemblyFileVersionAttribute myFileVersion = (AssemblyFileVersionAttribute)
                    Attribute.GetCustomAttribute(thisAssembly, typeof(AssemblyFileVersionAttribute));
                return myFileVersion.Version;
            }
        }

        /// <summary>
        /// Static read-only views of the flags set by GetAuthenticationInfo; they reflect all
        /// earlier calls in this process, not only the latest one.
        /// </summary>
        static public Boolean Olk2010Version
        {
            get
            {
                return olk2010;
            }
        }
        static public Boolean Olk2013Version
        {
            get
            {
                return olk2013;
            }
        }
        static public Boolean Olk2016Version
        {
            get
            {
                return olk2016;
            }
        }

        /// <summary>
        /// Not supported
        /// </summary>
        /// <param name="ppEnum"></param>
        public void EnumConnectionPoints(out System.Runtime.InteropServices.ComTypes.IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Returns this object as the connection point
        /// </summary>
        /// <param name="riid"></param>
        /// <param name="ppCP"></param>
        public void FindConnectionPoint(ref Guid riid, out System.Runtime.InteropServices.ComTypes.IConnectionPoint ppCP)
        {
            // log the requested riid next to the GUID of the contact events interface

            GuidAttribute attribute = (GuidAttribute)Attribute.GetCustomAttribute(typeof(_IContactEvents), typeof(GuidAttribute));

            // riid is only compared, in the log, with the GUID of _IContactEvents read from its
            // GuidAttribute; this object is returned for any requested interface.
            string OInteractionGUID = riid.ToString();
            string LibGUID = attribute.Value.ToString();

            log.Debug("FindConnectionPoint of the lib: " + OInteractionGUID + " my lib: " + LibGUID);

            ppCP = this;
        }

        /// <summary>
        /// Advise - hands out a new cookie for the sink
        /// </summary>
        /// <param name="pUnkSink"></param>
        /// <param name="pdwCookie"></param>
        public void Advise(object pUnkSink, out int pdwCookie)
        {
            // The sink in pUnkSink is not stored; Advise only hands out the next cookie from the
            // shared counter.
            pdwCookie = myCookie;

            myCookie++;
        }

        /// <summary>
        /// Not supported
        /// </summary>
        /// <param name="ppEnum"></param>
        public void EnumConnections(out System.Runtime.InteropServices.ComTypes.IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Not supported
        /// </summary>
        /// <param name="pIID"></param>
        public void GetConnectionInterface(out Guid pIID)
        {
            log.Debug("GetConnectionInterface");
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not supported
        /// </summary>
        /// <param name="ppCPC"></param>
        public void GetConnectionPointContainer(out System.Runtime.InteropServices.ComTypes.IConnectionPointContainer ppCPC)
        {
            log.Debug("GetConnectionPointContainer");
            throw new NotImplementedException();
        }
        /// <summary>
        /// Ignored
        /// </summary>
        /// <param name="dwCookie"></param>
        public void Unadvise(int dwCookie)
        {
            // Only logs: the cookie is not checked and the counter is not rewound, so cookies are
            // never reused.
            log.Debug("Unadvise");
        }

        /// <summary>
        /// Explicit IUCOfficeIntegration member that forwards to the public GetInterface, so calls
        /// through the interface and direct managed calls share the same lazy filling and switch.
        /// </summary>
        object IUCOfficeIntegration.GetInterface(string _version, OIInterface _interface)
    => this.GetInterface(_version, _interface);
        
        }
}
