/*
 * Exercises the SIP plugin class SipServiceProvider in several ways. One is the static mapping
 * from SIPFunctionalParameters to SipServiceProviderParameters, another the Start and Stopp life
 * cycle, another the option pages that write back into the parameters. With a registrar user id
 * set, it also places live calls through the audio connection service and the device service's
 * forward and line views, and tries transfer and the blind-transfer switch. The call tests wait
 * with WaitFor for Connected and for the connection to appear in ConnectionManager, and stop the
 * plugin in a finally block. ConnectionManager.Connections is read statically, so each call test
 * expects to find only its own call there.
 */
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Siemens.Communication;
using Siemens.Communication.SipServiceProvider.Parameters;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.SIPFunctional;
using Siemens.OptiClient.SIPFunctional.Options;
using Siemens.OptiClient.SIPFunctional.Params;
using Siemens.Windows.Forms.Items;
using Xunit;
using SipServiceProvider = Siemens.OptiClient.Communication.SipServiceProvider.SipServiceProvider;

namespace Siemens.OptiClient.SipServiceProviderTests
{
    public class SipServiceProviderTests
    {
        [Fact]
        public void PluginParametersMapToCodecsBandwidthAndAccessCodeFeatures()
        {
            SIPFunctionalParameters param = new SIPFunctionalParameters();
            param.Bandwidth.Audio.Codecs.First = CodecsAudio.CodecTypes.G722;
            param.Bandwidth.Audio.Codecs.Second = CodecsAudio.CodecTypes.G711;
            // None for the third codec maps to an empty string, as the assertion below shows.
            param.Bandwidth.Audio.Codecs.Third = CodecsAudio.CodecTypes.None;
            param.Bandwidth.Audio.Codecs.JitterBuffer = 80;
            param.Bandwidth.Download = 2048;
            param.AccessCodes.Pickup.Pickupid = "*8";
            param.AccessCodes.Callback.SetForBusyid = "*6";
            param.AccessCodes.Huntgroup.LoginId = "*41";

            // The static mapping is called directly, with no plugin started.
            SipServiceProviderParameters result = SipServiceProvider.ToServiceProviderParameters(param);

            AudioParameters audio = result.GetAttachedParameter<AudioParameters>();
            Assert.Equal(new[] { "G722", "G711", "" }, new[] { audio.PrimaryAudioCodec, audio.SecondaryAudioCodec, audio.ThirdAudioCodec });
            Assert.Equal(80, audio.JitterBufferSize);
            // H264 comes out as the primary video codec though none is set here. The download
            // bandwidth set above is carried into VideoParameters.
            Assert.Equal("H264", result.GetAttachedParameter<VideoParameters>().PrimaryVideoCodec);
            Assert.Equal(2048, result.GetAttachedParameter<VideoParameters>().DownloadBandwith);
            // Only the pickup and callback-on-busy codes become actions, in that order. The hunt
            // group login code goes to ServerFeatures instead.
            Assert.Equal(new[] { "GroupPickup", "CallBack.SetForBusy" }, result.Actions.Select(a => a.Id));
            Assert.Equal("*41", result.ServerFeatures.HuntingGroup.AccessCodeLogin);

            param.AccessCodes.Pickup.Mode = Pickup.Modes.None;
            // With the pickup mode None the group pickup action is left out, though its access
            // code is still set.
            Assert.DoesNotContain(SipServiceProvider.ToServiceProviderParameters(param).Actions, a => a is ActionGroupPickup);
        }

