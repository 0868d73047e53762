/*
 * Callback that reports a client's new license state, with the client identified by its channel
 * writer.
 */
using Siemens.Net.Ipc;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils.License
{

	internal interface ClientLicensStatusChangedListener
	{
		void onClientLicenseStatusChanged(IChannelWriter clientId, ClientLicenseState newState);
	}
}
