/*
 * Three transport choices, UDP, TCP and TLS, with fixed numbers 0 to 2.
 */
namespace Siemens.OptiClient.SIPFunctional.Params
{
    public enum TransportModes
    {
        UDP = 0,
        TCP = 1,
        TLS = 2,
    }

}
