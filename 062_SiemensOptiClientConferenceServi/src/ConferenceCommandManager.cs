/*
 * Only this assembly can create this command list, but anyone holding one can add or remove
 * commands.
 */
using Siemens.OptiClient.Common.Commands;

namespace Siemens.OptiClient.ConferenceService
{
    public class ConferenceCommandManager : Siemens.OptiClient.Common.Commands.CommandManager
    {

        internal ConferenceCommandManager()
        {
        }

        /// <summary>
        /// A call made through a base-typed reference skips this hiding method.
        /// </summary>
        public new void Add(Command command)
        {
            base.Add(command);
        }

        public new void Remove(Command command)
        {
            base.Remove(command);
        }

       }
}
