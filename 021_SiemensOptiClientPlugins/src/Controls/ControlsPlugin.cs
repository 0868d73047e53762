using System.Windows.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.Plugins.Controls
{
	/// <summary>
	/// this can provide a various kind of controls
	/// </summary>
	public abstract class ControlsPlugin : Plugin
	{
		/// <summary>
		/// Erzeugt ein neues Objekt der Klasse ControlsPlugin
		/// </summary>
		public ControlsPlugin(Parameter param) : base(param) {}

		/// <summary>
		/// a collection of plugincontrol - controls that can be made visible while 'Box-Mode'
		/// </summary>
		public BoxControlCollection BoxControls
		{
			get
			{
				// The five collections are created with the plugin and never reassigned, so each
				// getter always returns the same non-null instance.
				return m_collectionBoxControls;
			}
		}

		/// <summary>
		/// a collection of plugincontrol-controls that can be made visible while 'Window-Mode'
		/// </summary>
		public FreeControlCollection FreeControls
		{
			get
			{
				return m_collectionFreeControls;
			}
		}

		/// <summary>
		/// a collection of plugincontrol-controls that can be made visible within a bar
		/// </summary>
		public BarControlCollection BarControls
		{
			get
			{
				return m_collectionBarControls;
			}
		}

		/// <summary>
		/// Same lifetime as the other control collections.
		/// </summary>
		public MenuControlCollection MenuControls
		{
			get
			{
				return m_collectionMenuControls;
			}
		}
		
		public ToolBarControlCollection ToolBarControls
		{
			get
			{
				return m_collectionToolBarControls;
			}
		}

		/// <summary>
		/// where a collection of plugin-controls that are to be made visible while 'Box-Mode' are stored
		/// </summary>
		private BoxControlCollection m_collectionBoxControls = new BoxControlCollection();

		/// <summary>
		/// where a collection of plugin-controls that are to be made visible while 'Window-Mode' are stored
		/// </summary>
		private FreeControlCollection m_collectionFreeControls = new FreeControlCollection();

		/// <summary>
		/// where a collection of plugin-controls that are to be made visible inside a bar is stored
		/// </summary>
		private BarControlCollection m_collectionBarControls = new BarControlCollection();

		/// <summary>
		/// Assigned only here, like the other collection fields.
		/// </summary>
		private MenuControlCollection m_collectionMenuControls = new MenuControlCollection();
		
		private ToolBarControlCollection m_collectionToolBarControls = new ToolBarControlCollection();
	}
}
