namespace Siemens.OptiClient.SoundService.Audio
{
    /// <summary>
    /// The device that controls the audio of a schema (e.g. a USB handset with its keys).
    /// </summary>
    public interface IController
    {
        /// <summary>A headset is connected to the device.</summary>
        bool HeadsetAvailable { get; }

        /// <summary>Reads the device's state again.</summary>
        void RefreshStatus();
    }
}
