using System;

namespace Siemens.OptiClient.Plugins
{
	/// <summary>
	/// Helper method to write debug information
	/// </summary>
	internal sealed class Trace
	{
		/// <summary>
		/// Helper method to write debug information
		/// </summary>
		/// <param name="message">message</param>
		/// <param name="args">args</param>
		private static void WriteLine(string message, params object[] args)
		{
			// The message is a composite format string, so literal braces in it must be doubled or
			// String.Format throws a FormatException.
			Siemens.Diagnostics.Trace.WriteLine(String.Format(message, args), "PLGIN");
		}
		/// <summary>
		/// Helper method to write debug information
		/// </summary>
		/// <param name="sMessage">The message</param>
		public static void WriteLine(string sMessage)
		{
			// Unlike the formatting overloads, the text is passed through unchanged, so braces
			// need no escaping.
			Siemens.Diagnostics.Trace.WriteLine(sMessage, "PLGIN");
		}
		/// <summary>
		/// Helper method to write debug information
		/// </summary>
		/// <param name="message">message</param>
		/// <param name="args">args</param>
		private static void Write(string message, params object[] args)
		{
			Siemens.Diagnostics.Trace.WriteLine(String.Format(message, args), "PLGIN");
		}
	}
}
