using System;

namespace Siemens.OptiClient.Dlc
{

    /// <summary>
    /// Secure event argument to set secure mode form DLC.
    /// </summary>
    public class SecureModeArgs : EventArgs
    {
        private bool m_bSetSecure;
        public SecureModeArgs(bool bSetSecure)
        {
            // The flag is fixed at construction and has no setter, so handlers cannot change it.
            m_bSetSecure = bSetSecure;
        }

        /// <summary>
        /// The value is true to set PC client into secure mode.
        /// </summary>
        public bool SetSecure
        {
            get
            {
                // True asks the client to enter secure mode.
                return m_bSetSecure;
            }
        }
    }

    /// <summary>
    /// Secure event argument to receive secure status from PC client.
    /// </summary>
    public class SecureStatusArgs : EventArgs
    {
        private bool m_bIsSecured;
        public SecureStatusArgs(bool bIsSecured)
        {
            // Like SecureModeArgs, the value is read-only once the object is built.
            m_bIsSecured = bIsSecured;
        }

        /// <summary>
        /// The value is true if PC client is in secure-mode.
        /// </summary>
        public bool IsSecured
        {
            get
            {
                return m_bIsSecured;
            }
        }
    }

}
