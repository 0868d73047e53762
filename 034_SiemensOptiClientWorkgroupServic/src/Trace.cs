/*
 * Builds a trace line as "[className] " followed by every argument appended in order with no
 * separator, then passes it to the diagnostics trace tagged with the category's name.
 */
using System.Linq;
using System.Text;

using DiagnosisTrace = Siemens.Diagnostics.Trace;

namespace Siemens.OptiClient.WorkgroupService
{
    internal class Trace
    {
        public static void WriteLine(TraceCategory category, string className, params object[] args)
        {
            // When tracing is inactive nothing is formatted, so callers pay almost nothing for
            // their calls.
            if (DiagnosisTrace.Active == true)
            {
                StringBuilder sbText = new StringBuilder();

                sbText.Append("[");
                sbText.Append(className);
                sbText.Append("] ");

                // A null args array yields only the bracketed prefix.
                if (args != null)
                {
                    foreach (object arg in args)
                    {
                        sbText.Append(arg);
                    }
                }

                DiagnosisTrace.WriteLine(sbText.ToString(), category.ToString());
            }
        }
    }
}
