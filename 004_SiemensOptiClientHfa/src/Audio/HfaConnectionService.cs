/*
 * Follows the calls of the HFA phone as TAPI reports them, keeping one HfaConnection per TAPI call
 * id in a dictionary shared by every method and always accessed under a lock on that dictionary.
 * The provider's queue calls the Do methods. A state change or call creation makes the call's
 * connection on first sight and lists it in the ConnectionManager. Deletion, or loss of the TAPI
 * link, removes, clears and disposes it. Dialling only checks the destination and queues a
 * CallCreateInfo; the connection appears later, when TAPI reports the new call. After a state
 * change or deletion, every connection re-reads its state from a snapshot taken outside the lock.
 */
using System;
using System.Collections.Generic;

using Siemens.Diagnostics;
using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Hfa.Connection;
using Siemens.OptiClient.PhoneProviderUtils;
using Elmerio.OptiClient.HiPath.TapiWrapper;
using ResultArgs = Siemens.Runtime.ResultArgs;

namespace Siemens.OptiClient.Hfa.Audio
{
  /// <summary>
  /// The calls of the HFA phone as TAPI reports them: one HfaConnection per TAPI call, created,
  /// updated and removed from the provider's queue; new calls are dialled through the wrapper.
  /// </summary>
  public class HfaConnectionService : ConnectionService
  {
    /// <summary>
    /// The texts are read once, when the type is first used; the German strings are the defaults
    /// when no translation is found.
    /// </summary>
    private static readonly string l_sText = Siemens.Runtime.Lng.GetString("HfaConnectionService", "Text", "HiPath-Telefonie");
    private static readonly string l_sNotConnected = Siemens.Runtime.Lng.GetString("HfaConnectionService", "NotConnected.Text", "Die Verbindung zur TAPI-Schnittstelle besteht nicht.");
    private static readonly string l_sNoNumber = Siemens.Runtime.Lng.GetString("HfaConnectionService", "NoNumber.Text", "Das Ziel ist keine Rufnummer.");
    private static readonly string l_sDestination = Siemens.Runtime.Lng.GetString("HfaConnectionService", "paramDestination.Text", "Zielrufnummer");
    private static readonly string l_sDigit = Siemens.Runtime.Lng.GetString("HfaConnectionService", "paramDigit.Text", "Ziffern");

    private HfaProvider m_provider;
    /// <summary>
    /// Key is the TAPI call id. Each id maps to at most one connection, because GetConnection looks
    /// the id up before it creates one.
    /// </summary>
    private Dictionary<int, HfaConnection> m_dictConnections = new Dictionary<int, HfaConnection>();

    public HfaConnectionService(HfaProvider provider)
      : base(provider, false, MediaTypes.Audio, "HfaConnectionService", l_sText)
    {
      this.m_provider = provider;
    }

    internal HfaProvider HfaProvider
    {
      get { return this.m_provider; }
    }

    /// <summary>
    /// The checks run in order. A missing TAPI link reports "not connected" before the destination
    /// is looked at. The media type must include the Audio flag, and the destination's local form
    /// must pass IsNumber.
    /// </summary>
    public override ResultArgs CanInitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
    {
      if (!this.IsConnected)
        return new ResultArgs(l_sNotConnected);
      if ((eMediaType & MediaTypes.Audio) == MediaTypes.None || uriDestination == null || !IsNumber(this.GetLocalNumber(uriDestination)))
        return new ResultArgs(l_sNoNumber);
      return new ResultArgs(true);
    }

    /// <summary>
    /// Dials the destination in its local form; the connection appears when TAPI reports the
    /// call.
    /// </summary>
    public override ResultArgs InitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
    {
      // The same check as CanInitConnection, so both report the same messages; on success its
      // result is returned unchanged.
      ResultArgs result = this.CanInitConnection(eMediaType, uriDestination);
      if (!result.Successful)
        return result;
      string sNumber = this.GetLocalNumber(uriDestination);
      if (Trace.Active)
        T.W("HfaConnectionService.InitConnection - Destination = '" + uriDestination.Address + "' - dialled = '" + sNumber + "'");
      // Success here means only that the call request was queued, not that the call exists.
      this.m_provider.QueueSendEnque(new CallCreateInfo(sNumber));
      return result;
    }

    /// <summary>
    /// The calls of the phone take DTMF digits.
    /// </summary>
    public override Command[] Commands
    {
      // A new command object is built on each read.
      get { return new Command[] { this.GetHfaCommand(TapiCallFunctions.Dtmf) }; }
    }

    public override string ToInternational(string sFormat, string sAddress)
    {
      return E164Convert.ToInternational(sAddress, this.m_provider.DialupParam);
    }

