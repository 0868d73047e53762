using System;

namespace Siemens.OptiClient.DeviceService
{
    /// <summary>Provides basic Trace-Capabilitites</summary>
    internal sealed class Trace
    {
        #region Construction
        /// <summary>A main-category for OptiClient-Trace-Entries</summary>
        private const String l_sTraceCategory = "PPSVC";
        #endregion Construction

        #region Public

        /// <summary>Prints a text to the Trace lister.</summary>
        /// <param name="sMsg">Specifies the string to output.</param>
        public static void WriteLine(String sMsg)
        {
            // Every entry from this library is filed under the single category kept in
            // l_sTraceCategory.
            global::Siemens.Diagnostics.Trace.WriteLine(sMsg, Trace.l_sTraceCategory);
        }

        /// <summary>Private Constructor, block any instancing</summary>
        private Trace() { }
        #endregion Public
    }
}
