using System;

namespace Siemens.OptiClient.SoundService.Audio
{
    /// <summary>
    /// The sets of a controller the voice goes out on or comes in from.
    /// </summary>
    [Flags]
    public enum Channels
    {
        None = 0,
        Handset = 0x01,
        Headset = 0x02,
        Freeset = 0x04,
        Secondset = 0x08
    }

    /// <summary>
    /// What a volume channel of the audio manager is for.
    /// </summary>
    public enum ChannelTypes
    {
        Main,
        Microphone,
        Ringer,
        Handset,
        Headset,
        Freeset,
        Secondset
    }
}
