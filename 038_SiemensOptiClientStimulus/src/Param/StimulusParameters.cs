/*
 * Root settings object of the stimulus plugin, holding the serialized Display and Common groups
 * and the name used to choose the device provider. CreateOptionControls binds one option page to
 * each group.
 */
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Forms;

namespace Siemens.OptiClient.Stimulus.Param
{
	/// <summary>
	/// Parameter für das Stimulus-Plugin
	/// </summary>
	public class StimulusParameters : Parameter
	{
		#region Construction
		public StimulusParameters()
		{
			// nothing to do
		}
		#endregion
		#region Properties
		/// <summary>
		/// Name des Providerplugins als Zielobjekt
		/// </summary>
		public string DeviceProviderName
		{
			get
			{
				return m_sDeviceProviderName;
			}
		}
		[Serialize(StorageRelevancy.Application)]
		public Display Display
		{
			get {
				return m_display;
			}
		}
		[Serialize(StorageRelevancy.Application)]
		public Common Common
		{
			get {
				return m_Common;
			}
		}
		#endregion
		#region Methods
		/// <summary>
		/// Both pages receive the live Common and Display instances, so applying a page changes
		/// these parameters directly.
		/// </summary>
		public override OptionControl[] CreateOptionControls()
		{
			OptionControl[] opts = new OptionControl[2];
			opts[0] = new CommonOptionControl(this.Common);
			opts[1] = new DisplayOptionControl(this.Display);
			return opts;
		}
		#endregion
		#region Member Variables
		/// <summary>
		/// DeviceProviderName has no setter and no Serialize attribute, so it keeps this empty
		/// string, which lets SearchProvider accept any qualifying provider.
		/// </summary>
		private string		m_sDeviceProviderName	= "";
		private Display			m_display					= new Display();
		private Common m_Common = new Common();
		#endregion
	}
}
