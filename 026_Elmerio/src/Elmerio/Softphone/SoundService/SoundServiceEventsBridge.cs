/*
 * Forwards sound-service changes to remote-control clients. The constructor subscribes to the
 * change events of each SoundCommand and to AudioManager's schema, soundcard, device and channel
 * events. Each publishing handler turns the change into a remote-control event object through a
 * helper and sends it with the inherited publishEvent; it logs any exception instead of letting it
 * reach the code that raised the event. Channel-changed events rewire volume tracking:
 * audioChannelList keeps one Channel per ChannelType, and that channel's ValueChanged publishes
 * volume changes. Both service fields are excluded from serialization, so they are null after
 * deserialization.
 */
using System;
using Exception = System.Exception;
using System.Collections.Generic;

using Audio = Siemens.Audio;
using Audio_Manager = Siemens.OptiClient.SoundService.Audio.AudioManager;
using Siemens.OptiClient.SoundService.Audio;
using Siemens.OptiClient.RemoteControlAdapter;

using Siemens.OptiClient.RemoteControlObjects;
using Siemens.Platform.VirtualChannel.Communication;

using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.SoundService;

namespace Elmerio.Softphone.SoundService
{
    ///<summary>
    /// Description of SoundServiceEventsBridge.
    ///</summary>
    [Serializable]
    public class SoundServiceEventsBridge : AbstractEventToRemoteControlEventBridge
    {
        /// <summary>
        /// Holds, for each ChannelType, the channel whose ValueChanged this bridge currently
        /// handles. AudioManager_ChannelChanged keeps it to at most one entry per type.
        /// </summary>
        private readonly List<Channel> audioChannelList = new List<Channel>();

        protected override string getServiceIdentifier()
        {
            return "SoundServiceEventsBridge";
        }

        [NonSerialized]
        private Siemens.OptiClient.SoundService.SoundService _soundService;
        [NonSerialized]
        private RemoteControlService _remoteControlService;

        /// <summary>
        /// With a null soundService nothing is subscribed, so no handler here ever runs. The
        /// SoundCommands array is read only once, so commands added to the service later are not
        /// watched. A null AudioManager on a non-null service throws on the first subscription.
        /// </summary>
        public SoundServiceEventsBridge(RemoteControlService remoteControlService, Siemens.OptiClient.SoundService.SoundService soundService)
        {
            this._soundService = soundService;
            this._remoteControlService = remoteControlService;

            if (_soundService != null)
            {
                SoundCommand[] soundCommands = _soundService.SoundCommands;
                if (soundCommands != null)
                {
                    foreach (SoundCommand soundCommand in soundCommands)
                    {
                        soundCommand.AvailableChanged += SoundCommand_AvailableChanged;
                        soundCommand.CheckedChanged += SoundCommand_CheckedChanged;
                        soundCommand.EnabledChanged += SoundCommand_EnabledChanged;
                    }
                }

                _soundService.AudioManager.SchemaActivated += AudioSchemaActivated;
                _soundService.AudioManager.SoundcardAdded += AudioManager_SoundcardAdded;

                // All seven channel-changed events share one handler, which tells the channels
                // apart by their ChannelType.
                _soundService.AudioManager.ChannelFreesetChanged += AudioManager_ChannelChanged;
                _soundService.AudioManager.ChannelHandsetChanged += AudioManager_ChannelChanged;
                _soundService.AudioManager.ChannelHeadsetChanged += AudioManager_ChannelChanged;
                _soundService.AudioManager.ChannelMainChanged += AudioManager_ChannelChanged;
                _soundService.AudioManager.ChannelMicrophoneChanged += AudioManager_ChannelChanged;
                _soundService.AudioManager.ChannelRingerChanged += AudioManager_ChannelChanged;
                _soundService.AudioManager.ChannelSecondsetChanged += AudioManager_ChannelChanged;
                _soundService.AudioManager.SchemasItemAdded += AudioManager_SchemasItemAdded;
                _soundService.AudioManager.AudioDevicesChanged += AudioManager_AudioDevicesChanged;
            }
        }

        /// <summary>
        /// On every device change, the full device list is rebuilt from the static AudioManager
        /// instance's ExistingDevices and published.
        /// </summary>
        private void AudioManager_AudioDevicesChanged(object sender, EventArgs e)
        {
            try
            {
                ExistingDevicesChangedEvent existingDevicesChangedEvent = new ExistingDevicesChangedEvent();
                existingDevicesChangedEvent.audiodevices = SoundServiceHelper.ToRemoteAudioDevices(Audio_Manager.Instance.ExistingDevices);
                publishEvent(existingDevicesChangedEvent);
            }
            catch (Exception ex)
            { 
                log.Error("Unexpected exception processing OnSoundcardAdded Event: " + ex?.ToString());
            }
        }