        [Fact]
        public void PluginStartSetsUpAndRegistersItsProviderAndStopTakesItDown()
        {
            SipServiceProvider plugin = new SipServiceProvider(new SIPFunctionalParameters());
            plugin.Start();
            Assert.NotNull(plugin.ServiceProvider.Parameters as SipServiceProviderParameters);
            // With default parameters there is no registrar user and so no line, which ends the
            // provider in Failed with this text. The plugin reports Disconnected.
            Assert.Equal(ServiceProviderState.Failed, plugin.ServiceProvider.State);
            Assert.Equal("No line is configured.", plugin.ServiceProvider.StateText);
            Assert.Equal(Plugin.States.Disconnected, plugin.State);

            plugin.Stopp();
            // The same provider object, reached again through ServiceProvider, returns to
            // UnInitialized after Stopp.
            Assert.Equal(ServiceProviderState.UnInitialized, plugin.ServiceProvider.State);
        }

        [Fact]
        public void OptionPagesEditTheParameters()
        {
            SIPFunctionalParameters param = new SIPFunctionalParameters();
            var pages = param.CreateOptionControls();
            // The tests below index this order: 0 is the server page, 1 bandwidth, 2 access codes.
            Assert.Equal(new[] { typeof(Siemens.OptiClient.PhoneProviderUtils.Options.Sip.ServerOptionControl), typeof(BandwidthOptionControl), typeof(AccessCodesOptionControl),
                typeof(Siemens.OptiClient.SoundService.Options.Sip.TonesOptionControl), typeof(Siemens.OptiClient.VideoService.Options.SimplifiedVideoSchemasOptionControl) }, pages.Select(p => p.GetType()));

            // With searchAllChildren true, Find searches nested containers by control name. The
            // typed text reaches the parameters only through ApplyChanges.
            pages[0].Controls.Find("textboxRegistrarUserid", true)[0].Text = "4711";
            pages[0].ApplyChanges();
            Assert.Equal("4711", param.Connection.RegistrarUserid);

            pages[2].Controls.Find("textboxPickupPickupId", true)[0].Text = "*8";
            pages[2].ApplyChanges();
            Assert.Equal("*8", param.AccessCodes.Pickup.Pickupid);

            ComboBox second = (ComboBox)pages[1].Controls.Find("comboboxAudioSecond", true)[0];
            // Picks the combo item whose IntItem value equals the G711 enum value as an int.
            second.SelectedItem = second.Items.Cast<IntItem>().First(i => i.Value == (int)CodecsAudio.CodecTypes.G711);
            pages[1].ApplyChanges();
            Assert.Equal(CodecsAudio.CodecTypes.None, param.Bandwidth.Audio.Codecs.Second);
        }

        [Fact]
        public void TheConnectionIsThePrimaryLineAndNoUserNoLine()
        {
            SIPFunctionalParameters param = new SIPFunctionalParameters();
            // With no registrar user id the mapping produces no line at all.
            Assert.Empty(SipServiceProvider.ToServiceProviderParameters(param).Lines);

            param.Connection.RegistrarUserid = "4711";
            // The server string is split at the colon into host pbx.example.com and port 5070.
            param.Connection.RegistrarServer = "pbx.example.com:5070";
            // The password is kept in Base64 in the parameters, and the line carries it decoded as
            // secret.
            param.Connection.RegistrarPassword = Siemens.Runtime.Convert.ToBase64("secret");
            param.LineModes = LineModes.Primary | LineModes.Ringer;
            Siemens.Communication.SipServiceProvider.Parameters.Line line = SipServiceProvider.ToServiceProviderParameters(param).Lines.Single();
            Assert.Equal("4711", line.User);
            Assert.Equal("pbx.example.com", line.Registrar.Host);
            Assert.Equal(5070, line.Registrar.Port);
            Assert.Equal("secret", line.Authentification.Password);
            Assert.Equal(LineModes.Primary | LineModes.Ringer, line.LineModes);
        }

