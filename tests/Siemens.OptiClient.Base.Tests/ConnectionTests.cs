/*
 * Tests the client's static connection managers with a test provider plugin and a test call. A
 * provider offers three connection services that differ in media types, address format and
 * priority. The tests check which service the manager picks for a media type and address. A test
 * call driven by its own setters checks state, audio and remote events, command handling, focus
 * among calls, and how a broadcast message is counted. Handlers and connections go into static
 * managers, so each test removes them in finally.
 */
using System;
using System.Collections.Generic;
using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;
using Siemens.Runtime;
using Xunit;

namespace Siemens.OptiClient.Base.Tests
{
    /// <summary>
    /// A connection service that takes the addresses of one format, or every address without one.
    /// </summary>
    public class FormatConnectionService : ConnectionService
    {
        /// <summary>
        /// Holds the full URI of each address this service was asked to connect, in call order.
        /// </summary>
        public readonly List<string> Destinations = new List<string>();
        private readonly string m_sFormat;

        public FormatConnectionService(Plugin plugin, MediaTypes eMediaTypes, string sId, int iPriority, string sFormat)
        :   base(plugin, true, eMediaTypes, sId, sId)
        {
            // In the test below, the service with the lowest priority number wins among those that
            // accept a request.
            Priority = iPriority;
            m_sFormat = sFormat;
        }

        public override ResultArgs CanInitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
        {
            // A null format accepts any address. Otherwise the URI's Format must equal it exactly,
            // for example "tel".
            return new ResultArgs(m_sFormat == null || uriDestination.Format == m_sFormat);
        }

        public override ResultArgs InitConnection(MediaTypes eMediaType, Siemens.Runtime.Uri uriDestination)
        {
            // Records the destination and always reports success.
            Destinations.Add(uriDestination.FullUri);
            return new ResultArgs(true);
        }
    }

    /// <summary>
    /// Gives the plugin type its description and parameter type, so PluginType can load the class
    /// from this assembly.
    /// </summary>
    [PluginDescription("Connections provider")]
    [Siemens.OptiClient.Serialization.Parameter(typeof(Siemens.OptiClient.Serialization.Parameter))]
    public class ConnectionsProvider : Provider
    {
        public readonly FormatConnectionService AnyAudio;
        public readonly FormatConnectionService TelAudio;
        public readonly FormatConnectionService Mail;

        public ConnectionsProvider(Siemens.OptiClient.Serialization.Parameter param) : base(param)
        {
            // AnyAudio (5) is the fallback for audio. TelAudio (1) takes audio and video but only
            // "tel" addresses. Mail (0) takes mail without a format check.
            AnyAudio = new FormatConnectionService(this, MediaTypes.Audio, "Connection.AnyAudio", 5, null);
            TelAudio = new FormatConnectionService(this, MediaTypes.Audio | MediaTypes.Video, "Connection.TelAudio", 1, "tel");
            Mail = new FormatConnectionService(this, MediaTypes.MailTo, "Connection.Mail", 0, null);
            // Set at construction, since the test queries the services right after CreateProvider.
            IsConnected = true;
        }

        public override IEnumerable<Service> GetServices()
        {
            yield return AnyAudio;
            yield return TelAudio;
            yield return Mail;
        }
    }

    /// <summary>
    /// A call whose service sets its states.
    /// </summary>
    public class TestCall : AudioConnection
    {
        /// <summary>
        /// The call starts at the current UTC time, with no modes, on the given line, with the name
        /// "Line " plus the line id.
        /// </summary>
        public TestCall(string sLineId) : base(DateTime.UtcNow, Modes.None, sLineId, "Line " + sLineId) { }

        /// <summary>
        /// These public setters let the test drive states that the base class only lets derived
        /// classes change.
        /// </summary>
        public void Set(ConnectionState eState) { State = eState; }
        public void Set(AudioConnectionState eAudioState) { AudioState = eAudioState; }
        public void Set(RemoteStates efRemoteState) { RemoteState = efRemoteState; }
        public void SetDefault(AudioCommand command) { DefaultCommand = command; }
        /// <summary>
        /// The display name "Jane Roe" is what Remote.Text shows in the event log below.
        /// </summary>
        public void SetRemote(string sUri) { ChangeRemoteEndPoint(new Siemens.Runtime.Uri("tel", sUri, "", "", "Jane Roe")); }
    }