        #region SoundCommands Events

        private void SoundCommand_AvailableChanged(object sender, EventArgs e)
        {
            // Each of the three SoundCommand handlers ignores senders that are not a SoundCommand.
            if (sender is SoundCommand)
            {
                OnSoundCommandAvailableChanged(sender as SoundCommand);
            }
        }

        private void OnSoundCommandAvailableChanged(SoundCommand soundCommand)
        {
            try
            {
                SoundCommandAvailableChangedEvent soundCommandAvailableChangedEvent = SoundCommandHelper.CreateSoundCommandAvailableChangedEvent(soundCommand);
                publishEvent(soundCommandAvailableChangedEvent);
            }
            catch (Exception ex)
            { 
                log.Error("Unexpected exception processing OnSoundCommandAvailableChanged Event: " + ex?.ToString());
            }
        }

        private void SoundCommand_CheckedChanged(object sender, EventArgs e)
        {
            if (sender is SoundCommand)
            {
                OnSoundCommandCheckedChanged(sender as SoundCommand);
            }
        }

        private void OnSoundCommandCheckedChanged(SoundCommand soundCommand)
        {
            try
            {
                SoundCommandCheckedChangedEvent soundCommandCheckedChangedEvent = SoundCommandHelper.CreateSoundCommandCheckedChangedEvent(soundCommand);
                publishEvent(soundCommandCheckedChangedEvent);
            }
            catch (Exception ex)
            { 
                log.Error("Unexpected exception processing OnSoundCommandCheckedChanged Event: " + ex?.ToString());
            }
        }

        private void SoundCommand_EnabledChanged(object sender, EventArgs e)
        {
            if (sender is SoundCommand)
            {
                OnSoundCommandEnabledChanged(sender as SoundCommand);
            }
        }

        private void OnSoundCommandEnabledChanged(SoundCommand soundCommand)
        {
            try
            {
                SoundCommandEnabledChangedEvent soundCommandEnabledChangedEvent = SoundCommandHelper.CreateSoundCommandEnabledChangedEvent(soundCommand);
                publishEvent(soundCommandEnabledChangedEvent);
            }
            catch (Exception ex)
            { 
                log.Error("Unexpected exception processing OnSoundCommandEnabledChanged Event: " + ex?.ToString());
            }
        }

        #endregion

        #region AudioChannels Events

        /// <summary>
        /// The schema events pass the Schema directly, so no sender type check is needed.
        /// </summary>
        private void AudioManager_SchemasItemAdded(Schema schema)
        {
            OnAudioSchemasItemAdded(schema);
        }

        private void OnAudioSchemasItemAdded(Schema schema)
        {
            try
            {
                AudioSchemaItemAddedEvent audioSchemaItemAddedEevent = SoundServiceHelper.CreateAudioSchemaItemAddedEent(schema);
                publishEvent(audioSchemaItemAddedEevent);
            }
            catch (Exception ex)
            { 
                log.Error("Unexpected exception processing OnAudioSchemaActivated Event: " + ex?.ToString());
            }
        }

        #endregion

        #region AudioSchemas Events

        private void AudioSchemaActivated(Schema schema)
        {
            OnAudioSchemaActivated(schema);
        }

        private void OnAudioSchemaActivated(Schema schema)
        {
            try
            {
                // The activated event is built from both the schema and the service's
                // AudioManager.
                AudioSchemaActivatedEvent audioSchemaActivatedEvent = SoundServiceHelper.CreateAudioSchemaActivatedEvent(schema, _soundService.AudioManager);
                publishEvent(audioSchemaActivatedEvent);
            }
            catch (Exception ex)
            { 
                log.Error("Unexpected exception processing OnAudioSchemaActivated Event: " + ex?.ToString());
            }
        }

        #endregion

        #region AudioManager Events

        private void AudioManager_SoundcardAdded(List<Soundcard> soundcardAdded)
        {
            OnSoundcardAdded(soundcardAdded);
        }

        private void OnSoundcardAdded(List<Soundcard> soundcardAdded)
        {
            try
            {
                // The controller list is read from the static AudioManager instance and copied
                // into an array, so the event gets the controllers present when the soundcards
                // were added.
                IController[] availableControllers = AudioManager.Instance.Controllers.ToArray();
                Audio.Device[] audioDeviceList = GetAudioDevicesFromSoundCardList(soundcardAdded);

                SoundcardAddedEvent soundcardAddedEvent = SoundcardHelper.CreateSoundcardAddedEvent(soundcardAdded, audioDeviceList, availableControllers);
                publishEvent(soundcardAddedEvent);
            }
            catch (Exception ex)
            { 
                log.Error("Unexpected exception processing OnSoundcardAdded Event: " + ex?.ToString());
            }
        }

