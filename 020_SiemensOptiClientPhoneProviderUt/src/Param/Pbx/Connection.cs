using System;
using Siemens.Runtime;
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.PhoneProviderUtils.Param.Pbx
{
	/// <summary>
	/// Parameter part containing connection to Pbx
	/// </summary>
	/// <remarks>
	/// A phone provider must not contain a Connection derivative directly but must wrap it.
	/// That is because a phone provider can utillize mutliple connections.
	/// </remarks>
	public class Connection
	{
		#region Types

		/// <summary>
		/// Types of Pbx
		/// </summary>
		public enum PbxTypes
		{
			/// <summary>
			/// 'None' is used for connection settings that are irrelevent if only one 'Pbx has to be configured.
			/// For example for connections as secondary 'Pbx.
			/// </summary>
			None = -1,
			/// <summary>
			/// 'Pbx unknown
			/// </summary>
			Unknown = 0,
			/// <summary>
			/// 'Pbx HiPath 3000
			/// </summary>
			Hipath3000 = 3,
			/// <summary>
			/// 'Pbx HiPath 4000
			/// </summary>
			Hipath4000 = 4,
			/// <summary>
			/// The phone of the provider, an optiPoint system phone
			/// </summary>
			Optipoint = 1,
			/// <summary>
			/// 'Pbx OpenScape Office
			/// </summary>
			OpenScape_Office = 5,
			/// <summary>
			/// 'Pbx HiPath 5000 with SIP, version 5
			/// </summary>
			HIPATH_5000_SIP_V5 = 6
		};

		/// <summary>
		/// Pbx security modes
		/// </summary>
		public enum SecurityModes
		{
			/// <summary>
			/// No security
			/// </summary>
			None,
			/// <summary>
			/// Half security
			/// </summary>
			Half,
			/// <summary>
			/// Full security
			/// </summary>
			Full
		}

		#endregion

		#region Private data members

		/// <summary>
		/// Security mode
		/// </summary>
		private SecurityModes m_eSecurityMode = SecurityModes.None;
		/// <summary>
		/// Pbx type
		/// </summary>
		private PbxTypes m_ePbxType = PbxTypes.Hipath4000;
		/// <summary>
		/// IP address
		/// </summary>
		private string m_sIpAddr = "";
		/// <summary>
		/// Emergency number
		/// </summary>
		private string m_sEmergencyNo = "";
		/// <summary>
		/// CSTA user ID
		/// </summary>
		private string m_sUserId = "";
		/// <summary>
		/// CSTA password
		/// </summary>
		private string m_sPassword = Siemens.Runtime.Convert.ToBase64("");
		/// <summary>
		/// CSTA ACD ID
		/// </summary>
		private string m_sAcdId = "";
		/// <summary>
		/// Securit ID
		/// </summary>
		private string m_sSecurityId = "";
		/// <summary>
		/// Security timewindow in seconds
		/// </summary>
		private int m_iSecurityTimeWindow = 4 * 60;	// allowed deviation 4 minutes
		/// <summary>
		/// Our own IP address
		/// </summary>
		private string m_sOwnIpAddr = "Auto";

		#endregion

		#region Constructors

		/// <summary>
		/// 	Default constructor
		/// </summary>
		public Connection()
		{
		}

		/// <summary>
		/// Constructor. Creates either primary or secondary settings.
		/// </summary>
		/// <param name="bSecondary">'True' for secondary settings.</param>
		public Connection(bool bSecondary)
		{
			// A secondary connection gets PbxTypes.None instead of the default Hipath4000, so
			// settings that matter only when one exchange is configured are left out for it.
			if (bSecondary)
				m_ePbxType = PbxTypes.None;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Pbx type
		/// </summary>
		[Serialize(StorageRelevancy.All)]
		public PbxTypes PbxType
		{
			// The default is Hipath4000 unless built as secondary. Any enum value may be set,
			// including Unknown and None.
			get {return m_ePbxType;}
			set {m_ePbxType = value;}
		}

		/// <summary>
		/// IP address
		/// </summary>
		[Serialize(StorageRelevancy.All)]
		public string IpAddr
		{
			// Not checked for format or null; an empty string is the unset default.
			get {return m_sIpAddr;}
			set {m_sIpAddr = value;}
		}

		/// <summary>
		/// Emergency number
		/// </summary>
		[Serialize(StorageRelevancy.All)]
		public string EmergencyNo
		{
			get {return m_sEmergencyNo;}
			set {m_sEmergencyNo = value;}
		}

		/// <summary>
		/// User Id
		/// </summary>
		[Serialize(StorageRelevancy.ExternalMemory)]
		public string UserId
		{
			// UserId, Password and AcdId are stored only under StorageRelevancy.ExternalMemory,
			// unlike the other settings, which use All or Business.
			get {return m_sUserId;}
			set {m_sUserId = value;}
		}

		/// <summary>
		/// Password
		/// </summary>
		[Serialize(StorageRelevancy.ExternalMemory)]
		public string Password
		{
			// Holds the stored form as is, with no conversion here; the default is the Base64
			// result of an empty string, so callers must encode on set and decode on get.
			get {return m_sPassword;}
			set {m_sPassword = value;}
		}

		/// <summary>
		/// Acd Id
		/// </summary>
		[Serialize(StorageRelevancy.ExternalMemory)]
		public string AcdId
		{
			get {return m_sAcdId;}
			set {m_sAcdId = value;}
		}

		/// <summary>
		/// Security mode
		/// </summary>
		[Serialize(StorageRelevancy.All)]
		public SecurityModes SecurityMode
		{
			get {return m_eSecurityMode;}
			set {m_eSecurityMode = value;}
		}

		/// <summary>
		/// Security ID
		/// </summary>
		[Serialize(StorageRelevancy.All)]
		public string SecurityId
		{
			get {return m_sSecurityId;}
			set {m_sSecurityId = value;}
		}

		/// <summary>
		/// Security timewindow in seconds
		/// </summary>
		[Serialize(StorageRelevancy.All)]
		public int SecurityTimeWindow
		{
			// Seconds of allowed time deviation; the default of 4 * 60 is 240, four minutes. No
			// range check is made, so zero or negative values are kept as given.
			get {return m_iSecurityTimeWindow;}
			set {m_iSecurityTimeWindow = value;}
		}

		/// <summary>
		/// Own IP address
		/// </summary>
		[Serialize(StorageRelevancy.Business)]
		public string OwnIpAddr
		{
			// Defaults to the literal "Auto" rather than an address, and is stored only under
			// StorageRelevancy.Business.
			get {return m_sOwnIpAddr;}
			set {m_sOwnIpAddr = value;}
		}

		#endregion
	}
}
