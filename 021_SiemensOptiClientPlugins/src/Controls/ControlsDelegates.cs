/*
 * Event signatures for control plugins, each taking the sender and one argument.
 */
using System.Windows.Forms;

namespace Siemens.OptiClient.Plugins.Controls
{
	public delegate void BarControlEventHandler( object sender, BarControlEventArgs e );

	public delegate void BoxControlEventHandler( object sender, BoxPluginControlEventArgs e );

	public delegate void ControlsPluginEventHandler( object sender, ControlsPluginEventArgs e );

	/// <summary>
	/// The menu item array is passed by ref, so a handler can replace the array the caller then
	/// holds.
	/// </summary>
	public delegate void MenuItemsRequestedDelegate( object sender, ref Siemens.OptiClient.Forms.MenuItem[] menuItems );

	public delegate void RequestDockEventHandler( object sender, DockStyleEventArgs e );

	public delegate void ShowOptionsPerformedDelegate( object sender, IWin32Window parent );
}
