/*
 * Exposes the base list's Add and Remove to this assembly under the names AddCommand and
 * RemoveCommand.
 */
using Siemens.OptiClient.Common.Commands;

namespace Siemens.OptiClient.ConferenceService
{
    public class CommandManager : Siemens.OptiClient.Common.Commands.CommandManager
    {
        internal void AddCommand(Command command)
        {
            Add(command);
        }

        internal void RemoveCommand(Command command)
        {
            Remove(command);
        }
    }
}
