/*
 * Runs the HFA provider against evrovik.exe, an engine process started on a free loopback port.
 * The engine prints what it receives, and the fixture gathers that output so tests can check it
 * with EngineSaw. xUnit class fixtures start one engine and one provider per test class:
 * EngineFixture with TAPI, and StateWrapperFixture with the merged state wrapper. The provider and
 * engine answer asynchronously, so tests poll with Wait for up to 30 s. Each test attaches to the
 * static ConnectionManager.ConnectionAdded inside try and detaches in finally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.DeviceService.Forwards;
using Siemens.OptiClient.Hfa.Audio;
using Siemens.OptiClient.Hfa.Phone;
using Siemens.OptiClient.Plugins.Services;
using Xunit;

// The fixtures' engines take their port from one static of the provider, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Siemens.OptiClient.Hfa.Tests
{
    /// <summary>
    /// The evrovik stand-in on a free port and the HFA provider logged on to it as "4711".
    /// </summary>
    public class EngineFixture : IDisposable
    {
        public readonly Process Engine;
        /// <summary>
        /// Lines arrive on a reader thread, so every access locks the list itself.
        /// </summary>
        public readonly List<string> EngineLog = new List<string>();
        public readonly HfaProvider Provider;

        public EngineFixture() : this(true)
        {
        }

        protected EngineFixture(bool bTapi)
        {
            // Port 0 lets the system pick a free port. The listener is stopped at once so the
            // engine can bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int iPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            string sEngine = Path.Combine(Path.GetDirectoryName(typeof(HfaProvider).Assembly.Location), "evrovik.exe");
            // The engine runs under mono with "-p" and the port, and its output is redirected to
            // fill the log.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + sEngine + "\" -p " + iPort);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            Engine = Process.Start(info);
            Engine.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e) { lock (EngineLog) { if (e.Data != null) EngineLog.Add(e.Data); } };
            Engine.BeginOutputReadLine();
            // Error output is read as well so its pipe is drained; its lines are not kept.
            Engine.BeginErrorReadLine();
            // The first output line is taken as the sign that the engine is listening.
            Wait(() => { lock (EngineLog) { return EngineLog.Count > 0; } }, "engine listening");

            // The port is set both in the provider's static and in the environment before the
            // provider is built.
            HfaProvider.s_iEvrovikPort = iPort;
            Environment.SetEnvironmentVariable("EVROVIK_PORT", iPort.ToString());
            HfaProviderParameters param = new HfaProviderParameters();
            param.Connection.UserId = "4711";
            param.Connection.IpAddr = "127.0.0.1";
            try
            {
                Provider = new HfaProvider(param);
            }
            catch
            {
                // A provider that fails to construct must not leave the engine running.
                Engine.Kill();
                throw;
            }
            if (!bTapi)
                Provider.m_objMergedWrapper = Provider.MergedStateWrapper;
            Provider.Start();
        }

        public T Service<T>() where T : Service
        {
            // Returns the first service of type T, or null when there is none.
            foreach (Service service in Provider.GetServices())
            {
                if (service is T)
                    return (T)service;
            }
            return null;
        }

        public bool EngineSaw(string sText)
        {
            lock (EngineLog)
                return EngineLog.Exists(s => s.Contains(sText));
        }

        public static void Wait(Func<bool> condition, string sWhat)
        {
            // 300 tries at 100 ms make 30 s; the condition is evaluated once more for the
            // assertion.
            for (int i = 0; i < 300 && !condition(); i++)
                Thread.Sleep(100);
            Assert.True(condition(), "waited 30 s for " + sWhat);
        }

        public void Dispose()
        {
            // The provider is stopped before the global list is cleared and the engine is killed.
            Provider.Stopp();
            // the provider's command managers leave the global list, so the next fixture's can join
            Service<Siemens.OptiClient.DeviceService.DeviceService>().StatesManager.ClearGlobalList();
            Engine.Kill();
            Engine.WaitForExit();
        }
    }

    /// <summary>
    /// The same, with the state wrapper in use, as when no TapiWrapper object can be made.
    /// </summary>
    public class StateWrapperFixture : EngineFixture
    {
        public StateWrapperFixture() : base(false)
        {
        }
    }

    public class StateWrapperTests : IClassFixture<StateWrapperFixture>
    {
        private readonly StateWrapperFixture m_engine;

        public StateWrapperTests(StateWrapperFixture engine)
        {
            m_engine = engine;
        }

        [Fact]
        public void WithoutTapiTheCallIsDialledAndFollowedAtThePhone()
        {
            StateConnectionService service = m_engine.Service<StateConnectionService>();
            EngineFixture.Wait(() => service.IsConnected, "the phone logged on");
            AudioConnection connection = null;
            ConnectionEventHandler added = delegate(object sender, ConnectionEventArgs e) { connection = e.Connection as StateConnection; };
            ConnectionManager.ConnectionAdded += added;
            try
            {
                // InitConnection returns at once; the connection arrives later through
                // ConnectionAdded, hence the wait.
                Assert.True(service.InitConnection(MediaTypes.Audio, new Siemens.Runtime.Uri("1234")).Successful);
                EngineFixture.Wait(() => connection != null, "the call's connection");
                // With the state wrapper the connection starts in Dialing and becomes Connected
                // once the engine reports the far end answering.
                Assert.Equal(ConnectionState.Dialing, connection.State);
                EngineFixture.Wait(() => connection.State == ConnectionState.Connected, "the far end answering");
                Assert.Equal("1234", connection.Remote.Uri.Local);
                Assert.True(m_engine.EngineSaw("off hook") && m_engine.EngineSaw("call to 1234"));

                // Clearing the call makes the engine log the phone going on hook.
                connection.CommandManager["Clear"].Invoke();
                EngineFixture.Wait(() => connection.State == ConnectionState.Disconnected, "the call cleared");
                Assert.True(m_engine.EngineSaw("on hook"));
            }
            finally
            {
                ConnectionManager.ConnectionAdded -= added;
            }
        }
    }

    public class HfaProviderTests : IClassFixture<EngineFixture>
    {
        private readonly EngineFixture m_engine;

        public HfaProviderTests(EngineFixture engine)
        {
            m_engine = engine;
        }

        [Fact]
        public void LoggedOnPhoneShowsTheEnginesDisplayAndSendsItsKeys()
        {
            HfaPhoneService phone = m_engine.Service<HfaPhoneService>();
            EngineFixture.Wait(() => phone.DisplayLine2.Contains("Number 4711"), "the display line from the engine");
            Assert.True(m_engine.Provider.IsConnected);
            // Substring(1) skips the line's first character before the text is compared.
            Assert.StartsWith("Number 4711", phone.DisplayLines[1].Substring(1));

            phone.InvokeMenu(Siemens.OptiClient.PhoneService.MenuFeatures.NextEntry);
            EngineFixture.Wait(() => phone.DisplayLine2.Contains("Do not disturb on?"), "the menu the key opened");
            // The engine log shows NextEntry arriving as menu key 16.
            Assert.True(m_engine.EngineSaw("menu key 16"));
        }

        [Fact]
        public void CallDialledThroughTheConnectionServiceFollowsTheEnginesCallStates()
        {
            HfaConnectionService service = m_engine.Service<HfaConnectionService>();
            EngineFixture.Wait(() => service.IsConnected, "TAPI in service");
            List<AudioConnection> listStates = new List<AudioConnection>();
            HfaConnection connection = null;
            ConnectionEventHandler added = delegate(object sender, ConnectionEventArgs e) { connection = e.Connection as HfaConnection; };
            ConnectionManager.ConnectionAdded += added;
            try
            {
                Assert.True(service.InitConnection(MediaTypes.Audio, new Siemens.Runtime.Uri("1234")).Successful);
                EngineFixture.Wait(() => connection != null, "the call's connection");
                // "O" marks the outgoing call; it is Initiating while the far end rings, and
                // TerminalConnected with Conserved audio once answered.
                Assert.Equal("O", connection.Direction);
                EngineFixture.Wait(() => connection.State == ConnectionState.Initiating, "the far end ringing");
                EngineFixture.Wait(() => connection.AudioState == AudioConnection.AudioConnectionState.Conserved, "the far end answering");
                Assert.Equal(ConnectionState.TerminalConnected, connection.State);
                Assert.Equal("1234", connection.Remote.Uri.Address);
                // A connected outgoing call offers Hold but not Accept.
                Assert.NotNull(connection.CommandManager["Hold"]);
                Assert.Null(connection.CommandManager["Accept"]);
                Assert.True(m_engine.EngineSaw("call to 1234"));

                connection.CommandManager["Clear"].Invoke();
                EngineFixture.Wait(() => connection.State == ConnectionState.Disconnected, "the call cleared");
                // A cleared connection leaves ConnectionManager.Connections.
                Assert.DoesNotContain(connection, ConnectionManager.Connections);
            }
            finally
            {
                ConnectionManager.ConnectionAdded -= added;
            }
        }

        [Fact]
        public void AnsweredCallShowsThePartnerBesideTheRunningDuration()
        {
            HfaConnectionService service = m_engine.Service<HfaConnectionService>();
            HfaPhoneService phone = m_engine.Service<HfaPhoneService>();
            EngineFixture.Wait(() => service.IsConnected, "TAPI in service");
            HfaConnection connection = null;
            ConnectionEventHandler added = delegate(object sender, ConnectionEventArgs e) { connection = e.Connection as HfaConnection; };
            ConnectionManager.ConnectionAdded += added;
            try
            {
                string sEngine = Path.Combine(Path.GetDirectoryName(typeof(HfaProvider).Assembly.Location), "evrovik.exe");
                // A second engine run with the same port and -ring makes the running engine offer
                // a call from 3304 under the quoted name; WaitForExit waits only for that helper
                // run.
                Process.Start(new ProcessStartInfo("mono", "\"" + sEngine + "\" -p " + HfaProvider.s_iEvrovikPort + " -ring 3304 \"Ida Jung\"") { UseShellExecute = false }).WaitForExit();
                EngineFixture.Wait(() => connection != null && connection.CommandManager["Accept"] != null, "the call offered");
                connection.CommandManager["Accept"].Invoke();

                // the duration ticks on the first line without pushing the partner out (it is
                // redrawn every other second, on odd or even seconds)
                EngineFixture.Wait(() => System.Text.RegularExpressions.Regex.IsMatch(phone.DisplayLine1, "00:00:0[1-9]"), "the duration running");
                // The partner's name still leads the first line while the duration runs.
                Assert.StartsWith("Ida Jung", phone.DisplayLine1);
                connection.CommandManager["Clear"].Invoke();
                EngineFixture.Wait(() => connection.State == ConnectionState.Disconnected, "the call cleared");
            }
            finally
            {
                ConnectionManager.ConnectionAdded -= added;
            }
        }

        [Fact]
        public void ParkedCallIsOfferedAtItsPositionAndComesBackWhenUnparked()
        {
            HfaConnectionService service = m_engine.Service<HfaConnectionService>();
            Siemens.OptiClient.DeviceService.Parking.Manager parking = m_engine.Service<Siemens.OptiClient.DeviceService.DeviceService>().ParkingManager;
            EngineFixture.Wait(() => service.IsConnected, "TAPI in service");
            HfaConnection connection = null;
            ConnectionEventHandler added = delegate(object sender, ConnectionEventArgs e) { connection = e.Connection as HfaConnection; };
            ConnectionManager.ConnectionAdded += added;
            try
            {
                Assert.True(service.InitConnection(MediaTypes.Audio, new Siemens.Runtime.Uri("1234")).Successful);
                EngineFixture.Wait(() => connection != null && connection.CommandManager["Park"] != null, "the call answered");
                // connection is overwritten by the next ConnectionAdded, so the parked call is
                // kept separately.
                HfaConnection parked = connection;
                parked.CommandManager["Park"].Invoke();
                EngineFixture.Wait(() => parked.State == ConnectionState.Disconnected, "the call parked");

                // UnparkAction fills parking.Calls with the calls parked, here one at position 1.
                parking.UnparkAction.Invoke();
                EngineFixture.Wait(() => parking.Calls.Count > 0, "the parked calls");
                Siemens.OptiClient.DeviceService.Parking.Call[] calls = new Siemens.OptiClient.DeviceService.Parking.Call[parking.Calls.Count];
                parking.Calls.CopyTo(calls, 0);
                Assert.Equal(new[] { 1 }, Array.ConvertAll(calls, c => c.Nr));

                // Taking the parked call back arrives as a new connection, different from parked.
                calls[0].Invoke();
                EngineFixture.Wait(() => connection != parked && connection.CommandManager["Clear"] != null, "the call back");
                Assert.True(m_engine.EngineSaw("parked at 1"));
                // Asked again after the unpark, the list of parked calls is empty.
                parking.UnparkAction.Invoke();
                EngineFixture.Wait(() => parking.Calls.Count == 0, "no call parked");
                connection.CommandManager["Clear"].Invoke();
            }
            finally
            {
                ConnectionManager.ConnectionAdded -= added;
            }
        }

        [Fact]
        public void DeviceServiceTogglesDoNotDisturbAndSwitchesAForwardOnAndOffThroughTapi()
        {
            Siemens.OptiClient.DeviceService.DeviceService device = m_engine.Service<Siemens.OptiClient.DeviceService.DeviceService>();
            EngineFixture.Wait(() => device.IsConnected && device.StatesManager["DoNotDisturb"] != null, "the features from TAPI");
            Command dnd = device.StatesManager["DoNotDisturb"];
            // Do-not-disturb is toggled twice, so the phone ends in its original state.
            bool bBefore = dnd.Checked;
            dnd.Invoke();
            EngineFixture.Wait(() => dnd.Checked != bBefore, "do-not-disturb switched");
            dnd.Invoke();
            EngineFixture.Wait(() => dnd.Checked == bBefore, "do-not-disturb switched back");

            device.ForwardsManager.AddRequest("Unconditional", "5678", "");
            // AddRequest lists the forward under "Unconditional:5678", unchecked until it is
            // invoked.
            Forward forward = (Forward)device.ForwardsManager["Unconditional:5678"];
            Assert.False(forward.Checked);
            forward.Invoke();
            EngineFixture.Wait(() => forward.Checked, "the forward switched on");
            Assert.True(m_engine.EngineSaw("forward 1 to 5678"));

            // Switched off, the forward stays listed unchecked and no other one appears.
            forward.Invoke();
            EngineFixture.Wait(() => m_engine.EngineSaw("forward 1 off"), "the forward switched off");
            EngineFixture.Wait(() => !forward.Checked, "the forward unchecked");
            // Switching off doesn't add a second entry.
            Assert.Single(device.ForwardsManager.Items);
        }

        [Fact]
        public void ForwardSwitchedOnAtThePhoneIsListedThoughNoRuleIsSaved()
        {
            Siemens.OptiClient.DeviceService.DeviceService device = m_engine.Service<Siemens.OptiClient.DeviceService.DeviceService>();
            EngineFixture.Wait(() => device.IsConnected && device.StatesManager["DoNotDisturb"] != null, "the features from TAPI");
            // Saved forwards are deleted first, so only the one reported by the phone can be
            // listed.
            foreach (Forward saved in new List<Command>(device.ForwardsManager.Items))
                device.ForwardsManager.DeleteRequest(saved);

            // the TAPI request takes the way of a forward switched on at the phone: the engine reports it
            m_engine.Provider.MergedTapiWrapper.SetForwarding(Elmerio.OptiClient.HiPath.TapiWrapper.ForwardMode.Unconditional, true, "6789");
            try
            {
                EngineFixture.Wait(() => device.ForwardsManager["Unconditional:6789"] != null && device.ForwardsManager["Unconditional:6789"].Checked, "the forward listed");
            }
            finally
            {
                // Switching off in finally keeps the forward from staying on in the engine for
                // later tests.
                m_engine.Provider.MergedTapiWrapper.SetForwarding(Elmerio.OptiClient.HiPath.TapiWrapper.ForwardMode.Unconditional, false, "");
            }
            EngineFixture.Wait(() => !device.ForwardsManager["Unconditional:6789"].Checked, "the forward switched off");
            // The listed entry is deleted so it doesn't show up in the other tests.
            device.ForwardsManager.DeleteRequest((Forward)device.ForwardsManager["Unconditional:6789"]);
        }
    }
}
