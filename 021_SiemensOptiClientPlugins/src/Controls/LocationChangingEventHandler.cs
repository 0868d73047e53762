/*
 * Handlers get the location by ref and may change the caller's Point.
 */
using System.Drawing;


namespace Siemens.OptiClient.Plugins.Controls
{
	public delegate void LocationChangingEventHandler(object sender, ref Point location);
}
