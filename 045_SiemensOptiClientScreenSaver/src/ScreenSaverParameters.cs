using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.ScreenSaver
{
    /// <summary>
    /// Settings of the screen-saver manager: the emergency number and the bypass numbers the
    /// screen saver offers, and the loopback port it connects to.
    /// </summary>
    public class ScreenSaverParameters : Parameter
    {
        private string m_sEmergencyNumber = "";
        private List<ByPassNumber> m_listByPassNumbers = new List<ByPassNumber>();
        private int m_iPort = 4001;

        /// <summary>
        /// The number Enter dials in the screen saver; empty for none.
        /// </summary>
        [Serialize(StorageRelevancy.Settings)]
        public string EmergencyNumber
        {
            get { return m_sEmergencyNumber; }
            set { m_sEmergencyNumber = value == null ? "" : value; }
        }

        /// <summary>
        /// The numbers of the screen saver's dial button, in button order.
        /// </summary>
        [Serialize(StorageRelevancy.Settings)]
        public List<ByPassNumber> ByPassNumbers
        {
            get { return m_listByPassNumbers; }
        }

        /// <summary>
        /// The port on 127.0.0.1 the screen saver connects to.
        /// </summary>
        [Serialize(StorageRelevancy.Application)]
        public int Port
        {
            get { return m_iPort; }
            set { m_iPort = value; }
        }

        public override OptionControl[] CreateOptionControls()
        {
            return new OptionControl[] { new ScreenSaverOptionControl(this) };
        }
    }
}
