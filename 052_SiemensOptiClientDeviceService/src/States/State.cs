using Siemens.OptiClient.Common.Commands;

namespace Siemens.OptiClient.DeviceService.States
{
    /// <summary>Represents a state of a User for a Device Service</summary>
    public abstract class State : Command
    {
        /// <summary>Initializes a new instance of the <b>State</b> class by the specified parameters</summary>
        /// <param name="sId">The identity of the state</param>
        /// <param name="sText">Text of the state - it's human readable</param>
        /// <param name="sTooltipText">TooltipText of the action - it's human readable</param>
        /// <param name="commandparams">List of specific paramters, used to across with some more info</param>
        public State(string sId , string sText, string sTooltipText, CommandParam[] commandparams)
            : base(sId, 0, sText, sTooltipText, commandparams)
        {
        }
    }
}
