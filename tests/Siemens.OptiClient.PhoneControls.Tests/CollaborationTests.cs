using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CollaborationServer;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.TellMeWhenService;
using Siemens.Runtime.Serialization;
using Xunit;

namespace Siemens.OptiClient.PhoneControls.Tests
{
    /// <summary>
    /// The "search or dial" panel with the collaboration server: the presence of the contact rows
    /// with their tell-me-when alerts.
    /// </summary>
    public class CollaborationTests : IDisposable
    {
        private const string Store = @"<collaboration user=""me@example.com"" name=""Me"" number=""+49897221000"" server=""localhost"">
  <dialup country=""49"" city=""89"" trunk=""7221"" access="""" international=""00"" longdistance=""0""/>
  <status id=""available"" text=""Available"" available=""true""/>
  <status id=""busy"" text=""Busy"" available=""false""/>
  <own status=""available"" text=""""/>
  <contact id=""anna@example.com"" name=""Anna Berger"" number=""+49897221001"" status=""available""/>
  <contact id=""ben@example.com"" name=""Ben Cramer"" number=""+49897221002"" status=""{0}""/>
</collaboration>";

        private readonly PhoneFixture m_fixture = new PhoneFixture();
        private readonly Form m_form = new Form();
        private readonly ServerProvider m_server;
        private SearchOrDialView m_view;

        public CollaborationTests()
        {
            m_form.Size = new System.Drawing.Size(700, 700);
            m_form.Show();
            // The server takes a changed store on the user interface's thread.
            Siemens.OptiClient.Runtime.Application.SyncContext = new WindowsFormsSynchronizationContext();
            WriteStore("busy");
            PluginType type = PluginType.GetTypeFromFile(typeof(ServerProvider).Assembly.Location, typeof(ServerProvider).FullName);
            m_server = (ServerProvider)PluginManager.ProviderPlugins.CreateProvider(type.CreateParameter(new XmlFileSerializer(Path.GetTempFileName())), type);
            m_server.Start();
        }

        public void Dispose()
        {
            foreach (Form form in Application.OpenForms.OfType<Form>().Where(f => f != m_form).ToArray())
                form.Dispose();
            m_form.Dispose();
            m_server.Stopp();
            PluginManager.ProviderPlugins.DestroyProvider(m_server);
            m_fixture.Dispose();
        }

        private static void WriteStore(string sBenStatus)
        {
            File.WriteAllText(Path.Combine(Siemens.Runtime.Application.AppPath, "collaboration.xml"), string.Format(Store, sBenStatus));
        }

        private void ShowView()
        {
            m_view = new SearchOrDialView();
            m_view.Dock = DockStyle.Fill;
            m_form.Controls.Add(m_view);
            Assert.True(PhoneFixture.Pump(() => Row("Ben") != null));
        }

        /// <summary>
        /// The contact row the panel shows for the first name.
        /// </summary>
        private UserContactEx Row(string sFirstName)
        {
            return PhoneFixture.Find<UserContactEx>(m_view).FirstOrDefault(c => c.Parent != null && c.ContactInfo != null && c.ContactInfo.FirstName == sFirstName);
        }

        private static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// The row of a menu with that text.
        /// </summary>
        private static SearchActionButton MenuRow(Form menu, string sText)
        {
            return PhoneFixture.Find<SearchActionButton>(menu).Single(b => b.Controls.OfType<Label>().Single().Text == sText);
        }

        [Fact]
        public void ARowShowsThePresenceOfTheStoreAndItsAlertFiresWhenTheStoreMakesHimAvailable()
        {
            ShowView();
            Assert.Equal(PresenceState.Busy, Row("Ben").ContactInfo.PresenceState);

            // The row menu offers the alert while he is not available.
            Click(Row("Ben").Controls.Find("hamburger", true).Single());
            Click(MenuRow(Application.OpenForms.OfType<HamburgerMenu>().Single(), "Notify when available"));
            Siemens.OptiClient.TellMeWhenService.TellMeWhenService service = (Siemens.OptiClient.TellMeWhenService.TellMeWhenService)PluginManager.GetService(typeof(Siemens.OptiClient.TellMeWhenService.TellMeWhenService));
            Assert.NotNull(service.GetTellMeWhenByContact(Row("Ben").ContactInfo.Contact));
            List<string> listFired = new List<string>();
            service.TellMeWhenTriggered += delegate(object sender, TellMeWhenListEventArgs e) { listFired.AddRange(e.TellMeWhenList.Select(a => a.ContactInfo.ExternalId)); };

            WriteStore("available");

            Assert.True(PhoneFixture.Pump(() => listFired.Count > 0 && Row("Ben").ContactInfo.PresenceState == PresenceState.Available));
            Assert.Equal(new[] { "ben@example.com" }, listFired.ToArray());
            Assert.Null(service.GetTellMeWhenByContact(Row("Ben").ContactInfo.Contact));
        }
    }
}
