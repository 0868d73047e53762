/*
 * Adds nothing to its base; the constructor only passes the command up.
 */
namespace Siemens.OptiClient.Common.Commands
{
    public class InvokedEventArgs : CommandEventArgs
    {
        public InvokedEventArgs(Command command) : base(command)
        {
        }
    }
}
