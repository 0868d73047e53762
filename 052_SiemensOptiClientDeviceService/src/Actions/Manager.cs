using Siemens.OptiClient.Common.Commands;

namespace Siemens.OptiClient.DeviceService.Actions
{
    /// <summary>Represents a Class for the ActionManager of the Device Service</summary>
    public abstract class Manager : CommandManager
    {
        /// <summary>Initializes a new instance of the <b>Manager</b> class by the specified parameters</summary>
        /// <param name="sText">The displayable text for the human UI</param>
        public Manager(string sText)
            : base("Device.Action", sText)
        {
        }

    }
}
