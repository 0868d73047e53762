/*
 * Tests the screen saver manager from outside: it listens on a local TCP port, and the tests play
 * the screen saver by sending OCSS frames and reading the OCPI frames it answers with. A frame is
 * ASCII text between byte 0x0B and byte 0x0A, built by Send and unwrapped by Read. A dial provider
 * records the numbers it is asked to dial, and incoming calls are put into the global connection
 * manager for the manager to report. The last test drives the bypass-number option page and checks
 * the settings file.
 */
extern alias manager;

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using manager::Siemens.OptiClient.ScreenSaver;
using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;
using Siemens.Runtime;
using Siemens.Runtime.Serialization;
using Xunit;

namespace ScreenSaverManager.Tests
{
    /// <summary>
    /// A phone line that notes the numbers it is asked to dial.
    /// </summary>
    public class DialService : ConnectionService
    {
        /// <summary>
        /// Locked here and where the test reads it, because InitConnection may run on another
        /// thread than the test.
        /// </summary>
        public readonly List<string> Destinations = new List<string>();

        public DialService(Plugin plugin) : base(plugin, true, MediaTypes.Audio, "Connection.Dial", "Dial") { }

        /// <summary>
        /// Always allows the connection, so every bypass request reaches InitConnection.
        /// </summary>
        public override ResultArgs CanInitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
        {
            return new ResultArgs(true);
        }

        public override ResultArgs InitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
        {
            // Records FullUri, so a bypass to the Desk number arrives as "tel:0815".
            lock (Destinations)
                Destinations.Add(uriDestination.FullUri);
            return new ResultArgs(true);
        }
    }

    [PluginDescription("Dial provider")]
    [Siemens.OptiClient.Serialization.Parameter(typeof(Siemens.OptiClient.Serialization.Parameter))]
    public class DialProvider : Provider
    {
        public readonly DialService Service;

        public DialProvider(Siemens.OptiClient.Serialization.Parameter param) : base(param)
        {
            Service = new DialService(this);
            // Connected at once, so while this provider exists the handshake reports
            // PROVIDERPRESENT.
            IsConnected = true;
        }

        public override IEnumerable<Service> GetServices()
        {
            yield return Service;
        }
    }

    /// <summary>
    /// An incoming call whose commands set its states.
    /// </summary>
    public class IncomingCall : AudioConnection
    {
        /// <summary>
        /// An incoming call with a fixed caller number, which the tests compare in the INCOMING
        /// frames.
        /// </summary>
        public IncomingCall() : base(DateTime.UtcNow, Modes.None, "L1", "Line 1")
        {
            Direction = "I";
            ChangeRemoteEndPoint(new Siemens.Runtime.Uri("tel", "+49894711", "", "", "Jane Roe"));
        }

        /// <summary>
        /// These let the tests change the call's state and caller from outside, as a line would.
        /// </summary>
        public void Set(ConnectionState eState) { State = eState; }

        public void Learn(Siemens.Runtime.Uri uri) { ChangeRemoteEndPoint(uri); }
    }

    public class ScreenSaverManagerTests : IDisposable
    {
        /// <summary>
        /// A temporary file for the provider's parameters and, in the last test, for the bypass
        /// settings.
        /// </summary>
        private readonly string m_sFile = System.IO.Path.GetTempFileName();
        private readonly manager::Siemens.OptiClient.ScreenSaver.ScreenSaverManager m_manager;
        /// <summary>
        /// The test's side of the connection, acting as the screen saver.
        /// </summary>
        private readonly TcpClient m_saver = new TcpClient();
        private NetworkStream m_stream;

        public ScreenSaverManagerTests()
        {
            // A fresh port per test. The handshake lists the emergency number and then the bypass
            // numbers in the order they are added here.
            ScreenSaverParameters param = new ScreenSaverParameters();
            param.Port = FreePort();
            param.EmergencyNumber = "112";
            param.ByPassNumbers.Add(new ByPassNumber("Desk", "0815"));
            param.ByPassNumbers.Add(new ByPassNumber("Porter", "0816"));
            m_manager = new manager::Siemens.OptiClient.ScreenSaver.ScreenSaverManager(param);
            m_manager.Start();
            m_saver.Connect(IPAddress.Loopback, param.Port);
            // With a 20-second receive timeout, a missing frame makes Read fail instead of
            // blocking forever.
            m_saver.ReceiveTimeout = 20000;
            m_stream = m_saver.GetStream();
        }

