/*
 * Declares the handler signature for events whose payload is a CommAddrEventArgs.
 */
namespace Siemens.OptiClient.Base
{
    public delegate void CommAddrEventHandler(object sender, CommAddrEventArgs e);
}
