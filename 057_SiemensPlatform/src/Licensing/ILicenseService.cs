using Siemens.Platform.Services;

namespace Siemens.Platform.Licensing
{
	/// <summary>
	/// Hands out the licences of the client's features once it is running.
	/// </summary>
	public interface ILicenseService : IService
	{
		/// <summary>
		/// The licence of the feature, or null if the service has none for it.
		/// </summary>
		License RequestLicense(string sFeature);
	}
}
