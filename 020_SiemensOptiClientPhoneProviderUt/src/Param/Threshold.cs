/*
 * Holds three integer thresholds: a percentage (default 10), a lost-packet count (default 2) and a
 * good-packet count (default 8). Each is a plain EphemeralFactoryDefault get/set pair with no
 * range checks. QosDc keeps separate instances for compressed and uncompressed streams.
 */
using Siemens.OptiClient.Serialization;


namespace Siemens.OptiClient.PhoneProviderUtils.Param
{ 
  public class Threshold
  {
    private int m_iPercentage  = 10;
    private int m_iPacketsLost = 2;
    private int m_iPacketsGood  = 8;

    public Threshold()
    {
    }
  

    
    [Serialize(StorageRelevancy.EphemeralFactoryDefault)]    
    public int Percentage
    {
      get { return m_iPercentage; }
      set { m_iPercentage = value; }
    }

    [Serialize(StorageRelevancy.EphemeralFactoryDefault)]    
    public int PacketsLost
    {
      get { return m_iPacketsLost; }
      set { m_iPacketsLost = value; }
    }

    [Serialize(StorageRelevancy.EphemeralFactoryDefault)]    
    public int PacketsGood
    {
      get { return m_iPacketsGood; }
      set { m_iPacketsGood = value; }
    }
  }
}
