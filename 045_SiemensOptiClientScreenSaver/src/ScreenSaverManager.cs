using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Siemens.Diagnostics;
using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins.Adapters;
using Siemens.OptiClient.Serialization;
using Siemens.Runtime;

namespace Siemens.OptiClient.ScreenSaver
{
    /// <summary>
    /// Serves the screen saver on 127.0.0.1 at the port of its parameters. Frames run from 0x0B to
    /// 0x0A; the screen saver sends "OCSS:..." with ':' between the fields, the manager answers
    /// "OCPI;..." with ';' between them. On CONNACK it sends the client's language and colour
    /// scheme, CONNOK, whether a phone provider is there, the emergency and bypass numbers and the
    /// current call; it reports every change of the calls, and a change of the provider on the
    /// next HEARTBEAT. CALLBYPASSNUMBER dials, ANSWER and CLEAR run the focused call's Accept and
    /// Clear commands, CONNFIN ends the connection.
    /// </summary>
    [ScreenSaverDescription]
    [Parameter(typeof(ScreenSaverParameters))]
    public class ScreenSaverManager : Adapter
    {
        private const string Category = "SCRMGR";
        private ScreenSaverParameters m_param;
        private TcpListener m_listener;
        private System.Collections.Generic.List<Session> m_listSessions = new System.Collections.Generic.List<Session>();

        public ScreenSaverManager(ScreenSaverParameters param)
            : base(param)
        {
            m_param = param;
        }

        /// <summary>
        /// Listens for the screen saver; a port in use is reported and leaves the manager
        /// disconnected.
        /// </summary>
        public override void Start()
        {
            try
            {
                m_listener = new TcpListener(IPAddress.Loopback, m_param.Port);
                m_listener.Start();
                Thread threadAccept = new Thread(new ParameterizedThreadStart(Accept));
                threadAccept.IsBackground = true;
                threadAccept.Start(m_listener);
                IsConnected = true;
            }
            catch (Exception ex)
            {
                m_listener = null;
                Failure.DoException(ex, "Screen-saver manager cannot listen on port " + m_param.Port);
            }
            ConnectionManager.ConnectionAdded += new ConnectionEventHandler(Connection_Added);
            ConnectionManager.ConnectionStateChanged += new ConnectionEventHandler(Connection_Changed);
            ConnectionManager.ConnectionRemoved += new ConnectionEventHandler(Connection_Removed);
            base.Start();
        }

        public override void Stopp()
        {
            ConnectionManager.ConnectionAdded -= new ConnectionEventHandler(Connection_Added);
            ConnectionManager.ConnectionStateChanged -= new ConnectionEventHandler(Connection_Changed);
            ConnectionManager.ConnectionRemoved -= new ConnectionEventHandler(Connection_Removed);
            if (m_listener != null)
            {
                m_listener.Stop();
                m_listener = null;
            }
            foreach (Session session in Sessions)
            {
                session.Close();
            }
            IsConnected = false;
            base.Stopp();
        }

        private Session[] Sessions
        {
            get
            {
                lock (m_listSessions)
                {
                    return m_listSessions.ToArray();
                }
            }
        }

