namespace Siemens.OptiClient.SoundService.Audio
{
    /// <summary>
    /// A sound card by name: present on the machine (with its device) or only named by a schema.
    /// </summary>
    public class Soundcard
    {
        private string m_sText;
        private Siemens.Audio.Device m_device;

        /// <summary>A card present on the machine.</summary>
        public Soundcard(Siemens.Audio.Device device)
        {
            m_device = device;
            m_sText = device.Name;
        }

        /// <summary>A card named by a schema but not present.</summary>
        public Soundcard(string sText)
        {
            m_sText = sText;
        }

        public string Text
        {
            get { return m_sText; }
        }

        /// <summary>The card's device; null when the card is not present.</summary>
        public Siemens.Audio.Device Device
        {
            get { return m_device; }
        }

        public bool IsAvailable
        {
            get { return m_device != null; }
        }

        /// <summary>
        /// The name; in brackets when the card is not present, e.g. "(USB Headset)".
        /// </summary>
        public override string ToString()
        {
            return IsAvailable ? m_sText : "(" + m_sText + ")";
        }
    }
}
