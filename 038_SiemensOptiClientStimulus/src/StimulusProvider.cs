/*
 * Offers a phone service by layering a StimulusPhoneService over the device, connection and sound
 * services of another provider plugin. Start picks that provider through SearchProvider; the
 * Provider setter sorts its services into the DeviceService, ConnectionService and SoundService
 * properties, and each setter passes its service on to the phone service. The plugin counts as
 * connected only when a device and a connection service were both found; otherwise Start falls
 * back to Stopp, which detaches the services, disconnects and disposes the phone service and
 * resets the info item.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Siemens.Diagnostics;
using Siemens.Runtime;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.Common.ComponentInfo;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Dependencies;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;
using Siemens.OptiClient.Stimulus.Param;
using Siemens.OptiClient.DeviceService;
using Siemens.OptiClient.PhoneService;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.SoundService;

namespace Siemens.OptiClient.Stimulus
{
	/// <summary>
	/// Setzt funktionale Meldungen zu Serviceaufrufen um.
	/// </summary>
	[StimulusDescription()]
	[Exclusion("AudioStimulusProvider")]
	[Indication("AudioStimulusProvider")]
	[Parameter(typeof(StimulusParameters))]
	public class StimulusProvider : Siemens.OptiClient.Plugins.Providers.Provider
	{
		#region Constants
		/// <summary>
		/// Looked up once per type and used as the prefix of the connected status text in Start.
		/// </summary>
		private static readonly string l_sInfoItemConnectedMessage = Lng.GetString("StimulusProvider", "labelInfoItemConnectedMessage.Text", "Verbunden mit");
		#endregion

		#region Construction
		/// <summary>
		/// Erzeugt den Stimulus-Provider.
		/// </summary>
		/// <param name="param">zugehörige Parameter</param>
		public StimulusProvider(StimulusParameters param)
			: base(param)
		{
			if (Trace.IsActive) Trace.WriteLine("StimulusProvider._ctor");
			m_param					= param;

			// Created here so the service setters have a target when Start runs; Start creates a
			// new one if Stopp has released it.
			m_servicePhone			= new StimulusPhoneService(this);

			m_infoitem = InfoItems.Add("Stimulus", ComponentStates.NotConnected, "", "");
		}
		#endregion

		#region Properties
		internal StimulusParameters Parameters
		{
			get
			{
				return m_param;
			}
		}
		internal StimulusPhoneService PhoneService
		{
			get
			{
				return m_servicePhone;
			}
		}
		/// <summary>
		///	Verwendeter Geräteservice 
		/// </summary>
		internal DeviceService.DeviceService DeviceService
		{
			get
			{
				return m_serviceDevice;
			}
			set
			{
				m_serviceDevice = value;

				Trace.WriteLine(string.Format("StimulusProvider.DeviceService_set value = {0}", value));

				if (m_servicePhone != null)
				{
					m_servicePhone.DeviceService = value;
				}
			}
		}
		/// <summary>
		///	Verwendeter Verbindungsservice 
		/// </summary>
		internal ConnectionService ConnectionService
		{
			get
			{
				return m_serviceConnection;
			}
			set
			{
				m_serviceConnection = value;

				if (m_servicePhone != null)
				{
					m_servicePhone.ConnectionService = value;
				}
			}
		}
		/// <summary>
		///	Verwendeter Soundservice 
		/// </summary>
		internal SoundService.SoundService SoundService
		{
			get
			{
				return m_serviceSound;
			}
			set
			{
				m_serviceSound = value;
				// This setter writes to m_servicePhone without a null check, so it must only run
				// while the phone service exists, as it does during Start and during Stopp before
				// the phone service is released.
				m_servicePhone.SoundService = value;
			}
		}
		/// <summary>
		///	Provider, der die verwendeten Services liefert 
		/// </summary>
		internal Plugins.Providers.Provider Provider
		{
			get
			{
				return m_provider;
			}
			set
			{
				// Detaches the previous provider first: the three services are cleared, and the
				// phone service with them, and the plugin is marked disconnected.
				if (m_provider != null)
				{
					DeviceService	= null;
					ConnectionService	= null;
					SoundService	= null;
					IsConnected		= false;
				}

				m_provider = value;

				if (m_provider != null)
				{
					// Each service is matched against the three types in order, so one matching
					// several types counts only as the first; if several services share a type,
					// the last one wins, and other services are ignored.
					foreach (Siemens.OptiClient.Plugins.Services.Service service in m_provider.GetServices())
					{
						if (service is DeviceService.DeviceService)
						{
							DeviceService	= (DeviceService.DeviceService)service;
						}
						else if (service is Base.ConnectionService)
						{
							ConnectionService	= (Base.ConnectionService)service;
						}
						else if (service is SoundService.SoundService)
						{
							SoundService	= (SoundService.SoundService)service;
						}

					}
				}
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Sucht die zu nutzenden Services von verfügbaren Arbeitsplätzen 
		/// und meldet sie beim StimulusPhoneService an.
		/// </summary>
		public override void Start()
		{
			if (Trace.IsActive) Trace.WriteLine("StimulusProvider.Start");

			// Stopp releases the phone service, so a restart needs a fresh instance before
			// SearchProvider hands it services.
			if (m_servicePhone == null)
			{
				m_servicePhone = new StimulusPhoneService(this);
			}

			SearchProvider();
			// A failure in Connect is reported through Failure.DoException and does not stop
			// Start; the outcome rests only on the services found.
			try
			{
				m_servicePhone.Connect();
			}
			catch (System.Exception ex)
			{
				Failure.DoException(ex);
			}
			// The sound service is optional; without both a device and a connection service the
			// plugin stays disconnected.
			if (m_serviceDevice != null && m_serviceConnection != null)
			{
				string state = l_sInfoItemConnectedMessage+" '"+m_serviceDevice.Id+"'";
				// The info item shows the device id, for example "Verbunden mit 'X'".
				m_infoitem.ChangeTo(ComponentStates.Ok, state);

				IsConnected = true;
				base.Start();
			}
			else
			{
				// Stopp also disconnects and disposes the phone service that Connect was just
				// called on.
				Stopp();
			}
		}
		public override void Stopp()
		{
			if (Trace.IsActive) Trace.WriteLine("StimulusProvider.Stopp");

			// Clearing Provider comes first, while m_servicePhone still exists, because the
			// SoundService setter writes to it.
			Provider = null;
			if (m_servicePhone != null)
			{
				m_servicePhone.Disconnect();
				m_servicePhone.Dispose();
				m_servicePhone = null;
			}
			IsConnected = false;

			m_infoitem.ChangeTo(ComponentStates.NotConnected, "not connected");

			
			base.Stopp();
		}
		/// <returns>Service-Auflistung</returns>
		public override IEnumerable<Siemens.OptiClient.Plugins.Services.Service> GetServices()
		{
			// After Stopp this yields nothing until Start creates a new phone service.
			if (m_servicePhone != null)
			{
				yield return m_servicePhone;
			}
		}
		#endregion

		#region Privates
		private void SearchProvider()
		{
			// An already chosen provider is kept; a new search only happens once Stopp has cleared
			// it.
			if (m_provider != null) return;

			if (Trace.IsActive) Trace.WriteLine("StimulusProvider.SearchProvider enter");

			// Finde zu diesem Plugin einen anderen Provider mit dem geforderten Namen
			// und der einen DeviceService erzeugt und einen ConnectionService

			// Gesucht wird der erste !!! Provider, der als Providerplugin zur Verfügung steht und
			// entweder folgenden Bedingungen entspricht
			//	Bedingung 1 (Parameters.DeviceProviderName == ""): "erster" Provider, der
			// k e i n Phone-Service (aber Device- und Connection-Service erzeugt)
			// oder folgender
			//	Bedingung 2 (Parameters.DeviceProviderName != ""): der erste Provider, der
			// denselben Typnamen wie in Parameters.DeviceProviderName hat und
			// k e i n Phone-Service, aber Device- und Connection-Service erzeugt.
			foreach (Siemens.OptiClient.Plugins.Providers.Provider provider in PluginManager.ProviderPlugins)
			{
				if (provider != this)
				{
					if ((m_param.DeviceProviderName == "") || provider.GetType().FullName == m_param.DeviceProviderName)
					{
						// Each check walks provider.GetServices() again, so a provider may be
						// enumerated up to three times; the first provider in
						// PluginManager.ProviderPlugins order that passes wins.
						if (!HasPhoneService(provider) && HasDeviceService(provider) && HasConnectionService(provider))
						{
							Provider = provider;
							if (Trace.IsActive) Trace.WriteLine("StimulusProvider.SearchProvider found <" + provider.Type.FullTypeName+"> with Device & ConnectionService");
							return;
						}
					}
				}
			}
			// No match leaves the provider unset; since the early return means m_provider was
			// null, the setter changes nothing.
			Provider = null;
			if (Trace.IsActive) Trace.WriteLine("StimulusProvider.SearchProvider done");
		}
		/// <summary>
		/// Returns true at the first ConnectionService found and false for a provider with no
		/// services; the two helpers below work the same way for their types.
		/// </summary>
		private bool HasConnectionService(Siemens.OptiClient.Plugins.Providers.Provider provider)
		{
			foreach (Service service in provider.GetServices())
			{
				if (service is Base.ConnectionService)
				{
					return true;
				}
			}
			return false;
		}
		private bool HasDeviceService(Siemens.OptiClient.Plugins.Providers.Provider provider)
		{
			foreach (Service service in provider.GetServices())
			{
				if (service is DeviceService.DeviceService)
				{
					return true;
				}
			}
			return false;
		}
		private bool HasPhoneService(Siemens.OptiClient.Plugins.Providers.Provider provider)
		{
			foreach (Service service in provider.GetServices())
			{
				if (service is PhoneService.PhoneService)
				{
					return true;
				}
			}
			return false;
		}
		#endregion
		#region Member Variables
		private StimulusParameters				m_param;
		private Plugins.Providers.Provider		m_provider;
		private DeviceService.DeviceService		m_serviceDevice;
		private ConnectionService						m_serviceConnection;
		private SoundService.SoundService					m_serviceSound;
		private StimulusPhoneService			m_servicePhone;
		// Component-Diagnostic
		private Siemens.OptiClient.Common.ComponentInfo.InfoItem m_infoitem;

		#endregion
	}
}
