using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Services;

namespace Siemens.OptiClient.UserData {

	/// <summary>
	/// Base class for a service that provides user data
	/// </summary>
	public abstract class UserDataService : Service {

		/// <summary>
		/// Creates a new user data service
		/// </summary>
		public UserDataService(Plugin plugin, string sId, string sText) : base(plugin, sId, sText) {
		}

	}
}
