/*
 * Event data that pairs a MenuControl with the form it targets. Both values are fixed at
 * construction and are read-only.
 */
using System;

namespace Siemens.OptiClient.Plugins.Controls
{
	public delegate void MenuControlEventHandler( object sender, MenuControlEventArgs e );

	public class MenuControlEventArgs : EventArgs
	{
		private MenuControl m_menucontrol;
		private TargetForm m_targetForm;

		/// <summary>
		/// When no target form is given, the target defaults to TargetForm.BoxForm.
		/// </summary>
		public MenuControlEventArgs( MenuControl menucontrol )
			: this( menucontrol, TargetForm.BoxForm )
		{}

		public MenuControlEventArgs( MenuControl menucontrol, TargetForm targetForm )
		{
			m_menucontrol = menucontrol;
			m_targetForm = targetForm;
		}

		public MenuControl MenuControl
		{
			get{ return m_menucontrol; }
		}

		public TargetForm TargetForm
		{
			get{ return m_targetForm; }
		}
	}
}
