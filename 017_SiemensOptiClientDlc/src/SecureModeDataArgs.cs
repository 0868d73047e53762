/*
 * Event arguments carrying one string, which is set in the constructor and exposed read-only
 * through SecureData.
 */
using System;

namespace Siemens.OptiClient.Dlc
{
    public class SecureModeDataArgs : EventArgs
    {
        private string m_bSecureData;
        public SecureModeDataArgs(string bSecureData)
        {
            m_bSecureData = bSecureData;

        }
        public string SecureData
        {
            get
            {
                return m_bSecureData;
            }
        }
    }
}
