namespace Siemens.OptiClient.SoundService.Audio
{
    /// <summary>
    /// The sound devices of the machine as schemas, and what the phone provider does with them.
    /// </summary>
    public class AudioManager
    {
        private static readonly AudioManager s_instance = new AudioManager();

        private CapabilityFlags m_efProviderCapabilityFlags = 0;
        private Schema m_schemaActive = null;

        private AudioManager()
        {
        }

        public static AudioManager Instance
        {
            get { return s_instance; }
        }

        public CapabilityFlags ProviderCapabilityFlags
        {
            get { return m_efProviderCapabilityFlags; }
        }

        /// <summary>
        /// The schema in use; null while none is chosen.
        /// </summary>
        public Schema ActiveSchema
        {
            get { return m_schemaActive; }
            set { m_schemaActive = value; }
        }

        public void SetProviderCapabilityFlags(CapabilityFlags efFlags)
        {
            m_efProviderCapabilityFlags = efFlags;
        }
    }
}
