/*
 * Holds the SIP transport mode, defaulting to UDP and serialized as EphemeralRallyDefault. UDP,
 * TCP and TLS take implicit values 0, 1 and 2.
 */
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.PhoneProviderUtils.Param.Sip
{
  public class Protocol
  {
    public enum TransportModes
    {
      UDP,
      TCP,
      TLS
    }

    private TransportModes  m_eTransportMode = TransportModes.UDP;
    
    public Protocol()
    {
    }


     [Serialize( StorageRelevancy.EphemeralRallyDefault )] public TransportModes TransportMode
    {
      get { return m_eTransportMode; }
      set { m_eTransportMode = value; }
    }
  }
}