        public void Dispose()
        {
            m_saver.Close();
            m_manager.Stopp();
            File.Delete(m_sFile);
        }

        /// <summary>
        /// Binding to port 0 lets the system pick a free port, which is released for the manager to
        /// use.
        /// </summary>
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int iPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return iPort;
        }

        private DialProvider CreateProvider()
        {
            // Loaded from the test assembly's file by full type name and created through the
            // plug-in manager, like a found plug-in.
            PluginType type = PluginType.GetTypeFromFile(typeof(DialProvider).Assembly.Location, typeof(DialProvider).FullName);
            return (DialProvider)PluginManager.ProviderPlugins.CreateProvider(type.CreateParameter(new XmlFileSerializer(m_sFile)), type);
        }

        [Fact]
        public void HandshakeTellsTheClientsStateAndNumbersAndABypassRequestDialsThroughThePhoneLine()
        {
            DialProvider provider = CreateProvider();
            try
            {
                // CONNACK starts the handshake. The answer is language, colour scheme, CONNOK,
                // provider state, emergency number, and one frame per bypass number written as
                // number then description.
                Send("OCSS:CONNACK");
                Expect("OCPI;LNGID;" + Lng.LngId, "OCPI;COLORSCHEME;" + OptiClientSchema.ColorSchemeName, "OCPI;CONNOK", "OCPI;PROVIDERPRESENT",
                    "OCPI;EMERGENCYNUMBER;112", "OCPI;BYPASSNUMBER;0815;Desk", "OCPI;BYPASSNUMBER;0816;Porter");
                Send("OCSS:HEARTBEAT");
                Send("OCSS:CALLBYPASSNUMBER:0815");
                // Waits up to 200 × 50 ms = 10 s for the dial to arrive without asserting, because
                // the check follows at the end.
                for (int i = 0; i < 200 && provider.Service.Destinations.Count == 0; i++)
                    Thread.Sleep(50);
            }
            finally
            {
                PluginManager.ProviderPlugins.DestroyProvider(provider);
            }
            // Without a phone line a request goes nowhere; the next heartbeat tells that the line is gone.
            Send("OCSS:CALLBYPASSNUMBER:0816");
            Send("OCSS:HEARTBEAT");
            // This is the next frame read, so the earlier heartbeat and both bypass requests sent
            // no frame of their own.
            Expect("OCPI;PROVIDERNOTPRESENT");
            lock (provider.Service.Destinations)
                Assert.Equal(new[] { "tel:0815" }, provider.Service.Destinations);
        }

        [Fact]
        public void CallIsShownAndAnsweredAndClearedThroughItsCommands()
        {
            IncomingCall call = new IncomingCall();
            // Invoking accept connects the call and invoking clear clears it, so the ANSWER and
            // CLEAR frames act on the call through these commands.
            AudioCommand accept = new AudioCommand(AudioCommand.Predefined.Accept, 1);
            accept.Invoked += delegate { call.Set(ConnectionState.Connected); };
            AudioCommand clear = new AudioCommand("Clear", 2, "Clear", "");
            clear.Invoked += delegate { call.Clear(); };
            call.AddCommand(accept);
            call.AddCommand(clear);
            try
            {
                // Set to offering before it is added, so the handshake already ends with INCOMING,
                // the caller number and the local start time in the short "g" format.
                call.Set(ConnectionState.Offering);
                ConnectionManager.Add(call);
                Send("OCSS:CONNACK");
                Expect("OCPI;LNGID;" + Lng.LngId, "OCPI;COLORSCHEME;" + OptiClientSchema.ColorSchemeName, "OCPI;CONNOK", "OCPI;PROVIDERNOTPRESENT",
                    "OCPI;EMERGENCYNUMBER;112", "OCPI;BYPASSNUMBER;0815;Desk", "OCPI;BYPASSNUMBER;0816;Porter",
                    "OCPI;INCOMING;+49894711;" + call.ConnectedDateTime.ToLocalTime().ToString("g"));

                Send("OCSS:ANSWER");
                // Answering sends two frames, INCOMING again and then CALLCONN, read here in that
                // order.
                string[] asAnswered = { Read(), Read() };
                Assert.Equal(ConnectionState.Connected, call.State);
                Assert.Equal(new[] { "OCPI;INCOMING;+49894711;" + call.ConnectedDateTime.ToLocalTime().ToString("g"), "OCPI;CALLCONN" }, asAnswered);

                // The call ends, then leaves the client.
                Send("OCSS:CLEAR");
                // When the second frame arrives, the cleared call is already out of the connection
                // manager's list.
                Expect("OCPI;CALLNOTCONN", "OCPI;CALLNOTCONN");
                Assert.DoesNotContain(call, ConnectionManager.Connections);
            }
            finally
            {
                // Also removes the call when an assertion failed early.
                ConnectionManager.Remove(call);
            }
        }

