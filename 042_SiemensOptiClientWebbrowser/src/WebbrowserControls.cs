/*
 * Browser plugin that keeps a menu with one entry per configured link and opens browser panes
 * attached permanently on the right. The constructor stores the parameters in a static field
 * shared by Param and every pane. Start first restores the panes listed in OpenedBrowser and
 * empties that list. It then builds the menu, subscribes to link events and publishes the instance
 * through Instance. Each link add, change or delete rebuilds the submenu, which stays off the menu
 * bar while it has no entries.
 */
namespace Siemens.OptiClient.Webbrowser
{
    using Siemens.Collections;
    using Siemens.OptiClient.Forms;
    using Siemens.OptiClient.Plugins;
    using Siemens.OptiClient.Plugins.Controls;
    using Siemens.OptiClient.Serialization;
    using Siemens.OptiClient.WebbrowserControls;
    using Siemens.Runtime;
    using System;
    using System.Diagnostics;
    using System.Drawing;

    [Parameter(typeof(BrowserParameters))]
    [WebbrowserDescription]
    public class WebbrowserControls : ControlsPlugin
    {
        private string l_MenueItemText = Lng.GetString("WebbrowserControls", "menuitemText", "Webbrowser");
        /// <summary>
        /// Assigned near the end of Start and read through Instance; null until Start has run.
        /// </summary>
        private static WebbrowserControls s_controlsWebbrowser = null;
        /// <summary>
        /// Static, so each constructor call replaces the parameters seen by Param and by all panes
        /// created afterwards.
        /// </summary>
        private static BrowserParameters m_param;
        private MenuControl m_menucontrolBrowser;

        public WebbrowserControls(BrowserParameters param) : base(param)
        {
            WebbrowserControls.m_param = param;
        }

        /// <summary>
        /// Counts the existing WebbrowserBoxControls whose ExtendedId starts with the given id and
        /// appends that count if it is nonzero. Example: with panes "x" and "x_[1]" open, "x"
        /// counts 2 and gives "x_[2]". Prefix matching also counts an id such as "xy".
        /// </summary>
        private string GetExtendedId(string sExtentedId)
        {
            int num = 0;
            foreach (BoxControl control in base.BoxControls)
            {
                if ((control is WebbrowserBoxControl) && control.ExtendedId.StartsWith(sExtentedId))
                {
                    num++;
                }
            }
            if (num > 0)
            {
                return (sExtentedId + "_[" + num + "]");
            }
            return sExtentedId;
        }

        /// <summary>
        /// Any added link triggers a full rebuild; index and link are ignored.
        /// </summary>
        private void m_param_LinkAdded(object sender, int index, Link link)
        {
            this.m_param_LinkChanged(this, 0, null);
        }

        /// <summary>
        /// Rebuilds the submenu from every current Url, each entry carrying its Link in Tag for
        /// mnu_Invoked. It dereferences m_menucontrolBrowser, which is null before Start and after
        /// Stopp.
        /// </summary>
        private void m_param_LinkChanged(object sender, int index, Link link)
        {
            // Clearing first keeps a rebuild from duplicating the old entries.
            this.m_menucontrolBrowser.MenuControls.Clear();
            foreach (Link link2 in WebbrowserControls.m_param.Urls)
            {
                MenuControl item = new MenuControl();
                item.Image = OptiClientSchema.LoadImage("sg_WebConference_en_32x32_32");
                item.Text = link2.Text;
                item.Tag = link2;
                item.Image = OptiClientSchema.LoadImage("sg_WebConference_en_32x32_32");
                item.Invoked += new EventHandler(this.mnu_Invoked);
                this.m_menucontrolBrowser.MenuControls.Add(item);
            }
            // An empty submenu is disabled and taken off the menu bar. Once links exist it is
            // enabled and re-added, and the Contains check prevents a second copy.
            if (this.m_menucontrolBrowser.MenuControls.Count < 1)
            {
                this.m_menucontrolBrowser.Enabled = false;
                base.MenuControls.Remove(this.m_menucontrolBrowser);
            }
            else
            {
                this.m_menucontrolBrowser.Enabled = true;
                if (!base.MenuControls.Contains(this.m_menucontrolBrowser))
                {
                    base.MenuControls.Add(this.m_menucontrolBrowser);
                }
            }
        }

