/*
 * Drives a real search-or-dial panel on a shown form against the collaboration server plugin,
 * which reads its contacts, statuses and workgroups from collaboration.xml in the application
 * folder. The constructor writes the store with Ben busy before the server starts. Each test then
 * builds the panel, which also lets the conference test set the user's profile first, and changes
 * presence by rewriting the store. PhoneFixture.Pump keeps the message loop running until the
 * panel reflects the change. Dispose closes the forms a test opened, then stops and destroys the
 * server, then releases the fixture.
 */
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
using Siemens.OptiClient.WorkgroupUtils;
using Siemens.PluginModel;
using Siemens.Runtime.Serialization;
using Xunit;

namespace Siemens.OptiClient.PhoneControls.Tests
{
    /// <summary>
    /// The "search or dial" panel with the collaboration server: the presence of the contact rows
    /// with their tell-me-when alerts, a fired alert in the notification centre, and the server's
    /// groups in the group bar.
    /// </summary>
    public class CollaborationTests : IDisposable
    {
        /// <summary>
        /// A format string: {0} is Ben's status id, filled in by WriteStore, while Anna stays
        /// available. The test alert needs "busy" to map to PresenceState.Busy and "available" to
        /// Available. Ben is in both workgroups and Anna only in Sales, so the Sales conference
        /// lists both. The verbatim string holds no other braces, so string.Format touches only the
        /// placeholder.
        /// </summary>
        private const string Store = @"<collaboration user=""me@example.com"" name=""Me"" number=""+49897221000"" server=""localhost"">
  <dialup country=""49"" city=""89"" trunk=""7221"" access="""" international=""00"" longdistance=""0""/>
  <status id=""available"" text=""Available"" available=""true""/>
  <status id=""busy"" text=""Busy"" available=""false""/>
  <own status=""available"" text=""""/>
  <contact id=""anna@example.com"" name=""Anna Berger"" number=""+49897221001"" status=""available""/>
  <contact id=""ben@example.com"" name=""Ben Cramer"" number=""+49897221002"" status=""{0}""/>
  <workgroup id=""sales"" name=""Sales""><member id=""anna@example.com""/><member id=""ben@example.com""/></workgroup>
  <workgroup id=""support"" name=""Support""><member id=""ben@example.com""/></workgroup>
</collaboration>";

        /// <summary>
        /// Created per test instance, so each test gets its own phone provider. The user profile
        /// inside it is shared for the whole process.
        /// </summary>
        private readonly PhoneFixture m_fixture = new PhoneFixture();
        private readonly Form m_form = new Form();
        private readonly ServerProvider m_server;
        /// <summary>
        /// Assigned in ShowView rather than in the constructor, so a test can change the profile
        /// before the panel reads it.
        /// </summary>
        private SearchOrDialView m_view;

        public CollaborationTests()
        {
            m_form.Size = new System.Drawing.Size(700, 700);
            m_form.Show();
            // The server takes a changed store on the user interface's thread.
            Siemens.OptiClient.Runtime.Application.SyncContext = new WindowsFormsSynchronizationContext();
            // Written before the server is created, so its first read of the store already sees
            // Ben as busy.
            WriteStore("busy");
            PluginType type = PluginType.GetTypeFromFile(typeof(ServerProvider).Assembly.Location, typeof(ServerProvider).FullName);
            m_server = (ServerProvider)PluginManager.ProviderPlugins.CreateProvider(type.CreateParameter(new XmlFileSerializer(Path.GetTempFileName())), type);
            m_server.Start();
        }

        public void Dispose()
        {
            // Hamburger menus and the conference dialog are separate top-level forms. ToArray
            // snapshots OpenForms because disposing a form removes it from that collection while
            // it is being enumerated.
            foreach (Form form in Application.OpenForms.OfType<Form>().Where(f => f != m_form).ToArray())
                form.Dispose();
            m_form.Dispose();
            m_server.Stopp();
            PluginManager.ProviderPlugins.DestroyProvider(m_server);
            m_fixture.Dispose();
        }

        private static void WriteStore(string sBenStatus)
        {
            // Rewriting the file is the only way these tests change presence. The same path is
            // written again mid-test to move Ben from busy to available.
            File.WriteAllText(Path.Combine(Siemens.Runtime.Application.AppPath, "collaboration.xml"), string.Format(Store, sBenStatus));
        }

        private void ShowView()
        {
            m_view = new SearchOrDialView();
            m_view.Dock = DockStyle.Fill;
            m_form.Controls.Add(m_view);
            // Pump polls up to 400 times with 25 ms sleeps, about 10 s. The assert fails if the
            // server's contacts never reach the panel.
            Assert.True(PhoneFixture.Pump(() => Row("Ben") != null));
        }

        /// <summary>
        /// The contact row the panel shows for the first name.
        /// </summary>
        private UserContactEx Row(string sFirstName)
        {
            // Rows without a parent are no longer part of the panel and are skipped.
            // FirstOrDefault yields null while the row is missing, which the wait in ShowView
            // relies on.
            return PhoneFixture.Find<UserContactEx>(m_view).FirstOrDefault(c => c.Parent != null && c.ContactInfo != null && c.ContactInfo.FirstName == sFirstName);
        }

