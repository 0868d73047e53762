/*
 * Writes trace messages under one fixed category, and only while tracing is active.
 */
namespace Siemens.OptiClient.NotesDirectory
{
	sealed class T
	{
		private T() 
		{}

		internal static void W( string sMsg )
		{
			if( Siemens.Diagnostics.Trace.Active )
				Siemens.Diagnostics.Trace.WriteLine( sMsg, "cyND#" );
		}
	}
}