        [Fact]
        public void CallerLearnedAfterTheCallWasAddedIsShown()
        {
            // No provider exists here, so the handshake reports PROVIDERNOTPRESENT.
            Send("OCSS:CONNACK");
            Expect("OCPI;LNGID;" + Lng.LngId, "OCPI;COLORSCHEME;" + OptiClientSchema.ColorSchemeName, "OCPI;CONNOK", "OCPI;PROVIDERNOTPRESENT",
                "OCPI;EMERGENCYNUMBER;112", "OCPI;BYPASSNUMBER;0815;Desk", "OCPI;BYPASSNUMBER;0816;Porter");
            IncomingCall call = new IncomingCall();
            try
            {
                // A call added after the handshake is reported at once with its first caller.
                ConnectionManager.Add(call);
                Expect("OCPI;INCOMING;+49894711;" + call.ConnectedDateTime.ToLocalTime().ToString("g"));
                // As an HFA call learns its caller right after it was added.
                call.Learn(new Siemens.Runtime.Uri("tel", "+4930123", "", "", "John Doe"));
                // Changing the remote end resends INCOMING with the new number and the same time.
                Expect("OCPI;INCOMING;+4930123;" + call.ConnectedDateTime.ToLocalTime().ToString("g"));
            }
            finally
            {
                ConnectionManager.Remove(call);
            }
            // Read after finally, so this is the frame the removal sends.
            Expect("OCPI;CALLNOTCONN");
        }

        [Fact]
        public void OptionPageAddsChangesAndDeletesBypassNumbersThroughItsDialogsAndTheyAreKept()
        {
            // Parameters with a serializer and a name write to and read from m_sFile. The running
            // manager takes no part in this test.
            ScreenSaverParameters param = new ScreenSaverParameters();
            param.Serializer = new XmlFileSerializer(m_sFile);
            param.Name = "ScreenSaverManager";
            param.ByPassNumbers.Add(new ByPassNumber("Desk", "0815"));
            param.ByPassNumbers.Add(new ByPassNumber("Porter", "0816"));
            using (Form form = new Form())
            using (Siemens.OptiClient.Serialization.OptionControl page = (Siemens.OptiClient.Serialization.OptionControl)param.CreateOptionControls()[0])
            {
                form.Controls.Add(page);
                form.Show();
                // The page shows each bypass number as description and number.
                ListView list = Find<ListView>(page);
                Assert.Equal(new[] { "Desk 0815", "Porter 0816" }, Rows(list));

                // Armed before the click, since the click returns only when the dialog closes.
                // This adds an entry with an empty description, shown as " 0817".
                Fill("", "0817");
                Click(page, "Hinzufügen...");
                // With the first row selected, Change edits Desk into Reception.
                list.Items[0].Selected = true;
                Fill("Reception", "0810");
                Click(page, "Ändern...");
                // After the add the rows are Desk, Porter and the new entry, so row 1 is Porter.
                // Delete opens no dialog and removes it.
                list.Items[1].Selected = true;
                Click(page, "Löschen");
                // Cancel keeps the list.
                Fill(null, null);
                Click(page, "Hinzufügen...");
                Assert.Equal(new[] { "Reception 0810", " 0817" }, Rows(list));
                Find<TextBox>(page).Text = " 110 ";
                // Until ApplyChanges the edits exist only on the page, and the parameters still
                // hold the originals.
                Assert.Equal(new[] { "Desk 0815", "Porter 0816" }, Rows(param));

                // ApplyChanges copies the page into the parameters and Write saves them. A fresh
                // object reads them back below.
                page.ApplyChanges();
                param.Write();
            }
            ScreenSaverParameters paramRead = new ScreenSaverParameters();
            paramRead.Serializer = new XmlFileSerializer(m_sFile);
            paramRead.Name = "ScreenSaverManager";
            paramRead.Read();
            // The number was typed with spaces around it and is kept trimmed.
            Assert.Equal("110", paramRead.EmergencyNumber);
            Assert.Equal(new[] { "Reception 0810", " 0817" }, Rows(paramRead));
        }

