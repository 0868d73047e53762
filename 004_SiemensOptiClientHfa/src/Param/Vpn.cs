namespace Siemens.OptiClient.Hfa.Param
{
	using Siemens.OptiClient.Serialization;

	/// <summary>Parameters for VPN.</summary>
	public class Vpn
    {
		/// <summary>VPN transport modes.</summary>
		public enum Modes
		{
			/// <summary>
			/// None (0) is the default, so a fresh settings object uses no VPN mode.
			/// </summary>
			None = 0,
			Automatic = 1,
			Manual = 2
		}


		/// <summary>Mode to be applied.</summary>
		private Modes m_eMode = Modes.None;

		/// <summary>Mode to be applied.</summary>
		[Serialize(StorageRelevancy.MachineGlobal)]
		public Modes Mode
		{
			get { return m_eMode; }
			set { m_eMode = value; }
		}


		/// <summary>TCP/IP address of the VPN server.</summary>
		private string m_sIpAddr = "";

		/// <summary>TCP/IP address of the VPN server.</summary>
		[Serialize(StorageRelevancy.MachineGlobal)]
		public string IpAddr
		{
			// Saved per machine for all users, like Mode; an empty string is the default.
			get { return m_sIpAddr; }
			set { m_sIpAddr = value; }
		}
    }
}
