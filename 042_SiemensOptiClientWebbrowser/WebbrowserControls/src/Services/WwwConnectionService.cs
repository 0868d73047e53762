namespace Siemens.OptiClient.WebbrowserControls.Services
{
    using Siemens.OptiClient.Base;
    using Siemens.OptiClient.Plugins;
    using Siemens.OptiClient.Plugins.Adapters;
    using Siemens.OptiClient.Plugins.Controls;
    using Siemens.Runtime;

    /// <summary>
    /// Web access: opens a web address (MediaTypes.Www) in a browser pane of the web links
    /// plug-in, docked right like the panes of its menu.
    /// </summary>
    public class WwwConnectionService : ConnectionService
    {
        private ControlsPlugin m_controlsPlugin;

        public WwwConnectionService(Adapter adapter, ControlsPlugin controlsPlugin) : base(adapter, true, MediaTypes.Www, "WebAccessProvider", Lng.GetString("WwwConnectionService", "Text", "Web access"))
        {
            this.m_controlsPlugin = controlsPlugin;
        }

        /// <summary>
        /// The plug-in given or, when none was given, the controls plug-in that holds the web links.
        /// </summary>
        private ControlsPlugin ControlsPlugin
        {
            get
            {
                if (this.m_controlsPlugin == null)
                {
                    foreach (ControlsPlugin plugin in PluginManager.ControlsPlugins)
                    {
                        if (plugin.Parameter is BrowserParameters)
                        {
                            this.m_controlsPlugin = plugin;
                        }
                    }
                }
                return this.m_controlsPlugin;
            }
        }

        public override ResultArgs CanInitConnection(MediaTypes eMediaType, Uri uriDestination)
        {
            return new ResultArgs(((eMediaType & MediaTypes.Www) != MediaTypes.None) && (this.ControlsPlugin != null));
        }

        /// <summary>
        /// Opens a pane for the address, titled with the URI's name or else the address.
        /// </summary>
        public override ResultArgs InitConnection(MediaTypes eMediaType, Uri uriDestination)
        {
            if (!this.CanInitConnection(eMediaType, uriDestination).Successful)
            {
                return new ResultArgs(false);
            }
            string sUrl = uriDestination.FullUri;
            Link link = new Link((uriDestination.Text.Length > 0) ? uriDestination.Text : sUrl, sUrl);
            WebbrowserBoxControl control = new WebbrowserBoxControl((BrowserParameters) this.ControlsPlugin.Parameter, link, true, false, true);
            control.ExtendedId = sUrl;
            this.ControlsPlugin.BoxControls.Add(control, PluginControlReason.Normal, AttachMode.PermanentRight);
            return new ResultArgs(true);
        }
    }
}
