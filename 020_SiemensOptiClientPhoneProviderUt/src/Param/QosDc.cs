/*
 * Holds a jitter value (default 15), a delay value (default 100), separate Threshold objects for
 * compressed and uncompressed streams, and a QosDcReport. Every setter stores its value unchecked.
 */
using Siemens.OptiClient.Serialization;


namespace Siemens.OptiClient.PhoneProviderUtils.Param
{ 
  public class QosDc
  {
    private int   m_iJitter         = 15;
    private int   m_iDelay          = 100;
    /// <summary>
    /// Each Threshold is its own instance, so the two start with equal defaults but change
    /// independently. Either one can also be replaced through its setter.
    /// </summary>
    private Threshold m_paramCompressed   = new Threshold();
    private Threshold m_paramUncompressed = new Threshold();
    private QosDcReport m_paramReporting  = new QosDcReport();

    public QosDc()
    {
    }
  

    
    [Serialize(StorageRelevancy.EphemeralFactoryDefault)]    
    public int Jitter
    {
      get { return m_iJitter; }
      set { m_iJitter = value; }
    }

    [Serialize(StorageRelevancy.EphemeralFactoryDefault)]    
    public int Delay
    {
      get { return m_iDelay; }
      set { m_iDelay = value; }
    }

    [Serialize(StorageRelevancy.EphemeralFactoryDefault)]    
    public Threshold Compressed
    {
      get { return m_paramCompressed; }
      set { m_paramCompressed = value; }
    }

    [Serialize(StorageRelevancy.EphemeralFactoryDefault)]    
    public Threshold Uncompressed
    {
      get { return m_paramUncompressed; }
      set { m_paramUncompressed = value; }
    }

    /// <summary>
    /// Reporting has no setter, so its nested settings are edited in place.
    /// </summary>
    [Serialize(StorageRelevancy.EphemeralFactoryDefault)]    
    public QosDcReport Reporting
    {
      get { return m_paramReporting; }
    }
  }
}
