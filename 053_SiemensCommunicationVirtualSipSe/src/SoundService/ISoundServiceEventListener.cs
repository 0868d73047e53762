/*
 * Receives sound service events: the available, checked and enabled state of sound commands, audio
 * schema activation and item additions, soundcard additions, changes to existing devices, and
 * channel volume changes.
 */
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.Communication.VirtualSipServiceProvider.SoundService
{
    internal interface ISoundServiceEventListener
    {
        void OnSoundCommandAvailableChanged(SoundCommandAvailableChangedEvent soundCommandAvailableChangedEvent);

        void OnSoundCommandCheckedChanged(SoundCommandCheckedChangedEvent soundCommandCheckedChangedEvent);

        void OnSoundCommandEnabledChanged(SoundCommandEnabledChangedEvent soundCommandEnabledChangedEvent);

        void OnAudioSchemaActivated(AudioSchemaActivatedEvent audioSchemaActivatedEvent);

        void OnAudioSchemaItemAdded(AudioSchemaItemAddedEvent audioSchemaItemAddedEvent);

        void OnSoundcardAdded(SoundcardAddedEvent soundcardAddedEvent);

        void OnExistingDevicesChanged(ExistingDevicesChangedEvent existingDevicesChangedEvent);

        /// <summary>
        /// Pairs with ISoundServiceDelegate.SetChannelVolume and reports volume changes from the
        /// event side.
        /// </summary>
        void OnChannelVolumeChanged(ChannelVolumeChangedEvent channelVolumeChangedEvent);
    }
}
