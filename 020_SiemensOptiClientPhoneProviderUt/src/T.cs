/*
 * Forwards each message to Siemens.Diagnostics.Trace.WriteLine, tagged "PHPUT".
 */
namespace Siemens.OptiClient.PhoneProviderUtils
{
    internal class T
    {
        public static void W(string sMsg)
        {
            Siemens.Diagnostics.Trace.WriteLine(sMsg, "PHPUT");
        }
    }
}
