namespace Siemens.OptiClient.SoundService.Audio
{
    /// <summary>
    /// A named set of sound devices used together, with the device controlling them.
    /// </summary>
    public class Schema
    {
        private string m_sText;
        private IController m_controller;

        public Schema(string sText)
        {
            m_sText = sText;
        }

        public string Text
        {
            get { return m_sText; }
        }

        /// <summary>
        /// The controlling device; null for none.
        /// </summary>
        public IController Controller
        {
            get { return m_controller; }
            set { m_controller = value; }
        }
    }
}
