/*
 * Wraps one plugin reference for the Added and Removed events of PluginCollection; the constructor
 * sets it and the getter only reads it.
 */
using System;

using Siemens.OptiClient.Plugins;

namespace Siemens.OptiClient.Plugins
{
    /// <summary>
    /// Plugin event arguments
    /// </summary>
    public class PluginEventArgs : EventArgs
    {
        private Plugin m_plugin;

        public PluginEventArgs(Plugin plugin)
        {
            m_plugin = plugin;
        }

        public Plugin Plugin
        {
            get { return m_plugin; }
        }
    }
}
