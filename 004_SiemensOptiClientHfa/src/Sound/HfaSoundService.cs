/*
 * Sets up the HFA sound service on top of the shared sound service, passing the caller's device
 * flags through with a fixed true in third place and declaring the ringing-cycle capability to the
 * audio manager. SetIsConnected updates the inherited connection flag.
 */
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.SoundService;
using Siemens.OptiClient.SoundService.Audio;
using Siemens.OptiClient.PhoneProviderUtils;

namespace Siemens.OptiClient.Hfa.Sound
{
	/// <summary>
	/// Sound manager for HFA
	/// </summary>
	public class HfaSoundService : SoundService.SoundService
	{
		/// <summary>
		/// Constructor SoundService
		/// </summary>
		public HfaSoundService(Provider provider,
			bool bIsConnected, 
            bool bGreen, 
			bool bRed,
			bool bFreeset,
            bool bHeadset, 
			bool bSecondset,
            bool bMute, 
            bool bVolume,
			bool bRecord): 
			base(provider, 
			bIsConnected, 
			true, 
			bGreen, 
			bRed, 
			bFreeset, 
			bHeadset,
            bSecondset, 
			bMute, 
			bVolume, 
			bRecord)
		{
			// The capability set starts empty, so the ringing-cycle mask is the only flag reported
			// to the audio manager.
			CapabilityFlags flagsCapability = 0;
            flagsCapability |= CapabilityFlags.RingingCycleMask;

			AudioManager.SetProviderCapabilityFlags(flagsCapability);
		}
	
		internal void SetIsConnected(bool bIsConnected)
		{
			IsConnected = bIsConnected;

			if (bIsConnected == false)
			{
				foreach(SoundCommand sc in SoundCommands)
				{
				}
			}
		}
	}
}
