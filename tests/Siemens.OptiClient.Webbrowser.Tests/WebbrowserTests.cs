/*
 * Tests the web browser controls plug-in. The areas covered are a link menu that follows link
 * edits in BrowserParameters, the link option page, panes reopened after a restart, pane ids,
 * addresses opened through the WWW adapter, and a pane that shows only page text. Each test reads
 * its parameters from settings.xml in its own temporary folder. Dispose resets the static
 * ShutingDown flag that some tests set, then deletes the folder. The helpers reach into the
 * plug-in: LinkMenu is its single menu entry or null, MenuTexts lists that entry's items, Open
 * invokes one item, and Panes lists the box controls as panes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Adapters;
using Siemens.OptiClient.Plugins.Controls;
using Siemens.OptiClient.Webbrowser;
using Siemens.OptiClient.Webbrowser.Adapter;
using Siemens.OptiClient.WebbrowserControls;
using Siemens.OptiClient.WebbrowserControls.Services;
using XmlFileSerializer = Siemens.Runtime.Serialization.XmlFileSerializer;
using BrowserPane = Siemens.OptiClient.WebbrowserControls.WebbrowserBoxControl;
using Xunit;

namespace Siemens.OptiClient.Webbrowser.Tests
{
    public class WebbrowserTests : IDisposable
    {
        private const string Intranet = "http://intranet.example/";
        private const string Wiki = "http://wiki.example/";
        private readonly string m_sDir = Path.Combine(Path.GetTempPath(), "c8-web-" + Guid.NewGuid().ToString("N"));

        public WebbrowserTests()
        {
            Directory.CreateDirectory(m_sDir);
        }

        public void Dispose()
        {
            // ShutingDown is static application state; resetting it here keeps one test's setting
            // out of the next, even if that test failed.
            Siemens.OptiClient.Runtime.Application.ShutingDown = false;
            Directory.Delete(m_sDir, true);
        }

        private static PluginType TypeOf(Type type)
        {
            return PluginType.GetTypeFromFile(type.Assembly.Location, type.FullName);
        }

        private BrowserParameters ReadParameters()
        {
            // Each call builds a new parameter object from the same file, so reading again after
            // Write sees what was written.
            return (BrowserParameters)TypeOf(typeof(WebbrowserControls)).CreateParameter(new XmlFileSerializer(Path.Combine(m_sDir, "settings.xml")));
        }

        private static MenuControl LinkMenu(WebbrowserControls plugin)
        {
            // Returns null when the plug-in has no menu entry, which is how the tests see the link
            // menu disappear.
            return plugin.MenuControls.Cast<MenuControl>().SingleOrDefault();
        }

        private static string[] MenuTexts(WebbrowserControls plugin)
        {
            return LinkMenu(plugin).MenuControls.Cast<MenuControl>().Select(m => m.Text).ToArray();
        }

        private static void Open(WebbrowserControls plugin, string sText)
        {
            LinkMenu(plugin).MenuControls.Cast<MenuControl>().First(m => m.Text == sText).Invoke();
        }

        private static BrowserPane[] Panes(ControlsPlugin plugin)
        {
            return plugin.BoxControls.Cast<BrowserPane>().ToArray();
        }

        [Fact]
        public void LinkMenuFollowsTheLinksAddedChangedAndDeletedInTheParameters()
        {
            BrowserParameters param = ReadParameters();
            Link intranet = new Link("Intranet", Intranet);
            param.Urls.Add(intranet);
            List<string> events = new List<string>();
            // The handlers get the link's index; the events list below records every index and
            // text in order.
            param.LinkAdded += (s, i, l) => events.Add("added " + i + " " + l.Text);
            param.LinkChanged += (s, i, l) => events.Add("changed " + i + " " + l.Text);
            param.LinkDeleted += (s, i, l) => events.Add("deleted " + i + " " + l.Text);
            WebbrowserControls plugin = new WebbrowserControls(param);
            plugin.Start();
            Assert.Equal(new[] { "Intranet" }, MenuTexts(plugin));

            Link wiki = new Link("Wiki", Wiki);
            param.AddLink(wiki);
            // Adding, changing and deleting links through the parameter methods updates the menu
            // at once.
            Assert.Equal(new[] { "Intranet", "Wiki" }, MenuTexts(plugin));
            param.ChangeLink(wiki, "Team wiki", Wiki + "team");
            Assert.Equal(new[] { "Intranet", "Team wiki" }, MenuTexts(plugin));
            // The change edits the same Link object in place, and GetUrl finds it by its new
            // address.
            Assert.Same(wiki, param.GetUrl(Wiki + "team"));
            param.DeleteLink(intranet);
            Assert.Equal(new[] { "Team wiki" }, MenuTexts(plugin));

            // The last link gone, the entry leaves the menu, and comes back with the next one.
            param.DeleteLink(wiki);
            Assert.Null(LinkMenu(plugin));
            // Deleting an already deleted link raises no event, as the event list shows.
            param.DeleteLink(wiki);
            param.AddLink(intranet);
            Assert.Equal(new[] { "Intranet" }, MenuTexts(plugin));
            // Trace: Wiki is added at 1 and changed at 1; deleting Intranet at 0 moves Team wiki
            // to 0, where it is then deleted; Intranet is added again at 0.
            Assert.Equal(new[] { "added 1 Wiki", "changed 1 Team wiki", "deleted 0 Intranet", "deleted 0 Team wiki", "added 0 Intranet" }, events);
            plugin.Stopp();
        }

        [Fact]
        public void OptionPageTakesItsEditsIntoTheParametersOnlyWhenApplied()
        {
            BrowserParameters param = ReadParameters();
            Link intranet = new Link("Intranet", Intranet);
            Link news = new Link("News", "http://news.example/");
            param.Urls.Add(intranet);
            param.Urls.Add(news);
            List<string> events = new List<string>();
            param.LinkAdded += (s, i, l) => events.Add("added " + l.Text + " " + l.Url);
            param.LinkChanged += (s, i, l) => events.Add("changed " + l.Text + " " + l.Url);
            param.LinkDeleted += (s, i, l) => events.Add("deleted " + l.Text);

            // Until ApplyChanges, the page's edits raise no events and leave Urls at two links.
            Siemens.OptiClient.Serialization.OptionControl page = param.CreateOptionControls().Single();
            using (Form form = new Form())
            {
                form.Controls.Add(page);
                form.Show();
                ListView list = page.Controls.OfType<ListView>().Single();
                TextBox[] boxes = page.Controls.OfType<TextBox>().ToArray();
                Button[] buttons = page.Controls.OfType<Button>().ToArray();

                boxes[0].Text = "";
                boxes[1].Text = Wiki;
                // A link added with an empty text is stored with its address as the text, as the
                // later "added" event shows.
                buttons[0].PerformClick();
                // Selecting a list item loads its text into the first box; the rename then goes
                // through buttons[1], and buttons[2] deletes the selected News.
                list.Items[0].Selected = true;
                Assert.Equal("Intranet", boxes[0].Text);
                boxes[0].Text = "Portal";
                buttons[1].PerformClick();
                list.Items[1].Selected = true;
                buttons[2].PerformClick();
                Assert.Empty(events);
                Assert.Equal(2, param.Urls.Count);

                page.ApplyChanges();
            }
            // Apply raises deletions first, then changes, then additions. The renamed Intranet
            // stays the same object.
            Assert.Equal(new[] { "deleted News", "changed Portal " + Intranet, "added " + Wiki + " " + Wiki }, events);
            Assert.Equal(new[] { "Portal", Wiki }, param.Urls.Select(l => l.Text).ToArray());
            Assert.Same(intranet, param.Urls[0]);
        }

        [Fact]
        public void PaneOpenAtShutdownIsOpenedAgainAfterTheRestart()
        {
            BrowserParameters param = ReadParameters();
            param.AddLink(new Link("Intranet", Intranet));
            WebbrowserControls plugin = new WebbrowserControls(param);
            plugin.Start();
            Open(plugin, "Intranet");
            BrowserPane pane = Panes(plugin).Single();
            // A pane takes the link's address as ExtendedId and its text as title, and starts
            // permanently attached on the right.
            Assert.Equal(Intranet, pane.ExtendedId);
            Assert.Equal("Intranet", pane.Text);
            Assert.Equal(AttachMode.PermanentRight, pane.StartupAttachMode);
            Assert.IsType<Siemens.OptiClient.Webbrowser.WebbrowserBoxControl>(pane);
            Assert.NotNull(pane.Icon);

            Siemens.OptiClient.Runtime.Application.ShutingDown = true;
            // Stopping while ShutingDown is set records the open pane in OpenedBrowser, and Write
            // saves it; the reread below finds it there.
            plugin.Stopp();
            param.Write();
            Siemens.OptiClient.Runtime.Application.ShutingDown = false;
            pane.Dispose();

            BrowserParameters reread = ReadParameters();
            Assert.Equal(Intranet, reread.OpenedBrowser.Single().BoxId);
            WebbrowserControls restarted = new WebbrowserControls(reread);
            restarted.Start();
            BrowserPane reopened = Panes(restarted).Single();
            Assert.Equal(Intranet, reopened.ExtendedId);
            Assert.Equal(AttachMode.PermanentRight, reopened.StartupAttachMode);
            Assert.Equal("Intranet", reopened.Text);
            // Reopening a pane consumes its entry, so OpenedBrowser is empty after the restart.
            Assert.Empty(reread.OpenedBrowser);
            restarted.Stopp();
            reopened.Dispose();
        }

        [Fact]
        public void RestartSkipsPanesWhoseLinkIsGone()
        {
            BrowserParameters param = ReadParameters();
            param.AddLink(new Link("Intranet", Intranet));
            param.OpenedBrowser.Add(new OpenedBrowser(Wiki, Wiki));
            WebbrowserControls plugin = new WebbrowserControls(param);
            plugin.Start();
            // The recorded pane's address has no link, so no pane opens and the entry is dropped.
            Assert.Empty(Panes(plugin));
            Assert.Empty(param.OpenedBrowser);
            plugin.Stopp();
        }

        [Fact]
        public void PaneTheUserClosedLeavesItsIdForTheNextPaneOfItsAddress()
        {
            BrowserParameters param = ReadParameters();
            param.AddLink(new Link("Intranet", Intranet));
            WebbrowserControls plugin = new WebbrowserControls(param);
            plugin.Start();
            Open(plugin, "Intranet");
            Open(plugin, "Intranet");
            BrowserPane[] panes = Panes(plugin);
            // A second pane for the same address gets the id suffix "_[1]".
            Assert.Equal(new[] { Intranet, Intranet + "_[1]" }, panes.Select(p => p.ExtendedId).ToArray());

            plugin.BoxControls.Remove(panes[1], PluginControlReason.UserRequest);
            // When the user closes a pane, its id is kept as the address's last dialog parameter.
            // That pane is not recorded for the restart, even during shutdown.
            Assert.Equal(Intranet + "_[1]", param.FindLastDialogparameter(Intranet).ExtendedId);
            Siemens.OptiClient.Runtime.Application.ShutingDown = true;
            Assert.DoesNotContain(param.OpenedBrowser, o => o.BoxId == Intranet + "_[1]");

            Open(plugin, "Intranet");
            // The next pane for the address reuses the kept "_[1]" id and consumes the stored
            // entry.
            Assert.Equal(Intranet + "_[1]", Panes(plugin)[1].ExtendedId);
            Assert.Null(param.FindLastDialogparameter(Intranet));
            plugin.Stopp();
            foreach (BrowserPane pane in panes.Concat(Panes(plugin)))
                pane.Dispose();
        }

        [Fact]
        public void WebAccessOpensTheAddressInAPaneOfTheLinkPluginStartedAfterIt()
        {
            WwwAdapter adapter = (WwwAdapter)PluginManager.AdapterPlugins.CreateAdapter(TypeOf(typeof(WwwAdapter)).CreateParameter(new XmlFileSerializer(Path.Combine(m_sDir, "settings.xml"))), TypeOf(typeof(WwwAdapter)));
            WwwConnectionService service = new WwwConnectionService(adapter, null);
            // Before any WebbrowserControls plug-in exists, the service cannot open the address.
            // Once one exists, Mail is refused and WebBrowser opens a pane whose id is the
            // address.
            Assert.False(service.CanInitConnection(MediaTypes.Www, "https://example.com/"));
            ControlsPlugin plugin = PluginManager.ControlsPlugins.CreateControlsPlugin(ReadParameters(), TypeOf(typeof(WebbrowserControls)));
            try
            {
                Assert.False(service.InitConnection(MediaTypes.Mail, "https://example.com/"));
                Assert.True(service.InitConnection(MediaTypes.WebBrowser, "https://example.com/page"));
                BrowserPane pane = Panes(plugin).Single();
                Assert.Equal("https://example.com/page", pane.ExtendedId);
            }
            finally
            {
                PluginManager.ControlsPlugins.DestroyControlsPlugin(plugin);
                PluginManager.AdapterPlugins.DestroyAdapter(adapter);
            }
        }

        [Fact]
        public void PaneWithoutBrowserEngineShowsTheTextOfThePage()
        {
            string sFile = Path.Combine(m_sDir, "page.html");
            // Expected result: title first, then the heading, and the paragraph split at the br.
            // The entity is decoded, style and script are dropped, and lines are joined with CRLF.
            File.WriteAllText(sFile, "<html><head><title>Start</title><style>h1 { color: red }</style></head>"
                + "<body><h1>Welcome</h1><p>Tom &amp; Jerry<br>second line</p><script>var hidden = 1;</script></body></html>");
            using (BrowserPane pane = new BrowserPane(ReadParameters(), new Link("Page", new System.Uri(sFile).AbsoluteUri), true, false, true))
            {
                TextBox text = pane.Controls.OfType<TextBox>().Single(t => t.Multiline);
                DateTime end = DateTime.Now.AddSeconds(20);
                // The page loads asynchronously, so messages are pumped for up to 20 s until the
                // text arrives.
                while (!text.Text.Contains("Welcome") && DateTime.Now < end)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                Assert.Equal("Start\r\nWelcome\r\nTom & Jerry\r\nsecond line", text.Text);

                pane.Navigate(Path.Combine(m_sDir, "missing.html"));
                end = DateTime.Now.AddSeconds(20);
                // Waits until both the old page text and the "Loading" placeholder are gone,
                // failing after 20 s, then expects the error text.
                while (text.Text.Contains("Welcome") || text.Text.StartsWith("Loading"))
                {
                    Assert.True(DateTime.Now < end);
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                Assert.StartsWith("The page could not be loaded", text.Text);
            }
        }
    }
}
