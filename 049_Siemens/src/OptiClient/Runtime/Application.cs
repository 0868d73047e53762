using System;
using System.Linq;
using System.Threading;

namespace Siemens.OptiClient.Runtime
{
    /// <summary>
    /// Application contains all global constants of the OptiClient, which are needed
    /// in different sub packages.
    /// </summary>
    public class Application
    {
        /// <summary>
        /// Sends the message text to the debugger for display.
        /// </summary>
        /// <param name="sMessage">The message to be displayed</param>
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern void OutputDebugString(string sMessage);

        /// <summary>
        /// Gets the product id of the product.
        /// </summary>
        /// <returns>The product id, e.g. CY1 for cyPHONE or H1F for HiPath 1120.</returns>
        public static string GetOptiClientProductId()
        {
            // The product id is cached after the first non-empty result. An empty result is not
            // cached, so the registry and the executable name are checked again on every call
            // until one of them gives an id.
            if (m_sProductId == null || m_sProductId == "")
            {
                // read sProductId from registry
                string sProductId = "";
                try
                {
                    // Registry.Read goes through Path.RegistryPath, so the static constructor of
                    // Path runs here first. That resolves and checks all folders before the id is
                    // known.
                    sProductId = Registry.Read("ProductId", "");
                }
                catch
                {
                    System.Diagnostics.Trace.WriteLine("Failure to read the key sProductId from registry.", "SCRPVW");
                    // Ignore errors
                }
                // The executable name is only a fallback for when the registry has no ProductId
                // entry or the read failed.
                if (sProductId == null || sProductId == "")
                {
                    // determine sProductId from exe name
                    String[] asSubStringList = System.Windows.Forms.Application.ExecutablePath.Split('\\');
                    // Only the file name is compared, lower-cased, by prefix. For example "FT
                    // Softphone 8130.exe" gives "FT1". A name that matches no prefix leaves the id
                    // empty.
                    string sExeName = asSubStringList[asSubStringList.Length - 1];
                    if (sExeName.ToLower().StartsWith("ft softphone"))
                    {
                        sProductId = "FT1";
                    }
                    else if (sExeName.ToLower().StartsWith("selrolia octoclient"))
                    {
                        sProductId = "DT1";
                    }
                    else if (sExeName.ToLower().StartsWith("comfort open"))
                    {
                        sProductId = "COH";
                    }
                }
                // m_sProductId never ends up null, so the switch statements in the name getters
                // can rely on a string.
                m_sProductId = sProductId == null ? "" : sProductId;
            }
            // This runs on every call, including cached ones, so each name lookup also writes a
            // debugger message.
            OutputDebugString("GetOptiClientProductId: " + m_sProductId + "\n");
            return m_sProductId;
        }

        /// <summary>
        /// Returns the full name of the application for use in messages and 
        /// dialog boxes.
        /// </summary>
        /// <returns>Full name of the application.</returns>
        public static string GetApplicationName()
        {
            // Ids ending in "C" share names with their "1" or "H" counterparts. Any unknown or
            // empty id falls to the default name.
            switch (GetOptiClientProductId())
            {
                case "CY1":
                    return "cyPHONE";
                case "DT1":
                case "DTC":
                    return "OctoClient 130";
                case "FT1":
                case "FTC":
                    return "BeltaTix Softphone 8130";
                case "COC":
                case "COH":
                    return "Comfort Open P 300 PC";
                default:
                    return "OpenScape Desktop Client";
            }
        }

        /// <summary>
        /// Returns the short name of the application for use in messages, title bars
        /// and dilaog boxes.
        /// </summary>
        /// <returns>Short name of the application.</returns>
        public static string GetApplicationShortName()
        {
            // This is the same mapping as GetApplicationName except for FT1/FTC, where the short
            // name drops the leading word. Keep the two switches in step when adding an id.
            switch (GetOptiClientProductId())
            {
                case "CY1":
                    return "cyPHONE";
                case "DT1":
                case "DTC":
                    return "OctoClient 130";
                case "FT1":
                case "FTC":
                    return "Softphone 8130";
                case "COC":
                case "COH":
                    return "Comfort Open P 300 PC";
                default:
                    return "OpenScape Desktop Client";
            }
        }

        /// <summary>
        /// The product id, see GetOptiClientProductId.
        /// </summary>
        public static string ProductID
        {
            get { return GetOptiClientProductId(); }
        }

        /// <summary>
        /// The edition the client runs as; set by the client at start.
        /// </summary>
        public static EditionType CurrentEdition { get; set; }

        /// <summary>
        /// The name of the edition, as in messages and the user agent.
        /// </summary>
        public static string CurrentEditionText
        {
            get { return GetApplicationName(); }
        }

        /// <summary>
        /// The version of the client program.
        /// </summary>
        public static Version AddInsProductVersion
        {
            get
            {
                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetEntryAssembly();
                return assembly == null ? null : assembly.GetName().Version;
            }
        }

        /// <summary>
        /// Whether the client runs in a virtual desktop (VDI); set by the client at start.
        /// </summary>
        public static bool IsVDISupported { get; set; }

        /// <summary>
        /// Whether the client runs as the personal edition; set by the client at start.
        /// </summary>
        public static bool IsPE { get; set; }

        /// <summary>
        /// How the client is installed: with the Outlook integration unless it is the Lotus Notes
        /// feature pack.
        /// </summary>
        public static TypeOfInstallation InstallationType { get; set; }

        public enum TypeOfInstallation
        {
            STANDARD,
            LOTUS_NOTES_FEATURE_PACK
        }

        /// <summary>
        /// How far the client has loaded its server data; set by the client.
        /// </summary>
        public static OpenScapeLoadedStates OpenScapeLoadedState { get; set; }

        public enum OpenScapeLoadedStates
        {
            NotLoaded,
            Loaded
        }

        /// <summary>
        /// Raised when ShutingDown changes.
        /// </summary>
        public static event EventHandler ShutingDownStateChanged;

        /// <summary>
        /// True while the client shuts down; set by the client when it begins to close.
        /// </summary>
        public static bool ShutingDown
        {
            get { return m_bShutingDown; }
            set
            {
                if (m_bShutingDown == value)
                    return;
                m_bShutingDown = value;
                if (ShutingDownStateChanged != null)
                    ShutingDownStateChanged(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The context of the user interface thread, through which other threads post to it. The
        /// client sets it on that thread at start; until then the first caller's context is taken.
        /// </summary>
        public static SynchronizationContext SyncContext
        {
            get
            {
                if (m_syncContext == null)
                    m_syncContext = SynchronizationContext.Current ?? new System.Windows.Forms.WindowsFormsSynchronizationContext();
                return m_syncContext;
            }
            set { m_syncContext = value; }
        }

        #region Attributes

        /// <summary>
        /// The product id.
        /// </summary>
        private static string m_sProductId = "";

        private static bool m_bShutingDown;

        private static SynchronizationContext m_syncContext;
        #endregion
    }

    /// <summary>
    /// The editions of the client.
    /// </summary>
    public enum EditionType
    {
        Standard,
        Voicemail
    }
}
