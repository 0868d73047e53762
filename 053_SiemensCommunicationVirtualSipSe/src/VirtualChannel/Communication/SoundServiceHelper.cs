/*
 * Converts the sound service's audio schemas, devices and channels into remote-control objects,
 * and reads schemas back. A schema has four soundcard slots (voice in, voice out, ringer, second
 * set). Each slot is sent as a Remote.Audio_Soundcard that holds only the card's Text, and on the
 * way back only that Text is written into the schema's existing slot objects. Reading back also
 * tags every schema with the machine name the caller gives. Devices take their channels through
 * ToRemoteAudioChannels, and channel types convert between the two enums by numeric value in both
 * directions.
 */
using System.Collections.Generic;
using Siemens.OptiClient.SoundService;
using Siemens.OptiClient.SoundService.Audio;
using Remote = Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.Platform.VirtualChannel.Communication
{
    /// <summary>
    /// Audio schemas, devices, controllers and channels as the remote-control messages carry
    /// them, and the events of the sound service.
    /// </summary>
    public static class SoundServiceHelper
    {
        public static Remote.AudioScheme ToRemoteAudioScheme(Schema schema)
        {
            Remote.AudioScheme remoteScheme = new Remote.AudioScheme();
            remoteScheme.Text = schema.Text;
            remoteScheme.ControllerName = schema.ControllerName;
            remoteScheme.VoiceInSoundcard = ToRemoteSoundcard(schema.VoiceInSoundcard);
            remoteScheme.VoiceOutSoundcard = ToRemoteSoundcard(schema.VoiceOutSoundcard);
            remoteScheme.RingerSoundcard = ToRemoteSoundcard(schema.RingerSoundcard);
            // The core property is named SecondsetSoundcard while the remote one is
            // SecondSetSoundcard; this line maps one to the other.
            remoteScheme.SecondSetSoundcard = ToRemoteSoundcard(schema.SecondsetSoundcard);
            return remoteScheme;
        }

        public static Remote.AudioScheme[] ToRemoteAudioSchemeArray(Schema[] schemas)
        {
            // Array.ConvertAll throws on a null array, so unlike ToAudioSchemeArray this direction
            // needs a non-null input.
            return System.Array.ConvertAll(schemas, ToRemoteAudioScheme);
        }

        public static Schema ToAudioScheme(Remote.AudioScheme remoteScheme)
        {
            // The schema's Text is passed to the constructor. The four slots are then filled
            // through their own Text properties, so they must already exist on the new schema.
            Schema schema = new Schema(remoteScheme.Text);
            schema.ControllerName = remoteScheme.ControllerName;
            // A missing remote soundcard gives an empty Text, not an exception.
            schema.VoiceInSoundcard.Text = ToText(remoteScheme.VoiceInSoundcard);
            schema.VoiceOutSoundcard.Text = ToText(remoteScheme.VoiceOutSoundcard);
            schema.RingerSoundcard.Text = ToText(remoteScheme.RingerSoundcard);
            schema.SecondsetSoundcard.Text = ToText(remoteScheme.SecondSetSoundcard);
            return schema;
        }

        /// <summary>
        /// The schemas for the machine; none for none.
        /// </summary>
        public static Schema[] ToAudioSchemeArray(Remote.AudioScheme[] remoteSchemes, string sMachine)
        {
            List<Schema> schemas = new List<Schema>();
            // A null array yields an empty array, never null.
            if (remoteSchemes != null)
            {
                foreach (Remote.AudioScheme remoteScheme in remoteSchemes)
                {
                    Schema schema = ToAudioScheme(remoteScheme);
                    // The machine is not part of the remote scheme, so it is set here on every
                    // schema read.
                    schema.Machine = sMachine;
                    schemas.Add(schema);
                }
            }
            return schemas.ToArray();
        }

        public static Remote.Audio_Controller ToRemoteAudioController(IController controller)
        {
            return new Remote.Audio_Controller();
        }

        public static Remote.Audio_Device[] ToRemoteAudioDevices(Siemens.Audio.Device[] devices)
        {
            List<Remote.Audio_Device> remoteDevices = new List<Remote.Audio_Device>();
            // The loop needs a non-null array; each device gets a new remote object, and its
            // channels are converted as well.
            foreach (Siemens.Audio.Device device in devices)
            {
                Remote.Audio_Device remoteDevice = new Remote.Audio_Device();
                remoteDevice.apiindex = device.ApiIndex;
                remoteDevice.channels = ToRemoteAudioChannels(device.Channels);
                remoteDevice.driverversion = device.DriverVersion;
                remoteDevice.name = device.Name;
                remoteDevice.waveinid = device.WaveInID;
                remoteDevice.waveoutid = device.WaveOutID;
                remoteDevices.Add(remoteDevice);
            }
            return remoteDevices.ToArray();
        }

        /// <summary>
        /// The lines of a sound card: a recording line is the microphone, any other the main
        /// channel.
        /// </summary>
        public static Remote.SoundService_Audio_Channel[] ToRemoteAudioChannels(Siemens.Audio.ChannelCollection channels)
        {
            List<Remote.SoundService_Audio_Channel> remoteChannels = new List<Remote.SoundService_Audio_Channel>();
            for (int i = 0; i < channels.Count; i++)
            {
                Siemens.Audio.Channel channel = channels[i];
                Remote.SoundService_Audio_Channel remoteChannel = new Remote.SoundService_Audio_Channel();
                // Only WaveIn and VoiceIn destinations count as microphone; every other
                // destination, including any added later, becomes MAIN.
                remoteChannel.ChannelType = channel.Destination == Siemens.Audio.Destinations.WaveIn || channel.Destination == Siemens.Audio.Destinations.VoiceIn
                    ? Remote.ChannelTypes.MICROPHONE : Remote.ChannelTypes.MAIN;
                remoteChannel.Volume = channel.Volume;
                // The channel's TargetName becomes the remote Text.
                remoteChannel.Text = channel.TargetName;
                remoteChannels.Add(remoteChannel);
            }
            return remoteChannels.ToArray();
        }

        public static ChannelTypes ToChannelType(Remote.ChannelTypes channelType)
        {
            // Converts by numeric value, not by name, so both enums need matching numbers. A value
            // with no member on the other side is cast through without a check.
            return (ChannelTypes)(int)channelType;
        }

        public static Remote.ChannelTypes ToRemoteChannelType(ChannelTypes channelType)
        {
            return (Remote.ChannelTypes)(int)channelType;
        }

        public static Remote.AudioSchemaActivatedEvent CreateAudioSchemaActivatedEvent(Schema schema, AudioManager audioManager)
        {
            return new Remote.AudioSchemaActivatedEvent();
        }

        public static Remote.AudioSchemaItemAddedEvent CreateAudioSchemaItemAddedEent(Schema schema)
        {
            return new Remote.AudioSchemaItemAddedEvent();
        }

        public static Remote.ChannelVolumeChangedEvent CreateChannelVolumeChangedEvent(Channel channel)
        {
            return new Remote.ChannelVolumeChangedEvent();
        }

        private static Remote.Audio_Soundcard ToRemoteSoundcard(SoundcardParam param)
        {
            Remote.Audio_Soundcard soundcard = new Remote.Audio_Soundcard();
            // Only the Text is carried; other soundcard parameters are not sent.
            soundcard.Text = param.Text;
            return soundcard;
        }

        private static string ToText(Remote.Audio_Soundcard soundcard)
        {
            // A null soundcard reads as an empty string, so ToAudioScheme can take schemes with
            // missing slots.
            return soundcard != null ? soundcard.Text : "";
        }
    }

    /// <summary>
    /// The events of the sound commands.
    /// </summary>
    public static class SoundCommandHelper
    {
        public static Remote.SoundCommandAvailableChangedEvent CreateSoundCommandAvailableChangedEvent(SoundCommand soundCommand)
        {
            return new Remote.SoundCommandAvailableChangedEvent();
        }

        public static Remote.SoundCommandCheckedChangedEvent CreateSoundCommandCheckedChangedEvent(SoundCommand soundCommand)
        {
            return new Remote.SoundCommandCheckedChangedEvent();
        }

        public static Remote.SoundCommandEnabledChangedEvent CreateSoundCommandEnabledChangedEvent(SoundCommand soundCommand)
        {
            return new Remote.SoundCommandEnabledChangedEvent();
        }
    }

    /// <summary>
    /// The event of sound cards found.
    /// </summary>
    public static class SoundcardHelper
    {
        public static Remote.SoundcardAddedEvent CreateSoundcardAddedEvent(List<Soundcard> soundcards, Siemens.Audio.Device[] devices, IController[] controllers)
        {
            return new Remote.SoundcardAddedEvent();
        }
    }
}
