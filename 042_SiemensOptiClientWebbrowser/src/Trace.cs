/*
 * Writes a message under the WEBBS trace category, and does nothing while global tracing is
 * inactive.
 */
namespace Siemens.OptiClient.Webbrowser
{
    internal sealed class Trace
    {
        private Trace()
        {
        }

        public static void WriteLine(string sMsg)
        {
            if (Siemens.Diagnostics.Trace.Active)
            {
                Siemens.Diagnostics.Trace.WriteLine(sMsg, "WEBBS");
            }
        }
    }
}
