/*
 * Holds the forwards bar's button names as a list of strings. The list is returned by reference
 * and serialized as persistent.
 */
namespace Siemens.OptiClient.Device.Params
{
	using System.Collections.Generic;

	public class ForwardsBarcontrolParams
	{
		private System.Collections.Generic.List<string> m_listButtons = new System.Collections.Generic.List<string>();

		public ForwardsBarcontrolParams()
		{
		}

		[Siemens.OptiClient.Serialization.Serialize(Siemens.OptiClient.Serialization.StorageRelevancy.Persistent)]
		public System.Collections.Generic.List<string> Buttons
		{
			get {return m_listButtons;}
		}

	}
	
}
