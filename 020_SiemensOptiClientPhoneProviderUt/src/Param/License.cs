/*
 * Loads license-server connection settings from configuration when constructed: address, port,
 * timeout, retry count and password. Each lookup receives the field's initial value as its second
 * argument. The timeout is then raised to at least 6000. All properties are plain Ephemeral
 * get/set pairs, so values assigned later bypass that floor.
 */
using Siemens.OptiClient.Serialization;
using System;

namespace Siemens.OptiClient.PhoneProviderUtils.Param
{ 
  public class License
  {
    private string         m_sIpAddr      = "127.0.0.1";
    private int            m_iIpPort      = 61740;
    private int            m_iTimeout     = 6000;
    private int            m_iRetry       = 3;
    private string         m_sPassword    = Siemens.Runtime.Convert.ToBase64("");
    
    public License()
    {
      m_sIpAddr   = Siemens.OptiClient.Config.Config.GetString( "siemens.opticlient/license/ipaddr",   m_sIpAddr );
      m_iIpPort   = Siemens.OptiClient.Config.Config.GetInt32(  "siemens.opticlient/license/ipport",   m_iIpPort );
      m_iTimeout  = Siemens.OptiClient.Config.Config.GetInt32(  "siemens.opticlient/license/timeout",  m_iTimeout );
      m_iRetry    = Siemens.OptiClient.Config.Config.GetInt32(  "siemens.opticlient/license/retries",  m_iRetry );
      // The encoded initial value is decoded before it goes to the lookup, so configuration deals
      // in plain text. The result is encoded again before storing, and Password returns and
      // accepts that encoded form unchanged.
      m_sPassword = Siemens.Runtime.Convert.ToBase64( Siemens.OptiClient.Config.Config.GetString( "siemens.opticlient/license/password",   Siemens.Runtime.Convert.FromBase64(m_sPassword) ) );

      if ( m_iTimeout < 6000 ) { m_iTimeout = 6000; }
    }


    [Serialize(StorageRelevancy.Ephemeral)] 
    public string IpAddr
    {
      get { return m_sIpAddr; }
      set { m_sIpAddr = value; }
    }

    [Serialize(StorageRelevancy.Ephemeral)]
    public int IpPort
    {
      get { return m_iIpPort; }
      set { m_iIpPort = value; }
    }

    [Serialize(StorageRelevancy.Ephemeral)] 
    public int Timeout
    {
      get { return m_iTimeout; }
      set { m_iTimeout = value; }
    }

    [Serialize(StorageRelevancy.Ephemeral)] 
    public int Retry
    {
      get { return m_iRetry; }
      set { m_iRetry = value; }
    }

    [Serialize(StorageRelevancy.Ephemeral)] 
    public string Password
    {
      get { return m_sPassword; }
      set { m_sPassword = value; }
    }
  }
}
