/*
 * Groups reporting settings: a mode, a Qcu object and a Snmp object, plus an interval (default 60)
 * and a session length (default 20). The Qcu and Snmp objects are created with the report and have
 * no setters. The other values are stored unchecked.
 */
using Siemens.OptiClient.Serialization;


namespace Siemens.OptiClient.PhoneProviderUtils.Param
{ 
  public class QosDcReport
  {
    private Modes         m_eMode       = Modes.None;
    private QosDcReportQcu    m_paramQcu    = new QosDcReportQcu();
    private QosDcReportSnmp   m_paramSnmp   = new QosDcReportSnmp();
    private int           m_iInterval   = 60;
    private int           m_iSessionLength  = 20;

    public QosDcReport()
    {
    }
  

    
    [Serialize(StorageRelevancy.EphemeralFactoryDefault)]    
    public QosDcReportQcu Qcu
    {
      get { return m_paramQcu; }
    }

    [Serialize(StorageRelevancy.EphemeralFactoryDefault)]    
    public QosDcReportSnmp Snmp
    {
      get { return m_paramSnmp; }
    }

    [Serialize(StorageRelevancy.EphemeralFactoryDefault)]    
    public Modes Mode
    {
      get { return m_eMode; }
      set { m_eMode = value; }
    }

    [Serialize(StorageRelevancy.EphemeralFactoryDefault)]    
    public int Interval
    {
      get { return m_iInterval; }
      set { m_iInterval = value; }
    }

    [Serialize(StorageRelevancy.EphemeralFactoryDefault)]    
    public int SessionLength
    {
      get { return m_iSessionLength; }
      set { m_iSessionLength = value; }
    }


    /// <summary>
    /// Members take implicit values 0 to 4 in declaration order. None, the default mode, is 0.
    /// </summary>
    public enum Modes
    {
      None, 
      EOS,  
      EOP,  
      EOSU, 
      EOPU  
    }
  }
}
