using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.PhoneProviderUtils.Param.SipStimulusUpdate
{
  /// <summary>
  /// This class stores the parameters associated with the keypad.
  /// </summary>
  public class Keypad
  {
    private Dictionary<Key>   m_dictionaryKeys = new Dictionary<Key>();
    
    public Keypad()
    {
    }

    /// <summary>
    /// Returns the dictionary of keys.
    /// </summary>
    [Serialize( StorageRelevancy.Local )] 
    public Dictionary<Key> Keys
    {
      get { return m_dictionaryKeys; }
    }
  }
}
