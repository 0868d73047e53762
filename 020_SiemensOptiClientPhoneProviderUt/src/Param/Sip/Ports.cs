/*
 * Pairs an Rtp and a Signalling parameter object, both created with Ports and exposed read-only.
 * Rtp is serialized as EphemeralRallyDefault and Signalling as EphemeralFactoryDefault.
 */
using Siemens.OptiClient.Serialization;


namespace Siemens.OptiClient.PhoneProviderUtils.Param.Sip
{
  public class Ports
  {
    private Rtp    m_paramsRtp     = new Rtp();
    private Signalling  m_paramsSignalling  = new Signalling();
    
    public Ports()
    {
    }


    [Serialize( StorageRelevancy.EphemeralRallyDefault )] public Rtp Rtp
    {
      get { return m_paramsRtp; }
    }

    [Serialize( StorageRelevancy.EphemeralFactoryDefault )] public Signalling Signalling
    {
      get { return m_paramsSignalling; }
    }
  }
}
