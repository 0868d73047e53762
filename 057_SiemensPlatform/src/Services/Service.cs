using System;
using Siemens.Diagnostics;

namespace Siemens.Platform.Services
{
	/// <summary>
	/// Base of a platform service with its life-cycle state. Its static members reach the
	/// services the host and the plug-ins registered in the plug-in model.
	/// </summary>
	public abstract class Service : IService
	{
		#region Fields

		private ServiceState _state = ServiceState.None;

		#endregion


		#region Events

		/// <summary>
		/// Raised after a service was registered in a service manager; the args hold it if it is
		/// an <see cref="IService"/>.
		/// </summary>
		public static event EventHandler<ServiceEventArgs> Added;

		public event EventHandler StateChanged;

		#endregion


		#region Properties

		public ServiceState State
		{
			get { return _state; }
			protected set
			{
				if (_state == value)
				{
					return;
				}
				_state = value;
				if (StateChanged != null)
				{
					StateChanged(this, EventArgs.Empty);
				}
			}
		}

		#endregion


		#region Methods

		/// <summary>
		/// The service of that type registered in the plug-in model, or null.
		/// </summary>
		public static object GetService(Type serviceType)
		{
			return Siemens.Platform.PluginModel.GetInstance().ServiceManager.GetService(serviceType);
		}

		internal static void OnAdded(object service)
		{
			EventHandler<ServiceEventArgs> handler = Added;
			if (handler != null)
			{
				try
				{
					handler(null, new ServiceEventArgs(service as IService));
				}
				catch (Exception exc)
				{
					Failure.DoException(exc);
				}
			}
		}

		public virtual void Initialize()
		{
			State = ServiceState.Initialized;
		}

		public virtual void Start()
		{
			State = ServiceState.Started;
		}

		public virtual void Shutdown()
		{
			State = ServiceState.Stopped;
		}

		#endregion
	}
}
