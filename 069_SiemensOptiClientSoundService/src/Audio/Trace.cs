/*
 * Sends audio trace messages to Siemens.Diagnostics.Trace under the "AUDIO" category. T.W simply
 * forwards to this namespace's Trace class.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using SysTrace = System.Diagnostics.Trace;

using Siemens.OptiClient.Common;

namespace Siemens.OptiClient.SoundService.Audio
{
	internal class T
	{
		public static void W(string message)
		{
			Siemens.Diagnostics.Trace.WriteLine(message, "AUDIO");
		}
		public static void W(string message, params object[] args)
		{
			// Trace here resolves to the class below, not System.Diagnostics.Trace, so args get
			// formatted.
			Trace.WriteLine(message, args);
		}
	}

	internal class Trace
	{
		public static bool Active
		{
			get { return Siemens.Diagnostics.Trace.Active; }
		}

		public static void WriteLine(string message)
		{
            Siemens.Diagnostics.Trace.WriteLine(message, "AUDIO");
		}

		public static void WriteLine(string message, params object[] args)
		{
			// String.Format throws FormatException when a placeholder has no matching arg.
			string s = String.Format(message, args);
            Siemens.Diagnostics.Trace.WriteLine(s, "AUDIO");
		}

		public static void Write(string message)
		{
            // Unlike the other methods, this goes to System.Diagnostics.Trace, with "AUDIO" as the
            // category.
            SysTrace.Write(message, "AUDIO");
		}
	}
}
