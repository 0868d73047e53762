using System;
using Siemens.PluginModel;

namespace Siemens.OptiClient.Plugins
{
	/// <summary>
	/// The IWindowManager-Service acts like a central message-distributor and allows, that different applications control their windows.
	/// </summary>
	public interface IWindowManager : IService
	{
		event EventHandler HideRequested;

		void HideAll();
	}
}
