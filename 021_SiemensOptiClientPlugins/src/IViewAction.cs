/*
 * An action that also reports whether its view is shown and raises events when the view is shown
 * or closed.
 */
using System;

namespace Siemens.OptiClient.Plugins
{
	public interface IViewAction : IAction
	{
		bool IsViewShown();
		event EventHandler ViewClosed;
		event EventHandler ViewShown;
	}
}
