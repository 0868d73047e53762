using Siemens.OptiClient.Common.Commands;

namespace Siemens.OptiClient.DeviceService.Actions
{
    /// <summary>Represents an Action of the Device.Service service</summary>
    public abstract class Action : Command
    {
        /// <summary>Initializes a new instance of the <b>Action</b> class by the specified parameters</summary>
        /// <param name="sId">An identifier for the service</param>
        /// <param name="sText">The text of the Action</param>
        /// <param name="sTooltipText">Tooltip Text of the Action</param>
        public Action(string sId, string sText, string sTooltipText) : base(sId, 0, sText, sTooltipText) { }
    }
}