    public class ConnectionTests
    {
        [Fact]
        public void ManagerConnectsThroughTheServiceOfLowestPriorityThatTakesTheMediaTypeAndAddress()
        {
            // The provider is built through the plugin manager with parameters serialised to a
            // temp file. The finally block destroys it and deletes the file even when an assertion
            // fails.
            PluginType type = PluginType.GetTypeFromFile(typeof(ConnectionsProvider).Assembly.Location, typeof(ConnectionsProvider).FullName);
            string sFile = System.IO.Path.GetTempFileName();
            ConnectionsProvider provider = (ConnectionsProvider)PluginManager.ProviderPlugins.CreateProvider(type.CreateParameter(new Siemens.Runtime.Serialization.XmlFileSerializer(sFile)), type);
            try
            {
                // TelAudio (1) is chosen over AnyAudio (5) for calls, and Mail (0) for mail.
                // Nothing handles chat, so the result is null.
                Assert.Same(provider.TelAudio, ConnectionServiceManager.GetConnectionService(MediaTypes.Call));
                Assert.Same(provider.Mail, ConnectionServiceManager.GetConnectionService(MediaTypes.Mail));
                Assert.Null(ConnectionServiceManager.GetConnectionService(MediaTypes.Chat));

                // An address without a scheme is recorded as "tel:+4989 4711", so TelAudio takes
                // it.
                Assert.True(ConnectionServiceManager.InitConnection(MediaTypes.Audio, "+4989 4711"));
                // A "sip" address fails TelAudio's format check and falls through to AnyAudio.
                Assert.True(ConnectionServiceManager.InitConnection(MediaTypes.Phone, "sip:alice@example.com"));
                Assert.True(ConnectionServiceManager.InitConnection(MediaTypes.Video, "tel:+49894712"));
                // Only TelAudio handles video, and it refuses "sip", so the check is false. Chat
                // has no service at all.
                Assert.False(ConnectionServiceManager.CanInitConnection(MediaTypes.Video, "sip:alice@example.com"));
                Assert.False(ConnectionServiceManager.InitConnection(MediaTypes.Chat, "sip:alice@example.com"));

                Assert.Equal(new[] { "tel:+4989 4711", "tel:+49894712" }, provider.TelAudio.Destinations);
                Assert.Equal(new[] { "sip:alice@example.com" }, provider.AnyAudio.Destinations);
                Assert.Empty(provider.Mail.Destinations);
            }
            finally
            {
                PluginManager.ProviderPlugins.DestroyProvider(provider);
                System.IO.File.Delete(sFile);
            }
        }

        [Fact]
        public void CallAnnouncesItsStatesAndOffersItsCommandsUntilItEnds()
        {
            TestCall call = new TestCall("L1");
            List<string> events = new List<string>();
            // ConnectionManager is static, so both handlers ignore events for other connections.
            ConnectionEventHandler stateChanged = (s, e) => { if (e.Connection == call) events.Add("manager " + call.State); };
            ConnectionEventHandler removed = (s, e) => { if (e.Connection == call) events.Add("removed"); };
            ConnectionManager.ConnectionStateChanged += stateChanged;
            ConnectionManager.ConnectionRemoved += removed;
            call.StateChanged += (s, e) => events.Add("state " + call.State);
            call.AudioStateChanged += (s, e) => events.Add("audio " + call.AudioState);
            call.RemoteEndPointChanged += (s, e) => events.Add("remote " + call.Remote.Text);
            try
            {
                ConnectionManager.Add(call);
                // Adding the same call twice leaves a single entry in the audio connection list.
                ConnectionManager.Add(call);
                Assert.Single(Array.FindAll(AudioConnectionManager.AudioConnections, c => c == call));

                AudioCommand accept = new AudioCommand(AudioCommand.Predefined.Accept, 1);
                call.AddCommand(accept);
                // A second command with the same id "Accept" replaces the first, as the text
                // "Take" shows. Re-adding the predefined command then puts it back before it
                // becomes the default.
                call.AddCommand(new AudioCommand("Accept", 2, "Take", ""));
                Assert.Equal("Take", call.CommandManager.GetCommand("Accept").Text);
                call.AddCommand(accept);
                call.SetDefault(accept);

                call.SetRemote("+49894711");
                call.Set(ConnectionState.Offering);
                // Setting the same state value again produces no further event.
                call.Set(ConnectionState.Offered);
                DateTime dtBefore = DateTime.UtcNow;
                call.Set(ConnectionState.Connected);
                Assert.True(call.ConnectedDateTime >= dtBefore);
                call.Set(AudioConnection.AudioConnectionState.Streaming);
                // Remote state changes raise none of the events logged here.
                call.Set(AudioConnection.RemoteStates.OnHold | AudioConnection.RemoteStates.Connferenced);
                Assert.True((call.RemoteState & AudioConnection.RemoteStates.OnHold) > 0);

                // Removing the command that is the default also clears DefaultCommand.
                call.RemoveCommand(accept);
                Assert.False(call.CommandManager.ContainsKey("Accept"));
                Assert.Null(call.DefaultCommand);

                call.AddCommand(new AudioCommand(AudioCommand.Predefined.Transfer, 3));
                // Clear terminates the call, empties its commands and takes it out of
                // ConnectionManager, which raises the "removed" event.
                call.Clear();
                Assert.Equal(ConnectionState.Terminated, call.State);
                Assert.Empty(call.CommandManager.Items);
                Assert.DoesNotContain(call, ConnectionManager.Connections);
            }
            finally
            {
                ConnectionManager.ConnectionStateChanged -= stateChanged;
                ConnectionManager.ConnectionRemoved -= removed;
                // The call is removed again in case an assertion failed before Clear.
                ConnectionManager.Remove(call);
            }
            // Offered and Offering, Terminated and Disconnected are one value each.
            Assert.Equal(new[] { "remote Jane Roe", "state " + ConnectionState.Offered, "manager " + ConnectionState.Offered, "state Connected", "manager Connected",
                                 "audio Streaming", "state " + ConnectionState.Terminated, "manager " + ConnectionState.Terminated, "removed" }, events.ToArray());
        }

