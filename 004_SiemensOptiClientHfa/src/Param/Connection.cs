namespace Siemens.OptiClient.Hfa.Param
{
	using Siemens.OptiClient.Serialization;
	using Siemens.Runtime;

	/// <summary>Parameters to establish the connection to the port.</summary>
	public class Connection
	{
		/// <summary>Pbx Types.</summary>
		public enum PbxTypes
		{
			/// <summary>
			/// None (-1) is separate from Unknown (0); 3 and 4 carry the switch family number.
			/// </summary>
			None = -1,
			Unknown = 0,
			Hipath3000 = 3,
			Hipath4000 = 4
		}


		/// <summary>Security mode.</summary>
		public enum SecurityModes
		{
			None = 0,
			Half = 1,
			Full = 2
		}


		/// <summary>PBX type.</summary>
		private PbxTypes m_ePbxType = PbxTypes.Hipath3000;

		/// <summary>Pbx Type.</summary>
		[Serialize(StorageRelevancy.Session)]
		public PbxTypes PbxType
		{
			// Defaults to Hipath3000. Kept per session only, so it is not saved per user or
			// machine.
			get { return m_ePbxType; }
			set { m_ePbxType = value; }
		}


		/// <summary>TCP/IP address to connect to the port.</summary>
		/// <remarks>If no IP address is given, TAPI is used for
		/// the connection (TSPI or COMLINK driver)</remarks>
		private string m_sIpAddr = "";

		/// <summary>TCP/IP address to connect to the port.</summary>
		[Serialize(StorageRelevancy.Session)]
		public string IpAddr
		{
			// An empty string is the default and means no address was given.
			get { return m_sIpAddr; }
			set { m_sIpAddr = value; }
		}


		/// <summary>Emergency number to be reported to the system.</summary>
		private string m_sEmergencyNo = "";

		/// <summary>Emergency number to be reported to the system.</summary>
		[Serialize(StorageRelevancy.UserMachine)]
		public string EmergencyNo
		{
			get { return m_sEmergencyNo; }
			set { m_sEmergencyNo = value; }
		}


		/// <summary>The user's attendant code.</summary>
		private string m_sUserId = "";

		/// <summary>The user's attendant code.</summary>
		[Serialize(StorageRelevancy.UserMachine)]
		public string UserId
		{
			get { return m_sUserId; }
			set { m_sUserId = value; }
		}

		/// <summary>The user's password code.</summary>
		private string m_sPassword = "";

		/// <summary>Encrypted password</summary>
		private string m_sEncryptedPassword = "";

		/// <summary>The user's password code.</summary>
		[Serialize(StorageRelevancy.UserMachine)]
		public string Password
		{
			// Returns only the encrypted, Base64 form; the plain text is held in m_sPassword.
			get { return m_sEncryptedPassword; }
			set {
				// The incoming value is first tried as an already encrypted Base64 string, as it
				// comes back when loaded from storage.
				try {
					string sPassword = StringCipher.Decrypt(Convert.FromBase64(value));
					// Both fields are replaced only when the decrypted text differs, so setting
					// the same password again changes nothing.
					if (m_sPassword != sPassword) {
						m_sPassword = sPassword;
						m_sEncryptedPassword = value;
					}
				} catch {
					// If decryption throws, the value is read as Base64 plain text and is
					// encrypted again, so the getter still returns the encrypted form.
					m_sPassword = Convert.FromBase64(value);
					m_sEncryptedPassword = Convert.ToBase64(StringCipher.Encrypt(m_sPassword));
				}
			}
		}

		/// <summary>The user's ACD identifier.</summary>
		private string m_sAcdId = "";

		/// <summary>The user's ACD identifier.</summary>
		[Serialize(StorageRelevancy.UserMachine)]
		public string AcdId
		{
			get { return m_sAcdId; }
			set { m_sAcdId = value; }
		}

		/// <summary>Identifier for compressed mode.</summary>
		private bool m_bCompress = false;

		/// <summary>User requires compressed mode?</summary>
		[Serialize(StorageRelevancy.UserMachine)]
		public bool Compress
		{
			get { return m_bCompress; }
			set { m_bCompress = value; }
		}


		/// <summary>Identifier for homeworker mode.</summary>
		private bool m_bHomeworker = false;

		/// <summary>User requires homeworker mode?</summary>
		[Serialize(StorageRelevancy.UserMachine)]
		public bool Homeworker
		{
			get { return m_bHomeworker; }
			set { m_bHomeworker = value; }
		}


		/// <summary>Identifier for no polling mode.</summary>
		private bool m_bNoPolling = false;

		/// <summary>User requires no polling?</summary>
		[Serialize(StorageRelevancy.UserMachine)]
		public bool NoPolling
		{
			get { return m_bNoPolling; }
			set { m_bNoPolling = value; }
		}


		/// <summary>Security mode.</summary>
		private SecurityModes m_eSecurityMode = SecurityModes.None;

		/// <summary>Security mode.</summary>
		[Serialize(StorageRelevancy.UserMachine)]
		public SecurityModes SecurityMode
		{
			// Defaults to None (0); Half and Full are the other stored values.
			get { return m_eSecurityMode; }
			set { m_eSecurityMode = value; }
		}
	}
}
