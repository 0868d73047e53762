/*
 * Writes trace messages through Siemens.Diagnostics.Trace, defaulting the category to "MAINB" when
 * none is given.
 */
using Siemens.Diagnostics;
namespace Siemens.OptiClient
{
    class T
    {
        /// <summary>
        /// Private, so the class is used only through its static methods.
        /// </summary>
        private T()
        {
        }
        public static void W(string sMsg)
        {
            W(sMsg, "MAINB");
        }
        public static void W(string sMsg, string sCat)
        {
            Siemens.Diagnostics.Trace.WriteLine(sMsg, sCat);
        }
    }
}
