/*
 * Finds where trace files live. The ODC, MSI, EvroVik and Sci trace folders are read from the
 * registry, CurrentUser before LocalMachine, and %TEMP%\Elmerio is used when a read fails. Both
 * constructors end in setFilePaths, which builds one trace folder per application from the default
 * root. getTracePath and its shorthands return those folders. setCurrentTraceRoot moves the roots
 * and rebuilds every folder, so the getters always reflect the last root set.
 */
using System;
using System.IO;
using OCDIAG.Data;
using static OCDIAG.Data.Defaults;


namespace OCDIAG.Utils
{
	class SetFilePaths
	{
	    /// <summary>
	    /// Each handler holds the hive, CurrentUser or LocalMachine, that had the value for its
	    /// read method. It stays null when neither hive reports the value.
	    /// </summary>
	    private RegistryUtils registryHandlerODC = null;
        private RegistryUtils registryHandlerMSI = null;
        private RegistryUtils registryHandlerEvroVik = null;
        private RegistryUtils registryHandlerSci = null;

		/// <summary>
		/// Per-application trace folders. setFilePaths rebuilds them from defaultTrcRoot, and each
		/// ends with a directory separator.
		/// </summary>
		private string defaultOlkTrcPath = null;
        private string defaultOlkJTrcPath = null;
		private string defaultOdcTrcPath = null;
		private string defaultNotesTrcPath = null;
        private string defaultExecutorTrcPath = null;
        private string defaultMocTrcPath = null;
        private string defaultLyncTrcPath = null;
        private string defaultProxyTrcPath = null;
        private string notesConfigPath = null;
        private string defaultExtensionsTrcPath = null;

		/// <summary>
		/// trcRoot is the current root returned by getCurrentTraceRoot. defaultTrcRoot is the base
		/// for the per-application folders. Both start from the ODC registry value.
		/// </summary>
		private string trcRoot = null;
		private string trcMSI = null;
		private string trcEvroVik = null;
		private string trcSci = null;
		private string defaultTrcRoot = null;

        /// <summary>
        /// Returns the ODC trace root from the PathFile value, looking in CurrentUser before
        /// LocalMachine. When neither hive has the value, the handler is still null, so the read
        /// throws and the catch returns %TEMP%\Elmerio. An empty value gets the same fallback.
        /// </summary>
        private string readODCFolder()
        {
            string odcTrcRoot;

            try
            {
                RegistryUtils rh1 = new RegistryUtils("CurrentUser");
                RegistryUtils rh2 = new RegistryUtils("LocalMachine");
                // In VDI mode the Softphone key is read instead of the OpenScape key.
                string subKey = @"SOFTWARE\Siemens\OpenScape\Trace";
                //VDI expection
                if (OCDIAG.Forms.MainForm.TypeVDI)
                    subKey = @"SOFTWARE\Siemens\Softphone\Trace";

                // CU Read
                if (rh1.checkIfSubKeyExist(subKey, "PathFile"))
                    registryHandlerODC = rh1;
                // LM Read
                else if (rh2.checkIfSubKeyExist( subKey, "PathFile"))
                    registryHandlerODC = rh2;

                // odc trace path
                odcTrcRoot = registryHandlerODC.Read(subKey, "PathFile");

                // correct the path
                if (odcTrcRoot.EndsWith("odc" + Path.DirectorySeparatorChar))
                {
                    // A trailing odc folder is cut so the result is the parent root, e.g. C:\Trace\odc\
                    // becomes C:\Trace\. A value that is only odc\ (position 0) is kept unchanged.
                    int position = 0;
                    position = odcTrcRoot.LastIndexOf("odc" + Path.DirectorySeparatorChar);
                    if (position != 0)
                    {
                        odcTrcRoot = odcTrcRoot.Substring(0, position);
                    }
                }

                if (odcTrcRoot == null || odcTrcRoot == "")
                    odcTrcRoot = Path.Combine(Environment.ExpandEnvironmentVariables("%TEMP%"), "Elmerio");

            }

            catch
            {
                odcTrcRoot = Path.Combine(Environment.ExpandEnvironmentVariables("%TEMP%"), "Elmerio");
            }

            return odcTrcRoot;
        }