        private static void Click(Control control)
        {
            // OnClick is protected, so it is invoked by reflection. This raises Click without
            // mouse input.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// The row of a menu with that text.
        /// </summary>
        private static SearchActionButton MenuRow(Form menu, string sText)
        {
            // Single throws unless exactly one row has that text and each row holds exactly one
            // Label.
            return PhoneFixture.Find<SearchActionButton>(menu).Single(b => b.Controls.OfType<Label>().Single().Text == sText);
        }

        [Fact]
        public void ARowShowsThePresenceOfTheStoreAndItsAlertFiresAsANotificationWhenTheStoreMakesHimAvailable()
        {
            ShowView();
            Assert.Equal(PresenceState.Busy, Row("Ben").ContactInfo.PresenceState);

            // The row menu offers the alert while he is not available.
            Click(Row("Ben").Controls.Find("hamburger", true).Single());
            // The hamburger click opens a HamburgerMenu form, and Single requires exactly one to
            // be open. Its "Notify when available" row registers the alert checked next.
            Click(MenuRow(Application.OpenForms.OfType<HamburgerMenu>().Single(), "Notify when available"));
            Siemens.OptiClient.TellMeWhenService.TellMeWhenService service = (Siemens.OptiClient.TellMeWhenService.TellMeWhenService)PluginManager.GetService(typeof(Siemens.OptiClient.TellMeWhenService.TellMeWhenService));
            Assert.NotNull(service.GetTellMeWhenByContact(Row("Ben").ContactInfo.Contact));
            List<string> listFired = new List<string>();
            // Subscribed after the alert exists and before the store changes, so only the firing
            // caused by the rewrite is recorded, as contact ExternalIds.
            service.TellMeWhenTriggered += delegate(object sender, TellMeWhenListEventArgs e) { listFired.AddRange(e.TellMeWhenList.Select(a => a.ContactInfo.ExternalId)); };

            WriteStore("available");

            // Waits for both the alert event and the row's new presence, since either may arrive
            // first.
            Assert.True(PhoneFixture.Pump(() => listFired.Count > 0 && Row("Ben").ContactInfo.PresenceState == PresenceState.Available));
            Assert.Equal(new[] { "ben@example.com" }, listFired.ToArray());
            // A fired alert is removed from the service, so the contact no longer has one.
            Assert.Null(service.GetTellMeWhenByContact(Row("Ben").ContactInfo.Contact));

            // The fired alert is a notification about him in the notification centre.
            TellMeWhenNotificationPanel notification = NotificationManager.MissedNotificationToasters.OfType<TellMeWhenNotificationPanel>().Single();
            // The toast is unregistered before the assertion, so it does not stay in the
            // notification centre for later tests even when the name check fails.
            NotificationManager.UnregisterToast(notification.NotificationKey);
            Assert.Equal("Ben Cramer", notification.Text1);
        }

        [Fact]
        public void TheBarShowsTheServersGroupsAndCreateConferenceOpensTheDialogWithAGroupsMembers()
        {
            // Set before ShowView so the panel is built with this permission. The profile provider
            // lives for the whole process, hence the reset to "" in the finally block.
            m_fixture.Profile.Profiles = "PERM-ADHOCCONF";
            ShowView();
            IServiceManager services = Siemens.Platform.PluginModel.GetInstance().ServiceManager;
            using (MainForm mainForm = new MainForm())
            {
                // The view manager over a MainForm is registered only for this test and removed
                // again in the finally block.
                services.AddService(typeof(IViewManager), new ViewManager(mainForm));
                try
                {
                    Func<GroupTeamTab[]> groups = () => PhoneFixture.Find<GroupTeamTab>(m_view).Where(t => t.selectedType == SelectionType.Group).ToArray();
                    // Waits for the two workgroups of the store, Sales and Support. The next
                    // assertion relies on that order, so groups()[0] is Sales.
                    Assert.True(PhoneFixture.Pump(() => groups().Length == 2));
                    Assert.Equal(new[] { "Sales", "Support" }, groups().Select(t => t.Controls.Find("groupTeamName", true).Single().Text).ToArray());

                    // The tab's menu is modal: its row is picked once it is open.
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                    // Clicking the tab's hamburger does not return while its modal menu is open. A
                    // Windows Forms timer still ticks on that menu's message loop, finds the menu,
                    // stops itself so it clicks only once, and picks "Create Conference".
                    timer.Tick += delegate
                    {
                        HamburgerMenuGroup menu = Application.OpenForms.OfType<HamburgerMenuGroup>().SingleOrDefault();
                        if (menu != null)
                        {
                            timer.Stop();
                            Click(MenuRow(menu, "Create Conference"));
                        }
                    };
                    timer.Start();
                    Click(groups()[0].Controls.Find("hamburger", true).Single());
                    // Reached only after the modal click returns, so the timer has already stopped
                    // itself.
                    timer.Dispose();

                    // Every cell of every grid in the dialog is flattened to text. The dialog must
                    // list the user ("Me") and both Sales members, Anna and Ben.
                    ConferenceDialog dialog = Application.OpenForms.OfType<ConferenceDialog>().Single();
                    string[] asCells = PhoneFixture.Find<DataGridView>(dialog).SelectMany(g => g.Rows.Cast<DataGridViewRow>())
                        .SelectMany(r => r.Cells.Cast<DataGridViewCell>()).Select(c => Convert.ToString(c.Value)).ToArray();
                    Assert.Contains("Me", asCells);
                    Assert.Contains("Anna Berger", asCells);
                    Assert.Contains("Ben Cramer", asCells);
                }
                finally
                {
                    services.RemoveService(typeof(IViewManager));
                    m_fixture.Profile.Profiles = "";
                }
            }
        }
    }
}
