using System;

using Siemens.OptiClient.Runtime;


namespace Siemens.OptiClient.Common.Commands
{
	/// <summary>
	/// A class extending System.EventArgs which contains more information about the command order.
	/// </summary>
	public class CommandEventArgs : EventArgs
	{
		private Command m_command;

		/// <summary>
		/// The args carry the command so handlers can read its id and state.
		/// </summary>
		public CommandEventArgs(Command command)
		{
			m_command = command;
		}

		public Command Command
		{
			get
			{
				return m_command;
			}
		}

		/// <summary>
		/// Set by the handler that carried the command out, so that no other does it again.
		/// </summary>
		public bool Handled { get; set; }
	}
}