        private static string[] Rows(ListView list)
        {
            List<string> rows = new List<string>();
            foreach (ListViewItem item in list.Items)
                rows.Add(item.Text + " " + item.SubItems[1].Text);
            return rows.ToArray();
        }

        private static string[] Rows(ScreenSaverParameters param)
        {
            List<string> rows = new List<string>();
            foreach (ByPassNumber bypass in param.ByPassNumbers)
                rows.Add(bypass.Description + " " + bypass.Number);
            return rows.ToArray();
        }

        /// <summary>
        /// Searches only the direct children and returns the first match, or null.
        /// </summary>
        private static T Find<T>(Control parent) where T : Control
        {
            foreach (Control control in parent.Controls)
                if (control is T)
                    return (T)control;
            return null;
        }

        /// <summary>
        /// Clicks every direct-child button with exactly this caption, including each duplicate.
        /// </summary>
        private static void Click(Control page, string sText)
        {
            foreach (Control control in page.Controls)
                if (control is System.Windows.Forms.Button && control.Text == sText)
                    ((System.Windows.Forms.Button)control).PerformClick();
        }

        /// <summary>
        /// Fills the next bypass dialog that opens and presses OK, or Cancel when sNumber is null.
        /// </summary>
        private static void Fill(string sDescription, string sNumber)
        {
            // A Windows Forms timer ticks on the UI thread's message loop, which keeps running
            // while the dialog is open.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in System.Windows.Forms.Application.OpenForms)
                {
                    ByPassNumberForm dialog = form as ByPassNumberForm;
                    if (dialog != null && dialog.Visible)
                    {
                        // Disposed before acting, so each call handles one dialog only.
                        timer.Dispose();
                        if (sNumber == null)
                        {
                            dialog.Close(DialogResult.Cancel);
                            return;
                        }
                        dialog.Description = sDescription;
                        dialog.Number = sNumber;
                        ((IButtonControl)dialog.AcceptButton).PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
        }

        private void Send(string sMessage)
        {
            // 0x0B opens and 0x0A ends the frame. ASCII encoding turns any character outside ASCII
            // into '?'.
            byte[] data = Encoding.ASCII.GetBytes("\x0B" + sMessage + "\x0A");
            m_stream.Write(data, 0, data.Length);
        }

        private void Expect(params string[] asFrames)
        {
            // Frames must arrive in exactly this order, so an unexpected frame in between fails.
            foreach (string sFrame in asFrames)
                Assert.Equal(sFrame, Read());
        }

        private string Read()
        {
            StringBuilder sb = new StringBuilder();
            int b;
            // Reads byte by byte up to 0x0A. A -1 means the stream closed and fails the test.
            // Every 0x0B is dropped wherever it appears.
            while ((b = m_stream.ReadByte()) != 0x0A)
            {
                Assert.NotEqual(-1, b);
                if (b != 0x0B)
                    sb.Append((char)b);
            }
            return sb.ToString();
        }
    }
}
