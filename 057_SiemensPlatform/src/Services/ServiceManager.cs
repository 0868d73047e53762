using System;
using System.Collections.Generic;
using Siemens.PluginModel;

namespace Siemens.Platform.Services
{
	/// <summary>
	/// Holds services under the types they are asked for by; thread-safe.
	/// </summary>
	public class ServiceManager : IServiceManager
	{
		#region Fields

		private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();
		private readonly List<Type> _order = new List<Type>();

		#endregion


		#region Methods

		/// <summary>
		/// The service registered under <paramref name="serviceType"/>, else the first registered
		/// one of that type; null if there is none.
		/// </summary>
		public object GetService(Type serviceType)
		{
			lock (_services)
			{
				object service;
				if (_services.TryGetValue(serviceType, out service))
				{
					return service;
				}
				foreach (Type type in _order)
				{
					if (serviceType.IsInstanceOfType(_services[type]))
					{
						return _services[type];
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Registers <paramref name="service"/> under <paramref name="serviceType"/>, replacing the
		/// one there before, and raises <see cref="Service.Added"/>.
		/// </summary>
		public void AddService(Type serviceType, object service)
		{
			if (service == null)
			{
				throw new ArgumentNullException("service");
			}
			lock (_services)
			{
				if (!_services.ContainsKey(serviceType))
				{
					_order.Add(serviceType);
				}
				_services[serviceType] = service;
			}
			Service.OnAdded(service);
		}

		public void RemoveService(Type serviceType)
		{
			lock (_services)
			{
				_services.Remove(serviceType);
				_order.Remove(serviceType);
			}
		}

		/// <summary>
		/// The registered platform services of that type, each once, in the order they were
		/// registered.
		/// </summary>
		public Service[] GetServices(Type serviceType)
		{
			List<Service> services = new List<Service>();
			lock (_services)
			{
				foreach (Type type in _order)
				{
					Service service = _services[type] as Service;
					if (service != null && serviceType.IsInstanceOfType(service) && !services.Contains(service))
					{
						services.Add(service);
					}
				}
			}
			return services.ToArray();
		}

		#endregion
	}
}