        [Fact]
        public void ACallOfTheConnectionServiceIsAConnectionThatFollowsItAndEndsWithIt()
        {
            SIPFunctionalParameters param = new SIPFunctionalParameters();
            param.Connection.RegistrarUserid = "4711";
            SipServiceProvider plugin = new SipServiceProvider(param);
            plugin.Start();
            try
            {
                // Start returns before the plugin is Connected, so the call waits for that state
                // first.
                WaitFor(() => plugin.State == Plugin.States.Connected);
                // True means the call was placed. The connection shows up later in
                // ConnectionManager, hence the next wait.
                Assert.True(plugin.AudioConnectionService.InitConnection(Siemens.OptiClient.Base.MediaTypes.Audio, "1234"));
                WaitFor(() => ConnectionManager.Connections.Any(c => c.State == ConnectionState.Connected));
                // Single also checks that no other connection is open at this point.
                Connection connection = ConnectionManager.Connections.Single();
                Assert.Equal("1234", connection.Remote.Uri.Address);

                // After Clear the connection leaves ConnectionManager, but the held object still
                // reports Disconnected.
                connection.CommandManager.GetCommand("Clear").Invoke();
                WaitFor(() => ConnectionManager.Connections.Length == 0);
                Assert.Equal(ConnectionState.Disconnected, connection.State);
            }
            finally
            {
                plugin.Stopp();
            }
        }

        [Fact]
        public void TheDeviceForwardsAreTheProvidersForwardFeaturesSwitchedThroughThem()
        {
            SIPFunctionalParameters param = new SIPFunctionalParameters();
            param.Connection.RegistrarUserid = "4712";
            SipServiceProvider plugin = new SipServiceProvider(param);
            plugin.Start();
            try
            {
                // The device service is found among the plugin's services. Its forwards manager
                // works on the provider's DeviceForward features.
                DeviceService.Forwards.Manager forwards = plugin.GetServices().OfType<DeviceService.DeviceService>().Single().ForwardsManager;
                // Adding Busy to 201 creates a provider feature and an item keyed by joining mode
                // and destination, Busy:201.
                forwards.AddRequest("Busy", "201", "");
                DeviceForward feature = plugin.ServiceProvider.DeviceFeatureManager.Features.OfType<DeviceForward>().Single();
                Assert.Equal(DeviceForward.Modes.Busy, feature.Mode);
                DeviceService.Forwards.Forward forward = (DeviceService.Forwards.Forward)forwards["Busy:201"];
                // The item text is German for busy to the destination.
                Assert.Equal("Besetzt zu 201", forward.Text);

                // Invoke toggles. The first call turns the feature, the item and the line's
                // ForwardState on, and the second turns them off.
                forward.Invoke();
                Assert.True(feature.Checked);
                Assert.True(forward.Checked);
                Assert.True(plugin.ServiceProvider.LineManager.Lines.Single().ForwardState);
                forward.Invoke();
                Assert.False(forward.Checked);
                Assert.False(plugin.ServiceProvider.LineManager.Lines.Single().ForwardState);

                forwards.DeleteRequest(forward);
                // Deleting the item also removes the provider feature, leaving both lists empty.
                Assert.Empty(plugin.ServiceProvider.DeviceFeatureManager.Features);
                Assert.Empty(forwards.Items);
            }
            finally
            {
                plugin.Stopp();
            }
        }

        [Fact]
        public void TheDeviceLinesAreTheProvidersLinesWithTheirCalls()
        {
            SIPFunctionalParameters param = new SIPFunctionalParameters();
            param.Connection.RegistrarUserid = "4713";
            SipServiceProvider plugin = new SipServiceProvider(param);
            plugin.Start();
            try
            {
                WaitFor(() => plugin.State == Plugin.States.Connected);
                // One line is expected, the primary line built from the connection settings, with
                // the user id as both id and text.
                DeviceService.Lines.Line line = (DeviceService.Lines.Line)plugin.GetServices().OfType<DeviceService.DeviceService>().Single().LinesManager.Items.Single();
                Assert.Equal(new[] { "4713", "4713" }, new[] { line.Id, line.Text });
                Assert.True(line.Enabled);
                Assert.Equal(DeviceService.Lines.Line.Modes.Primary, line.Mode);

                Assert.True(plugin.AudioConnectionService.InitConnection(Siemens.OptiClient.Base.MediaTypes.Audio, "1234"));
                // The line goes to Action while it carries the call, and its Connections list the
                // call's remote address.
                WaitFor(() => line.LineState == DeviceService.Lines.Line.LineStates.Action);
                Assert.Equal("1234", line.Connections.Items.Single().Remote.Uri.Address);

                ConnectionManager.Connections.Single().CommandManager.GetCommand("Clear").Invoke();
                // After Clear the line returns to Idle and its Connections empty out.
                WaitFor(() => line.LineState == DeviceService.Lines.Line.LineStates.Idle);
                Assert.Empty(line.Connections.Items);
            }
            finally
            {
                plugin.Stopp();
            }
        }

