/*
 * Forwards every message to Siemens.Diagnostics.Trace with the fixed tag "SERIA".
 */
namespace Siemens.Windows.Serialization
{
	internal class Trace
	{
		public static void WriteLine( string sMsg )
		{
			Siemens.Diagnostics.Trace.WriteLine( sMsg, "SERIA" );
		}
	}
}
