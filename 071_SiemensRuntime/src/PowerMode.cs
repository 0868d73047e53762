namespace Siemens.Runtime
{
	/// <summary>
	/// The power modes <see cref="PowerEvents.PowerModeChanged"/> reports.
	/// </summary>
	public enum PowerMode
	{
		Resume,
		Suspend
	}

	/// <summary>
	/// Handles <see cref="PowerEvents.PowerModeChanged"/>.
	/// </summary>
	public delegate void PowerModeChangedEventHandler(PowerModeChangedEventArgs e);
}
