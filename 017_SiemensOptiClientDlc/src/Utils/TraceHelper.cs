using Siemens.OptiClient.Runtime;
using SR = Siemens.Runtime;

namespace Siemens.OptiClient.Dlc.Utils
{
    /// <summary>
    /// DLC trace settings, read once from the "Trace" key of the current user when the class is
    /// first used.
    /// </summary>
    internal static class TraceHelper
    {
        static TraceHelper()
        {
            m_bTraceVerbose = SR.Registry.Read(SR.Registry.RegistryRoots.CurrentUser, Registry.RegistryPath + @"\Trace", "DlcTraceVerbose", "0") == "1";
        }

        /// <summary>
        /// The value is true if the DLC writes verbose trace lines (registry value "DlcTraceVerbose" = "1").
        /// </summary>
        internal static bool TraceVerbose
        {
            get { return m_bTraceVerbose; }
        }

        private static bool m_bTraceVerbose = false;
    }
}
