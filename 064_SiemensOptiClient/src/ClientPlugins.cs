using System;
using System.Linq;

using Siemens.Diagnostics;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Adapters;
using Siemens.OptiClient.Plugins.Controls;
using Siemens.OptiClient.Plugins.Dependencies;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Serialization;
using ISerializer = Siemens.Runtime.Serialization.ISerializer;

namespace Siemens.OptiClient
{
	/// <summary>
	/// The client's plug-ins: found in the DLLs beside the program, checked by the dependency
	/// manager, created with their parameters through the managers and started; disposing stops
	/// and destroys them, which writes their parameters back.
	/// </summary>
	public class ClientPlugins : PluginManager
	{
		private System.Collections.Generic.List<Plugin> m_plugins = new System.Collections.Generic.List<Plugin>();

		/// <summary>
		/// Creates the valid plug-ins found, providers first, then adapters, then controls, and
		/// activates the services of the plug-in assemblies of the plug-in model.
		/// </summary>
		public void Load(ISerializer serializer)
		{
			System.Collections.Generic.List<Siemens.PluginModel.IPlugin> modules = new System.Collections.Generic.List<Siemens.PluginModel.IPlugin>();
			foreach (ProgressSearchResult result in ProgressSearchPlugins())
			{
				if (result is PluginTypeProgressSearchResult)
					DependencyManager.Add(((PluginTypeProgressSearchResult)result).PluginType);
				else if (result is IPluginProgressSearchResult)
					modules.Add(((IPluginProgressSearchResult)result).Plugin);
			}
			DependencyManager.RemoveInvalidPlugins();
			// Higher priority first, then by file name as Windows lists the folder (a Linux folder
			// lists in no fixed order): the first phone provider is the one the keypad, the sound
			// bars and equal-priority calls take.
			PluginType[] types = DependencyManager.GetValidPlugins().OrderByDescending(type => type.Priority)
				.ThenBy(type => System.IO.Path.GetFileName(type.AssemblyFile), StringComparer.OrdinalIgnoreCase).ToArray();

			foreach (Type baseType in new Type[] { typeof(Provider), typeof(Adapter), typeof(ControlsPlugin) })
			{
				foreach (PluginType type in types)
				{
					if (!type.Type.IsSubclassOf(baseType))
						continue;
					try
					{
						Parameter param = type.CreateParameter(serializer);
						if (baseType == typeof(Provider))
							m_plugins.Add(ProviderPlugins.CreateProvider(param, type));
						else if (baseType == typeof(Adapter))
							m_plugins.Add(AdapterPlugins.CreateAdapter(param, type));
						else
							m_plugins.Add(ControlsPlugins.CreateControlsPlugin(param, type));
					}
					catch (Exception ex)
					{
						Failure.DoException(ex, "Error while creating plugin '" + type.FullTypeName + "'");
					}
				}
			}

			foreach (Siemens.PluginModel.IPlugin module in modules)
			{
				try
				{
					Siemens.Platform.PluginModel.GetInstance().ActivatePlugin(module.Descriptor.Id);
				}
				catch (Exception ex)
				{
					Failure.DoException(ex, "Error while activating module '" + module.Descriptor.Id + "'");
				}
			}
		}

		/// <summary>
		/// Starts the plug-ins in the order they were created.
		/// </summary>
		public void Start()
		{
			foreach (Plugin plugin in m_plugins)
			{
				try
				{
					plugin.Start();
				}
				catch (Exception ex)
				{
					Failure.DoException(ex, "Error while starting plugin '" + plugin.GetType().FullName + "'");
				}
			}
		}

		/// <summary>
		/// Stops the plug-ins in reverse order, then destroys them, writing their parameters.
		/// </summary>
		protected override void Dispose(bool bDisposing)
		{
			if (bDisposing)
			{
				for (int i = m_plugins.Count - 1; i >= 0; i--)
				{
					try
					{
						m_plugins[i].Stopp();
					}
					catch (Exception ex)
					{
						Failure.DoException(ex, "Error while stopping plugin '" + m_plugins[i].GetType().FullName + "'");
					}
				}
				for (int i = m_plugins.Count - 1; i >= 0; i--)
				{
					try
					{
						if (m_plugins[i] is ControlsPlugin)
							ControlsPlugins.DestroyControlsPlugin((ControlsPlugin)m_plugins[i]);
						else if (m_plugins[i] is Adapter)
							AdapterPlugins.DestroyAdapter((Adapter)m_plugins[i]);
						else
							ProviderPlugins.DestroyProvider((Provider)m_plugins[i]);
					}
					catch (Exception ex)
					{
						Failure.DoException(ex, "Error while destroying plugin '" + m_plugins[i].GetType().FullName + "'");
					}
				}
				m_plugins.Clear();
			}
			base.Dispose(bDisposing);
		}
	}
}
