/*
 * Two option control contexts: Initial is 0 and Runtime is 1.
 */
using Siemens.OptiClient.Plugins.Providers.Services;

namespace Siemens.OptiClient.Plugins.Providers.Services
{
	public enum OptionControlContext
	{
		Initial,
		Runtime
	}	
}
