/*
 * Two static-only helpers, Trace.WriteLine and T.W, both forward a message to the diagnostics
 * Trace.WriteLine tagged "DEVIC". Their private constructors prevent instances.
 */
namespace Siemens.OptiClient.Device {
    using Siemens.OptiClient.Common.Commands;
    using Siemens.OptiClient.Forms;
    using Siemens.Runtime;
    using System.Diagnostics;

    internal sealed class Trace {
        private Trace() {
        }
        public static void WriteLine(string message) {
            Siemens.Diagnostics.Trace.WriteLine(message, "DEVIC");
        }
    }

    internal sealed class T {
        private T() {
        }
        public static void W(string message) {
            Siemens.Diagnostics.Trace.WriteLine(message, "DEVIC");
        }
    }
}
