using System;

namespace Siemens.OptiClient.Dlc
{
    public delegate void ListenerEventHandler(ListenerEvent e);

    /// <summary>
    /// A request of the deployment server received by the DLC's listener.
    /// </summary>
    public class ListenerEvent : EventArgs
    {
        /// <summary>
        /// Kind of request.
        /// </summary>
        public enum EventType
        {
        }

        private EventType m_eventType;
        private string m_sDlsIpAddr;
        private string m_sDlsPort;

        public ListenerEvent(EventType eventType, string sDlsIpAddr, string sDlsPort)
        {
            m_eventType = eventType;
            m_sDlsIpAddr = sDlsIpAddr;
            m_sDlsPort = sDlsPort;
        }

        public EventType Type
        {
            get { return m_eventType; }
        }

        /// <summary>
        /// Address of the deployment server.
        /// </summary>
        public string DlsIpAddr
        {
            get { return m_sDlsIpAddr; }
        }

        public string DlsPort
        {
            get { return m_sDlsPort; }
        }
    }
}
