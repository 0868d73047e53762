using Siemens.OptiClient.Common.Commands;

namespace Siemens.OptiClient.VideoService
{
    /// <summary>
    /// Video Command
    /// </summary>
    public abstract class Command : Common.Commands.Command
    {
        /// <summary><see cref="Command.Command"/></summary>
        public Command(string sId, string sText, string sTooltipText, CommandParam[] commandparams) :
            base(sId, 0, sText, sTooltipText, commandparams)
        { }
    }
}