        /// <summary>
        /// Reads the MSITraceFile value with the same hive order, VDI key switch, odc trimming and
        /// %TEMP%\Elmerio fallback as readODCFolder.
        /// </summary>
        private string readMSIFolder()
        {
            string msiFolder;
            
            try
            {
                // Read MSITrace
                string msiSubKey = @"SOFTWARE\Siemens\OpenScape\Trace";
                //VDI exception
                if (OCDIAG.Forms.MainForm.TypeVDI)
                    msiSubKey = @"SOFTWARE\Siemens\Softphone\Trace";
                RegistryUtils rh1 = new RegistryUtils("CurrentUser");
                RegistryUtils rh2 = new RegistryUtils("LocalMachine");

                // CU Read
                if (rh1.checkIfSubKeyExist(msiSubKey, "MSITraceFile"))
                    registryHandlerMSI = rh1;
                // LM Read
                else if (rh2.checkIfSubKeyExist(msiSubKey, "MSITraceFile"))
                    registryHandlerMSI = rh2;

                // msi trace path
                msiFolder = registryHandlerMSI.Read(msiSubKey, "MSITraceFile");

                // correct the path
                if (msiFolder.EndsWith("odc" + Path.DirectorySeparatorChar))
                {
                    int position = 0;
                    position = msiFolder.LastIndexOf("odc" + Path.DirectorySeparatorChar);
                    if (position != 0)
                    {
                        msiFolder = msiFolder.Substring(0, position);
                    }
                }

                if (msiFolder == null || msiFolder == "")
                    msiFolder = Path.Combine(Environment.ExpandEnvironmentVariables("%TEMP%"), "Elmerio");

            }

            catch
            {
                msiFolder = Path.Combine(Environment.ExpandEnvironmentVariables("%TEMP%"), "Elmerio");
            }

            return msiFolder;
        }

        /// <summary>
        /// Reads PathFile under the EvroVik Trace key, CurrentUser first. Unlike the ODC and MSI
        /// reads, VDI mode does not change the key.
        /// </summary>
        private string readEvroVikFolder()
        {
            string evroVikFolder;
            
            try
            {
                // Read EvroVik trace
                string evrovikSubKey = @"SOFTWARE\Siemens\EvroVik\Trace";
                RegistryUtils rh1 = new RegistryUtils("CurrentUser");
                RegistryUtils rh2 = new RegistryUtils("LocalMachine");

                // CU Read
                if (rh1.checkIfSubKeyExist(evrovikSubKey, "PathFile"))
                    registryHandlerEvroVik = rh1;
                // LM Read
                else if (rh2.checkIfSubKeyExist(evrovikSubKey, "PathFile"))
                    registryHandlerEvroVik = rh2;

                // evrovik trace path
                evroVikFolder = registryHandlerEvroVik.Read(evrovikSubKey, "PathFile");

                // correct the path
                if (evroVikFolder.EndsWith("odc" + Path.DirectorySeparatorChar))
                {
                    int position = 0;
                    position = evroVikFolder.LastIndexOf("odc" + Path.DirectorySeparatorChar);
                    if (position != 0)
                    {
                        evroVikFolder = evroVikFolder.Substring(0, position);
                    }
                }

                if (evroVikFolder == null || evroVikFolder == "")
                    evroVikFolder = Path.Combine(Environment.ExpandEnvironmentVariables("%TEMP%"), "Elmerio");

            }

            catch
            {
                evroVikFolder = Path.Combine(Environment.ExpandEnvironmentVariables("%TEMP%"), "Elmerio");
            }

            return evroVikFolder;
        }

        /// <summary>
        /// Reads the SciTrace value directly under the EvroVik key rather than its Trace subkey,
        /// with the same hive order and fallback as the other reads.
        /// </summary>
        private string readSciFolder()
        {
            string sciFolder;

            try
            {
                string sciSubKey = @"SOFTWARE\Siemens\EvroVik";
                RegistryUtils rh1 = new RegistryUtils("CurrentUser");
                RegistryUtils rh2 = new RegistryUtils("LocalMachine");

                // CU Read
                if (rh1.checkIfSubKeyExist(sciSubKey, "SciTrace"))
                    registryHandlerSci = rh1;
                // LM Read
                else if (rh2.checkIfSubKeyExist(sciSubKey, "SciTrace"))
                    registryHandlerSci = rh2;

                // sci trace path
                sciFolder = registryHandlerSci.Read(sciSubKey, "SciTrace");

                // correct the path
                if (sciFolder.EndsWith("odc" + Path.DirectorySeparatorChar))
                {
                    int position = 0;
                    position = sciFolder.LastIndexOf("odc" + Path.DirectorySeparatorChar);
                    if (position != 0)
                    {
                        sciFolder = sciFolder.Substring(0, position);
                    }
                }

                if (sciFolder == null || sciFolder == "")
                    sciFolder = Path.Combine(Environment.ExpandEnvironmentVariables("%TEMP%"), "Elmerio");

            }

            catch
            {
                sciFolder = Path.Combine(Environment.ExpandEnvironmentVariables("%TEMP%"), "Elmerio");
            }

            return sciFolder;
        }



