using System;

namespace Siemens.Platform.Services
{
	/// <summary>
	/// This class provides a structure to hold a service for service events.
	/// </summary>
	public class ServiceEventArgs : EventArgs
	{
		/// <summary>
		/// instance of the service
		/// </summary>
		private IService _service;

		/// <summary>
		/// Carries the service a service event refers to; the reference is kept as given.
		/// </summary>
		public ServiceEventArgs(IService service)
		{
			_service = service;
		}

		public IService Service
		{
			get { return this._service; }
		}
	}
}
