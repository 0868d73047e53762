/*
 * Keeps the audio device state of a virtual-desktop client filled from the softphone's machine.
 * SearchAudioDevices and some sound-service events start tasks, and each task takes this manager
 * as its listener. Their replies come back through onExecutionSucceeded, which tells them apart by
 * reply type and stores sound-card names, wave device counts or schemas. The wave counts stay 0
 * until a count reply arrives. The card list only grows, since names are added and none is
 * removed.
 */
using System;
using Exception = System.Exception;
using Siemens.Communication.VirtualSipServiceProvider.Tasks;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.OptiClient.SoundService.Audio;
using Siemens.Platform.VirtualChannel.Communication;
using Siemens.UCSolutions.Sdk.Osc.Common.Scheduling;

namespace Siemens.Communication.VirtualSipServiceProvider.SoundService
{
    /// <summary>
    /// The audio manager of a client on a virtual desktop: the sound cards, wave devices and audio
    /// schemas are those of the machine the softphone runs on, asked for over the virtual channel;
    /// the desktop's own devices are not searched.
    /// </summary>
    public class VirtualAudioManager : AudioManager, TaskExecutionListener, ISoundServiceEventListener
    {
        private static readonly ILogger log = LoggerFactory.GetCurrentClassLogger();

        /// <summary>
        /// Both counts are written together from one GetAudioWaveGetNumDevsReply and are read back
        /// by WaveInGetNumDevs and WaveOutGetNumDevs; before that reply they are 0.
        /// </summary>
        private int m_iWaveInNumDevs;
        private int m_iWaveOutNumDevs;

        public VirtualAudioManager()
        {
            try
            {
                // Registers this manager for the softphone's sound events; if getting the delegate
                // throws, the error is logged and the manager is built without that registration.
                SoundServiceDelegateFactory.getInstance().addSoundServiceEventListener(this);
            }
            catch (Exception e)
            {
                log.Error("SoundService Delegate Factory Error!", e);
            }
        }

        /// <summary>
        /// Asks the softphone for its sound cards, wave devices and schemas; the answers come later.
        /// </summary>
        public override void SearchAudioDevices()
        {
            // Each request is its own task reporting to this manager; nothing here waits for them
            // or orders their replies, so this method returns before any list or count is filled.
            new GetAudioDeviceCollectionTask(this).runAfterDelay();
            new GetAudioWaveGetNumDevsTask(this).runAfterDelay();
            new GetAudioSchemaTask(this).runAfterDelay();
        }

        public override int WaveInGetNumDevs()
        {
            return m_iWaveInNumDevs;
        }

        public override int WaveOutGetNumDevs()
        {
            return m_iWaveOutNumDevs;
        }

        /// <summary>
        /// The sound cards of the softphone's machine become the known cards.
        /// </summary>
        private void SetDevices(Audio_Device[] devices)
        {
            if (devices == null)
                return;
            // Only names not yet in Param.Devices are added, so a repeated reply adds no
            // duplicates: with A and B known, a reply of B and C adds only C, and A stays in the
            // list.
            foreach (Audio_Device device in devices)
            {
                if (!Param.Devices.Contains(device.name))
                    Param.Devices.Add(device.name);
            }
        }

        #region TaskExecutionListener
        public void onExecutionSucceeded(object result)
        {
            // Dispatches by the reply's type; a result of any other type changes nothing.
            if (result is GetAudioDeviceCollectionReply)
            {
                SetDevices(((GetAudioDeviceCollectionReply)result).audiodevices);
            }
            else if (result is GetAudioWaveGetNumDevsReply)
            {
                m_iWaveInNumDevs = ((GetAudioWaveGetNumDevsReply)result).waveingetnumdevs;
                m_iWaveOutNumDevs = ((GetAudioWaveGetNumDevsReply)result).waveoutgetnumdevs;
            }
            else if (result is GetAudioSchemasReply)
            {
                // The schemas from the reply are converted with Machine into a new list before
                // being handed to SetSchemaArrayList.
                Siemens.OptiClient.Serialization.List<Schema> schemas = new Siemens.OptiClient.Serialization.List<Schema>();
                schemas.AddRange(SoundServiceHelper.ToAudioSchemeArray(((GetAudioSchemasReply)result).schemas, Machine));
                SetSchemaArrayList(schemas, false, false);
            }
        }

        /// <summary>
        /// Failures and stops of any of the three tasks end here and are only logged; the counts,
        /// cards and schemas keep their previous values.
        /// </summary>
        public void onExecutionFailed(Exception e)
        {
            log.Error("onExecutionFailed", e);
        }

        public void onExecutionStopped(int attempts)
        {
            log.Warn("onExecutionStopped, attempts=" + attempts);
        }
        #endregion

        #region ISoundServiceEventListener
        public void OnExistingDevicesChanged(ExistingDevicesChangedEvent existingDevicesChangedEvent)
        {
            // This event carries the device collection itself, so it is merged directly through
            // SetDevices without a new request.
            SetDevices(existingDevicesChangedEvent.audiodevices);
        }

        public void OnSoundcardAdded(SoundcardAddedEvent soundcardAddedEvent)
        {
            // A new sound card is answered by fetching the whole device collection again through a
            // task, not by reading the card from the event.
            new GetAudioDeviceCollectionTask(this).runAfterDelay();
        }

        public void OnAudioSchemaActivated(AudioSchemaActivatedEvent audioSchemaActivatedEvent)
        {
            // An activated schema or a new schema item refreshes the full schema list through a
            // new GetAudioSchemaTask.
            new GetAudioSchemaTask(this).runAfterDelay();
        }

        public void OnAudioSchemaItemAdded(AudioSchemaItemAddedEvent audioSchemaItemAddedEvent)
        {
            new GetAudioSchemaTask(this).runAfterDelay();
        }

        /// <summary>
        /// The volume and the sound commands belong to the softphone's side; they are only logged.
        /// </summary>
        public void OnChannelVolumeChanged(ChannelVolumeChangedEvent channelVolumeChangedEvent)
        {
            log.Debug("OnChannelVolumeChanged");
        }

        public void OnSoundCommandAvailableChanged(SoundCommandAvailableChangedEvent soundCommandAvailableChangedEvent)
        {
            log.Debug("OnSoundCommandAvailableChanged");
        }

        public void OnSoundCommandCheckedChanged(SoundCommandCheckedChangedEvent soundCommandCheckedChangedEvent)
        {
            log.Debug("OnSoundCommandCheckedChanged");
        }

        public void OnSoundCommandEnabledChanged(SoundCommandEnabledChangedEvent soundCommandEnabledChangedEvent)
        {
            log.Debug("OnSoundCommandEnabledChanged");
        }
        #endregion
    }
}