        /**
          * constructor reading the trace folders from the registry
          */
        public SetFilePaths(ICommonConfig commonConfig)
        {
            // Each read also records in its handler field which hive supplied the value. The
            // readers handle their own failures, so this catch covers only exceptions that escape
            // them, and it sets all four roots to the temp fallback.
            try
            {
                // get trace folder from registry
                trcRoot = readODCFolder();
                trcMSI = readMSIFolder();
                trcEvroVik = readEvroVikFolder();
                trcSci = readSciFolder();
            }
            catch
            {
                trcRoot = trcMSI = trcEvroVik = trcSci = Path.Combine(Environment.ExpandEnvironmentVariables("%TEMP%"), "Elmerio");
            }

            // The default root starts as a copy of the ODC root, and setFilePaths then adds
            // trailing separators to both. Example: a PathFile of C:\Trace\odc\ is trimmed to
            // C:\Trace\, which gives an ODC path of C:\Trace\odc\ again.
            defaultTrcRoot = trcRoot;
            setFilePaths();
        }

        /// <summary>
        /// With configDefault true the registry is skipped and every root is %TEMP%\Elmerio.
        /// Otherwise the roots come from the registry as in the other constructor, with the Sci
        /// read done before the EvroVik read.
        /// </summary>
        public SetFilePaths(bool configDefault = false)
        {
            try
            {
                if(configDefault)
                    trcRoot = trcMSI = trcSci = trcEvroVik = Path.Combine(Environment.ExpandEnvironmentVariables("%TEMP%"), "Elmerio");
                else
                {
                    // get trace folder from registry
                    trcRoot = readODCFolder();
                    trcMSI = readMSIFolder();
                    trcSci = readSciFolder();
                    trcEvroVik = readEvroVikFolder();

                    // A null ODC root resets all four roots to the temp fallback.
                    if (trcRoot == null)
                    {
                        trcRoot = trcMSI = trcSci = trcEvroVik=Path.Combine(Environment.ExpandEnvironmentVariables("%TEMP%"), "Elmerio");
                    }

                }
            }
            catch
            {
                trcRoot = trcMSI = trcSci = trcEvroVik = Path.Combine(Environment.ExpandEnvironmentVariables("%TEMP%"), "Elmerio");
            }

            defaultTrcRoot = trcRoot;
            setFilePaths();
        }

        /// <summary>
        /// A trailing separator is added first so subfolder names can be appended directly. For
        /// example, C:\Trace becomes C:\Trace\, and the ODC path becomes C:\Trace\odc\.
        /// </summary>
        private void setFilePaths()
        {


			// trc orders
			if (!defaultTrcRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				defaultTrcRoot += Path.DirectorySeparatorChar;
			}

			// Folder names are appended to defaultTrcRoot, not trcRoot. Both hold the same value
			// after construction and after setCurrentTraceRoot.
			defaultOlkTrcPath = defaultTrcRoot + "outlook.fusion" + Path.DirectorySeparatorChar;
            defaultOlkJTrcPath = defaultTrcRoot + "fusionPlugin" + Path.DirectorySeparatorChar;
			defaultOdcTrcPath = defaultTrcRoot + "odc" + Path.DirectorySeparatorChar;
			defaultNotesTrcPath = defaultTrcRoot + "notes" + Path.DirectorySeparatorChar;
            defaultExecutorTrcPath = defaultTrcRoot + "executor" + Path.DirectorySeparatorChar;
            defaultMocTrcPath = defaultTrcRoot + "moc" + Path.DirectorySeparatorChar;
            defaultProxyTrcPath = defaultTrcRoot + "proxy" + Path.DirectorySeparatorChar;
            defaultLyncTrcPath = defaultTrcRoot + "Lync" + Path.DirectorySeparatorChar;
            // The extensions folder depends on MainForm.isOldLogTypeOLKExtensions at the time of
            // each rebuild. For root C:\Trace\ it is C:\Trace\extensions\ when that returns true,
            // otherwise C:\Trace\outlook.calendar\.
            defaultExtensionsTrcPath = OCDIAG.Forms.MainForm.isOldLogTypeOLKExtensions() ? defaultTrcRoot + "extensions" + Path.DirectorySeparatorChar : defaultTrcRoot + "outlook.calendar" + Path.DirectorySeparatorChar;

			// other trace logs
			if (!trcRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				// trcRoot is a separate field, so it needs its own trailing separator. For
				// example, C:\Trace becomes C:\Trace\.
				trcRoot += Path.DirectorySeparatorChar;
			}
			// From here on, the MSI, Sci and EvroVik roots always equal trcRoot. Their separate
			// registry values do not survive construction.
			trcMSI = trcSci = trcEvroVik = trcRoot;


            // notes configuration
			notesConfigPath = @"C:\";
        }


