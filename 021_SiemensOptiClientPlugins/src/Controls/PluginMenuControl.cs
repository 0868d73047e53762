/*
 * A checkable menu item that toggles a plugin control in a collection. Start binds the control and
 * the collection and may add the control right away. Each click then adds or removes the control
 * and sets Checked to match. Stopp unbinds the item and removes the control at shutdown. The
 * Removed handler unchecks the item whenever the control is removed for any reason other than
 * shutdown.
 */
using System.Windows.Forms;

namespace Siemens.OptiClient.Plugins.Controls
{
	public class PluginMenuControl : MenuControl
	{
		private PluginControlCollection m_controlcollection;
		private PluginControl m_plugincontrol;
		private bool m_bRemovedNotAllowed;

		private void InitializeComponent()
		{
		}

		public PluginMenuControl()
			: base()
		{
			InitializeComponent();
		}

		public PluginMenuControl( string sText )
			: this()
		{
			Text = sText;
		}

		/// <summary>
		/// Until Start has run there is no control, so a click does nothing. When removal is not
		/// allowed, a checked item re-adds the control instead of removing it.
		/// </summary>
		protected override void OnInvoked( System.EventArgs e )
		{
			if( m_plugincontrol == null )
				return;

			if( Checked && !m_bRemovedNotAllowed )
			{
				m_controlcollection.Remove( m_plugincontrol, PluginControlReason.ApplicationRuntime );
				Checked = false;
			}
			else
			{
				m_controlcollection.Add( m_plugincontrol, PluginControlReason.ApplicationRuntime );
				Checked = true;
			}
			
			base.OnInvoked (e);
		}

		public void Start( PluginControl plugincontrol, PluginControlCollection controlCollection, bool visible )
		{
			Start( plugincontrol, controlCollection, visible, false );
		}

		public void Start( PluginControl plugincontrol, PluginControlCollection controlCollection, bool visible, bool bRemovedNotAllowed )
		{
			m_plugincontrol = plugincontrol;
			m_controlcollection = controlCollection;
			m_bRemovedNotAllowed = bRemovedNotAllowed;

			if( visible )
				m_controlcollection.Add( plugincontrol, PluginControlReason.ApplicationStartup );

			Checked = visible;
				
			plugincontrol.Removed += new PluginControlRemoveDelegate(Plugin_Removed);
		}

		/// <summary>
		/// Start must have run first, because m_plugincontrol is dereferenced here. Returns the
		/// checked state as it stood at stop.
		/// </summary>
		public bool Stopp()
		{
			m_plugincontrol.Removed -= new PluginControlRemoveDelegate(Plugin_Removed);
			if( Checked )
				m_controlcollection.Remove( m_plugincontrol, PluginControlReason.ApplicationShutdown );
			return Checked;
		}

		private void Plugin_Removed( object sender, PluginControlReason pluginControlReason )
		{  
			if( pluginControlReason != PluginControlReason.ApplicationShutdown )
				Checked = false;
		}
	}
}
