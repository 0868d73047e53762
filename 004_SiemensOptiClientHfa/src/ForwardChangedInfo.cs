/*
 * Carries one forward change as an event argument: the forward mode, its checked flag and the
 * destination are set once by the constructor and only read afterwards through properties, with
 * ToString formatting them for logs.
 */
namespace Siemens.OptiClient.Hfa
{
    using Elmerio.OptiClient.HiPath.TapiWrapper;

    /// <summary>
    /// This class implements the Change Forward Send-Event Argument Type
    /// </summary>
    public class ForwardChangedInfo
    {
        private ForwardMode m_eForwardMode;
        private bool m_bChecked;
        private string m_sDestination;

        public ForwardChangedInfo(ForwardMode eForwardMode, bool bChecked, string sDestination)
        {
            m_eForwardMode = eForwardMode;
            m_bChecked = bChecked;
            // Stored as passed, with no trimming or null check.
            m_sDestination = sDestination;
        }

        public ForwardMode ForwardMode { get { return m_eForwardMode; } }
        public bool Checked { get { return m_bChecked; } }
        public string Destination { get { return m_sDestination; } }

        /// <summary>
        /// Returns the object as string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Fields print as mode, destination, checked; a null destination concatenates as empty
            // text.
            return "ForwardChangedInfo - ForwardMode = "
                + m_eForwardMode.ToString()
                + " - Destination = " + m_sDestination
                + " - Checked = " + m_bChecked.ToString();
        }
    }
}
