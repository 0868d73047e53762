using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.SIPFunctional.Params
{
  /// <summary>
  /// The access codes of the switch the SIP phone dials for its features.
  /// </summary>
  public class AccessCodes
  {
    private Callback m_callback = new Callback();
    private Pickup m_pickup = new Pickup();
    private Huntgroup m_huntgroup = new Huntgroup();

    [Serialize(StorageRelevancy.User)]
    public Callback Callback
    {
      get { return m_callback; }
    }

    [Serialize(StorageRelevancy.User)]
    public Pickup Pickup
    {
      get { return m_pickup; }
    }

    [Serialize(StorageRelevancy.User)]
    public Huntgroup Huntgroup
    {
      get { return m_huntgroup; }
    }
  }

  /// <summary>
  /// Codes that book a callback when the called party is busy or does not answer, and the code
  /// that clears all callbacks.
  /// </summary>
  public class Callback
  {
    private string m_sSetForBusyid = "";
    private string m_sSetForNoAnswerid = "";
    private string m_sClearid = "";

    [Serialize(StorageRelevancy.User)]
    public string SetForBusyid
    {
      get { return m_sSetForBusyid; }
      set { m_sSetForBusyid = value; }
    }

    [Serialize(StorageRelevancy.User)]
    public string SetForNoAnswerid
    {
      get { return m_sSetForNoAnswerid; }
      set { m_sSetForNoAnswerid = value; }
    }

    [Serialize(StorageRelevancy.User)]
    public string Clearid
    {
      get { return m_sClearid; }
      set { m_sClearid = value; }
    }
  }

  /// <summary>
  /// How the switch picks up a call ringing in the user's group, and the code for it.
  /// </summary>
  public class Pickup
  {
    public enum Modes
    {
      /// <summary>The switch offers no group pickup.</summary>
      None,
      /// <summary>The call is picked up by dialling the pickup code.</summary>
      AccessCode
    }

    private Modes m_eMode = Modes.AccessCode;
    private string m_sPickupid = "";

    [Serialize(StorageRelevancy.User)]
    public Modes Mode
    {
      get { return m_eMode; }
      set { m_eMode = value; }
    }

    [Serialize(StorageRelevancy.User)]
    public string Pickupid
    {
      get { return m_sPickupid; }
      set { m_sPickupid = value; }
    }
  }

  /// <summary>
  /// Codes of the hunt group: stop the hunting, signal busy, log in and log off.
  /// </summary>
  public class Huntgroup
  {
    private string m_sStopId = "";
    private string m_sBusyId = "";
    private string m_sLoginId = "";
    private string m_sLogoffId = "";

    [Serialize(StorageRelevancy.User)]
    public string StopId
    {
      get { return m_sStopId; }
      set { m_sStopId = value; }
    }

    [Serialize(StorageRelevancy.User)]
    public string BusyId
    {
      get { return m_sBusyId; }
      set { m_sBusyId = value; }
    }

    [Serialize(StorageRelevancy.User)]
    public string LoginId
    {
      get { return m_sLoginId; }
      set { m_sLoginId = value; }
    }

    [Serialize(StorageRelevancy.User)]
    public string LogoffId
    {
      get { return m_sLogoffId; }
      set { m_sLogoffId = value; }
    }
  }
}
