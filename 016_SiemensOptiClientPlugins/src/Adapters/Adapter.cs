using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Plugins.Services;

namespace Siemens.OptiClient.Plugins.Adapters
{
	/// <summary>
	/// A base class which plugin adapters can inherit
	/// </summary>
	public abstract class Adapter : Plugin
	{
		/// <summary>
		/// Constuctor, Initializes a new instance of the Adapter class
		/// </summary>
		/// <param name="param">Parameter</param>
		public Adapter(Parameter param) : base(param)
		{
		}
		/// <summary>
		/// Gets the services.
		/// </summary>
		/// <returns></returns>
		public virtual System.Collections.Generic.IEnumerable<Siemens.OptiClient.Plugins.Services.Service> GetServices() {
			// An empty sequence rather than null, so callers can enumerate any adapter without a
			// null check.
			yield break;
		}
	}
}
