/*
 * Holds one packet-length setting, default 0, stored as given and serialized with
 * EphemeralRallyDefault relevancy.
 */
using Siemens.OptiClient.Serialization;


namespace Siemens.OptiClient.PhoneProviderUtils.Param.Pbx
{
  public class Codec
  {
    private int       m_iPacketLength = 0;

    public Codec()
    {
    }
  

    [Serialize( StorageRelevancy.EphemeralRallyDefault )]
    public int PacketLength
    {
      get { return m_iPacketLength; }
      set { m_iPacketLength = value; }
    }
  }
}
