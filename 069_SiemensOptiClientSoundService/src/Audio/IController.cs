using System;
using System.Collections.Generic;

namespace Siemens.OptiClient.SoundService.Audio
{
    /// <summary>
    /// The device that controls the audio of a schema (e.g. a USB handset with its keys, or the
    /// sound cards alone): its sets, their volume channels, ringing and muting.
    /// </summary>
    public interface IController : IDisposable
    {
        /// <summary>Name of the controller; schemas name their controller by it.</summary>
        string Text { get; }
        /// <summary>The device the controller uses now.</summary>
        string ActiveDeviceName { get; }
        /// <summary>The devices the controller can use.</summary>
        IList<string> DeviceNameList { get; }

        /// <summary>The controller is present.</summary>
        bool IsAvailable { get; }
        /// <summary>The controller tells by itself when it is plugged in.</summary>
        bool IsDetectable { get; }
        bool FreesetAvailable { get; }
        bool FreesetButtonVisible { get; }
        bool HandsetAvailable { get; }
        /// <summary>A headset is connected to the device.</summary>
        bool HeadsetAvailable { get; }

        /// <summary>The sets the voice goes out on.</summary>
        Channels OutChannels { get; set; }
        /// <summary>The set the voice comes in from.</summary>
        Channels InChannel { get; }

        /// <summary>Volume channels while active; null for a set the controller lacks.</summary>
        Channel ChannelMicrophone { get; }
        Channel ChannelFreeset { get; }
        Channel ChannelHandset { get; }
        Channel ChannelHeadset { get; }

        bool MicrophoneMute { get; set; }
        /// <summary>The controller rings itself.</summary>
        bool UseRinger { get; }
        bool UseMixerForVoice { get; }
        bool AllowToSetWaveOutMixerToMax { get; }
        bool AllowToSetWaveInMixerToMax { get; }

        /// <summary>Takes the voice devices of a schema into use; false when that fails.</summary>
        bool Activate(Siemens.Audio.Device deviceVoiceIn, Siemens.Audio.Device deviceVoiceOut);
        void Deactivate();
        void SetRinging(bool bIsRinging);
        void SetRinging(bool bIsRinging, string sRemote);
        /// <summary>Reads the device's state again.</summary>
        void RefreshStatus();
        void SetIdleStatus();
        /// <summary>Tells what the phone provider does with the sound devices itself.</summary>
        void SetClientCapability(CapabilityFlags capabilityFlags);
    }

    /// <summary>
    /// A controller that may have a headset.
    /// </summary>
    public interface IHeadset
    {
        bool WithHeadSet { get; }
    }
}
