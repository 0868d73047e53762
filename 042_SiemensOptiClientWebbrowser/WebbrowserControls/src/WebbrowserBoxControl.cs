/*
 * Builds a browser pane around a Link: InitializeComponent creates the bars and picks the page
 * control, and Navigate either hands the address to the WebBrowser or starts a WebClient download
 * whose result GetPlainText turns into text. Each navigation command exists twice, as toolbar
 * button and menu item, and both are enabled together. The pane records itself in
 * BrowserParameters once, through ListPane, from whichever comes first of the shutdown event and
 * its removal.
 */
namespace Siemens.OptiClient.WebbrowserControls
{
    using Siemens.OptiClient.Plugins.Controls;
    using Siemens.Runtime;
    using System;
    using System.Net;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    /// <summary>
    /// Browser pane for a link: a navigation bar (back, forward, reload, address) and a menu bar
    /// with the same commands, each shown on request, over the page. The page shows in the
    /// WebBrowser control; where that has no engine (Mono without a native browser engine) the
    /// text of the page shows instead. A pane still open at shutdown is listed in OpenedBrowser;
    /// one the user closes leaves its id in LastDialogParameters.
    /// </summary>
    public class WebbrowserBoxControl : BoxControl
    {
        /// <summary>
        /// Null for a pane made with the parameterless constructor; ListPane then records nothing.
        /// </summary>
        private BrowserParameters m_param;
        private Link m_link;
        /// <summary>
        /// Set by ListPane so the pane is recorded once even when both the shutdown event and
        /// Removed reach it.
        /// </summary>
        private bool m_bListed;
        private WebBrowser m_browser;
        private TextBox m_textboxPage;
        /// <summary>
        /// The download of the latest navigation; completions from earlier clients are ignored.
        /// </summary>
        private WebClient m_webclient;
        private ToolStrip toolstripNavigation;
        private TextBox textboxAddress;
        private MenuStrip menustrip;
        /// <summary>
        /// Index 0 is the toolbar button and index 1 the menu item for the same command.
        /// </summary>
        private ToolStripItem[] m_itemsBack;
        private ToolStripItem[] m_itemsForward;

        public WebbrowserBoxControl()
        {
            this.InitializeComponent();
        }

        public WebbrowserBoxControl(BrowserParameters param, Link link, bool bShowNavigationbar, bool bShowMenuBar, bool bNavigate) : this()
        {
            this.m_param = param;
            this.m_link = link;
            base.Text = link.Text;
            this.toolstripNavigation.Visible = bShowNavigationbar;
            this.textboxAddress.Visible = bShowNavigationbar;
            this.menustrip.Visible = bShowMenuBar;
            base.Removed += new PluginControlRemoveDelegate(this.WebbrowserBoxControl_Removed);
            // A static event; ListPane and Dispose unsubscribe it so it stops calling a pane that
            // is gone.
            Siemens.OptiClient.Runtime.Application.ShutingDownStateChanged += new EventHandler(this.Application_ShutingDownStateChanged);
            if (bNavigate)
            {
                this.Navigate(link.Url);
            }
        }

        /// <summary>
        /// Shows the page at the address; one without a scheme is taken as http.
        /// </summary>
        public void Navigate(string sUrl)
        {
            // The address box is set first, so Reload repeats this address even when loading
            // fails.
            this.textboxAddress.Text = sUrl;
            if (this.m_browser != null)
            {
                this.m_browser.Navigate(sUrl);
                return;
            }
            System.Uri uri;
            if (!System.Uri.TryCreate(sUrl, UriKind.Absolute, out uri) && !System.Uri.TryCreate("http://" + sUrl, UriKind.Absolute, out uri))
            {
                this.m_textboxPage.Text = Lng.GetString("WebbrowserBoxControl", "msgInvalidUrl", "Invalid address: ") + sUrl;
                return;
            }
            if (this.m_webclient != null)
            {
                // The earlier download's completion arrives cancelled, and its sender is no longer
                // m_webclient, so the handler drops it.
                this.m_webclient.CancelAsync();
            }
            this.m_webclient = new WebClient();
            this.m_webclient.Encoding = Encoding.UTF8;
            this.m_webclient.DownloadStringCompleted += new DownloadStringCompletedEventHandler(this.webclient_DownloadStringCompleted);
            this.m_textboxPage.Text = Lng.GetString("WebbrowserBoxControl", "msgLoading", "Loading ") + uri.AbsoluteUri;
            this.m_webclient.DownloadStringAsync(uri);
        }

