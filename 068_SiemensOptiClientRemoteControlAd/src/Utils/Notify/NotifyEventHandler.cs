using System;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils.Notify
{

    /// <summary>
    /// Defines a notify event.
    /// </summary>
    /// <param name="sender">Source of event.</param>
    /// <param name="e">Arguments that describe the event.</param>
    public delegate void NotifyEventHandler(Object sender, System.EventArgs e);

}
