using System;
using System.Collections.Generic;
using Siemens.Communication;
using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.Runtime;
using Call = Siemens.Communication.Call;
using CallState = Siemens.Communication.CallState;
using MediaTypes = Siemens.OptiClient.Base.MediaTypes;

namespace Siemens.OptiClient.Communication
{
  /// <summary>
  /// The calls of a telephony provider as the client's connections: each call of the CallManager
  /// is an AudioConnection in ConnectionManager, with the call's state, partner and commands; new
  /// calls go out on the LineManager's lines. While Active the service is connected as its
  /// plug-in is.
  /// </summary>
  public class AudioConnectionService : ConnectionService
  {
    private static readonly string l_sText = Lng.GetString("AudioConnectionService", "Text", "SIP-Telefonie");
    private static readonly string l_sNotConnected = Lng.GetString("AudioConnectionService", "NotConnected.Text", "Das Telefon ist nicht angemeldet.");
    private static readonly string l_sNoAddress = Lng.GetString("AudioConnectionService", "NoAddress.Text", "Das Ziel ist keine Rufnummer und keine SIP-Adresse.");

    private LineManager m_managerLines;
    private CallManager m_managerCalls;
    private bool m_bActive;
    private Dictionary<Call, CallConnection> m_dictConnections = new Dictionary<Call, CallConnection>();

    public AudioConnectionService(Provider provider)
      : base(provider, false, MediaTypes.Audio, "AudioConnectionService", l_sText)
    {
    }

    /// <summary>
    /// The lines new calls go out on.
    /// </summary>
    public LineManager LineManager
    {
      get { return m_managerLines; }
      set { m_managerLines = value; }
    }

    /// <summary>
    /// The calls shown as connections; the calls of a manager set before are removed.
    /// </summary>
    public CallManager CallManager
    {
      get { return m_managerCalls; }
      set
      {
        if (m_managerCalls != null)
        {
          m_managerCalls.CallAdded -= new EventHandler<CallEventArgs>(CallManager_CallAdded);
          m_managerCalls.CallRemoved -= new EventHandler<CallEventArgs>(CallManager_CallRemoved);
          m_managerCalls.CallStateChanged -= new EventHandler<CallEventArgs>(CallManager_CallStateChanged);
          foreach (Call call in m_managerCalls.Calls)
            RemoveConnection(call);
        }
        m_managerCalls = value;
        if (m_managerCalls != null)
        {
          m_managerCalls.CallAdded += new EventHandler<CallEventArgs>(CallManager_CallAdded);
          m_managerCalls.CallRemoved += new EventHandler<CallEventArgs>(CallManager_CallRemoved);
          m_managerCalls.CallStateChanged += new EventHandler<CallEventArgs>(CallManager_CallStateChanged);
          foreach (Call call in m_managerCalls.Calls)
            GetConnection(call);
        }
      }
    }

    /// <summary>
    /// Whether the service takes part: only an active one is connected, while its plug-in is.
    /// </summary>
    public bool Active
    {
      get { return m_bActive; }
      set
      {
        m_bActive = value;
        IsConnected = value;
      }
    }

    /// <summary>
    /// A number (digits, '*', '#', a leading '+') or a SIP address, while a line is there.
    /// </summary>
    public override ResultArgs CanInitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
    {
      if (!IsConnected || OutgoingLine == null)
        return new ResultArgs(l_sNotConnected);
      if ((eMediaType & MediaTypes.Audio) == MediaTypes.None || uriDestination == null || !IsAddress(uriDestination.Address))
        return new ResultArgs(l_sNoAddress);
      return new ResultArgs(true);
    }

    /// <summary>
    /// Calls the destination from the outgoing line; the connection appears with the call.
    /// </summary>
    public override ResultArgs InitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
    {
      ResultArgs result = CanInitConnection(eMediaType, uriDestination);
      if (result.Successful && !OutgoingLine.MakeCall(uriDestination.Address, Siemens.Communication.MediaTypes.Audio))
        return new ResultArgs(l_sNotConnected);
      return result;
    }

    /// <summary>
    /// The preferred line, else the primary one, else the first.
    /// </summary>
    private Line OutgoingLine
    {
      get
      {
        Line result = null;
        if (m_managerLines == null)
          return null;
        foreach (Line line in m_managerLines.Lines)
        {
          if ((line.LineModes & LineModes.PreferedOutgoing) != 0)
            return line;
          if (result == null || ((line.LineModes & LineModes.Primary) != 0 && (result.LineModes & LineModes.Primary) == 0))
            result = line;
        }
        return result;
      }
    }

    private static bool IsAddress(string sAddress)
    {
      if (string.IsNullOrEmpty(sAddress))
        return false;
      if (sAddress.IndexOf('@') > 0)
        return true;
      for (int i = 0; i < sAddress.Length; i++)
      {
        char c = sAddress[i];
        if ((c < '0' || c > '9') && c != '*' && c != '#' && !(c == '+' && i == 0))
          return false;
      }
      return true;
    }