        /// <summary>
        /// Opens the clicked entry's link in a new pane. If a LastDialogParameter matches the URL,
        /// its saved ExtendedId is reused, made unique, and the record is consumed. Otherwise the
        /// URL itself is the base id.
        /// </summary>
        private void mnu_Invoked(object sender, EventArgs e)
        {
            WebbrowserBoxControl item;
            // The casts rely on the rebuild having set a Link as the Tag of each MenuControl
            // entry.
            Link tag = (Link) ((MenuControl) sender).Tag;
            LastDialogParameter param = WebbrowserControls.m_param.FindLastDialogparameter(tag.Url);
            if (param == null)
            {
                item = new WebbrowserBoxControl(WebbrowserControls.m_param, tag, true, false, true);
                item.ExtendedId = this.GetExtendedId(tag.Url);
            }
            else
            {
                item = new WebbrowserBoxControl(WebbrowserControls.m_param, tag, true, false, true);
                item.ExtendedId = this.GetExtendedId(param.ExtendedId);
                WebbrowserControls.m_param.LastDialogParameters.Remove(param);
            }
            base.BoxControls.Add(item, PluginControlReason.Normal, AttachMode.PermanentRight);
        }

        public override void Start()
        {
            if (Siemens.Diagnostics.Trace.Active)
            {
                TraceLogger.Write("Creating all boxcontrols");
            }
            // Entries whose URL no longer maps to a configured link are skipped without a pane.
            foreach (OpenedBrowser browser in WebbrowserControls.m_param.OpenedBrowser)
            {
                Link link = WebbrowserControls.m_param.GetUrl(browser.Url);
                if (link != null)
                {
                    WebbrowserBoxControl control = new WebbrowserBoxControl(WebbrowserControls.m_param, link, true, false, true);
                    control.ExtendedId = this.GetExtendedId(browser.BoxId);
                    base.BoxControls.Add(control, PluginControlReason.Normal, AttachMode.PermanentRight);
                }
            }
            // Emptied after restoring, so these records are not used again.
            WebbrowserControls.m_param.OpenedBrowser.Clear();
            if (Siemens.Diagnostics.Trace.Active)
            {
                TraceLogger.Write("Creating menuitem");
            }
            this.m_menucontrolBrowser = new MenuControl();
            this.m_menucontrolBrowser.Text = this.l_MenueItemText;
            this.m_menucontrolBrowser.Image = OptiClientSchema.LoadImage("sg_WebConference_en_32x32_32");
            // LinkDeleted shares the change handler, since every event simply rebuilds the whole
            // submenu.
            WebbrowserControls.m_param.LinkAdded += new LinkHandler(this.m_param_LinkAdded);
            WebbrowserControls.m_param.LinkChanged += new LinkHandler(this.m_param_LinkChanged);
            WebbrowserControls.m_param.LinkDeleted += new LinkHandler(this.m_param_LinkChanged);
            base.MenuControls.Add(this.m_menucontrolBrowser);
            // Runs after the menu is added, because the rebuild removes it again when there are no
            // links.
            this.m_param_LinkChanged(this, 0, null);
            WebbrowserControls.s_controlsWebbrowser = this;
            base.Start();
        }

        /// <summary>
        /// The link event handlers are detached here, before m_menucontrolBrowser, which the
        /// rebuild handler uses, is set to null below.
        /// </summary>
        public override void Stopp()
        {
            WebbrowserControls.m_param.LinkAdded -= new LinkHandler(this.m_param_LinkAdded);
            WebbrowserControls.m_param.LinkChanged -= new LinkHandler(this.m_param_LinkChanged);
            WebbrowserControls.m_param.LinkDeleted -= new LinkHandler(this.m_param_LinkChanged);
            base.MenuControls.Remove(this.m_menucontrolBrowser);
            this.m_menucontrolBrowser = null;
            base.Stopp();
        }

        /// <summary>
        /// Returns null until Start has run.
        /// </summary>
        public static WebbrowserControls Instance
        {
            get
            {
                return s_controlsWebbrowser;
            }
        }

        internal static BrowserParameters Param
        {
            get
            {
                return WebbrowserControls.m_param;
            }
        }
    }
}
