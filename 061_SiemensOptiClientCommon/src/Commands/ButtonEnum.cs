namespace Siemens.OptiClient.Common.Commands
{
	/// <summary>
	/// The buttons of the call commands, by the priority their commands take.
	/// </summary>
	public enum ButtonEnum
	{
		/// <summary>
		/// The tone (DTMF) button.
		/// </summary>
		Dtmf = 25
	}
}
