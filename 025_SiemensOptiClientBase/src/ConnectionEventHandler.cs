/*
 * Declares the handler signature for events whose payload is a ConnectionEventArgs.
 */
namespace Siemens.OptiClient.Base
{
    public delegate void ConnectionEventHandler(object sender, ConnectionEventArgs e);
}
