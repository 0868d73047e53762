/*
 * Sound command manager that adds an internal Add taking a SoundCommand and handing it to the base
 * Add as a Command.
 */
using System.Runtime.CompilerServices;

namespace Siemens.Communication.VirtualSipServiceProvider.SoundService
{
	using Siemens.OptiClient.Common.Commands;
	using Siemens.OptiClient.SoundService;
	
	internal class VirtualSoundCommandManager : SoundCommandManager
	{
		internal void Add(SoundCommand command)
		{
			base.Add((Command)command);
		}
	}
}
