/*
 * Holds the automatic dialing time as an application-level serialized setting.
 */
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.Stimulus.Param
{
	public class Common
	{
		#region Construction
		public Common()
		{
			// nothing to do
		}
		#endregion
		#region Properties
		[Serialize(StorageRelevancy.Application)]
		public int AutoDialingTime
		{
			get {
				return m_iAutoDialingTime;
			}
			set {
				// Negative values are dropped silently; the field keeps its last value, starting
				// at 6000.
				if (value >= 0)
				{
					m_iAutoDialingTime = value;
				}
			}
		}
		#endregion
		#region Member Variables
		private int m_iAutoDialingTime = 6000;
		#endregion
	}
}
