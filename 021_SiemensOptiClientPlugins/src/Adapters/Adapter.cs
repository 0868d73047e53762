using System.Collections.Generic;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Plugins.Services;

namespace Siemens.OptiClient.Plugins.Adapters
{
    /// <summary>
    /// The base class for all adapter plugins.
    /// </summary>
    public abstract class Adapter : Plugin
    {
        /// <inheritdoc />
        public Adapter(Parameter param)
            : base(param) { }

        /// <summary>
        /// Retrieves all nested services provided by this adapter plugin
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerable<Service> GetServices()
        {
            // By default an adapter provides no services, so enumerating them yields an empty
            // sequence.
            yield break;
        }
    }
}
