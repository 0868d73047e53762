/*
 * Callback for being told that the license state tied to a client channel has changed.
 */
using Siemens.Net.Ipc;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils.License
{
    internal interface ClientLicensStatusChangedListener
    {
        void onClientLicenseStatusChanged(IChannelWriter clientId, ClientLicenseState newState);
    }
}