    /// <summary>
    /// A new command for the TAPI function, with the id of its name; a connection that offers
    /// the function gets its own.
    /// </summary>
    internal HfaCommand GetHfaCommand(TapiCallFunctions eFunction)
    {
      // The priority is the function's index in the array Enum.GetValues returns, which is sorted
      // by underlying value. For example, the value at index 3 of that array gets priority 3.
      int iPriority = Array.IndexOf(Enum.GetValues(typeof(TapiCallFunctions)), eFunction);
      switch (eFunction)
      {
        case TapiCallFunctions.Accept:
          return new HfaCommand(AudioCommand.Predefined.Accept, iPriority);
        case TapiCallFunctions.Toggle:
          return new HfaCommand(AudioCommand.Predefined.Toggle, iPriority);
        case TapiCallFunctions.Transfer:
          return new HfaCommand(AudioCommand.Predefined.Transfer, iPriority);
        case TapiCallFunctions.Callback:
          return new HfaCommand(AudioCommand.Predefined.Callback, iPriority);
        case TapiCallFunctions.ConferenceCreate:
          return new HfaCommand(AudioCommand.Predefined.ConferenceCreate, iPriority);
        case TapiCallFunctions.TransferTo:
          // TransferTo and Dtmf each take one parameter: the destination number or the digits to
          // send.
          return new HfaCommand(AudioCommand.Predefined.TransferTo, iPriority, new CommandParam[] { new CommandParam("Destination", l_sDestination) });
        case TapiCallFunctions.Dtmf:
          return new HfaCommand(AudioCommand.Predefined.Dtmf, iPriority, new CommandParam[] { new CommandParam("Digit", l_sDigit) });
        case TapiCallFunctions.Park:
          string sParkText = Siemens.Runtime.Lng.GetString("HfaConnectionService", "Park.Text", "Parken");
          // Park has no predefined command. It is named "Park" and uses the same localized text
          // for both of its texts and for its single "Parked" parameter.
          return new HfaCommand("Park", iPriority, sParkText, sParkText, new CommandParam[] { new CommandParam("Parked", sParkText) });
        default:
          // Other functions use the resource key "<name>.Text", falling back to GetDefaultText;
          // for example, Hold is shown as "Halten" when no translation exists.
          string sText = Siemens.Runtime.Lng.GetString("HfaConnectionService", eFunction.ToString() + ".Text", GetDefaultText(eFunction));
          return new HfaCommand(eFunction.ToString(), iPriority, sText, sText);
      }
    }

    private static string GetDefaultText(TapiCallFunctions eFunction)
    {
      switch (eFunction)
      {
        case TapiCallFunctions.Clear: return "Trennen";
        case TapiCallFunctions.Hold: return "Halten";
        case TapiCallFunctions.Return: return "Zurück";
        case TapiCallFunctions.ConferenceAdd: return "Zur Konferenz hinzufügen";
        case TapiCallFunctions.ConferenceRemove: return "Aus der Konferenz entfernen";
        case TapiCallFunctions.ConferenceRelease: return "Konferenz beenden";
        case TapiCallFunctions.Consultation: return "Rückfrage";
        case TapiCallFunctions.ConferenceLeave: return "Konferenz verlassen";
        // A function without a German default is shown by its enum name.
        default: return eFunction.ToString();
      }
    }

    private string GetLocalNumber(Siemens.Runtime.Uri uriDestination)
    {
      return E164Convert.ToLocal(uriDestination.Address, this.m_provider.DialupParam);
    }

    /// <summary>
    /// Only digits, '*' and '#' count. A null or empty string, or one containing '+', a space or a
    /// letter, fails. For example, "12*#" passes and "12a" fails.
    /// </summary>
    private static bool IsNumber(string sNumber)
    {
      if (string.IsNullOrEmpty(sNumber))
        return false;
      foreach (char c in sNumber)
      {
        if ((c < '0' || c > '9') && c != '*' && c != '#')
          return false;
      }
      return true;
    }

    #region Calls from the provider's queue

    internal void DoMergedTapiWrapperConnected()
    {
      this.IsConnected = true;
    }

    /// <summary>
    /// Without TAPI no call can be followed, so all connections end.
    /// </summary>
    internal void DoMergedTapiWrapperDisconnected()
    {
      // The values are copied first because RemoveConnection changes the dictionary, which would
      // break a direct enumeration. Its own lock on the same object succeeds, since the thread
      // already holds it.
      lock (this.m_dictConnections)
      {
        foreach (HfaConnection connection in new List<HfaConnection>(this.m_dictConnections.Values))
          this.RemoveConnection(connection);
      }
      // The service counts as disconnected only after every connection is gone.
      this.IsConnected = false;
    }

    internal void DoCallCreated(CallCreatedInfo info)
    {
      // Only ensures a connection exists; its state arrives with the next state change.
      this.GetConnection(info.TapiId, (TapiOrigin) info.TapiOrigin);
    }

