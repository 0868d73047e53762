/*
 * Static wrapper over Siemens.Diagnostics.Trace exposing its Active flag and two ways to write.
 * One forwards text and category as they are; the other prefixes "[className] ", appends each
 * argument with no separator, and uses the category's ToString as the category name.
 */
namespace Siemens.OptiClient.WorkgroupUtils
{
    using System.Text;
    using Siemens.Diagnostics;

    public class Trace
    {
        /// <summary>
        /// True while the diagnostic trace is on.
        /// </summary>
        public static bool Active
        {
            get { return Siemens.Diagnostics.Trace.Active; }
        }

        /// <summary>
        /// Writes the text under the given category, as Siemens.Diagnostics.Trace does.
        /// </summary>
        public static void WriteLine(string sText, string sCategory)
        {
            Siemens.Diagnostics.Trace.WriteLine(sText, sCategory);
        }

        /// <summary>
        /// Example: (category, "Foo", "x=", 5) writes "[Foo] x=5".
        /// </summary>
        public static void WriteLine(TraceCategory category, string className, params object[] args)
        {
            // Checking Active first avoids building the string when tracing is off.
            if (Siemens.Diagnostics.Trace.Active)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("[");
                sb.Append(className);
                sb.Append("] ");

                // A null args array just writes the prefix.
                if (args != null)
                {
                    foreach (object o in args)
                    {
                        sb.Append(o);
                    }
                }

                Siemens.Diagnostics.Trace.WriteLine(sb.ToString(), category.ToString());
            }
        }
    }
}
