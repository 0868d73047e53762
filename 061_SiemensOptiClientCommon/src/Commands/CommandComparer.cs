using System;
using System.Collections;

namespace Siemens.OptiClient.Common.Commands
{

	internal class CommandComparer : IComparer
	{
		// Compares two commands by priority and, for equal priority, by text.
		public int Compare( object firstCommand, object secondCommand )
		{
			int ireturn = 0;
			
			Command firstcommand = firstCommand as Command;
			Command secondcommand = secondCommand as Command;
			
			// If either argument is not a Command, the pair compares as equal.
			if(firstcommand == null || secondcommand == null)
			{
				return 0;
			}
			
			if (firstcommand.Priority > secondcommand.Priority )
			{
				ireturn = 1;
			}
			if (firstcommand.Priority < secondcommand.Priority )
			{
				ireturn = -1;
			}
			if (firstcommand.Priority == secondcommand.Priority )
			{
				// If the priority is gleich, we sort by Name
				ireturn = firstcommand.Text.CompareTo( secondcommand.Text );
			}
			
			return ireturn;
		}

		internal CommandComparer()
		{}
	}
}
