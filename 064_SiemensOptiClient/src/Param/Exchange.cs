/*
 * Holds the Exchange connection settings as a plain property bag. Each property reads and writes
 * one backing field, with no checks and no side effects. All eleven properties carry the Serialize
 * attribute with MustPersist, so the serializer handles every one of them. The parameterless
 * constructor leaves the field defaults in place until loading overwrites them.
 */
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.Param
{
	public class Exchange
	{
		#region Fields

		/// <summary>
		/// Defaults to false, so a new instance starts with integration off until a loaded or set
		/// value turns it on.
		/// </summary>
		private bool m_ExchangeIntegrationEnabled = false;
		
		/// <summary> The authentication method. 0=Basic (default) 1=NTLM 2=O365 OAuth </summary>
		private int m_AuthenticationMethod = 0; 
		/// <summary>
		/// String fields start as empty strings rather than null, so a fresh instance returns
		/// non-null text. The setters still store whatever is passed, including null.
		/// </summary>
		private string m_Email = "";
		private string m_UserPassword = "";
		private string m_ExchangeServer = "";
		private string m_Domain = "";
		private bool m_UseAutodiscover = false;

		// parameter for O365 OAuth
		private string m_OAuthAuthAuthority = "";
		/// <summary>
		/// The four OAuth values are stored independently of AuthenticationMethod; nothing here
		/// clears or ignores them when another method is chosen.
		/// </summary>
		private string m_OAuthServerName = "";
		private string m_OAuthRedirURI = "";
		private string m_OAuthClientAppId = "";

		#endregion

		#region Constructor

		/// <summary> Only for Serialization (load) </summary>
		public Exchange()
		{
		}


		#endregion

		#region Properties

		[Serialize(StorageRelevancy.MustPersist)]
		public bool ExchangeIntegrationEnabled
		{
			get { return m_ExchangeIntegrationEnabled; }
			set { m_ExchangeIntegrationEnabled = value; }
		}

		/// <summary>
		/// The setter stores any integer unchanged, including values outside the documented 0 to 2.
		/// </summary>
		[Serialize(StorageRelevancy.MustPersist)]
		public int AuthenticationMethod
		{
			get { return m_AuthenticationMethod; }
			set { m_AuthenticationMethod = value; }
		}

		[Serialize(StorageRelevancy.MustPersist)]
		public string Email
		{
			get { return m_Email; }
			set { m_Email = value; }
		}

		[Serialize(StorageRelevancy.MustPersist)]
		public string UserPassword
		{
			get { return m_UserPassword; }
			set { m_UserPassword = value; }
		}

		[Serialize(StorageRelevancy.MustPersist)]
		public string ExchangeServer
		{
			get { return m_ExchangeServer; }
			set { m_ExchangeServer = value; }
		}

		[Serialize(StorageRelevancy.MustPersist)]
		public string OAuthClientAppId
		{
			get { return m_OAuthClientAppId; }
			set { m_OAuthClientAppId = value; }
		}

		[Serialize(StorageRelevancy.MustPersist)]
		public string OAuthRedirURI
		{
			get { return m_OAuthRedirURI; }
			set { m_OAuthRedirURI = value; }
		}

		[Serialize(StorageRelevancy.MustPersist)]
		public string OAuthServerName
		{
			get { return m_OAuthServerName; }
			set { m_OAuthServerName = value; }
		}

		[Serialize(StorageRelevancy.MustPersist)]
		public string OAuthAuthAuthority
		{
			get { return m_OAuthAuthAuthority; }
			set { m_OAuthAuthAuthority = value; }
		}

		[Serialize(StorageRelevancy.MustPersist)]
		public string Domain
		{
			get { return m_Domain; }
			set { m_Domain = value; }
		}

		[Serialize(StorageRelevancy.MustPersist)]
		public bool UseAutoDiscover
		{
			get { return m_UseAutodiscover; }
			set { m_UseAutodiscover = value; }
		}
		#endregion
	}
}
