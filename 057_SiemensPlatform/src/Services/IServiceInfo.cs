/*
 * Lets an object expose its ServiceInfo through one read-only property.
 */
namespace Siemens.Platform.Services
{
	public interface IServiceInfo
	{
		ServiceInfo ServiceInfo { get; }
	}
}
