/*
 * Constructing these parameters installs a VirtualAudioManager as the shared AudioManager, unless
 * one exists already. Check passes true to the base check.
 */
using Siemens.Communication.VirtualSipServiceProvider.SoundService;
using Siemens.OptiClient.SoundService.Audio;

namespace Siemens.OptiClient.SIPFunctional
{
    [System.CLSCompliant(false)]
    public class VirtualSIPFunctionalParameters : SIPFunctionalParameters
    {
        public VirtualSIPFunctionalParameters()
        {
            // An existing manager is kept, so whichever instance is created first stays in place.
            if (!AudioManager.ExistsAudioManagerInstance)
            {
                // create instance of sound manager with virtual audio driver
                AudioManager.Instance = new VirtualAudioManager();
            }
        }

        public override void Check()
        {
            base.Check(true);
        }
    }
}
