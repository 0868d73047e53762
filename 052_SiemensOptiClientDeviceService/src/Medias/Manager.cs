using Siemens.OptiClient.Common.Commands;

namespace Siemens.OptiClient.DeviceService.Medias
{
    /// <summary>Represents a Manager for a set of Medias of the OptiClient DeviceService</summary>
    public abstract class Manager : CommandManager
    {
        /// <summary>Initializes a new instance of the <b>Manager</b> class by the specified parameters</summary>
        /// <param name="sText">The displayable text for the human UI</param>
        public Manager(string sText)
            : base("Device.Media", sText)
        {
        }
    }
}
