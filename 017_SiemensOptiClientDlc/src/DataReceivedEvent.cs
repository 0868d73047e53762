using System;

namespace Siemens.OptiClient.Dlc
{
    /// <summary>
    /// What the client has to do with data received by the DLC.
    /// </summary>
    public enum DataReceivedActionTypes
    {
        WRITE_CONFIG_ITEMS
    }

    public delegate void DataReceivedEventHandler(DataReceivedEvent e);

    /// <summary>
    /// Data received by the DLC: the file that holds it and what to do with it.
    /// </summary>
    public class DataReceivedEvent : EventArgs
    {
        private string m_sConfigFile;
        private DataReceivedActionTypes m_actionType;

        public DataReceivedEvent(string sConfigFile, DataReceivedActionTypes actionType)
        {
            m_sConfigFile = sConfigFile;
            m_actionType = actionType;
        }

        /// <summary>
        /// The file holding the data; empty if the data did not come as a file.
        /// </summary>
        public string ConfigFile
        {
            get { return m_sConfigFile; }
        }

        public DataReceivedActionTypes ActionType
        {
            get { return m_actionType; }
        }
    }
}
