namespace Siemens.OptiClient.Common.Commands
{
	/// <summary>
	/// The way a call command goes.
	/// </summary>
	public enum CallCommandType
	{
		/// <summary>
		/// Sent out on the call, e.g. tones.
		/// </summary>
		Out
	}
}
