using System;
using Siemens.Diagnostics;

namespace Siemens.OptiClient.DeviceService
{
    /// <summary>Shorthandversion of the Trace-Class, intended to only use for fast developing/debugging purposes</summary>
    internal sealed class T
    {
        /// <summary>Writes a standardized line of the Specific Message</summary>
        /// <param name="sMsg">Text of the Message to trace</param>
        public static void W(String sMsg)
        {
            // This writes under the same category as Trace.WriteLine, but repeats the literal
            // instead of sharing the constant.
            global::Siemens.Diagnostics.Trace.WriteLine(sMsg, "PPSVC");
        }

        /// <summary>Private Constructor, block any instancing</summary>
        private T() { }
    }
}