        /// <summary>
        /// Takes the screen savers' connections until the listener stops.
        /// </summary>
        private void Accept(object listener)
        {
            try
            {
                while (true)
                {
                    Session session = new Session(((TcpListener)listener).AcceptSocket());
                    lock (m_listSessions)
                    {
                        m_listSessions.Add(session);
                    }
                    Thread threadReceive = new Thread(new ParameterizedThreadStart(Receive));
                    threadReceive.IsBackground = true;
                    threadReceive.Start(session);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Screen-saver manager stops listening: " + ex.Message, Category);
            }
        }

        /// <summary>
        /// Reads the screen saver's frames and handles each one until it disconnects.
        /// </summary>
        private void Receive(object oSession)
        {
            Session session = (Session)oSession;
            byte[] abyRead = new byte[256];
            StringBuilder sbFrame = new StringBuilder();
            try
            {
                int iRead;
                while ((iRead = session.Socket.Receive(abyRead)) > 0)
                {
                    for (int i = 0; i < iRead; i++)
                    {
                        if (abyRead[i] == 0x0B)
                        {
                            sbFrame.Length = 0;
                        }
                        else if (abyRead[i] == 0x0A)
                        {
                            try
                            {
                                Handle(session, sbFrame.ToString());
                            }
                            catch (Exception ex)
                            {
                                Failure.DoException(ex, "Error while handling the screen saver's '" + sbFrame + "'");
                            }
                            sbFrame.Length = 0;
                        }
                        else
                        {
                            sbFrame.Append((char)abyRead[i]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Also the end of a connection closed on CONNFIN.
                Trace.WriteLine("Screen-saver connection ends: " + ex.Message, Category);
            }
            lock (m_listSessions)
            {
                m_listSessions.Remove(session);
            }
            session.Close();
        }

        private void Handle(Session session, string sMessage)
        {
            string[] asFields = sMessage.Split(new char[] { ':' }, 3);
            if (asFields.Length < 2 || asFields[0] != "OCSS")
            {
                return;
            }
            if (asFields[1] != "HEARTBEAT")
            {
                Trace.WriteLine("Screen saver: " + sMessage, Category);
            }
            switch (asFields[1])
            {
                case "CONNACK":
                    // The language comes first: the screen saver shows "not connected" again when
                    // it gets one.
                    session.Send("LNGID;" + Lng.LngId);
                    session.Send("COLORSCHEME;" + OptiClientSchema.ColorSchemeName);
                    session.Send("CONNOK");
                    SendProvider(session, true);
                    if (m_param.EmergencyNumber.Length > 0)
                    {
                        session.Send("EMERGENCYNUMBER;" + m_param.EmergencyNumber);
                    }
                    foreach (ByPassNumber bypass in m_param.ByPassNumbers.Items)
                    {
                        session.Send("BYPASSNUMBER;" + bypass.Number + ";" + bypass.Description);
                    }
                    if (AudioConnectionManager.GetFocusedConnection() != null)
                    {
                        SendCall(session);
                    }
                    session.Acknowledged = true;
                    break;
                case "HEARTBEAT":
                    SendProvider(session, false);
                    break;
                case "CALLBYPASSNUMBER":
                    string sNumber = asFields.Length > 2 ? asFields[2] : "";
                    if (!ConnectionServiceManager.InitConnection(MediaTypes.Audio, sNumber))
                    {
                        Trace.WriteLine("No connection service dials '" + sNumber + "'", Category);
                    }
                    break;
                case "ANSWER":
                    InvokeCommand("Accept");
                    break;
                case "CLEAR":
                    InvokeCommand("Clear");
                    break;
                case "CONNFIN":
                    session.Close();
                    break;
            }
        }

        /// <summary>
        /// Tells whether a phone provider is there: always, or only when it changed since the
        /// last time.
        /// </summary>
        private void SendProvider(Session session, bool bAlways)
        {
            bool bPresent = ConnectionServiceManager.GetConnectionService(MediaTypes.Audio) != null;
            if (bAlways || bPresent != session.ProviderPresent)
            {
                session.ProviderPresent = bPresent;
                session.Send(bPresent ? "PROVIDERPRESENT" : "PROVIDERNOTPRESENT");
            }
        }

        /// <summary>
        /// Tells the call the user works with: who calls or is called, since when, and whether
        /// it is connected; without a call that is not ended, that the call ended.
        /// </summary>
        private void SendCall(Session session)
        {
            AudioConnection call = AudioConnectionManager.GetFocusedConnection();
            if (call == null || call.State == ConnectionState.Disconnected)
            {
                session.Send("CALLNOTCONN");
                return;
            }
            string sNumber = call.Remote == null ? "" : call.Remote.Uri.Address;
            string sDate = call.ConnectedDateTime.ToLocalTime().ToString("g");
            session.Send((call.Direction == "I" ? "INCOMING;" : "OUTGOING;") + sNumber + ";" + sDate);
            if (call.State == ConnectionState.Connected)
            {
                session.Send("CALLCONN");
            }
        }

        /// <summary>
        /// A new call is told, and told again when its remote end becomes known or changes.
        /// </summary>
        private void Connection_Added(object sender, ConnectionEventArgs e)
        {
            e.Connection.RemoteEndPointChanged += new EventHandler(Connection_RemoteEndPointChanged);
            Connection_Changed(sender, e);
        }

        private void Connection_Removed(object sender, ConnectionEventArgs e)
        {
            e.Connection.RemoteEndPointChanged -= new EventHandler(Connection_RemoteEndPointChanged);
            Connection_Changed(sender, e);
        }

        private void Connection_RemoteEndPointChanged(object sender, EventArgs e)
        {
            Connection_Changed(sender, new ConnectionEventArgs((Connection)sender));
        }

        private void Connection_Changed(object sender, ConnectionEventArgs e)
        {
            if (!(e.Connection is AudioConnection))
            {
                return;
            }
            foreach (Session session in Sessions)
            {
                if (session.Acknowledged)
                {
                    SendCall(session);
                }
            }
        }

        private void InvokeCommand(string sId)
        {
            AudioConnection call = AudioConnectionManager.GetFocusedConnection();
            Command command = call == null ? null : call.CommandManager.GetCommand(sId);
            if (command == null)
            {
                Trace.WriteLine("No call offers '" + sId + "'", Category);
                return;
            }
            command.Invoke();
        }

        /// <summary>
        /// One connected screen saver.
        /// </summary>
        private class Session
        {
            private readonly Socket m_socket;

            public Session(Socket socket)
            {
                m_socket = socket;
            }

            public Socket Socket
            {
                get { return m_socket; }
            }

            /// <summary>
            /// The screen saver has sent CONNACK and hears of the calls from then on.
            /// </summary>
            public bool Acknowledged;

            /// <summary>
            /// What the screen saver was last told about the phone provider.
            /// </summary>
            public bool ProviderPresent;

            /// <summary>
            /// Sends one "OCPI;" frame; a screen saver gone is only traced.
            /// </summary>
            public void Send(string sMessage)
            {
                byte[] abyData = Encoding.Default.GetBytes("\x0BOCPI;" + sMessage + "\x0A");
                try
                {
                    lock (this)
                    {
                        m_socket.Send(abyData);
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Cannot send '" + sMessage + "' to the screen saver: " + ex.Message, Category);
                }
            }

            public void Close()
            {
                m_socket.Close();
            }
        }
    }
}
