/*
 * Holds layer-2 priority values for call signalling and voice payload plus an on/off flag, all
 * serialized as EphemeralFactoryDefault. The constructor and both priority setters branch on the
 * OS major version. Below 6 the values start at 3 and 5, and the setters clamp input to 0..7. At 6
 * or above both values are 7, and the setters ignore their argument.
 */
using Siemens.OptiClient;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Serialization;

using Siemens.Runtime;

namespace Siemens.OptiClient.PhoneProviderUtils.Param
{
  public class Layer2
  {
    private bool      m_bEnabled      = false;
    private int   m_iCallSignalling   = 0;
    private int   m_iVoicePayload   = 0;

    public Layer2()
    {
      if ( System.Environment.OSVersion.Version.Major < 6 ) {
        m_iCallSignalling = 3; 
        m_iVoicePayload   = 5; 
      }
      else {
        m_iCallSignalling = 7; 
        m_iVoicePayload   = 7; 
      }
    }
  

    
    [Serialize(StorageRelevancy.EphemeralFactoryDefault)]
    public bool Enabled
    {
      get { return m_bEnabled; }
      set
      {
        // Only major 5, minor 1 with a MajorRevision of 2 or more takes this branch. The flag is
        // then stored false whatever was assigned, so reading Enabled back can differ from the
        // value set.
        if ( System.Environment.OSVersion.Version.Major == 5 &&
             System.Environment.OSVersion.Version.Minor == 1 &&
             System.Environment.OSVersion.Version.MajorRevision >= 2 ) {
          m_bEnabled = false; 
        }
        else {
          m_bEnabled = value;
        }
      }
    }

    [Serialize(StorageRelevancy.EphemeralFactoryDefault)]
    public int CallSignalling
    {
      get { return m_iCallSignalling; }
      set
      {
        if ( System.Environment.OSVersion.Version.Major >= 6 ) {
          m_iCallSignalling = 7; 
        }
        else {
          // Clamp example on a major-5 system: assigning 9 stores 7, assigning -2 stores 0 and
          // assigning 4 stores 4.
          if ( value < 0 ) { m_iCallSignalling = 0; }
          else if ( value > 7 ) { m_iCallSignalling = 7; }
          else { m_iCallSignalling = value; }
        }
      }
    }

    [Serialize(StorageRelevancy.EphemeralFactoryDefault)]
    public int VoicePayload
    {
      get { return m_iVoicePayload; }
      set
      {
        if ( System.Environment.OSVersion.Version.Major >= 6 ) {
          m_iVoicePayload = 7; 
        }
        else {
          if ( value < 0 ) { m_iVoicePayload = 0; }
          else if ( value > 7 ) { m_iVoicePayload = 7; }
          else { m_iVoicePayload = value; }
        }
      }
    }
  }
}
