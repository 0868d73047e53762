namespace Siemens.OptiClient.Common.Commands
{
	/// <summary>
	/// The side a command is sent from.
	/// </summary>
	public enum CommandDirection
	{
		/// <summary>
		/// The side that invokes the command.
		/// </summary>
		Invoker
	}
}
