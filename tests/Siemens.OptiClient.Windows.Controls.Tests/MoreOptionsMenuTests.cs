/*
 * Tests the more-options popup menu of the video bar. The constructor loads a user profile
 * provider from a temporary XML file with personal video layouts allowed, starts it, and registers
 * a DtmfCall with ConnectionManager. Dispose undoes these steps. The test compares the menu's item
 * types with the layout flag off and on, and checks that the menu ends at its last item. It then
 * checks that clicking the single-layout entry sends text on the registered call and disposes the
 * menu.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Windows.Controls.BarControl;
using Siemens.OptiClient.Windows.Menus;
using Siemens.Runtime.Serialization;
using UserProfileServer;
using Xunit;

namespace Siemens.OptiClient.Windows.Controls.Tests
{
    public class MoreOptionsMenuTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own temporary file for
        /// the profile parameters; Dispose deletes it.
        /// </summary>
        private string m_sFile = System.IO.Path.GetTempFileName();
        private UserProfileProvider m_profile;
        /// <summary>
        /// Registered with ConnectionManager so the menu entries have a call to send tones on; its
        /// Sent property holds what they sent.
        /// </summary>
        private DtmfCall m_call = new DtmfCall();

        public MoreOptionsMenuTests()
        {
            // The user profile stand-in as the client loads it; the administrator allows personal
            // video layouts and configured no codes.
            PluginType type = PluginType.GetTypeFromFile(typeof(UserProfileProvider).Assembly.Location, typeof(UserProfileProvider).FullName);
            // The parameter object is read and written through an XmlFileSerializer on the
            // temporary file.
            UserProfileParameters param = (UserProfileParameters)type.CreateParameter(new XmlFileSerializer(m_sFile));
            param.AllowPersonalVideoLayout = true;
            m_profile = (UserProfileProvider)PluginManager.ProviderPlugins.CreateProvider(param, type);
            m_profile.Start();
            ConnectionManager.Add(m_call);
        }

        /// <summary>
        /// Runs after each test and reverses the constructor: removes the call, destroys the
        /// provider, then deletes its file.
        /// </summary>
        public void Dispose()
        {
            ConnectionManager.Remove(m_call);
            PluginManager.ProviderPlugins.DestroyProvider(m_profile);
            System.IO.File.Delete(m_sFile);
        }

        /// <summary>
        /// Returns the runtime types of the menu's child controls in collection order, so the
        /// asserts check both which items exist and their order.
        /// </summary>
        private static Type[] Items(Form menu)
        {
            return menu.Controls.Cast<Control>().Select(c => c.GetType()).ToArray();
        }

        [Fact]
        public void ConferenceEntriesSendTheirCodesAsTonesOnTheCallAndCloseTheMenu()
        {
            // With false as the second argument, only the camera-preview and full-screen entries
            // are built.
            using (MoreOptionsMenu plain = new MoreOptionsMenu(new object(), false))
                Assert.Equal(new[] { typeof(CameraPreview), typeof(FullScreen) }, Items(plain));

            // Not wrapped in using, because the click at the end is expected to dispose it.
            MoreOptionsMenu menu = new MoreOptionsMenu(new object(), true);
            Assert.Equal(new[] { typeof(CameraPreview), typeof(FullScreen), typeof(MyVideo), typeof(MultiVideos), typeof(SingleVideo), typeof(PresentationLayout), typeof(VideoInfo) }, Items(menu));
            // Index 6 is the seventh and last item (VideoInfo); its Bottom equalling
            // ClientSize.Height means the menu's height ends exactly at that item.
            Assert.Equal(menu.Controls[6].Bottom, menu.ClientSize.Height);

            using (Form video = new Form())
            {
                // ShowPopup receives this shown form, along with a button at (300, 200) as the
                // anchor.
                video.Show();
                menu.ShowPopup(new Button { Location = new System.Drawing.Point(300, 200) }, video);
                Assert.True(menu.Visible);
                ((Button)menu.Controls.OfType<SingleVideo>().Single().Controls["labelSingleLayout"]).PerformClick();
                // The click must both put "85" on the call and dispose the menu, not just hide it.
                Assert.Equal("85", m_call.Sent);
                Assert.True(menu.IsDisposed);
            }
        }
    }
}
