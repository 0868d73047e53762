using System;

namespace Elmerio.MelvaLix
{
    /// <summary>
    /// Text the client received from the engine or about it, for tracing.
    /// </summary>
    public class DataEventArgs : EventArgs
    {
        private string m_sData;

        public DataEventArgs(string sData)
        {
            m_sData = sData;
        }

        public string Data
        {
            get { return m_sData; }
        }
    }
}
