/*
 * Invokes a sound command by id, sets an audio channel's volume, and registers or removes the
 * sound event listener.
 */
using Siemens.OptiClient.SoundService.Audio;

namespace Siemens.Communication.VirtualSipServiceProvider.SoundService
{
    internal interface ISoundServiceDelegate
    {
        void InvokeSoundCommand(string commandId);

        void SetChannelVolume(Channel audioChannel);

        void addSoundServiceEventListener(ISoundServiceEventListener listener);

        void removeSoundServiceEventListener(ISoundServiceEventListener listener);
    }
}
