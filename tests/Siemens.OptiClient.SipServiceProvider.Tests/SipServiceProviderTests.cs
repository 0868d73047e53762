using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Siemens.Communication;
using Siemens.OptiClient.Audio;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.PhoneProviderUtils.Options.Sip;
using Siemens.Communication.SipServiceProvider.Parameters;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.SIPFunctional;
using Siemens.OptiClient.SIPFunctional.Options;
using Siemens.OptiClient.SIPFunctional.Params;
using Siemens.Windows.Forms.Items;
using Xunit;
using SipServiceProvider = Siemens.OptiClient.Communication.SipServiceProvider.SipServiceProvider;
using MediaTypes = Siemens.OptiClient.Base.MediaTypes;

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
            param.Bandwidth.Audio.Codecs.Third = CodecsAudio.CodecTypes.None;
            param.Bandwidth.Audio.Codecs.JitterBuffer = 80;
            param.Bandwidth.Download = 2048;
            param.AccessCodes.Pickup.Pickupid = "*8";
            param.AccessCodes.Callback.SetForBusyid = "*6";
            param.AccessCodes.Huntgroup.LoginId = "*41";
            param.Connection.RegistrarUserid = "4000";
            param.Connection.RegistrarServer = "pbx.example.com:5070";

            SipServiceProviderParameters result = SipServiceProvider.ToServiceProviderParameters(param);

            AudioParameters audio = result.GetAttachedParameter<AudioParameters>();
            Assert.Equal(new[] { "G722", "G711", "" }, new[] { audio.PrimaryAudioCodec, audio.SecondaryAudioCodec, audio.ThirdAudioCodec });
            Assert.Equal(80, audio.JitterBufferSize);
            Assert.Equal("H264", result.GetAttachedParameter<VideoParameters>().PrimaryVideoCodec);
            Assert.Equal(2048, result.GetAttachedParameter<VideoParameters>().DownloadBandwith);
            Assert.Equal(new[] { "GroupPickup", "CallBack.SetForBusy" }, result.Actions.Select(a => a.Id));
            Assert.Equal("*41", result.ServerFeatures.HuntingGroup.AccessCodeLogin);
            Assert.Equal("4000", result.Lines.Single().User);
            Assert.Equal("pbx.example.com:5070", result.Lines.Single().Registrar.ToString());
            Assert.Equal("pbx.example.com:5060", SipServiceProvider.ToServiceProviderParameters(new SIPFunctionalParameters { Connection = { RegistrarUserid = "1", RegistrarServer = "pbx.example.com" } }).Lines.Single().Registrar.ToString());
            Assert.Empty(SipServiceProvider.ToServiceProviderParameters(new SIPFunctionalParameters()).Lines);

            param.AccessCodes.Pickup.Mode = Pickup.Modes.None;
            Assert.DoesNotContain(SipServiceProvider.ToServiceProviderParameters(param).Actions, a => a is ActionGroupPickup);
        }

        [Fact]
        public void PluginStartSetsUpAndRegistersItsProviderAndStopTakesItDown()
        {
            SipServiceProvider plugin = new SipServiceProvider(new SIPFunctionalParameters());
            plugin.Start();
            Assert.NotNull(plugin.ServiceProvider.Parameters as SipServiceProviderParameters);
            Assert.Equal(ServiceProviderState.Failed, plugin.ServiceProvider.State);
            Assert.Equal("No line is configured.", plugin.ServiceProvider.StateText);
            Assert.Equal(Plugin.States.Disconnected, plugin.State);

            plugin.Stopp();
            Assert.Equal(ServiceProviderState.UnInitialized, plugin.ServiceProvider.State);
        }

        [Fact]
        public void CallsOfTheRegisteredPluginAreConnectionsThatFollowTheCall()
        {
            SIPFunctionalParameters param = new SIPFunctionalParameters();
            param.Connection.RegistrarUserid = "4000";
            SipServiceProvider plugin = new SipServiceProvider(param);
            ConnectionService service = plugin.GetServices().OfType<ConnectionService>().Single();
            DeviceService.DeviceService device = plugin.GetServices().OfType<DeviceService.DeviceService>().Single();
            Assert.False(service.CanInitConnection(MediaTypes.Audio, "4711"));
            plugin.Start();
            try
            {
                Assert.True(SpinWait.SpinUntil(() => plugin.IsConnected && device.UserId == "4000", 3000));
                Assert.True(service.IsConnected && device.IsConnected);
                Assert.False(service.CanInitConnection(MediaTypes.Audio, "~47"));
                Assert.False(service.CanInitConnection(MediaTypes.Audio, ""));

                Assert.True(service.InitConnection(MediaTypes.Audio, "4711"));
                Assert.True(SpinWait.SpinUntil(() => AudioConnectionManager.GetFocusedConnection() != null, 1000));
                AudioConnection call = AudioConnectionManager.GetFocusedConnection();
                Assert.Equal("4711", call.Remote.Uri.Local);
                Assert.True(SpinWait.SpinUntil(() => call.State == ConnectionState.Ringback, 1000));
                Assert.True(SpinWait.SpinUntil(() => call.State == ConnectionState.Connected, 2000));
                Assert.Equal(AudioConnection.AudioConnectionState.Streaming, call.AudioState);
                Assert.Equal(new[] { "Clear", "Hold" }, call.CommandManager.ItemsSorted.Cast<Common.Commands.Command>().Select(c => c.Id));

                call.CommandManager["Hold"].Invoke();
                Assert.True(SpinWait.SpinUntil(() => AudioConnectionManager.IsInHold(call), 1000));
                call.CommandManager["Clear"].Invoke();
                Assert.True(SpinWait.SpinUntil(() => ConnectionManager.Connections.Length == 0, 1000));
                Assert.Equal(ConnectionState.Disconnected, call.State);
            }
            finally
            {
                plugin.Stopp();
            }
        }

        [Fact]
        public void OptionPagesEditTheParameters()
        {
            SIPFunctionalParameters param = new SIPFunctionalParameters();
            var pages = param.CreateOptionControls();
            Assert.Equal(new[] { typeof(ServerOptionControl), typeof(BandwidthOptionControl), typeof(AccessCodesOptionControl), typeof(Siemens.OptiClient.VideoService.Options.SimplifiedVideoSchemasOptionControl) }, pages.Select(p => p.GetType()));

            pages[0].Controls.Find("textboxRegistrarUserid", true)[0].Text = "4000";
            pages[0].ApplyChanges();
            Assert.Equal("4000", param.Connection.RegistrarUserid);

            pages[2].Controls.Find("textboxPickupPickupId", true)[0].Text = "*8";
            pages[2].ApplyChanges();
            Assert.Equal("*8", param.AccessCodes.Pickup.Pickupid);

            ComboBox second = (ComboBox)pages[1].Controls.Find("comboboxAudioSecond", true)[0];
            second.SelectedItem = second.Items.Cast<IntItem>().First(i => i.Value == (int)CodecsAudio.CodecTypes.G711);
            pages[1].ApplyChanges();
            Assert.Equal(CodecsAudio.CodecTypes.None, param.Bandwidth.Audio.Codecs.Second);
        }
    }
}
