/*
 * Signature for provider events: the sender plus ProviderEventArgs.
 */
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Plugins.Providers.Services;


namespace Siemens.OptiClient.Plugins.Providers
{
	public delegate void ProviderEventHandler( object sender, ProviderEventArgs e );
}
