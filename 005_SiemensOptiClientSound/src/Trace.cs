/*
 * Sends the sound plugin's trace text to the framework trace under the category "SOUND". In this
 * namespace, an unqualified Trace refers to this class.
 */
using Siemens.Diagnostics;
using System;

namespace Siemens.OptiClient.Sound
{
    class  Trace
    {
        public static void WriteLine(string message)
        {
            Siemens.Diagnostics.Trace.WriteLine(message, "SOUND");
        }

        public static void WriteLine(string message, params Object[] args)
        {
            // string.Format throws when message has placeholders that args cannot fill.
            string s = string.Format(message, args);

            Siemens.Diagnostics.Trace.WriteLine(s, "SOUND");
        }

        public static void Write(string message)
        {
            Siemens.Diagnostics.Trace.WriteLine(message, "SOUND");
        }
    }
}
