/*
 * Abstract Plugin subclass that only passes its Parameter to the base constructor.
 */
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.Plugins
{
	public abstract class SystemPlugin : Plugin
	{
		
		public SystemPlugin(Parameter param):base(param)
		{
		}

	}
}
