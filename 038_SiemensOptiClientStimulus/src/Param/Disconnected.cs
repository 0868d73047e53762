/*
 * Empty settings group for the idle state; it holds no values.
 */
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.Stimulus.Param
{
	public class Disconnected
	{
		#region Construction
		public Disconnected()
		{
			// nothing to do
		}
		#endregion
	}
}
