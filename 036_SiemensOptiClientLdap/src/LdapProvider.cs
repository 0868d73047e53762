/*
 * Turns each configured LDAP directory into its own directory service and gates every service's
 * licensed flag on a platform license. The constructor creates one LdapDirectoryService per entry
 * in the parameters' Directories. Start looks up the license service, subscribes to its state
 * changes and evaluates licensing at once if that service is already running. Stopp empties the
 * service list, so GetServices yields nothing after it.
 */
namespace Siemens.OptiClient.Ldap
{
	using System;
	using System.Collections.Generic;
	using Siemens.OptiClient.Ldap.Param;
	using Siemens.OptiClient.Plugins;
	using Siemens.OptiClient.Plugins.Providers;
	using Siemens.OptiClient.Plugins.Services;
	using Siemens.OptiClient.Serialization;
	using Siemens.OptiClient.Common;
	using Siemens.OptiClient.Common.ComponentInfo;
	using Siemens.Runtime;
	using Siemens.Platform.Licensing;
	using Siemens.Platform.Services;
	using Siemens.Diagnostics;


	[LdapDescription]
	[ParameterAttribute(typeof(LdapParameters))]
	public class LdapProvider : Provider
	{
		private LdapParameters m_param;
		/// <summary>
		/// Filled once in the constructor and cleared only by Stopp; GetServices and the license
		/// handler both walk this list.
		/// </summary>
		private System.Collections.Generic.List<LdapDirectoryService> m_listServices =
		  new System.Collections.Generic.List<LdapDirectoryService>();
		private ILicenseService m_licenseService = null;

		public LdapProvider(LdapParameters param)
			: base(param)
		{
			m_param = param;

			// One service per configured directory: with three directories, GetServices yields
			// three services.
			foreach (Param.Directory d in m_param.Directories)
			{
				LdapDirectoryService service =
				  new LdapDirectoryService(this);
				service.Param = d;
				m_listServices.Add(service);
			}
		}

		public void AddInfoItem(InfoItem infoitem)
		{
			InfoItems.Add(infoitem);
		}

		public override void Start()
		{
			m_licenseService = Siemens.Platform.Services.Service.GetService(typeof(ILicenseService)) as ILicenseService;
			// Without a license service, no service's IsLicensed is set here and IsConnected is
			// not set by this class either.
			if (m_licenseService == null)
			{
				if (Trace.Active)
					Trace.WriteLine("Could't find license service", "LDAP");
			}
			else
			{
				m_licenseService.StateChanged += new EventHandler(LicenseService_StateChanged);
				// Runs the handler by hand when the license service is already running, so
				// licensing is applied even if no later StateChanged event arrives.
				if (m_licenseService.State == ServiceState.Running)
				{
					LicenseService_StateChanged(this, new EventArgs());
				}
			}

			base.Start();
		}

		private void LicenseService_StateChanged(object sender, EventArgs e)
		{
			if (m_licenseService.State == ServiceState.Running)
			{
				// The local license is requested once per Running state, and its validity is
				// copied to all services alike.
				License LocalLicense =
				  m_licenseService.RequestLicense(
				  "Siemens.OptiClient.ContactListManagementLocal");
				if (LocalLicense == null)
				{
					if (Trace.Active)
						Trace.WriteLine("Ctor - RequestLicense(Siemens.OptiClient.ContactListManagementLocal) returned null", "LDAP");
				}
				else
				{
					foreach (LdapDirectoryService service in m_listServices)
						service.IsLicensed = (LocalLicense.State == LicenseState.Valid);
				}
			}

			// Set on every call, whether or not the license service was running or a license was
			// returned.
			IsConnected = true;
		}

		public override void Stopp()
		{
			m_listServices.Clear();

			base.Stopp();
		}

		public override IEnumerable<Siemens.OptiClient.Plugins.Services.Service> GetServices()
		{
			// Lazy iterator over the live list; calling Stopp while a caller is still enumerating
			// would make that enumeration throw.
			foreach (LdapDirectoryService service in m_listServices)
				yield return service;
		}
	} // class LdapProvider
} // namespace Siemens.OptiClient.Ldap
