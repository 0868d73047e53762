using System;
using System.Diagnostics;
using Siemens.OptiClient.Plugins;
using Siemens.Runtime;
using Trace = Siemens.Diagnostics.Trace;

namespace Siemens.OptiClient.Ldap
{
	/// <summary>
	/// Stellt den Text zur Verfügung, der beim Installieren des Produkts angezeigt wird
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class LdapDescription : PluginDescriptionAttribute
	{
		public LdapDescription()
		{
			Name = Lng.GetString("LdapProvider", "Name", "LDAP-Verzeichnisse");
			Description = Lng.GetString("LdapProvider", "Description", "Anbindung an LDAP-Verzeichnisse");

			// With a debugger attached or tracing active, " 4.0" is appended to the displayed
			// name; in normal runs only the localized name is shown.
			if (Debugger.IsAttached || Trace.Active)
				Name += " 4.0";

			PluginHelpContextId = 47000;
			OptionsHelpContextId = 47100;
		}
	} // class LdapDescription
} // namespace Siemens.OptiClient.Ldap