    private void CallManager_CallAdded(object sender, CallEventArgs e)
    {
      GetConnection(e.Call);
    }

    private void CallManager_CallStateChanged(object sender, CallEventArgs e)
    {
      GetConnection(e.Call).Update();
    }

    private void CallManager_CallRemoved(object sender, CallEventArgs e)
    {
      RemoveConnection(e.Call);
    }

    /// <summary>
    /// The connection of the call; a call not known yet gets one, listed in ConnectionManager.
    /// </summary>
    private CallConnection GetConnection(Call call)
    {
      CallConnection connection;
      lock (m_dictConnections)
      {
        if (m_dictConnections.TryGetValue(call, out connection))
          return connection;
        connection = new CallConnection(call);
        m_dictConnections[call] = connection;
      }
      connection.Update();
      ConnectionManager.Add(connection);
      return connection;
    }

    private void RemoveConnection(Call call)
    {
      CallConnection connection;
      lock (m_dictConnections)
      {
        if (!m_dictConnections.TryGetValue(call, out connection))
          return;
        m_dictConnections.Remove(call);
      }
      connection.Update();
      connection.Clear();
    }

    /// <summary>
    /// A call as a connection: its state, partner and commands follow the call.
    /// </summary>
    private class CallConnection : AudioConnection
    {
      private Call m_call;
      private Dictionary<CallCommand, ConnectionCommand> m_dictCommands = new Dictionary<CallCommand, ConnectionCommand>();

      public CallConnection(Call call)
        : base(call.CreationTime, Modes.None, call.Line == null ? "" : call.Line.Id, call.Line == null ? "" : call.Line.DisplayName)
      {
        m_call = call;
        Direction = call.Direction == Siemens.Communication.Direction.Incoming ? "I" : "O";
      }

      /// <summary>
      /// Takes the call's partner, commands and state; the state last, so those who follow it
      /// see the rest.
      /// </summary>
      public void Update()
      {
        Siemens.Communication.Uri remote = m_call.RemoteUri ?? new Siemens.Communication.Uri();
        if (Remote == null || Remote.Uri.Address != remote.Address || Remote.Text != remote.Name)
          ChangeRemoteEndPoint(new Siemens.Runtime.Uri(remote.Format, remote.User, remote.Domain, "", remote.Name));

        CallState eState = m_call.State;
        foreach (ConnectionCommand command in new List<ConnectionCommand>(m_dictCommands.Values))
          RemoveCommand(command);
        m_dictCommands.Clear();
        if (eState != CallState.Disconnected)
        {
          foreach (CallCommand callCommand in m_call.Commands)
          {
            ConnectionCommand command = new ConnectionCommand(callCommand.Id, m_dictCommands.Count, callCommand.Text, callCommand.Description);
            CallCommand invoked = callCommand;
            command.Invoked += delegate { invoked.Invoke(); };
            m_dictCommands[callCommand] = command;
            AddCommand(command);
            if (callCommand == m_call.DefaultCommand)
              DefaultCommand = command;
          }
        }

        AudioState = eState == CallState.Held ? AudioConnectionState.OnHold : eState == CallState.Connected || eState == CallState.RemotelyOnHold ? AudioConnectionState.Streaming : AudioConnectionState.Idle;
        RemoteState = eState == CallState.RemotelyOnHold ? RemoteStates.OnHold : RemoteStates.None;
        if (eState == CallState.Disconnected)
          AudioDisconnectReason = ReasonOf(m_call.DisconnectReason);
        State = StateOf(eState);
      }

      private static ConnectionState StateOf(CallState eState)
      {
        switch (eState)
        {
          case CallState.Alerting:
            return ConnectionState.Offering;
          case CallState.WaitOutgoing:
            return ConnectionState.Connecting;
          case CallState.WaitRingback:
            return ConnectionState.Ringback;
          case CallState.Connected:
          case CallState.RemotelyOnHold:
          case CallState.Held:
            return ConnectionState.Connected;
          case CallState.WaitRelease:
            return ConnectionState.Releasing;
          case CallState.Disconnected:
            return ConnectionState.Disconnected;
          default:
            return ConnectionState.Unknown;
        }
      }

      private static AudioDisconnectReasons ReasonOf(DisconnectReason eReason)
      {
        switch (eReason)
        {
          case DisconnectReason.Busy:
            return AudioDisconnectReasons.Busy;
          case DisconnectReason.Rejected:
            return AudioDisconnectReasons.Reject;
          case DisconnectReason.Unreachable:
            return AudioDisconnectReasons.Unreachable;
          case DisconnectReason.Failed:
            return AudioDisconnectReasons.Failed;
          case DisconnectReason.NotPossible:
            return AudioDisconnectReasons.NotPossible;
          case DisconnectReason.RemoteCleared:
            return AudioDisconnectReasons.DisconnectedByPeer;
          default:
            return AudioDisconnectReasons.None;
        }
      }
    }
  }
}
