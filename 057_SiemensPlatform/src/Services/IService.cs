using System;

namespace Siemens.Platform.Services
{
	/// <summary>
	/// Failed is negative and None zero; the others count up in life-cycle order from Initializing
	/// to Stopped.
	/// </summary>
	public enum ServiceState
	{
		Failed = -1,
		None = 0,
		Initializing,
		Initialized,
		Starting,
		Started,
		Running = Started,
		Stopping,
		Stopped
	}


	/// <summary>
	/// basic service interface.
	/// </summary>
	public interface IService
	{
		/// <summary>
		/// the current service state
		/// </summary>
		ServiceState State { get; }


		/// <summary>
		/// event notifying service state changes
		/// </summary>
		event EventHandler StateChanged;


		/// <summary>
		/// initializes the service
		/// </summary>
		void Initialize();


		/// <summary>
		/// starts the service
		/// </summary>
		void Start();


		/// <summary>
		/// shuts down the service
		/// </summary>
		void Shutdown();
	}
}
