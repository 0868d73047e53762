using System;

using Siemens.Collections.Generic;
using Siemens.OptiClient.Plugins.Services;

namespace Siemens.OptiClient.DeviceService.Indicators
{
    /// <summary>Represents a Class for the IndicatorManager of a Device Service</summary>
    /// <remarks>Manager do not derive from CommanManager!</remarks>
    public abstract class Manager : DictionaryManager<String, Indicator>
    {
        /// <summary>Initializes a new instance of the <b>Manager</b> class by the specified parameters</summary>
        /// <param name="sText">The displayable text for the human UI</param>
        public Manager(string sText)
        {
        }
    }
}
