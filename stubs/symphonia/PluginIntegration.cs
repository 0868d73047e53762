// Stand-in for the UC server's plug-in integration service, which cannot be had: the
// configuration the server keeps for the mail client plug-ins (Outlook calendar and fusion, Notes
// fusion). The collaboration stand-in (stubs/collaboration) keeps it.
using System;

namespace Elmerio.Symphonia.Services.PluginIntegration
{
    /// <summary>
    /// The mail client plug-ins whose configuration the server keeps.
    /// </summary>
    public enum PluginName
    {
        OutlookCalendarPlugin,
        OutlookFusionPlugin,
        NotesFusionPlugin
    }

    /// <summary>
    /// A change of a plug-in's configuration: either the answer to an upload (replyingToPUT) or a
    /// change made on the server.
    /// </summary>
    public class PutArgs : EventArgs
    {
        public PluginName pluginName;
        public bool replyingToPUT;
        public bool putSucceeded;

        public PutArgs(PluginName pluginName, bool replyingToPUT, bool putSucceeded)
        {
            this.pluginName = pluginName;
            this.replyingToPUT = replyingToPUT;
            this.putSucceeded = putSucceeded;
        }
    }

    /// <summary>
    /// The plug-ins' configuration as the strings the remote-control adapter hands on.
    /// </summary>
    public interface IOutlookConfiguration
    {
        event EventHandler<PutArgs> SettingsChanged;

        string ToRemoteAdapterString(PluginName pluginName);

        void FromRemoteAdapterString(PluginName pluginName, string configuration);
    }
}
