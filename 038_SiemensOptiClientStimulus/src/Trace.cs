using Siemens.Diagnostics;

namespace Siemens.OptiClient.Stimulus
{
	internal sealed class Trace
	{
		private Trace()
		{
			// nothing to do
		}
		/// <summary>
		/// Schreibt eine Debugmeldung für den StimulusProvider
		/// </summary>
		/// <param name="message">zugehörige Debugmeldung</param>
		public static void WriteLine(string message)
		{
			// Every message is written with the category "STPRV" so provider output can be
			// filtered.
			Siemens.Diagnostics.Trace.WriteLine(message, "STPRV");
		}

		public static bool IsActive
		{
			get
			{
				// Callers check this before formatting messages to avoid building strings while
				// tracing is off.
				return Siemens.Diagnostics.Trace.Active;
			}
		}

	}
}
