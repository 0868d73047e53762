using Siemens.OptiClient.Serialization;


namespace Siemens.OptiClient.PhoneProviderUtils.Param
{
  /// <summary>
  /// Reporting target for the Qcu server; it stays off until Enabled is set, whatever Server holds.
  /// </summary>
  public class QosDcReportQcu
  {
    private bool    m_bEnabled    = false;
    /// <summary>
    /// The all-zero address serves only as an unset placeholder and is not checked here.
    /// </summary>
    private string    m_sServer     = "0.0.0.0";
    private int     m_iPort     = 12010;

    public QosDcReportQcu()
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
    public int Port
    {
      get { return m_iPort; }
      set { m_iPort = value; }
    }
  }
}
