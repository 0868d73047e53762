using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.SIPFunctional.Params
{
  /// <summary>
  /// The settings of SIP mobility (the phone moving between networks); the provider takes them
  /// as they are.
  /// </summary>
  public class SIPMobility
  {
  }

  /// <summary>
  /// The settings of the phone's functions.
  /// </summary>
  public class Functions
  {
    private Switching m_switching = new Switching();

    [Serialize(StorageRelevancy.User)]
    public Switching Switching
    {
      get { return m_switching; }
    }
  }

  /// <summary>
  /// The settings of switching calls; the provider takes them as they are.
  /// </summary>
  public class Switching
  {
    private bool m_bBlindTransferDisabled;

    /// <summary>
    /// Connected calls offer no transfer to another number.
    /// </summary>
    [Serialize(StorageRelevancy.User)]
    public bool BlindTransferDisabled
    {
      get { return m_bBlindTransferDisabled; }
      set { m_bBlindTransferDisabled = value; }
    }
  }
}
