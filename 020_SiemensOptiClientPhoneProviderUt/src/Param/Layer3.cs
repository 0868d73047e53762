/*
 * Holds layer-3 marking choices for call signalling and voice payload as Bits values, plus an
 * on/off flag. Like Layer2, the constructor and setters branch on the OS major version. Below 6
 * the defaults are AF31 and EF, and the setters store whatever is assigned. At 6 or above both
 * values are CS7, and the setters discard their argument. Enabled has no version check.
 */
using Siemens.OptiClient;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Serialization;

using Siemens.Runtime;

namespace Siemens.OptiClient.PhoneProviderUtils.Param
{
  public class Layer3
  {
     /// <summary>
     /// Member values equal the standard DiffServ code points for the named classes. For example,
     /// AF11 is 0x0A (10) and EF is 0x2E (46). Default is 0.
     /// </summary>
     public enum Bits
    {
      AF11      = 0x0A, 
      AF12      = 0x0C,
      AF13      = 0x0E, 
      AF21      = 0x12, 
      AF22      = 0x14, 
      AF23      = 0x16, 
      AF31      = 0x1A, 
      AF32      = 0x1C, 
      AF33      = 0x1E, 
      AF41      = 0x22, 
      AF42      = 0x24, 
      AF43      = 0x26, 
      EF        = 0x2E, 
      Default   = 0x00, 
      CS7       = 0x38  
    }

    private bool      m_bEnabled      = false;

    private Bits    m_eCallSignalling   = Bits.Default;
    private Bits    m_eVoicePayload   = Bits.Default;

    public Layer3()
    {
      if ( System.Environment.OSVersion.Version.Major < 6 ) {
        m_eCallSignalling = Bits.AF31; 
        m_eVoicePayload   = Bits.EF;   
      }
      else {
        m_eCallSignalling = Bits.CS7; 
        m_eVoicePayload   = Bits.CS7; 
      }
    }


    [Serialize(StorageRelevancy.EphemeralFactoryDefault)]
    public bool Enabled
    {
      get { return m_bEnabled; }
      set { m_bEnabled = value; }
    }

    [Serialize(StorageRelevancy.EphemeralFactoryDefault)]
    public Bits CallSignalling
    {
      get { return m_eCallSignalling; }
      set
      {
        if ( System.Environment.OSVersion.Version.Major >= 6 ) {
          m_eCallSignalling = Bits.CS7; 
        }
        else {
          m_eCallSignalling = value;
        }
      }
    }

    [Serialize(StorageRelevancy.EphemeralFactoryDefault)]
    public Bits VoicePayload
    {
      get { return m_eVoicePayload; }
      set
      {
        if ( System.Environment.OSVersion.Version.Major >= 6 ) {
          m_eVoicePayload = Bits.CS7; 
        }
        else {
          m_eVoicePayload = value;
        }
      }
    }
  }
}
