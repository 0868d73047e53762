/*
 * Holds the ringing-state caller-id flag, serialized at application level and true until changed.
 */
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.Stimulus.Param
{
	public class Ringing
	{
		#region Construction
		public Ringing()
		{
			// nothing to do
		}
		#endregion
		#region Properties
		[Serialize(StorageRelevancy.Application)]
		public bool Id
		{
			get {
				return m_bId;
			}
			set {
				m_bId = value;
			}
		}
		#endregion
		#region Member Variables
		private bool m_bId					= true;
		#endregion
	}
}
