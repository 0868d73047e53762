using System;

namespace Siemens.OptiClient.Plugins
{
    /// <summary>
    /// Represents the Out Of Office Message event arguments
    /// </summary>
    public class OutOfOfficeMessageToWCEventArgs : EventArgs
    {
        private string m_OutOfOffice = "";

        /// <summary>
        /// The value is stored as given, so a null argument yields a null OutOfOffice.
        /// </summary>
        public OutOfOfficeMessageToWCEventArgs(string OutOfOffice)
        {
            m_OutOfOffice = OutOfOffice;
        }

        public string OutOfOffice
        {
            get { return m_OutOfOffice; }
        }
    }
}
