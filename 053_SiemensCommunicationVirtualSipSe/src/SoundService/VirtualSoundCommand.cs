/*
 * Sound command whose SetCheckedTo, SetEnabledTo and SetAvailableTo overrides copy the flag
 * straight into the inherited Checked, Enabled and Available properties. Both constructors only
 * forward their arguments to SoundCommand.
 */
using System.Runtime.CompilerServices;

namespace Siemens.Communication.VirtualSipServiceProvider.SoundService
{
	using Siemens.OptiClient.SoundService;
	using Siemens.OptiClient.Common.Commands;
	
	internal class VirtualSoundCommand : SoundCommand
	{

		public VirtualSoundCommand(string sId, int iOrder, string sText, string sTooltipText) : base(sId, iOrder, sText, sTooltipText)
		{
		}

		public VirtualSoundCommand(string sId, int iOrder, string sText, string sTooltipText, CommandParam[] commandParams) : base(sId, iOrder, sText, sTooltipText, commandParams)
		{
		}

		/// <summary>
		/// Assigns the value with no guard, so setting the same value twice is harmless.
		/// </summary>
		public override void SetCheckedTo(bool bChecked)
		{
			Checked = bChecked;
		}

		public override void SetEnabledTo(bool bEnabled)
		{
			Enabled = bEnabled;
		}

		public override void SetAvailableTo(bool bAvailable)
		{
			Available = bAvailable;
		}
	}
}
