/*
 * Holds a report target as an on/off flag (default off), a server string and an id string, both
 * starting empty. Every property is a plain EphemeralFactoryDefault get/set pair with no checks,
 * so even null can be stored.
 */
using Siemens.OptiClient.Serialization;


namespace Siemens.OptiClient.PhoneProviderUtils.Param
{
  public class QosDcReportSnmp
  {
    private bool    m_bEnabled    = false;
    private string    m_sServer     = "";
    private string    m_sId       = "";

    public QosDcReportSnmp()
    {
    }
  

    
    [Serialize(StorageRelevancy.EphemeralFactoryDefault)]    
    public bool Enabled
    {
      get { return m_bEnabled; }
      set { m_bEnabled = value; }
    }

    [Serialize(StorageRelevancy.EphemeralFactoryDefault)]    
    public string Server
    {
      get { return m_sServer; }
      set { m_sServer = value; }
    }

    [Serialize(StorageRelevancy.EphemeralFactoryDefault)]    
    public string Id
    {
      get { return m_sId; }
      set { m_sId = value; }
    }
  }
}