        /// <summary>
        /// Returned with a trailing separator. LogCollector's save dialog falls back to this folder
        /// when its preferred directory does not exist.
        /// </summary>
        public string getCurrentTraceRoot()
        {
            return trcRoot;
        }


        /// <summary>
        /// Moves the current and default root together and rebuilds all per-part paths. A root
        /// without a trailing separator gets one. A null root throws at EndsWith.
        /// </summary>
        public void setCurrentTraceRoot(string root)
        {
            trcRoot = root;
            if (!trcRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				trcRoot += Path.DirectorySeparatorChar;
			}
            // The default root follows the new root, so getDefaultTraceRoot no longer returns the
            // registry value afterwards. setFilePaths also resets the notes configuration path to
            // C:\, which drops any value from setNotesConfigPath.
            trcMSI = trcSci = trcEvroVik = defaultTrcRoot = trcRoot;
            setFilePaths();
        }
	
		/// <summary>
		/// Equals the registry-derived root until setCurrentTraceRoot replaces it. It ends with a
		/// separator once construction finishes.
		/// </summary>
		public string getDefaultTraceRoot()
		{
			return defaultTrcRoot;
		}
        
        /// <summary>
        /// Starts as C:\ and is set back to C:\ each time setFilePaths rebuilds the paths.
        /// </summary>
        public string getNotesConfigPath()
        {
            return notesConfigPath;
        }


        /// <summary>
        /// Stores the path as given, with no separator handling. It lasts until the next
        /// setCurrentTraceRoot.
        /// </summary>
        public void setNotesConfigPath(string path)
        {
            notesConfigPath = path;
        }

		/**
 		  * return tracepath for specified application
 		  */
		public string getTracePath(Defaults.APLICATION app)
		{
            // Matched in order. Any application value not listed falls through to the default
            // root, which has a trailing separator.
            if (app.Equals(Defaults.APLICATION.ODC))
            {
                // Example: with root C:\Trace\ this returns C:\Trace\odc\.
                return defaultOdcTrcPath;
            }
            else if (app.Equals(Defaults.APLICATION.OLK))
            {
                return defaultOlkTrcPath;
            }
            else if (app.Equals(Defaults.APLICATION.OLKJ))
            {
                return defaultOlkJTrcPath;
            }
            else if (app.Equals(Defaults.APLICATION.NOTES))
            {
                return defaultNotesTrcPath;
            }
            else if (app.Equals(Defaults.APLICATION.EXECUTOR))
            {
                return defaultExecutorTrcPath;
            }
            else if (app.Equals(Defaults.APLICATION.MOC))
            {
                return defaultMocTrcPath;
            }
            else if (app.Equals(Defaults.APLICATION.PROXY))
            {
                return defaultProxyTrcPath;
            }
            else if (app.Equals(Defaults.APLICATION.LYNC))
            {
                return defaultLyncTrcPath;
            }
            else if (app.Equals(Defaults.APLICATION.EXTENSIONS))
            {
                return defaultExtensionsTrcPath;
            }

            return defaultTrcRoot;
		}

        /// <summary>
        /// These shorthands pass a fixed application value to getTracePath, so their results also
        /// change with the root.
        /// </summary>
        public string getODCTracePath()
        {
            return getTracePath(Defaults.APLICATION.ODC);
        }

        public string getExecutorTracePath()
        {
            return getTracePath(Defaults.APLICATION.EXECUTOR);
        }

		public string getOLKTracePath()
        {
            return getTracePath(Defaults.APLICATION.OLK);
        }

		public string getNotesTracePath()
        {
            return getTracePath(Defaults.APLICATION.NOTES);
        }
    }
}
