/*
 * Sends component-info trace output to Siemens.Diagnostics.Trace under the category "CINFO" and
 * reports whether that trace is active.
 */
using System.Diagnostics;

namespace Siemens.OptiClient.Common.ComponentInfo
{
	/// <summary>
	/// Erweiterte Systemverwaltrace Klasse
	/// </summary>
	internal sealed class Trace
	{
		public static void WriteLine(string sMessage)
		{
			Siemens.Diagnostics.Trace.WriteLine(sMessage, "CINFO");
		}
		
		public static bool IsActive
		{
			get
			{
				return Siemens.Diagnostics.Trace.Active;
			}
		}
	}
}
