/*
 * Holds SIP codec preferences: a first and a second CodecTypes choice, defaulting to G711 then
 * G729, and a packet length defaulting to 0. All are serialized as EphemeralRallyDefault and
 * stored unchecked, so the two choices may be equal or None.
 */
using Siemens.OptiClient.Serialization;


namespace Siemens.OptiClient.PhoneProviderUtils.Param.Sip
{
  public class Codecs
  {
    /// <summary>
    /// G711 and G729 take implicit values 1 and 2, following None = 0.
    /// </summary>
    public enum CodecTypes
    {
      None = 0, 
      G711,     
      G729     
    }

    private int       m_iPacketLength = 0;
    private CodecTypes  m_eCodecFirst   = CodecTypes.G711;
    private CodecTypes  m_eCodecSecond  = CodecTypes.G729;

    public Codecs()
    {
    }
  

    
    [Serialize( StorageRelevancy.EphemeralRallyDefault )]
    public CodecTypes First
    {
      get { return m_eCodecFirst; }
      set { m_eCodecFirst = value; }
    }

    [Serialize( StorageRelevancy.EphemeralRallyDefault )]
    public CodecTypes Second
    {
      get { return m_eCodecSecond; }
      set { m_eCodecSecond = value; }
    }

    [Serialize( StorageRelevancy.EphemeralRallyDefault )]
    public int PacketLength
    {
      get { return m_iPacketLength; }
      set { m_iPacketLength = value; }
    }
  }
}
