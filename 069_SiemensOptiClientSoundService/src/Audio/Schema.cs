using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.SoundService.Audio
{
    /// <summary>
    /// A named set of sound cards used together (voice in and out, ringer, second set) with the
    /// device controlling them. The first schema in the list whose devices are present is the
    /// active one.
    /// </summary>
    public class Schema
    {
        private string m_sText = "";
        private string m_sMachine = "";
        private string m_sControllerName = "";
        private SoundcardParam m_paramVoiceIn = new SoundcardParam();
        private SoundcardParam m_paramVoiceOut = new SoundcardParam();
        private SoundcardParam m_paramRinger = new SoundcardParam();
        private SoundcardParam m_paramSecondset = new SoundcardParam();
        private bool m_bEchoCancellingEnabled;
        private string m_sEchoCancellingDelay = "";

        private IController m_controller;
        private Soundcard m_deviceVoiceIn;
        private Soundcard m_deviceVoiceOut;
        private Soundcard m_deviceRinger;
        private Soundcard m_deviceSecondset;

        public Schema()
        {
        }

        public Schema(string sText)
        {
            Text = sText;
        }

        [Serialize(StorageRelevancy.Parent)]
        public string Text
        {
            get { return m_sText; }
            set { m_sText = value == null ? "" : value; }
        }

        /// <summary>
        /// The machine the schema is for; empty for every machine.
        /// </summary>
        [Serialize(StorageRelevancy.Parent)]
        public string Machine
        {
            get { return m_sMachine; }
            set { m_sMachine = value == null ? "" : value; }
        }

        [Serialize(StorageRelevancy.Parent)]
        public string ControllerName
        {
            get { return m_sControllerName; }
            set { m_sControllerName = value == null ? "" : value; }
        }

        [Serialize(StorageRelevancy.Parent)]
        public SoundcardParam VoiceInSoundcard
        {
            get { return m_paramVoiceIn; }
        }

        [Serialize(StorageRelevancy.Parent)]
        public SoundcardParam VoiceOutSoundcard
        {
            get { return m_paramVoiceOut; }
        }

        [Serialize(StorageRelevancy.Parent)]
        public SoundcardParam RingerSoundcard
        {
            get { return m_paramRinger; }
        }

        /// <summary>
        /// The second set is optional: an empty text names none.
        /// </summary>
        [Serialize(StorageRelevancy.Parent)]
        public SoundcardParam SecondsetSoundcard
        {
            get { return m_paramSecondset; }
        }

        [Serialize(StorageRelevancy.Parent)]
        public bool EchoCancellingEnabled
        {
            get { return m_bEchoCancellingEnabled; }
            set { m_bEchoCancellingEnabled = value; }
        }

        /// <summary>
        /// The echo cancelling delay in milliseconds, as shown.
        /// </summary>
        [Serialize(StorageRelevancy.Parent)]
        public string EchoCancellingDelay
        {
            get { return m_sEchoCancellingDelay; }
            set { m_sEchoCancellingDelay = value == null ? "" : value; }
        }

        /// <summary>
        /// The controlling device; null until FindDevices or ChangeTo.
        /// </summary>
        public IController Controller
        {
            get { return m_controller; }
            set { m_controller = value; }
        }

        /// <summary>The cards found by FindDevices; null before.</summary>
        public Soundcard VoiceInDevice { get { return m_deviceVoiceIn; } }
        public Soundcard VoiceOutDevice { get { return m_deviceVoiceOut; } }
        public Soundcard RingerDevice { get { return m_deviceRinger; } }
        /// <summary>Null when the schema names no second set.</summary>
        public Soundcard SecondsetDevice { get { return m_deviceSecondset; } }

        /// <summary>
        /// The controller and the voice and ringer cards are present; a second set named must be
        /// present too.
        /// </summary>
        public bool IsAvailable
        {
            get
            {
                return m_controller != null && m_controller.IsAvailable
                    && m_deviceVoiceIn != null && m_deviceVoiceIn.IsAvailable
                    && m_deviceVoiceOut != null && m_deviceVoiceOut.IsAvailable
                    && m_deviceRinger != null && m_deviceRinger.IsAvailable
                    && (m_deviceSecondset == null || m_deviceSecondset.IsAvailable);
            }
        }

        /// <summary>
        /// Looks up the named controller and cards among those the audio manager found; one not
        /// found stands for itself as not present.
        /// </summary>
        public void FindDevices()
        {
            AudioManager manager = AudioManager.Instance;
            m_controller = manager.GetController(m_sControllerName);
            if (m_controller == null)
                m_controller = new NotFoundController(m_sControllerName);
            m_deviceVoiceIn = FindDevice(manager, m_paramVoiceIn);
            m_deviceVoiceOut = FindDevice(manager, m_paramVoiceOut);
            m_deviceRinger = FindDevice(manager, m_paramRinger);
            m_deviceSecondset = m_paramSecondset.Text.Length == 0 ? null : FindDevice(manager, m_paramSecondset);
        }

        private static Soundcard FindDevice(AudioManager manager, SoundcardParam param)
        {
            Soundcard soundcard = manager.GetSoundCard(param.Text);
            return soundcard != null ? soundcard : new Soundcard(param.Text);
        }

        /// <summary>
        /// Makes the controller the schema's controller.
        /// </summary>
        public void ChangeTo(IController controller)
        {
            m_controller = controller;
            m_sControllerName = controller.Text;
        }

        /// <summary>
        /// Names the sound card in one of the schema's card settings (VoiceInSoundcard,
        /// VoiceOutSoundcard, RingerSoundcard, SecondsetSoundcard); null names none.
        /// </summary>
        public void ChangeToSetParam(SoundcardParam param, Soundcard soundcard)
        {
            param.Text = soundcard == null ? "" : soundcard.Text;
            param.WaveInName = soundcard != null && soundcard.IsAvailable && soundcard.Device.WaveInID >= 0 ? soundcard.Text : "";
            param.WaveOutName = soundcard != null && soundcard.IsAvailable && soundcard.Device.WaveOutID >= 0 ? soundcard.Text : "";
            FindDevices();
        }

        /// <summary>
        /// The name; in brackets while the schema's devices are not all present.
        /// </summary>
        public override string ToString()
        {
            return IsAvailable ? m_sText : "(" + m_sText + ")";
        }
    }
}
