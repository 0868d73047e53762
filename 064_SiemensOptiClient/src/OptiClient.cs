using System;
using System.Threading;
using System.Windows.Forms;

using Siemens.OptiClient.Plugins;
using Siemens.PluginModel;
using Siemens.Runtime.Serialization;

namespace Siemens.OptiClient
{
	/// <summary>
	/// The client program: it keeps its settings and those of its plug-ins in one settings file
	/// in the user's config folder, loads the plug-ins found beside it, offers the host services
	/// they ask for and shows their controls in the main window until it is closed.
	/// </summary>
	public class OptiClient
	{
		/// <summary>
		/// The name of the settings file in the config folder.
		/// </summary>
		public const string SettingsFileName = "OptiClient.xml";

		private static Param.Client m_params;

		/// <summary>
		/// The client's own settings.
		/// </summary>
		public static Param.Client Params
		{
			get { return m_params; }
		}

		/// <summary>
		/// Writes the client's own settings to the settings file.
		/// </summary>
		public static void SaveConfiguration()
		{
			m_params.Write();
		}

		[STAThread]
		public static void Main()
		{
			System.Windows.Forms.Application.EnableVisualStyles();
			ISerializer serializer = new XmlFileSerializer(System.IO.Path.Combine(Runtime.Path.ConfigPath, SettingsFileName));
			m_params = new Param.Client();
			m_params.Name = typeof(OptiClient).FullName;
			m_params.Serializer = serializer;
			m_params.Read();

			// The window installs the synchronization context of the user interface thread.
			MainForm mainForm = new MainForm();
			Runtime.Application.SyncContext = SynchronizationContext.Current;
			Siemens.Windows.Forms.WindowManager.MainForm = mainForm;

			IServiceManager services = Siemens.Platform.PluginModel.GetInstance().ServiceManager;
			ViewManager viewManager = new ViewManager(mainForm);
			services.AddService(typeof(IViewManager), viewManager);
			services.AddService(typeof(IWindowManager), mainForm);
			services.AddService(typeof(IIndicator), mainForm);
			services.AddService(typeof(IParameterService), new ParameterService(serializer, m_params));

			ClientPlugins plugins = new ClientPlugins();
			plugins.Load(serializer);
			plugins.Start();
			viewManager.ShowSearchOrDial();
			RemoteControlAdapter.RemoteControlService remoteControl = new RemoteControlAdapter.RemoteControlService(null);
			remoteControl.Start();
			// The plug-ins stop while their controls are still in the window.
			mainForm.FormClosing += delegate
			{
				Runtime.Application.ShutingDown = true;
				remoteControl.Stop();
				plugins.Dispose();
				SaveConfiguration();
			};

			UpdateF4O update = new UpdateF4O();
			if (update.F4OUpdateCheck() == UpdateF4O.UpdateCheckResults.UpdateAvailable)
				update.F4ORunUpdate();

			System.Windows.Forms.Application.Run(mainForm);
		}
	}
}