        /// <summary>
        /// The text of an HTML page: scripts, styles and tags dropped, a line for each block.
        /// </summary>
        private static string GetPlainText(string sHtml)
        {
            // Example: '<p>Hi<br>there</p><script>x</script>' loses the script, gets a newline for
            // each of the three block tags, has no tags left to strip, and ends as 'Hi', CRLF,
            // 'there'. The back-reference makes a script block end only at its own closing tag.
            string sText = Regex.Replace(sHtml, @"<(script|style)\b.*?</\1\s*>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            sText = Regex.Replace(sText, @"<(br|/?p|/div|/h\d|/li|/tr|/title)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
            // Entities are decoded after the tags are stripped, so '&lt;b&gt;' stays visible as
            // the text '<b>'.
            sText = WebUtility.HtmlDecode(Regex.Replace(sText, "<[^>]*>", ""));
            // Whitespace around each newline, further newlines included, collapses into one CRLF,
            // so blank lines vanish.
            return Regex.Replace(sText, @"[ \t\r]*\n\s*", "\r\n").Trim();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Siemens.OptiClient.Runtime.Application.ShutingDownStateChanged -= new EventHandler(this.Application_ShutingDownStateChanged);
                if (this.m_webclient != null)
                {
                    // A pending download is cancelled; its completion is also dropped by the
                    // IsDisposed check.
                    this.m_webclient.CancelAsync();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_browser = new WebBrowser();
            Control page = this.m_browser;
            if (!HasEngine(this.m_browser))
            {
                this.m_browser.Dispose();
                this.m_browser = null;
                this.m_textboxPage = new TextBox();
                this.m_textboxPage.Multiline = true;
                this.m_textboxPage.ReadOnly = true;
                this.m_textboxPage.ScrollBars = ScrollBars.Vertical;
                page = this.m_textboxPage;
            }
            else
            {
                this.m_browser.Navigated += new WebBrowserNavigatedEventHandler(this.browser_Navigated);
                this.m_browser.CanGoBackChanged += new EventHandler(this.browser_CanGoChanged);
                this.m_browser.CanGoForwardChanged += new EventHandler(this.browser_CanGoChanged);
            }
            page.Dock = DockStyle.Fill;

            this.textboxAddress = new TextBox();
            this.textboxAddress.Dock = DockStyle.Top;
            this.textboxAddress.KeyDown += new KeyEventHandler(this.textboxAddress_KeyDown);
            this.toolstripNavigation = new ToolStrip();
            this.toolstripNavigation.Dock = DockStyle.Top;
            this.menustrip = new MenuStrip();
            this.menustrip.Dock = DockStyle.Top;
            ToolStripMenuItem menuitemNavigation = new ToolStripMenuItem(Lng.GetString("WebbrowserBoxControl", "menuNavigation", "Navigation"));
            this.menustrip.Items.Add(menuitemNavigation);
            this.m_itemsBack = new ToolStripItem[] { new ToolStripButton(), new ToolStripMenuItem() };
            this.m_itemsForward = new ToolStripItem[] { new ToolStripButton(), new ToolStripMenuItem() };
            ToolStripItem[] itemsRefresh = new ToolStripItem[] { new ToolStripButton(), new ToolStripMenuItem() };
            for (int i = 0; i < 2; i++)
            {
                this.m_itemsBack[i].Text = Lng.GetString("WebbrowserBoxControl", "Back", "Back");
                this.m_itemsBack[i].Click += new EventHandler(this.back_Click);
                this.m_itemsForward[i].Text = Lng.GetString("WebbrowserBoxControl", "Forward", "Forward");
                this.m_itemsForward[i].Click += new EventHandler(this.forward_Click);
                itemsRefresh[i].Text = Lng.GetString("WebbrowserBoxControl", "Refresh", "Reload");
                itemsRefresh[i].Click += new EventHandler(this.refresh_Click);
            }
            this.toolstripNavigation.Items.AddRange(new ToolStripItem[] { this.m_itemsBack[0], this.m_itemsForward[0], itemsRefresh[0] });
            menuitemNavigation.DropDownItems.AddRange(new ToolStripItem[] { this.m_itemsBack[1], this.m_itemsForward[1], itemsRefresh[1] });
            this.browser_CanGoChanged(this, EventArgs.Empty);

            // Docking goes from the last control added to the first: menu bar, navigation bar with
            // the address below it, page.
            base.Controls.Add(page);
            base.Controls.Add(this.textboxAddress);
            base.Controls.Add(this.toolstripNavigation);
            base.Controls.Add(this.menustrip);
            base.Name = "WebbrowserBoxControl";
            // The address and the page take their keys themselves; none go to the global input.
            base.KeyInputBehavior = KeyInputBehavior.Passive;
        }

        /// <summary>
        /// Mono's WinForms takes its browser engine from the system (Gecko through libgluezilla or
        /// WebKit); without one it falls back to its null engine, which loads and shows nothing.
        /// </summary>
        private static bool HasEngine(WebBrowser browser)
        {
            // Reads the non-public webHost field by reflection; when the field or its value is
            // absent, the browser counts as having an engine.
            FieldInfo field = typeof(WebBrowserBase).GetField("webHost", BindingFlags.Instance | BindingFlags.NonPublic);
            object host = (field == null) ? null : field.GetValue(browser);
            return (host == null) || (host.GetType().FullName != "Mono.NullBrowser.WebBrowser");
        }

        /// <summary>
        /// Lists the pane once: at shutdown in OpenedBrowser, else its id in LastDialogParameters.
        /// </summary>
        private void ListPane(bool bShutdown)
        {
            if ((this.m_param == null) || this.m_bListed)
            {
                return;
            }
            this.m_bListed = true;
            Siemens.OptiClient.Runtime.Application.ShutingDownStateChanged -= new EventHandler(this.Application_ShutingDownStateChanged);
            if (bShutdown)
            {
                // Both lists keep the Link's address from construction, not an address navigated
                // to later.
                this.m_param.OpenedBrowser.Add(new OpenedBrowser(base.ExtendedId, this.m_link.Url));
            }
            else
            {
                this.m_param.LastDialogParameters.Add(new LastDialogParameter(base.ExtendedId, this.m_link.Url));
            }
        }

        private void Application_ShutingDownStateChanged(object sender, EventArgs e)
        {
            // The event is raised on every change of the state; only the change into shutdown
            // records the pane.
            if (Siemens.OptiClient.Runtime.Application.ShutingDown)
            {
                this.ListPane(true);
            }
        }

        private void WebbrowserBoxControl_Removed(object sender, PluginControlReason pluginControlReason)
        {
            // A removal caused by shutdown, or made while shutting down, counts as a pane open at
            // shutdown, not one the user closed.
            this.ListPane((pluginControlReason == PluginControlReason.ApplicationShutdown) || Siemens.OptiClient.Runtime.Application.ShutingDown);
        }

        private void webclient_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            if ((sender != this.m_webclient) || e.Cancelled || base.IsDisposed)
            {
                return;
            }
            // The error is checked before Result is read, since Result throws for a failed
            // download.
            if (e.Error != null)
            {
                this.m_textboxPage.Text = Lng.GetString("WebbrowserBoxControl", "msgLoadFailed", "The page could not be loaded: ") + e.Error.Message;
                return;
            }
            this.m_textboxPage.Text = GetPlainText(e.Result);
        }

        private void browser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            this.textboxAddress.Text = e.Url.ToString();
        }

        private void browser_CanGoChanged(object sender, EventArgs e)
        {
            // Also called from InitializeComponent; without a WebBrowser both commands stay
            // disabled for good.
            for (int i = 0; i < 2; i++)
            {
                this.m_itemsBack[i].Enabled = (this.m_browser != null) && this.m_browser.CanGoBack;
                this.m_itemsForward[i].Enabled = (this.m_browser != null) && this.m_browser.CanGoForward;
            }
        }

        private void textboxAddress_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                this.Navigate(this.textboxAddress.Text);
            }
        }

        private void back_Click(object sender, EventArgs e)
        {
            // Reached only while enabled, which needs a WebBrowser that can go back; forward works
            // the same way.
            this.m_browser.GoBack();
        }

        private void forward_Click(object sender, EventArgs e)
        {
            this.m_browser.GoForward();
        }

        private void refresh_Click(object sender, EventArgs e)
        {
            // Reloads by navigating to the address box again; without a WebBrowser this starts a
            // new download.
            this.Navigate(this.textboxAddress.Text);
        }
    }
}
