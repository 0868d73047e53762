using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;
using Siemens.OptiClient.SoundService.Audio;
using Siemens.Runtime;

namespace Siemens.OptiClient.SoundService
{
    /// <summary>
    /// The audio of a phone provider as commands: the green (off hook) and red (on hook) keys,
    /// the free set, head set and second set, mute and recording; the provider offers those it
    /// supports and does the work when one is invoked.
    /// </summary>
    public class SoundService : Service
    {
        private static readonly string l_sGreenText = Lng.GetString("SoundService", "GreenCommand.Text", "Abheben");
        private static readonly string l_sRedText = Lng.GetString("SoundService", "RedCommand.Text", "Auflegen");
        private static readonly string l_sFreesetText = Lng.GetString("SoundService", "FreesetCommand.Text", "Lautsprecher");
        private static readonly string l_sHeadsetText = Lng.GetString("SoundService", "HeadsetCommand.Text", "Headset");
        private static readonly string l_sSecondsetText = Lng.GetString("SoundService", "SecondsetCommand.Text", "Zweithörer");
        private static readonly string l_sMuteText = Lng.GetString("SoundService", "MuteCommand.Text", "Stummschaltung");
        private static readonly string l_sRecordText = Lng.GetString("SoundService", "RecordCommand.Text", "Aufnahme");

        private SoundCommandManager m_managerSoundCommands = new SoundCommandManager();
        private bool m_bUseAudioDevices;
        private bool m_bVolume;

        private SoundCommand m_commandGreen;
        private SoundCommand m_commandRed;
        private SoundCommand m_commandFreeset;
        private SoundCommand m_commandHeadset;
        private SoundCommand m_commandSecondset;
        private SoundCommand m_commandMute;
        private SoundCommand m_commandRecord;

        /// <summary>
        /// bUseAudioDevices: the provider plays the audio on the machine's sound devices; the other
        /// flags tell which commands it offers (the others stay unavailable), bVolume whether it
        /// controls the volume. The commands are enabled while the service is connected.
        /// </summary>
        public SoundService(Provider provider, bool bIsConnected, bool bUseAudioDevices, bool bGreen, bool bRed,
            bool bFreeset, bool bHeadset, bool bSecondset, bool bMute, bool bVolume, bool bRecord)
            : base(provider, "SoundService", "SoundService", bIsConnected)
        {
            m_bUseAudioDevices = bUseAudioDevices;
            m_bVolume = bVolume;
            m_commandGreen = AddCommand(bGreen, "Green", 1, l_sGreenText);
            m_commandRed = AddCommand(bRed, "Red", 2, l_sRedText);
            m_commandFreeset = AddCommand(bFreeset, "Freeset", 3, l_sFreesetText);
            m_commandHeadset = AddCommand(bHeadset, "Headset", 4, l_sHeadsetText);
            m_commandSecondset = AddCommand(bSecondset, "Secondset", 5, l_sSecondsetText);
            m_commandMute = AddCommand(bMute, "Mute", 6, l_sMuteText);
            m_commandRecord = AddCommand(bRecord, "Record", 7, l_sRecordText);
        }

        private SoundCommand AddCommand(bool bOffered, string sId, int iOrder, string sText)
        {
            SoundCommand command = new SoundCommand(sId, iOrder, sText, sText);
            command.SetAvailableTo(bOffered);
            command.SetEnabledTo(IsConnected);
            m_managerSoundCommands.Add(command);
            return command;
        }

        protected override void OnConnected()
        {
            SetCommandsEnabledTo(true);
            base.OnConnected();
        }

        protected override void OnDisconnected()
        {
            SetCommandsEnabledTo(false);
            base.OnDisconnected();
        }

        private void SetCommandsEnabledTo(bool bEnabled)
        {
            foreach (SoundCommand command in SoundCommands)
            {
                command.SetEnabledTo(bEnabled);
            }
        }

        /// <summary>
        /// The command with that id; null for none.
        /// </summary>
        public SoundCommand GetSoundCommand(string sId)
        {
            return m_managerSoundCommands.GetCommand(sId) as SoundCommand;
        }

        /// <summary>
        /// Plays a recorded call (a wave file).
        /// </summary>
        public virtual void PlayVoiceRecording(string sFilename)
        {
            new System.Media.SoundPlayer(sFilename).Play();
        }

        /// <summary>
        /// Deletes a recorded call.
        /// </summary>
        public virtual void DeleteVoiceRecording(string sFilename)
        {
            System.IO.File.Delete(sFilename);
        }

        public bool UseAudioDevices
        {
            get { return m_bUseAudioDevices; }
        }

        public bool VolumeControl
        {
            get { return m_bVolume; }
        }

        /// <summary>
        /// The commands; those the provider does not offer are not available.
        /// </summary>
        public SoundCommand[] SoundCommands
        {
            get
            {
                Siemens.OptiClient.Common.Commands.Command[] arrItems = m_managerSoundCommands.Items;
                SoundCommand[] arrCommands = new SoundCommand[arrItems.Length];
                for (int i = 0; i < arrItems.Length; i++)
                {
                    arrCommands[i] = (SoundCommand)arrItems[i];
                }
                return arrCommands;
            }
        }

        public SoundCommand GreenCommand
        {
            get { return m_commandGreen; }
        }

        public SoundCommand RedCommand
        {
            get { return m_commandRed; }
        }

        public SoundCommand FreesetCommand
        {
            get { return m_commandFreeset; }
        }

        public SoundCommand HeadsetCommand
        {
            get { return m_commandHeadset; }
        }

        public SoundCommand SecondsetCommand
        {
            get { return m_commandSecondset; }
        }

        public SoundCommand MuteCommand
        {
            get { return m_commandMute; }
        }

        public SoundCommand RecordCommand
        {
            get { return m_commandRecord; }
        }

        public AudioManager AudioManager
        {
            get { return AudioManager.Instance; }
        }
    }
}
