using Siemens.Collections.Generic;
using Siemens.OptiClient.Base;

namespace Siemens.OptiClient.DeviceService.Pickups
{
    /// <summary>Represents the Manager for the pickup Connections of a Device Service</summary>
    public abstract class Manager : DictionaryManager<System.Guid, Connection>
    {
        /// <summary>Initializes a new instance of the <b>Manager</b> class by the specified parameters</summary>
        protected Manager()
        {
        } // Constructor
    } // Manager
} // Siemens.OptiClient.DeviceService.Pickups
