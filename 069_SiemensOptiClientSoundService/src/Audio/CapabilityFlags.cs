using System;

namespace Siemens.OptiClient.SoundService.Audio
{
    /// <summary>
    /// What the phone provider does with the sound devices itself.
    /// </summary>
    [Flags]
    public enum CapabilityFlags
    {
        /// <summary>The provider gives the ringing cycle of the ringer.</summary>
        RingingCycleMask = 0x0001,
        /// <summary>The provider wants the controllers of the machine looked for.</summary>
        CheckAudioControllers = 0x0002,
        /// <summary>The provider lets the controller ring.</summary>
        RingerControl = 0x0004
    }
}
