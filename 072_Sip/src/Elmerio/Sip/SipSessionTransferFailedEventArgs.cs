/*
 * Reports a failed session transfer with an integer cause code, set once and read back through
 * Cause.
 */
using System;

namespace Elmerio.Sip
{
    [Serializable]
    public class SipSessionTransferFailedEventArgs : EventArgs
    {
        private int _cause;

        public SipSessionTransferFailedEventArgs(int cause)
        {
            _cause = cause;
        }

        public int Cause
        {
            get { return _cause; }
        }
    }
}
