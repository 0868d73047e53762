using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.PhoneProviderUtils.Param.SipStimulusUpdate
{
  /// <summary>
  /// This class stores the parameter associated with a keypad key.
  /// </summary>
  public class Key
  {
    private string    m_sSystemText = "";
    private string    m_sUserText   = "";

    public Key()
    {
    }

    /// <summary>
    /// Returns the system defined text for this keypad key.
    /// </summary>
    [Serialize( StorageRelevancy.Local )]   
    public string SystemText
    {
      get { return m_sSystemText; }
      set { m_sSystemText = value; }
    }

    /// <summary>
    /// Returns the user defined text for this keypad key.
    /// </summary>
    [Serialize( StorageRelevancy.Local )]   
    public string UserText
    {
      get { return m_sUserText; }
      set { m_sUserText = value; }
    }
  }
}
