using Siemens.Communication;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.Runtime;
using MediaTypes = Siemens.OptiClient.Base.MediaTypes;

namespace Siemens.OptiClient.Communication
{
  /// <summary>
  /// Calls over the lines of a telephony provider: a call to a destination is made on the line
  /// outgoing calls take (the preferred one, else the primary one, else the first registered).
  /// </summary>
  public class AudioConnectionService : ConnectionService
  {
    private static readonly string l_sText = Lng.GetString("AudioConnectionService", "Text", "SIP-Telefonie");
    private static readonly string l_sNotConnected = Lng.GetString("AudioConnectionService", "NotConnected.Text", "Keine Leitung ist angemeldet.");
    private static readonly string l_sNoDestination = Lng.GetString("AudioConnectionService", "NoDestination.Text", "Kein Ziel angegeben.");
    private static readonly string l_sNotPossible = Lng.GetString("AudioConnectionService", "NotPossible.Text", "Der Anruf ist nicht möglich.");

    private LineManager m_lineManager;
    private CallManager m_callManager;

    public AudioConnectionService(Provider provider)
      : base(provider, false, MediaTypes.Audio, "AudioConnectionService", l_sText)
    {
    }

    /// <summary>
    /// The lines calls are made on.
    /// </summary>
    public LineManager LineManager
    {
      get { return m_lineManager; }
      set { m_lineManager = value; }
    }

    /// <summary>
    /// The calls of the provider.
    /// </summary>
    public CallManager CallManager
    {
      get { return m_callManager; }
      set { m_callManager = value; }
    }

    /// <summary>
    /// The service makes calls while its provider is connected and it is active.
    /// </summary>
    public bool Active
    {
      get { return IsConnected; }
      set { IsConnected = value; }
    }

    public override ResultArgs CanInitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
    {
      if (!IsConnected || OutgoingLine == null)
        return new ResultArgs(l_sNotConnected);
      if ((eMediaType & MediaTypes.Audio) == MediaTypes.None || uriDestination == null || string.IsNullOrEmpty(uriDestination.Address))
        return new ResultArgs(l_sNoDestination);
      return new ResultArgs(true);
    }

    public override ResultArgs InitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
    {
      ResultArgs result = CanInitConnection(eMediaType, uriDestination);
      if (!result.Successful)
        return result;
      if (Diagnostics.Trace.Active)
        Diagnostics.Trace.WriteLine("AudioConnectionService.InitConnection - Destination = '" + uriDestination.Address + "'", "ACSVC");
      return OutgoingLine.MakeCall(uriDestination.Address, Siemens.Communication.MediaTypes.Audio) ? result : new ResultArgs(l_sNotPossible);
    }

    private Line OutgoingLine
    {
      get
      {
        Line result = null;
        if (m_lineManager == null)
          return null;
        foreach (Line line in m_lineManager.Lines)
        {
          if (line.State != LineState.Registered)
            continue;
          if ((line.LineModes & LineModes.PreferedOutgoing) != 0)
            return line;
          if (result == null || ((line.LineModes & LineModes.Primary) != 0 && (result.LineModes & LineModes.Primary) == 0))
            result = line;
        }
        return result;
      }
    }
  }
}
