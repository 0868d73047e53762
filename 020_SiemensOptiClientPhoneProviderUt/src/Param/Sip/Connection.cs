/*
 * Holds connection settings for a SIP account: addresses for the own host, registrar, proxy and
 * gateway, registrar credentials, identity strings and a time-to-live. Every property is a plain
 * get/set pair with no validation. GetOwnIpAddr holds the only logic, resolving the own address
 * either from the stored value or from the registrar server. Server-side fields are
 * EphemeralRallyDefault, user and identity fields are Local, and OwnIpAddr is
 * GeneralFactoryDefault.
 */
using Siemens.Diagnostics;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Runtime;

using Siemens.Runtime;


namespace Siemens.OptiClient.PhoneProviderUtils.Param.Sip
{
  public class Connection
  {
    private bool    m_bProxyOutboundEnabled  = false;
    private int     m_iTimeToLive    = 0;

    /// <summary>
    /// "Auto" in any letter case, or an empty string, tells GetOwnIpAddr to derive the address from
    /// RegistrarServer.
    /// </summary>
    private string  m_sOwnIpAddr     = "Auto";
    private string  m_sRegistrarServer   = "";
    private string  m_sRegistrarUserid   = "";
    /// <summary>
    /// The field is initialized through Convert.ToBase64, so, like License.Password, it holds the
    /// encoded form. The property neither encodes nor decodes.
    /// </summary>
    private string  m_sRegistrarPassword   = Siemens.Runtime.Convert.ToBase64("");
    private string  m_sRegistrarDomain   = "";
    private string  m_sRegistrarRealm    = "";
    private string  m_sProxyServer     = "";
    private string  m_sProxyOutboundDomain   = "";
    private string  m_sGatewayServer     = "";
    private string  m_sId        = "";
    private string  m_sText        = "";
    private string  m_sDomain      = "";

    public Connection()
    {
    }
  

    /// <summary>
    /// Resolves the address to use locally, and expects OwnIpAddr to be non-null because it reads
    /// Length first. "AUTO" lowercases to "auto" and "" has length 0, so both call
    /// Net.GetAutoIpAddress with RegistrarServer. Any other string is returned unchanged. The
    /// result is written to the trace only when tracing is active.
    /// </summary>
    public string GetOwnIpAddr()
    {
      string sIp;
      if ( m_sOwnIpAddr.Length < 1 || m_sOwnIpAddr.ToLower() == "auto" ) {
        sIp = Net.GetAutoIpAddress( m_sRegistrarServer );
      }
      else {
        sIp = m_sOwnIpAddr;
      }
      if ( Trace.IsActive ) { T.W( "Sip.Connection + GetOwnIpAddr = '" + sIp + "'" ); }
      return sIp;
    }


    
    [Serialize( StorageRelevancy.GeneralFactoryDefault )]
    public string OwnIpAddr
    {
      get { return m_sOwnIpAddr; }
      set { m_sOwnIpAddr = value; }
    }

    [Serialize( StorageRelevancy.EphemeralRallyDefault )]
    public string RegistrarServer
    {
      get { return m_sRegistrarServer; }
      set { m_sRegistrarServer = value; }
    }

    [Serialize( StorageRelevancy.Local )]
    public string RegistrarUserid
    {
      get { return m_sRegistrarUserid; }
      set { m_sRegistrarUserid = value; }
    }

    [Serialize( StorageRelevancy.Local )]
    public string RegistrarPassword
    {
      get { return m_sRegistrarPassword; }
      set { m_sRegistrarPassword = value; }
    }

    [Serialize( StorageRelevancy.Local )]
    public string RegistrarDomain
    {
      get { return m_sRegistrarDomain; }
      set { m_sRegistrarDomain = value; }
    }

    [Serialize( StorageRelevancy.EphemeralRallyDefault )]
    public string RegistrarRealm
    {
      get { return m_sRegistrarRealm; }
      set { m_sRegistrarRealm = value; }
    }

    [Serialize( StorageRelevancy.EphemeralRallyDefault )]
    public string ProxyServer
    {
      get { return m_sProxyServer; }
      set { m_sProxyServer = value; }
    }

    [Serialize( StorageRelevancy.EphemeralRallyDefault )]
    public string ProxyOutboundDomain
    {
      get { return m_sProxyOutboundDomain; }
      set { m_sProxyOutboundDomain = value; }
    }

    /// <summary>
    /// ProxyOutboundEnabled and ProxyOutboundDomain are set independently; nothing here ties one to
    /// the other.
    /// </summary>
    [Serialize( StorageRelevancy.Local )]
    public bool ProxyOutboundEnabled
    {
      get { return m_bProxyOutboundEnabled; }
      set { m_bProxyOutboundEnabled = value; }
    }

    [Serialize( StorageRelevancy.EphemeralRallyDefault )]
    public string GatewayServer
    {
      get { return m_sGatewayServer; }
      set { m_sGatewayServer = value; }
    }

    [Serialize( StorageRelevancy.Local )]
    public string Id
    {
      get { return m_sId; }
      set { m_sId = value; }
    }

    [Serialize( StorageRelevancy.Local )]
    public string Text
    {
      get { return m_sText; }
      set { m_sText = value; }
    }

    [Serialize( StorageRelevancy.Local )]
    public string Domain
    {
      get { return m_sDomain; }
      set { m_sDomain = value; }
    }

    [Serialize( StorageRelevancy.Local )]
    public int TimeToLive
    {
      get { return m_iTimeToLive; }
      set { m_iTimeToLive = value; }
    }
  }
}
