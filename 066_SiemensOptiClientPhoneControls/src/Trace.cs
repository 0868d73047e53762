using System;
using System.Text;

namespace Siemens.OptiClient.PhoneControls
{
    /// <summary>Provides basic Trace-Capabilitites</summary>
    internal sealed class Trace
    {
        /// <summary>A main-category for the phone controls' trace entries</summary>
        private const String l_sTraceCategory = "PHCTL";

        /// <summary>Prints a text to the Trace lister.</summary>
        public static void WriteLine(String sMsg)
        {
            global::Siemens.Diagnostics.Trace.WriteLine(sMsg, Trace.l_sTraceCategory);
        }

        /// <summary>
        /// Prints the text followed by the values, separated by blanks, e.g. ("MakeTransfer",
        /// "Is a contact") gives "MakeTransfer Is a contact".
        /// </summary>
        public static void WriteLine(String sMsg, params object[] args)
        {
            if (!global::Siemens.Diagnostics.Trace.Active)
                return;
            StringBuilder sb = new StringBuilder(sMsg);
            foreach (object o in args)
            {
                sb.Append(' ');
                sb.Append(o);
            }
            global::Siemens.Diagnostics.Trace.WriteLine(sb.ToString(), Trace.l_sTraceCategory);
        }

        /// <summary>Private Constructor, block any instancing</summary>
        private Trace() { }
    }
}
