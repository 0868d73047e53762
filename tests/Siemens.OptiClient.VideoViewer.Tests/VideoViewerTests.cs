/*
 * Tests the video viewer plugin over the SIP service provider through a whole video call. The
 * constructor installs a Windows Forms synchronization context and creates both plugins through
 * the plugin manager with one settings file. WaitFor pumps that context's messages while polling,
 * so posted UI changes arrive on the test thread. The test registers a line, opens and toggles the
 * preview window, places a call and checks where its video is drawn, then checks that bars,
 * windows and event handlers go away with what they belong to.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Siemens.Communication;
using Siemens.Communication.SipServiceProvider;
using Siemens.Communication.SipServiceProvider.Parameters;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Controls;
using Siemens.OptiClient.VideoService.Params;
using Siemens.Runtime.Serialization;
using Xunit;
using SipServiceProvider = Siemens.OptiClient.Communication.SipServiceProvider.SipServiceProvider;
using SipVideoService = Siemens.OptiClient.Communication.VideoService;

namespace Siemens.OptiClient.VideoViewer.Tests
{
    public class VideoViewerTests : IDisposable
    {
        private string m_sFile = System.IO.Path.GetTempFileName();
        private SipServiceProvider m_plugin;
        private VideoViewerControls m_viewer;

        public VideoViewerTests()
        {
            // Lets the plugins post UI work to the test thread, where WaitFor and DoEvents run it.
            Siemens.OptiClient.Runtime.Application.SyncContext = new WindowsFormsSynchronizationContext();
            ISerializer serializer = new XmlFileSerializer(m_sFile);
            PluginType type = PluginType.GetTypeFromFile(typeof(SipServiceProvider).Assembly.Location, typeof(SipServiceProvider).FullName);
            m_plugin = (SipServiceProvider)PluginManager.ProviderPlugins.CreateProvider(type.CreateParameter(serializer), type);
            type = PluginType.GetTypeFromFile(typeof(VideoViewerControls).Assembly.Location, typeof(VideoViewerControls).FullName);
            m_viewer = (VideoViewerControls)PluginManager.ControlsPlugins.CreateControlsPlugin(type.CreateParameter(serializer), type);
        }

        public void Dispose()
        {
            // The SIP stack is uninitialized before either plugin is destroyed.
            m_plugin.ServiceProvider.UnInitialize();
            PluginManager.ControlsPlugins.DestroyControlsPlugin(m_viewer);
            PluginManager.ProviderPlugins.DestroyProvider(m_plugin);
            System.IO.File.Delete(m_sFile);
        }

        private static T WaitFor<T>(Func<T> find) where T : class
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            T result;
            // Polls until the function returns a non-null value. Tests pass "condition ? value :
            // null" to wait for a condition. It fails after about 10 s.
            while ((result = find()) == null)
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return result;
        }

        private T Free<T>() where T : FreeControl
        {
            // Returns the first free control of the type the viewer currently shows, or null if
            // there is none.
            return m_viewer.FreeControls.OfType<T>().FirstOrDefault();
        }

        [Fact]
        public void VideoCallShowsTheOwnPictureWithTheBarsAndThePartnersPictureUntilItEnds()
        {
            m_viewer.Start();
            SipVideoService service = (SipVideoService)PluginManager.GetService(typeof(Siemens.OptiClient.VideoService.VideoService));
            // The service the plugin manager resolves for the video service type must be the SIP
            // provider's own video service.
            Assert.Same(m_plugin.GetServices().OfType<SipVideoService>().Single(), service);
            SipServiceProviderParameters parameters = new SipServiceProviderParameters();
            parameters.Lines.Add(new Siemens.Communication.SipServiceProvider.Parameters.Line { User = "100" });
            m_plugin.ServiceProvider.Parameters = parameters;
            m_plugin.ServiceProvider.Initialize();
            m_plugin.ServiceProvider.Register();
            WaitFor(() => service.IsConnected ? service : null);
            // The confirmation window takes its text from this schema, and the schema uses the
            // first video device.
            service.VideoManager.AddPrioritySchema(new Schema { Text = "Desk", Device = service.VideoManager.Devices[0] });

            service.CommandManager.GetCommand("VideoCall").Invoke();
            Common.Commands.Command preview = service.CommandManager.GetCommand("Preview");
            preview.Invoke();
            ConfirmationFreeControl confirmation = WaitFor(() => Free<ConfirmationFreeControl>());
            Assert.Equal("Desk", confirmation.Text);
            WaitFor(() => confirmation.Controls.Find("VideoCommandBarControl", true).FirstOrDefault());

            // Shown again, the window shows the bars again.
            preview.Invoke();
            // A second Preview closes the window, and a third opens it again.
            WaitFor(() => Free<ConfirmationFreeControl>() == null ? confirmation : null);
            preview.Invoke();
            WaitFor(() => Free<ConfirmationFreeControl>());
            WaitFor(() => confirmation.Controls.Find("VideoCommandBarControl", true).FirstOrDefault());

            Assert.True(m_plugin.ServiceProvider.LineManager["100"].MakeCall("4711", MediaTypes.Audio));
            Remote1FreeControl remote = WaitFor(() => Free<Remote1FreeControl>());
            Call call = m_plugin.ServiceProvider.CallManager.Calls.Single();
            IVideoMediaHandler video = call.MediaHandler.OfType<IVideoMediaHandler>().Single();
            Panel panel = remote.Controls[0].Controls.OfType<Panel>().Single();
            // The partner's video must draw into the panel of the remote window.
            Assert.Equal(panel.Handle, video.VideoWindow.Handle);

            // The bar shown in the window is a copy of the plugin's bar; it goes with it.
            m_viewer.BarControls.Remove(m_viewer.BarControls.OfType<VideoCommandBarControl>().Single(), PluginControlReason.UserRequest);
            Application.DoEvents();
            Assert.Empty(confirmation.Controls.Find("VideoCommandBarControl", true));

            call.DefaultCommand.Invoke();
            WaitFor(() => Free<Remote1FreeControl>() == null ? remote : null);
            // When the call ends, its video window is detached and its handle goes back to zero.
            Assert.Equal(IntPtr.Zero, video.VideoWindow.Handle);

            // A disposed window no longer listens for the call's description.
            confirmation.Dispose();
            // Reads the event's backing delegate by reflection. A null field means no handler is
            // left.
            Delegate handlers = (Delegate)typeof(Siemens.OptiClient.VideoService.VideoService).GetField("VideoCallDescriptionChanged", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(service);
            Assert.DoesNotContain(confirmation, (handlers == null ? new Delegate[0] : handlers.GetInvocationList()).Select(d => d.Target));
        }
    }
}
