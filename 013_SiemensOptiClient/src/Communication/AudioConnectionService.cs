using System;
using System.Collections.Generic;
using Siemens.Communication;
using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.Runtime;
using MediaTypes = Siemens.OptiClient.Base.MediaTypes;

namespace Siemens.OptiClient.Communication
{
  /// <summary>
  /// Calls over the lines of a telephony provider: a call to a destination is made on the line
  /// outgoing calls take (the preferred one, else the primary one, else the first registered).
  /// Each call of the provider is an audio connection of the client while it lasts. A destination
  /// "~" + digits is a number still being typed (the Stimulus phone passes it on every key): it is
  /// no call; the number is dialled when it comes without "~".
  /// </summary>
  public class AudioConnectionService : ConnectionService
  {
    private static readonly string l_sText = Lng.GetString("AudioConnectionService", "Text", "SIP-Telefonie");
    private static readonly string l_sNotConnected = Lng.GetString("AudioConnectionService", "NotConnected.Text", "Keine Leitung ist angemeldet.");
    private static readonly string l_sNoDestination = Lng.GetString("AudioConnectionService", "NoDestination.Text", "Kein Ziel angegeben.");
    private static readonly string l_sNotPossible = Lng.GetString("AudioConnectionService", "NotPossible.Text", "Der Anruf ist nicht möglich.");

    private LineManager m_lineManager;
    private CallManager m_callManager;
    private Dictionary<Call, CallConnection> m_dictConnections = new Dictionary<Call, CallConnection>();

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
    /// The calls of the provider, which become the service's connections.
    /// </summary>
    public CallManager CallManager
    {
      get { return m_callManager; }
      set
      {
        if (m_callManager != null)
        {
          m_callManager.CallAdded -= CallManager_CallAdded;
          m_callManager.CallRemoved -= CallManager_CallRemoved;
        }
        m_callManager = value;
        if (m_callManager != null)
        {
          m_callManager.CallAdded += CallManager_CallAdded;
          m_callManager.CallRemoved += CallManager_CallRemoved;
        }
      }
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
      if ((eMediaType & MediaTypes.Audio) == MediaTypes.None || uriDestination == null || string.IsNullOrEmpty(uriDestination.Address) || uriDestination.Address.StartsWith("~"))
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

    private void CallManager_CallAdded(object sender, CallEventArgs e)
    {
      CallConnection connection = new CallConnection(e.Call);
      lock (m_dictConnections)
        m_dictConnections[e.Call] = connection;
      ConnectionManager.Add(connection);
    }

    private void CallManager_CallRemoved(object sender, CallEventArgs e)
    {
      CallConnection connection;
      lock (m_dictConnections)
      {
        if (!m_dictConnections.TryGetValue(e.Call, out connection))
          return;
        m_dictConnections.Remove(e.Call);
      }
      connection.Remove();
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

    /// <summary>
    /// A call as the client's audio connection: its state, remote party and commands follow the
    /// call's.
    /// </summary>
    private class CallConnection : AudioConnection
    {
      private Call m_call;

      public CallConnection(Call call)
        : base(call.CreationTime.ToUniversalTime(), Modes.None, call.Line != null ? call.Line.Id : "", call.Line != null ? call.Line.DisplayName : "")
      {
        m_call = call;
        Direction = call.Direction == Siemens.Communication.Direction.Incoming ? "I" : "O";
        ChangeRemoteEndPoint(new Siemens.Runtime.Uri(call.RemoteUri.FullUri));
        SetCommands();
        Call_StateChanged(call, EventArgs.Empty);
        call.StateChanged += Call_StateChanged;
        call.CommandsChanged += Call_CommandsChanged;
      }

      internal void Remove()
      {
        m_call.StateChanged -= Call_StateChanged;
        m_call.CommandsChanged -= Call_CommandsChanged;
        State = ConnectionState.Disconnected;
        ConnectionManager.Remove(this);
      }

      private void Call_StateChanged(object sender, EventArgs e)
      {
        switch (m_call.State)
        {
          case CallState.Alerting:
            // A ringing call is Free: the state the Stimulus phone shows as offered.
            State = ConnectionState.Free;
            break;
          case CallState.WaitOutgoing:
          case CallState.WaitDialtone:
            State = ConnectionState.Dialing;
            break;
          case CallState.WaitRingback:
            State = ConnectionState.Ringback;
            break;
          case CallState.Connected:
            State = ConnectionState.Connected;
            AudioState = AudioConnectionState.Streaming;
            break;
          case CallState.Held:
          case CallState.RemotelyOnHold:
            State = ConnectionState.Held;
            AudioState = AudioConnectionState.OnHold;
            break;
          case CallState.Disconnected:
            State = ConnectionState.Disconnected;
            AudioState = AudioConnectionState.Stopped;
            break;
        }
        if (Diagnostics.Trace.Active)
          Diagnostics.Trace.WriteLine("AudioConnectionService - call '" + m_call.Id + "' " + m_call.State + " -> connection " + State, "ACSVC");
      }

      private void Call_CommandsChanged(object sender, EventArgs e)
      {
        foreach (Command command in CommandManager.Items)
          RemoveCommand((ConnectionCommand)command);
        SetCommands();
      }

      /// <summary>
      /// One connection command for each command of the call; invoking it invokes the call's.
      /// </summary>
      private void SetCommands()
      {
        int iPriority = 0;
        foreach (CallCommand callCommand in m_call.Commands)
          AddCommand(new CallConnectionCommand(callCommand, iPriority++));
      }
    }

    /// <summary>
    /// A command of a call as a connection command: enabled while the call's is; invoking it
    /// invokes the call's with the values of its parameters (e.g. the transfer's destination).
    /// </summary>
    private class CallConnectionCommand : AudioCommand
    {
      private CallCommand m_callCommand;

      public CallConnectionCommand(CallCommand callCommand, int iPriority)
        : base(callCommand.Id, iPriority, callCommand.Text, callCommand.Description, Array.ConvertAll(callCommand.Parameters, delegate(CallCommandParameter p) { return new CommandParam(p.Id, p.Text); }))
      {
        m_callCommand = callCommand;
        Enabled = callCommand.Enabled;
        callCommand.EnabledChanged += delegate { Enabled = m_callCommand.Enabled; };
      }

      public override ResultArgs Invoke()
      {
        foreach (CallCommandParameter parameter in m_callCommand.Parameters)
          parameter.Value = GetParam(parameter.Id).Value;
        m_callCommand.Invoke();
        return base.Invoke();
      }
    }
  }
}
