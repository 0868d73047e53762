/*
 * Integration tests drive the one shared Softphone, mostly through its named pipe
 * "ODCSoftphoneRequestChannel". A Caller connected to that pipe sends requests as XmlSerializer
 * text of an IpcMsg and decodes every reply and event that comes back into one list. Tests then
 * poll that list with WaitFor until a match appears or 15 seconds pass. All tests in the
 * "Softphone" collection share one SoftphoneFixture, and several of them end by waiting for the
 * phone's SIP provider to return to UnInitialized. MapperTests check the conversions between
 * communication types and remote-control types and need no phone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using Elmerio.Softphone;
using Siemens.Communication;
using Siemens.Communication.VirtualSipServiceProvider;
using Siemens.Net.Ipc;
using Siemens.Net.Ipc.NamedPipeServer;
using Siemens.OptiClient.SIPFunctional;
using Siemens.Platform.VirtualChannel;
using Siemens.Platform.VirtualChannel.Communication;
using Xunit;
using Remote = Siemens.OptiClient.RemoteControlObjects;
using SipPlugin = Siemens.OptiClient.Communication.SipServiceProvider.SipServiceProvider;

namespace Elmerio.Softphone.Tests
{
    /// <summary>
    /// One softphone per process (it is a singleton); its watchdog is switched off, so the tests
    /// need not ping it.
    /// </summary>
    public class SoftphoneFixture
    {
        public SoftphoneFixture()
        {
            // CreateSubKey opens the key or creates it. The value exists only while the Softphone
            // is constructed and is deleted right afterwards, even if it was set before.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Siemens\openScape"))
            {
                key.SetValue("VDIPingCancelled", 1);
                Phone = new Softphone();
                key.DeleteValue("VDIPingCancelled");
            }
        }

        public Softphone Phone { get; private set; }
    }

    /// <summary>
    /// xUnit creates one SoftphoneFixture for every class marked [Collection("Softphone")] and does
    /// not run those classes in parallel, so the singleton phone is never driven by two tests at
    /// once.
    /// </summary>
    [CollectionDefinition("Softphone")]
    public class SoftphoneCollection : ICollectionFixture<SoftphoneFixture>
    {
    }

    /// <summary>
    /// A client of the softphone's pipe: collects the replies and events.
    /// </summary>
    class Caller : IMessageListener, IConnectionStateListener, IChannelWriter
    {
        /// <summary>
        /// Items grows only; nothing is ever removed, so every reply and event a Caller has
        /// received stays findable for the rest of its test.
        /// </summary>
        public List<object> Items = new List<object>();
        /// <summary>
        /// Set on the pipe's thread and polled by WaitFor on the test thread.
        /// </summary>
        public bool Connected;

        /// <summary>
        /// Only the Item of the IpcMsg envelope is kept. A text that is not an IpcMsg makes
        /// Deserialize throw here, and nothing is added.
        /// </summary>
        public void handleMessage(string msg)
        {
            object item = ((Remote.IpcMsg)new XmlSerializer(typeof(Remote.IpcMsg)).Deserialize(new StringReader(msg))).Item;
            lock (this) Items.Add(item);
        }

        /// <summary>
        /// When a Caller is handed to the phone directly as a channel, the phone's events come in
        /// through Write. They land in the same list as messages from the pipe, so one class serves
        /// both kinds of test.
        /// </summary>
        public void Write(string msg)
        {
            handleMessage(msg);
        }

        public void onConnectionStateChanged(ConnectionState state)
        {
            // Any state other than CONNECTED, such as a disconnect, sets this back to false.
            Connected = state == ConnectionState.CONNECTED;
        }

        /// <summary>
        /// Returns the first item of type T that matches, or null if none does. Because Items only
        /// accumulates, tests tell their replies apart by distinct correlation ids (1, 2 and 3).
        /// </summary>
        public T Find<T>(Func<T, bool> match) where T : class
        {
            lock (this) return Items.OfType<T>().FirstOrDefault(match);
        }
    }

    [Collection("Softphone")]
    public class SoftphoneTests
    {
        private readonly Softphone _phone;

        public SoftphoneTests(SoftphoneFixture fixture)
        {
            _phone = fixture.Phone;
        }

        static void WaitFor(Func<bool> condition)
        {
            // Checks the condition every 50 ms for up to 15 seconds. A condition that turns true
            // after 120 ms is seen at the fourth check, about 150 ms in.
            DateTime end = DateTime.Now.AddSeconds(15);
            while (!condition() && DateTime.Now < end)
                Thread.Sleep(50);
            // Checks once more after the loop, so a timeout fails the test instead of returning
            // quietly.
            Assert.True(condition());
        }

        static string ToXml(Remote.Request request)
        {
            // The same envelope that handleMessage unpacks, so requests and replies travel in one
            // XML format.
            Remote.IpcMsg msg = new Remote.IpcMsg();
            msg.Item = request;
            StringWriter writer = new StringWriter();
            new XmlSerializer(typeof(Remote.IpcMsg)).Serialize(writer, msg);
            return writer.ToString();
        }

        static SIPFunctionalParameters Line4711()
        {
            // Only the registrar user id is set. The make-call tests address this line as LineId
            // "4711", and the test on line "0815" expects an error.
            SIPFunctionalParameters param = new SIPFunctionalParameters();
            param.Connection.RegistrarUserid = "4711";
            return param;
        }

        [Fact]
        public void RegisterAndMakeCallGoToTheirProcessorsAreAnsweredAndTheCallsEventsFollow()
        {
            // The softphone's provider gets these parameters converted by the SIP plug-in before
            // Initialize, and the pipe client then registers it.
            _phone.SipServiceProvider.Parameters = SipPlugin.ToServiceProviderParameters(Line4711());
            _phone.SipServiceProvider.Initialize();
            Caller caller = new Caller();
            // The Guid keeps each client's name unique, so clients from different tests do not
            // clash on the shared pipe.
            PipeManagerBiDirectionClient client = new PipeManagerBiDirectionClient("ODCSoftphoneRequestChannel", "SoftphoneTest" + Guid.NewGuid().ToString("N"), caller, caller);
            client.Initialize();
            try
            {
                // Nothing is written until the pipe reports CONNECTED.
                WaitFor(() => caller.Connected);
                client.Write(ToXml(new Remote.RegisterSipServiceRequest { correlationId = 1 }));
                // A reply is matched to its request by correlationId alone; its type is checked
                // only afterwards.
                WaitFor(() => caller.Find<Remote.Reply>(r => r.correlationId == 1) != null);
                Remote.Reply registered = caller.Find<Remote.Reply>(r => r.correlationId == 1);
                Assert.IsType<Remote.RegisterSipServiceReply>(registered);
                Assert.Null(registered.exceptionOccured);
                // The reply and the provider's state are awaited separately, and the state change
                // must also have reached this client as an event.
                WaitFor(() => _phone.SipServiceProvider.State == ServiceProviderState.Registered);
                Assert.NotNull(caller.Find<Remote.SipServiceProviderStateChangedEvent>(e => e.State == Remote.ServiceProviderState.Registered));

                client.Write(ToXml(new Remote.MakeCallRequest { correlationId = 2, LineId = "4711", destination = "1234", mediaTypes = new[] { Remote.MediaTypes.Audio } }));
                WaitFor(() => caller.Find<Remote.Reply>(r => r.correlationId == 2) != null);
                Remote.Reply made = caller.Find<Remote.Reply>(r => r.correlationId == 2);
                Assert.IsType<Remote.MakeCallReply>(made);
                Assert.Null(made.exceptionOccured);
                WaitFor(() => caller.Find<Remote.CallStateChangedEvent>(e => e.state == Remote.CallState.Connected) != null);
                // Takes the first CallAddedEvent of any call; this Caller has made only one call.
                Remote.CallAddedEvent added = caller.Find<Remote.CallAddedEvent>(e => true);
                Assert.Equal("1234", added.call.RemoteUri.Address);
                // Single throws unless the phone holds exactly one call, so a call left over from
                // another test also fails here.
                Assert.Equal(added.callId, _phone.CallManager.Calls.Single().Id);
            }
            finally
            {
                client.Stop();
            }
            // The test expects the provider to be back in UnInitialized once the client has
            // stopped, leaving the shared phone as the next test expects it.
            WaitFor(() => _phone.SipServiceProvider.State == ServiceProviderState.UnInitialized);
        }

        [Fact]
        public void ARequestThatIsNoIpcMessageIsAnsweredWithAnError()
        {
            Caller caller = new Caller();
            PipeManagerBiDirectionClient client = new PipeManagerBiDirectionClient("ODCSoftphoneRequestChannel", "SoftphoneTest" + Guid.NewGuid().ToString("N"), caller, caller);
            client.Initialize();
            try
            {
                WaitFor(() => caller.Connected);
                // Truncated XML. It carries no correlation id, so the error reply is expected with
                // -1.
                client.Write("<IpcMsg><Item");
                WaitFor(() => caller.Find<Remote.ErrorReply>(r => r.correlationId == -1) != null);
            }
            finally
            {
                client.Stop();
            }
        }

        [Fact]
        public void AMakeCallOnAnUnknownLineIsAnsweredWithAnError()
        {
            Caller caller = new Caller();
            PipeManagerBiDirectionClient client = new PipeManagerBiDirectionClient("ODCSoftphoneRequestChannel", "SoftphoneTest" + Guid.NewGuid().ToString("N"), caller, caller);
            client.Initialize();
            try
            {
                WaitFor(() => caller.Connected);
                client.Write(ToXml(new Remote.MakeCallRequest { correlationId = 3, LineId = "0815", destination = "1234", mediaTypes = new[] { Remote.MediaTypes.Audio } }));
                WaitFor(() => caller.Find<Remote.Reply>(r => r.correlationId == 3) != null);
                // If the reply to id 3 were of another type, Find would give null and this line
                // would throw, which also fails the test.
                Assert.NotNull(caller.Find<Remote.MakeCallReply>(r => r.correlationId == 3).exceptionOccured);
            }
            finally
            {
                client.Stop();
            }
        }

        [Fact]
        public void TheBridgesWriteEventsToAConnectedClientsChannelAndNotAfterItLeft()
        {
            Caller channel = new Caller();
            // The Caller is registered straight with the remote-control service, with no pipe, so
            // events reach it through Write.
            _phone._remoteControlService.OnClientConnected(channel);
            _phone.SipServiceProvider.Parameters = SipPlugin.ToServiceProviderParameters(Line4711());
            _phone.SipServiceProvider.Initialize();
            WaitFor(() => channel.Find<Remote.SipServiceProviderStateChangedEvent>(e => e.State == Remote.ServiceProviderState.Initialized) != null);

            _phone._remoteControlService.OnClientDisconnected(channel);
            // The count is taken after the client left, so any event written during UnInitialize
            // would raise it.
            int iCount = channel.Items.Count;
            _phone.SipServiceProvider.UnInitialize();
            Assert.Equal(ServiceProviderState.UnInitialized, _phone.SipServiceProvider.State);
            Assert.Equal(iCount, channel.Items.Count);
        }

        [Fact]
        public void TheVirtualProviderRegistersTheSoftphonesLineAndItsCallComesBackAsEvents()
        {
            // The plug-in model's service manager gets a PipeVirtualChannel as IVirtualChannel
            // before the virtual provider is built.
            Siemens.Platform.PluginModel.GetInstance().ServiceManager.AddService(typeof(IVirtualChannel), new PipeVirtualChannel(null));
            VirtualServiceProvider provider = new VirtualServiceProvider(Line4711());
            provider.Parameters = SipPlugin.ToServiceProviderParameters(Line4711());
            provider.Initialize();
            provider.Register();
            // Both conditions are needed: the provider must be Registered and its line list must
            // hold exactly one line.
            WaitFor(() => provider.State == ServiceProviderState.Registered && provider.LineManager.Lines.Length == 1);
            Assert.Equal(LineState.Registered, provider.LineManager.Lines[0].State);

            provider.LineManager.Lines[0].MakeCall("1234", MediaTypes.Audio);
            WaitFor(() => provider.CallManager.Calls.Length == 1 && provider.CallManager.Calls[0].State == CallState.Connected);
            Call call = provider.CallManager.Calls[0];
            // The virtual provider's call carries the same id as the softphone's only call, so
            // both sides describe one call.
            Assert.Equal(_phone.CallManager.Calls.Single().Id, call.Id);

            // The call is cleared through its command collection by name. The wait below then
            // requires the call to be gone on both sides.
            call.CommandCollection["Clear"].Invoke();
            WaitFor(() => provider.CallManager.Calls.Length == 0 && _phone.CallManager.Calls.Length == 0);
            provider.UnInitialize();
            WaitFor(() => _phone.SipServiceProvider.State == ServiceProviderState.UnInitialized);
        }
    }

    public class MapperTests
    {
        [Fact]
        public void LineModesTravelByNameAndASetOfModesAsItsLowest()
        {
            Assert.Equal(LineModes.Ringer, LineModeHelper.ToLineModes(Remote.LineModes.Ringer));
            // Primary | Ringer gives Primary, which the test name calls the lowest mode of the
            // set. None maps to None.
            Assert.Equal(Remote.LineModes.Primary, LineModeHelper.ToRemoteLineModes(LineModes.Primary | LineModes.Ringer));
            Assert.Equal(Remote.LineModes.None, LineModeHelper.ToRemoteLineModes(LineModes.None));
        }

        [Fact]
        public void ARemoteCallGetsAHandlerForEachOfItsMedia()
        {
            // As the asserts below show, MediaDirections 3 becomes Send | Receive and 2 becomes
            // Receive.
            Remote.Call remote = new Remote.Call { Id = "c1", State = Remote.CallState.Connected, MediaHandler = new[] {
                new Remote.MediaHandler { Type = Remote.MediaHandlerType.Audio, MediaDirections = 3 },
                new Remote.MediaHandler { Type = Remote.MediaHandlerType.Video, MediaDirections = 2, Secure = true } } };

            Call call = CallHelper.ToCommunicationCall(remote);

            Assert.Equal(2, call.MediaHandler.Length);
            Assert.Equal(MediaDirections.Send | MediaDirections.Receive, call.MediaHandler.OfType<IAudioMediaHandler>().Single().MediaDirections);
            IVideoMediaHandler video = call.MediaHandler.OfType<IVideoMediaHandler>().Single();
            Assert.Equal(MediaDirections.Receive, video.MediaDirections);
            Assert.True(video.Secure);
            Assert.Equal(CallState.Connected, call.State);
        }

        [Fact]
        public void TheProvidersStateGoesByValueWhateverItsName()
        {
            // The mapping goes by number and not by name: Active becomes the remote member with
            // its value, Registered, and Connected becomes Initialized.
            Assert.Equal(Remote.ServiceProviderState.Registered, SipServiceProviderHelper.CreateOnStateChanged(ServiceProviderState.Active).State);
            Assert.Equal(Remote.ServiceProviderState.Initialized, SipServiceProviderHelper.CreateOnStateChanged(ServiceProviderState.Connected).State);
        }
    }
}
