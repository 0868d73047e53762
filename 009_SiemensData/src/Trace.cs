using System.Reflection;
using System.Diagnostics;

namespace Siemens.Data
{
	/// <summary>
	/// Provides static methods/properties to trace debug messages and report errors.
	/// </summary>
	/// <remarks>
	/// This class provides the following services for its clients.
	/// <list type="bullet">
	/// <item><description>Writing debug messages to a listener (report)</description></item>
	/// <item><description>Detecting and localizing external errors (errors the assembly has no control about)</description></item>
	/// <item><description>Launching appropriated failures in case of internal failures</description></item>
	/// </list>
	/// As a prerequisite for writing debug messages trace output needs to be switched on.
	/// Since a client program - in general - is not known to this class it activates trace
	/// output automatically if the class detects no calling executable. In that case all
	/// writes to trace are redirected to <see cref="System.Diagnostics.Trace"/>.
	/// </remarks>
	/// <example>
	/// NOTE:	This class can only be used if the assembly has been built with the trace output switched on!<br></br>
	///			The simplest way to switch on debug mode is to set the compiler option define symbol to <b>DEBUG</b>.
	/// <code>
	/// using Siemens.Data;
	/// 
	/// public void Work()
	/// {
	///		Trace.WriteLine("Some records were not read from data base, OLE call reported: " + sMoreInfo);
	///	}
	/// </code>
	/// </example>
	internal sealed class Trace
	{
		/// <summary>
		/// Writes a message to listeners associated with a process.
		/// </summary>
		/// <param name="message">Message</param>
		public static void WriteLine(string message)
		{
			// Without an entry assembly, output goes to the standard framework trace under no
			// category.
			if(Assembly.GetEntryAssembly() == null)
			{
				System.Diagnostics.Trace.WriteLine(message);
				return;
			}

			// Otherwise it goes to the diagnostics trace with the "DATA_" category.
			Diagnostics.Trace.WriteLine(
				message
				,"DATA_"
				);
		}

		/// <summary>
		/// Gets a value indicating wether trace messages will be written.
		/// </summary>
		public static bool IsActive
		{
			[System.Diagnostics.DebuggerStepThrough] get
			{
				// Without an entry assembly tracing is treated as always on; otherwise it follows
				// the diagnostics switch.
				if(Assembly.GetEntryAssembly() == null)
				{
					return true;
				}

				return Diagnostics.Trace.Active;
			}
		}
	}
}