        [Fact]
        public void TheConnectionsTransferToPutsTheFarEndThroughToTheDestinationAndEndsTheCallHere()
        {
            SIPFunctionalParameters param = new SIPFunctionalParameters();
            param.Connection.RegistrarUserid = "4714";
            SipServiceProvider plugin = new SipServiceProvider(param);
            plugin.Start();
            try
            {
                WaitFor(() => plugin.State == Plugin.States.Connected);
                // The return value is not checked here; the wait below shows the call connected.
                plugin.AudioConnectionService.InitConnection(Siemens.OptiClient.Base.MediaTypes.Audio, "5551234");
                WaitFor(() => ConnectionManager.Connections.Any(c => c.State == ConnectionState.Connected));
                Connection connection = ConnectionManager.Connections.Single();

                // The destination is this line itself, so the far end's call put through shows here.
                Siemens.OptiClient.Common.Commands.Command transfer = connection.CommandManager.GetCommand("TransferTo");
                // The first parameter of TransferTo holds the destination and must be set before
                // Invoke.
                transfer.Params[0].Value = "4714";
                transfer.Invoke();
                WaitFor(() => connection.State == ConnectionState.Disconnected);
                // The comparison with the old connection shows the far end, 5551234, arrived as a
                // new call.
                WaitFor(() => ConnectionManager.Connections.Any(c => c != connection && c.Remote.Uri.Address == "5551234"));
            }
            finally
            {
                plugin.Stopp();
            }
        }

        [Fact]
        public void WithBlindTransferDisabledAConnectedCallOffersNoTransferTo()
        {
            SIPFunctionalParameters param = new SIPFunctionalParameters();
            param.Connection.RegistrarUserid = "4715";
            // With this set, a connected call still offers Clear but GetCommand returns null for
            // TransferTo.
            param.Functions.Switching.BlindTransferDisabled = true;
            SipServiceProvider plugin = new SipServiceProvider(param);
            plugin.Start();
            try
            {
                WaitFor(() => plugin.State == Plugin.States.Connected);
                plugin.AudioConnectionService.InitConnection(Siemens.OptiClient.Base.MediaTypes.Audio, "5551234");
                WaitFor(() => ConnectionManager.Connections.Any(c => c.State == ConnectionState.Connected));
                Connection connection = ConnectionManager.Connections.Single();
                Assert.NotNull(connection.CommandManager.GetCommand("Clear"));
                Assert.Null(connection.CommandManager.GetCommand("TransferTo"));
            }
            finally
            {
                plugin.Stopp();
            }
        }

        /// <summary>
        /// Polls every 50 ms for at most 10 seconds of clock time, then asserts once more. A
        /// condition that never turns true fails the test instead of hanging it. The condition runs
        /// many times, so it should only read state.
        /// </summary>
        static void WaitFor(System.Func<bool> condition)
        {
            System.DateTime end = System.DateTime.Now.AddSeconds(10);
            while (!condition() && System.DateTime.Now < end)
                Thread.Sleep(50);
            Assert.True(condition());
        }
    }
}
