using System;

namespace Siemens.OptiClient.Plugins.Providers.Services
{
	/// <summary>
	/// is thrown when a Provider-Service is corrupted
	/// </summary>
	public class ProviderServiceException : Exception
	{
		/// <summary>
		/// initializes a new instance of the class
		/// </summary>
		public ProviderServiceException()
		{
		}
	}
}
