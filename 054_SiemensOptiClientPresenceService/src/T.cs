/*
 * Helper that cannot be instantiated; its W method writes trace messages under category "PRSSV".
 */
using Siemens.Diagnostics;

namespace Siemens.OptiClient.PresenceService
{
	internal class T
	{
		private T()
		{
		}

    public static void W( string sMsg )
    {
      	Trace.WriteLine( sMsg, "PRSSV" );
    }
  }
}