        /// <summary>
        /// Returns an array as long as the input, in which slot i holds the device matching
        /// soundcard i, or null when that soundcard is null or has no matching device. noDevs
        /// advances for every entry to keep this alignment. For example, soundcards A, null and C,
        /// with no device named C, give [device A, null, null]. A null list or a missing service or
        /// AudioManager gives an empty array.
        /// </summary>
        private Audio.Device[] GetAudioDevicesFromSoundCardList(List<Soundcard> soundcardList)
        {
            if ((soundcardList == null) || (_soundService == null) || (_soundService.AudioManager == null))
            {
                log.Error("Unexpected NULL objects on GetAudioDevices");
                return new Audio.Device[0];
            }
            int noDevs = 0;
            Audio.Device[] audioDevices = new Audio.Device[soundcardList.Count];
            Audio.Device audioDevice = null;
            foreach (Soundcard soundCard in soundcardList)
            {
                if (soundCard != null)
                {
                    audioDevice = GetAudioDeviceFromSoundCard(soundCard);
                    if (audioDevice != null)
                    {
                        audioDevices[noDevs] = audioDevice;
                    }
                    else
                    {
                        log.Error("Unexpected NULL audioDevice on GetAudioDevicesFromSoundCardList");
                    }
                }
                else
                {
                    log.Error("Unexpected NULL soundCard on GetAudioDevicesFromSoundCardList");
                }
                noDevs++;
            }
            return audioDevices;
        }

        /// <summary>
        /// Searches ExistingDevices in order for the first Audio.Device whose Name equals the
        /// soundcard's Text, ignoring case. Items that are not devices are logged and skipped, and
        /// if nothing matches the result is null.
        /// </summary>
        private Audio.Device GetAudioDeviceFromSoundCard(Soundcard soundCard)
        {
            if ((soundCard == null) || (_soundService == null) || (_soundService.AudioManager == null))
            {
                log.Error("Unexpected NULL objects on GetAudioDeviceFromSoundCard");
                return null;
            }

            foreach (object item in _soundService.AudioManager.ExistingDevices)
            {
                Audio.Device audioDevice = item as Audio.Device;
                if (audioDevice != null)
                {
                    if (string.Compare(soundCard.Text, audioDevice.Name, true) != 0)
                    {
                        continue;
                    }
                    return audioDevice;
                }
                else
                {
                    log.Error("Unexpected NULL audioDevice on GetAudioDeviceFromSoundCard");
                }
            }
            return null;
        }

        #endregion

        #region Aduio Channel Changed

        private void AudioManager_ChannelChanged(object sender, EventArgs e)
        {
            // The sender is taken as the new channel; any other sender type is ignored.
            Channel audioChannel = sender as Channel;
            if (audioChannel != null)
            {
                // Subscribing before the old entry is removed keeps a repeated report of the same
                // Channel instance correct. That instance briefly holds two handlers; the search
                // below finds the same instance, -= drops one, and it is added back, leaving
                // exactly one handler.
                audioChannel.ValueChanged += AudioChannel_ValueChanged;

                //Update channel list
                Channel channelToRemove = null;
                foreach (Channel channel in audioChannelList)
                {
                    // Entries are matched by ChannelType, so the new channel replaces the previous
                    // one of its type, and that one stops publishing.
                    if (channel.ChannelType == audioChannel.ChannelType)
                    {
                        channelToRemove = channel;
                        break;
                    }
                }

                if (channelToRemove != null)
                {
                    channelToRemove.ValueChanged -= AudioChannel_ValueChanged;
                    audioChannelList.Remove(channelToRemove);
                }
                audioChannelList.Add(audioChannel);
            }
        }

        private void AudioChannel_ValueChanged(object sender, EventArgs e)
        {
            // Only channels registered through AudioManager_ChannelChanged reach this handler, and
            // each of their value changes is published as a ChannelVolumeChangedEvent.
            if (sender is Channel)
            {
                OnChannelVolumeChanged(sender as Channel);
            }
        }

        private void OnChannelVolumeChanged(Channel audioChannel)
        {
            try
            {
                ChannelVolumeChangedEvent channelVolumeChangedEvent = SoundServiceHelper.CreateChannelVolumeChangedEvent(audioChannel);
                publishEvent(channelVolumeChangedEvent);
            }
            catch (Exception ex)
            { 
                log.Error("Unexpected exception processing OnChannelVolumeChanged Event: " + ex?.ToString());
            }
        }

        #endregion

        #region Private variables

        /// <summary>
        /// A single static logger shared by all bridge instances.
        /// </summary>
        private static ILogger log = LoggerFactory.GetCurrentClassLogger();
        #endregion
    }
}
