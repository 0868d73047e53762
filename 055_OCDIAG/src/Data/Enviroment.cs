/*
 * Holds two constant environment variable names that relate to VSTO alerts.
 */
namespace OCDIAG.Data
{
	public class Enviroment
	{
		
		public const string VSTO_SUPPRESSDISPLAYALERTS = "VSTO_SUPPRESSDISPLAYALERTS";
		public const string VSTO_LOGALERTS = "VSTO_LOGALERTS";
	
		public Enviroment()
		{
		}
	}
}