    /// <summary>
    /// Sets the call's TAPI state and conference; every call then reads its functions again,
    /// since they depend on the other calls' states.
    /// </summary>
    internal void DoCallStateChanged(CallStateChangedInfo info)
    {
      HfaConnection connection = this.GetConnection(info.TapiId, (TapiOrigin) info.TapiOrigin);
      // An origin of 0 means TAPI did not report one, so a known origin is kept. The direction is
      // recomputed only when the origin really changes.
      if (info.TapiOrigin != 0 && connection.TapiOrigin != (TapiOrigin) info.TapiOrigin)
      {
        connection.TapiOrigin = (TapiOrigin) info.TapiOrigin;
        connection.UpdateCallDirection();
      }
      connection.TapiCallState = (CallStates) info.State;
      // A conference parent of 0 means the call is in no conference. The conference state is then
      // left untouched.
      int iConferenceId = this.m_provider.MergedTapiWrapper.GetConferenceParent(info.TapiId);
      connection.ChangeConferenceId(iConferenceId);
      if (iConferenceId != 0)
        connection.TapiConferenceCallState = (CallStates) info.State;
      // Connections is a snapshot, so the updates run without holding the lock.
      foreach (HfaConnection other in this.Connections)
        other.UpdateCallState();
    }

    internal void DoCallTextChanged(CallTextChangedInfo info)
    {
      // Unlike state changes, text, origin and device-specific events for an unknown call id are
      // ignored rather than creating a connection.
      HfaConnection connection = this.FindConnection(info.TapiId);
      if (connection != null)
        connection.DoCallTextChanged(info.Text, info.Number, info.NumberInternational);
    }

    internal void DoCallOrigin(CallOriginInfo info)
    {
      HfaConnection connection = this.FindConnection(info.TapiCallId);
      if (connection == null)
        return;
      connection.TapiOrigin = (TapiOrigin) info.Origin;
      connection.UpdateCallDirection();
    }

    internal void DoCallDevspecific(CallDevspecificInfo info)
    {
      HfaConnection connection = this.FindConnection(info.TapiId);
      if (connection != null)
        connection.DoCallDevspecific(info.TapiId, info.Param1, info.Param2, info.Param3);
    }

    internal void DoCallDeleted(CallDeletedInfo info)
    {
      HfaConnection connection = this.FindConnection(info.TapiId);
      if (connection == null)
        return;
      this.RemoveConnection(connection);
      // The remaining calls re-read their functions because these depend on the other calls, which
      // now exclude the deleted one.
      foreach (HfaConnection other in this.Connections)
        other.UpdateCallState();
    }

    /// <summary>
    /// The park position is announced once; the parked call is removed by TAPI after.
    /// </summary>
    internal void DoParkResult(ParkResultInfo info)
    {
      // The loop returns after its first pass. Only the first connection of the snapshot gets the
      // position, and with no connections nothing happens.
      foreach (HfaConnection connection in this.Connections)
      {
        connection.OnParkResultReceived(info.Position);
        return;
      }
    }

    #endregion

    private HfaConnection[] Connections
    {
      get
      {
        // A copy is returned so callers can iterate while connections are added or removed.
        lock (this.m_dictConnections)
          return new List<HfaConnection>(this.m_dictConnections.Values).ToArray();
      }
    }

    private HfaConnection FindConnection(int iTapiId)
    {
      HfaConnection connection;
      lock (this.m_dictConnections)
        this.m_dictConnections.TryGetValue(iTapiId, out connection);
      return connection;
    }

    /// <summary>
    /// The connection of the TAPI call; a call not known yet gets one, listed in the
    /// ConnectionManager.
    /// </summary>
    private HfaConnection GetConnection(int iTapiId, TapiOrigin eTapiOrigin)
    {
      HfaConnection connection = this.FindConnection(iTapiId);
      if (connection != null)
        return connection;
      // A missing origin (0) is stored as Unknown.
      if (eTapiOrigin == (TapiOrigin) 0)
        eTapiOrigin = TapiOrigin.Unknown;
      // The user id of the connection parameters is passed as both line arguments.
      string sLine = this.m_provider.Parameters.Connection.UserId;
      connection = new HfaConnection(this, iTapiId, eTapiOrigin, AudioConnection.Modes.None, sLine, sLine);
      lock (this.m_dictConnections)
        this.m_dictConnections[iTapiId] = connection;
      if (Trace.Active)
        T.W("HfaConnectionService - new connection - TapiId = " + iTapiId.ToString() + " - TapiOrigin = " + eTapiOrigin.ToString());
      // The ConnectionManager is told outside the lock, after the dictionary already holds the
      // connection.
      ConnectionManager.Add(connection);
      return connection;
    }

    private void RemoveConnection(HfaConnection connection)
    {
      // The id is removed before Clear and Dispose run. From then on, FindConnection returns null
      // for this call.
      lock (this.m_dictConnections)
        this.m_dictConnections.Remove(connection.TapiId);
      connection.Clear();
      connection.Dispose();
    }
  }
}
