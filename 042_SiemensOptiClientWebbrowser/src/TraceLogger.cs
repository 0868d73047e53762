/*
 * Same behaviour as Trace.WriteLine: writes under the WEBBS category only while tracing is active.
 */
namespace Siemens.OptiClient.Webbrowser
{
    internal sealed class TraceLogger
    {
        private TraceLogger()
        {
        }

        public static void Write(string sMsg)
        {
            if (Siemens.Diagnostics.Trace.Active)
            {
                Siemens.Diagnostics.Trace.WriteLine(sMsg, "WEBBS");
            }
        }
    }
}
