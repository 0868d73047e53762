using System;
using System.Collections.Generic;
using Siemens.Communication;
using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Siemens.Runtime;
using DeviceLine = Siemens.OptiClient.DeviceService.Lines.Line;

namespace Siemens.OptiClient.SIPFunctional.Device
{
  /// <summary>
  /// The lines of the SIP device: one SipLine for each line of the provider.
  /// </summary>
  internal class SipLinesManager : Siemens.OptiClient.DeviceService.Lines.Manager
  {
    private Dictionary<Siemens.Communication.Line, SipLine> m_dictLines = new Dictionary<Siemens.Communication.Line, SipLine>();

    public SipLinesManager(LineManager managerLines)
      : base(Lng.GetString("DeviceService", "LinesManager.Text", "Leitungen"), false)
    {
      Enabled = true;
      managerLines.LineAdded += new EventHandler<LineEventArgs>(Lines_LineAdded);
      managerLines.LineRemoved += new EventHandler<LineEventArgs>(Lines_LineRemoved);
      foreach (Siemens.Communication.Line line in managerLines.Lines)
        Lines_LineAdded(managerLines, new LineEventArgs(line));
    }

    private void Lines_LineAdded(object sender, LineEventArgs e)
    {
      SipLine line = new SipLine(e.Line, Items.Length + 1);
      lock (m_dictLines)
        m_dictLines[e.Line] = line;
      Add(line);
    }

    private void Lines_LineRemoved(object sender, LineEventArgs e)
    {
      SipLine line;
      lock (m_dictLines)
      {
        if (!m_dictLines.TryGetValue(e.Line, out line))
          return;
        m_dictLines.Remove(e.Line);
      }
      line.Detach();
      Remove(line);
    }
  }

  /// <summary>
  /// A line of the provider as a line of the device: enabled while it is registered, its modes
  /// are the line's, its state follows the line's conditions and its connections are the
  /// client's audio connections on it. Invoking it seizes the line.
  /// </summary>
  internal class SipLine : DeviceLine
  {
    private Siemens.Communication.Line m_line;

    public SipLine(Siemens.Communication.Line line, int iOrder)
      : base(line.Id, iOrder, line.UserId, string.IsNullOrEmpty(line.DisplayName) ? line.UserId : line.DisplayName, line.IsPrivate)
    {
      m_line = line;
      Line_StateChanged(line, EventArgs.Empty);
      Line_LineModesChanged(line, EventArgs.Empty);
      Line_ConditionsChanged(line, EventArgs.Empty);
      m_line.StateChanged += new EventHandler(Line_StateChanged);
      m_line.LineModesChanged += new EventHandler(Line_LineModesChanged);
      m_line.ConditionsChanged += new EventHandler(Line_ConditionsChanged);
      foreach (Connection connection in ConnectionManager.Connections)
        ConnectionManager_ConnectionAdded(null, new ConnectionEventArgs(connection));
      ConnectionManager.ConnectionAdded += new ConnectionEventHandler(ConnectionManager_ConnectionAdded);
      ConnectionManager.ConnectionRemoved += new ConnectionEventHandler(ConnectionManager_ConnectionRemoved);
    }

    public override ResultArgs Invoke()
    {
      m_line.Invoke();
      return base.Invoke();
    }

    internal void Detach()
    {
      m_line.StateChanged -= new EventHandler(Line_StateChanged);
      m_line.LineModesChanged -= new EventHandler(Line_LineModesChanged);
      m_line.ConditionsChanged -= new EventHandler(Line_ConditionsChanged);
      ConnectionManager.ConnectionAdded -= new ConnectionEventHandler(ConnectionManager_ConnectionAdded);
      ConnectionManager.ConnectionRemoved -= new ConnectionEventHandler(ConnectionManager_ConnectionRemoved);
    }

    /// <summary>
    /// A mode set on the device's line (preselection, ringer) goes to the provider's line.
    /// </summary>
    protected override void OnModeChanged()
    {
      LineModes eModes = m_line.LineModes & ~(LineModes.Primary | LineModes.PreferedOutgoing | LineModes.PreferedIncoming | LineModes.Ringer | LineModes.RingerDelayed);
      if ((Mode & Modes.Primary) != 0) eModes |= LineModes.Primary;
      if ((Mode & Modes.PreselectedOutgoing) != 0) eModes |= LineModes.PreferedOutgoing;
      if ((Mode & Modes.PreselectedIncoming) != 0) eModes |= LineModes.PreferedIncoming;
      if ((Mode & Modes.Ringer) != 0) eModes |= LineModes.Ringer;
      if ((Mode & Modes.RingerDelayed) != 0) eModes |= LineModes.RingerDelayed;
      m_line.LineModes = eModes;
      base.OnModeChanged();
    }

    private void Line_StateChanged(object sender, EventArgs e)
    {
      Enabled = m_line.State == Siemens.Communication.LineState.Registered;
    }

    private void Line_LineModesChanged(object sender, EventArgs e)
    {
      Modes eMode = Modes.None;
      if ((m_line.LineModes & LineModes.Primary) != 0) eMode |= Modes.Primary;
      if ((m_line.LineModes & LineModes.PreferedOutgoing) != 0) eMode |= Modes.PreselectedOutgoing;
      if ((m_line.LineModes & LineModes.PreferedIncoming) != 0) eMode |= Modes.PreselectedIncoming;
      if ((m_line.LineModes & LineModes.Ringer) != 0) eMode |= Modes.Ringer;
      if ((m_line.LineModes & LineModes.RingerDelayed) != 0) eMode |= Modes.RingerDelayed;
      Mode = eMode;
    }

    /// <summary>
    /// The bits of the line's conditions are those of the line states one place higher, with
    /// Idle below them (e.g. Forwarded 0x2 is Forwarded 0x1, Connected 0x20 is LocalConnected 0x10).
    /// </summary>
    private void Line_ConditionsChanged(object sender, EventArgs e)
    {
      SetLineState((LineStates)((int)m_line.Conditions >> 1));
    }

    private void ConnectionManager_ConnectionAdded(object sender, ConnectionEventArgs e)
    {
      AudioConnection connection = e.Connection as AudioConnection;
      if (connection != null && connection.LineId == Id && !Connections.Contains(connection))
        Add(connection);
    }

    private void ConnectionManager_ConnectionRemoved(object sender, ConnectionEventArgs e)
    {
      if (Connections.Contains(e.Connection))
        Remove(e.Connection);
    }
  }
}
