/*
 * Holds the connected-state flags for caller id and call duration, serialized at application
 * level.
 */
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.Stimulus.Param
{
	public class Connected
	{
		#region Construction
		public Connected()
		{
			// nothing to do
		}
		#endregion
		#region Properties
		[Serialize(StorageRelevancy.Application)]
		public bool Duration
		{
			get {
				return m_bDuration;
			}
			set {
				m_bDuration = value;
			}
		}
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
		/// <summary>
		/// Both flags default to true, so both are checked on a fresh option page.
		/// </summary>
		private bool m_bId				= true;
		private bool m_bDuration	= true;
		#endregion
	}
}
