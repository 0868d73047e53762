using Siemens.OptiClient.Common.Commands;

namespace Siemens.OptiClient.DeviceService.States
{
    /// <summary>Represents the Manager for the States of a Device Service</summary>
    public abstract class Manager : CommandManager
    {
        /// <summary>Initializes a new instance of the <b>Manager</b> class by the specified parameters</summary>
        /// <param name="sText">The displayable text for the human UI</param>
        public Manager(string sText)
            : base("Device.State", sText)
        {
        } // Constructor
    } // Manager
} // Siemens.OptiClient.DeviceService.States
