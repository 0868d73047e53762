/*
 * Signature for plugin events: the sender plus PluginEventArgs.
 */
namespace Siemens.OptiClient.Plugins
{
	public delegate void PluginEventHandler( object sender, PluginEventArgs e );
}