        [Fact]
        public void FocusIsOnTheNewestCallNotOnHold()
        {
            TestCall first = new TestCall("L1");
            TestCall second = new TestCall("L2");
            ConnectionManager.Add(first);
            // Second was added last, so it is the newest call.
            ConnectionManager.Add(second);
            try
            {
                // Putting the older call into Dialing does not take focus from the newer one.
                first.Set(ConnectionState.Dialing);
                Assert.Same(second, AudioConnectionManager.GetFocusedConnection());
                // Once second is on hold, the focus passes to first.
                second.Set(AudioConnection.AudioConnectionState.OnHold);
                Assert.True(AudioConnectionManager.IsInHold(second));
                Assert.Same(first, AudioConnectionManager.GetFocusedConnection());
                // GetConnection finds a call by state and returns null when none is in that state.
                Assert.Same(first, AudioConnectionManager.GetConnection(ConnectionState.Dialing));
                Assert.Null(AudioConnectionManager.GetConnection(ConnectionState.Ringback));
            }
            finally
            {
                ConnectionManager.Remove(first);
                ConnectionManager.Remove(second);
            }
        }

        [Fact]
        public void MessageReachesEveryHandlerAndCountsThoseThatTookIt()
        {
            List<string> received = new List<string>();
            // The handler takes only Phone messages that no earlier handler has counted. lReceived
            // is passed by reference, so every handler of one send shares it.
            Messenger.OnMessage take = delegate(MediaTypes eMediaTypes, string sCommand, string sId, bool bTest, ref long lReceived, ref Messenger.MsgReturnResults eResult, System.Collections.Hashtable colhtRequest, ref System.Collections.Hashtable colhtResponse)
            {
                if (eMediaTypes == MediaTypes.Phone && lReceived == 0)
                {
                    received.Add(sCommand + " " + sId);
                    lReceived++;
                }
            };
            Messenger.Message += take;
            // Subscribing twice runs the handler twice per message. The second run sees lReceived
            // at 1 and skips, so the count stays 1.
            Messenger.Message += take;
            try
            {
                // The handler counts this Audio send, so it receives the media type as Phone.
                Assert.Equal(1, Messenger.SendMessage(MediaTypes.Audio, "RedButton_Click", "1"));
                // Chat does not match Phone, so no handler takes it and the count is 0.
                Assert.Equal(0, Messenger.SendMessage(MediaTypes.Chat, "RedButton_Click", "2"));
            }
            finally
            {
                // Each subscription needs its own removal.
                Messenger.Message -= take;
                Messenger.Message -= take;
            }
            Assert.Equal(new[] { "RedButton_Click 1" }, received.ToArray());
        }
    }
}
