/*
 * The three license states a client can be in.
 */
namespace Siemens.OptiClient.RemoteControlAdapter.Utils.License
{
    internal enum ClientLicenseState
    {
        PENDING,
        LICENSED,
        NOT_LICENSED
    }
}
